namespace LORNEBEX
{
    /// <summary>
    /// Exception specific to EvtaVik.FePortDriver 
    /// </summary>
    public class FePortDriverException : System.Exception
    {
        /// <summary>
        /// Set only by the constructor and never changed afterwards, since the class has no setter.
        /// </summary>
        private int errorcode;

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public virtual int ErrorCode
        {
            get
            {
                return this.errorcode;
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LORNEBEX.FePortDriverException"/>
        /// </summary>
        /// <param name='msg'> Error message </param>
        /// <param name='errorcode'> Error code.</param>
        public FePortDriverException(string msg, int errorcode)
            : base(msg)
        {
            // The code is stored as passed, with no range check, so zero or negative values are
            // kept.
            this.errorcode = errorcode;
        }
    } // FePortDriverException
    // class FePortDriverException
} // LORNEBEX
