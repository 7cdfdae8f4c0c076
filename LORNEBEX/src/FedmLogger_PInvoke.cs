/*
 * A logger whose trace and property calls take their arguments and return without using them; its
 * only state is an error code that starts at zero.
 */
using System;

namespace LORNEBEX
{
    public class FedmLogger_PInvoke
    {
        /// <summary>
        /// Only the constructor assigns this, so GetLastError always returns zero.
        /// </summary>
        int m_iError;

        public FedmLogger_PInvoke(UInt64 ui64SourceLayer, string Version)
        {
            m_iError = 0;
        }

        ~FedmLogger_PInvoke()
        {
        }

        public int GetLastError() { return m_iError; }

        public void Trace( UInt32 LogFlag, string Msg )
        {
        }

        public void TraceWPara( UInt32 LogFlag, string Msg, UInt32 ParaLogFlag, string ParaMsg)
        {
        }

        public void SetProp( UInt32 uiPortNumber, string IPAddr )
        {
        }

        public void SetProp( UInt32 uiPropID, UInt32 uiProperty )
        {
        }
    }
}
