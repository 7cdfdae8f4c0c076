/*
 * Declares callback signatures for USB connect and disconnect with a device handle and 64-bit ID,
 * and for response handlers keyed by task ID or handle. It also declares event handlers that
 * receive an error code plus a command byte or a byte array.
 */
using System;

namespace LORNEBEX
{
    public delegate void USBConnectDelegate(Int32 deviceHandle, Int64 deviceID);

    public delegate void USBDisConnectDelegate(Int32 deviceHandle, Int64 deviceID);

    public delegate void FeiscResponseDelegate(Int32 iTaskID, Int32 iError, Byte ucCmd, IntPtr ucRspData, Int32 iRspLen);

    public delegate void FetclResponseDelegate(Int32 iHandle, Int32 iError, Int32 iRspLen);

    public delegate void FedmNewTagDelegate(Int32 error, Byte cmd);
    public delegate void FedmNewNotificationDelegate(Int32 error, Byte cmd);
    public delegate void FedmSAMResponseDelegate(Int32 error, Byte[] responseData);
    public delegate void FedmTclApduResponseDelegate(int error, Byte[] responseData);
    public delegate void FedmQueueResponseDelegate(Int32 error, Byte[] responseData);
}
