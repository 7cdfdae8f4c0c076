/*
 * Exception that carries a numeric error code beside its message, readable through Errorcode.
 */
using System;

namespace LORNEBEX
{
    public class FedmException : Exception
    {
        private int errorcode;
        public FedmException(string msg, int errorcode)
            : base(msg)
        {
            this.errorcode = errorcode;
        }

        public int Errorcode
        {
            get { return errorcode; }
        }
    }

}
