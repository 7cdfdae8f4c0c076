using System;
using System.Runtime.InteropServices;

namespace LORNEBEX
{
    /// <summary>
    /// Search options for FeUsb.Scan and ScanAndOpen: iMask says which of the strings must match.
    /// The same record as the demo's FEUSB_SCANSEARCH; a class, so callers may pass null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class FeUsbScanSearch
    {
        public Int16 iMask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string cFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string cProduct;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string cInterface;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cDeviceID;
    }
}
