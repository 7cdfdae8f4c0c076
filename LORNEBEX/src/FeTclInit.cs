using System.Runtime.InteropServices;

namespace LORNEBEX
{
    /// <summary>
    /// Event settings for an asynchronous T=CL command (FETCL_Apdu); null sends the command
    /// synchronously. Laid out like the other event-init records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FeTclInit
    {
        public int uiUse;
        public int uiMsg;
        public int uiFlag;
        public FetclResponseDelegate cbFct;
    }
}
