using System;

namespace LORNEBEX
{
    /// <summary>
    /// Receives the USB connect and disconnect events that FeUsb fans out to its listeners.
    /// </summary>
    public interface FeUsbListener
    {
        void OnConnectReader(Int32 deviceHandle, Int64 deviceID);
        void OnDisConnectReader(Int32 deviceHandle, Int64 deviceID);
    }
}
