/*
 * Wraps a native reader module in a managed class. The constructor obtains an integer module
 * handle from the native library, most public methods pass that handle and their arguments to one
 * imported function, and the finalizer destroys the handle. Results come back through
 * StringBuilder buffers, byte arrays passed by reference to their first element, or out
 * parameters; the wrappers size, copy or trim these into managed strings and arrays and mostly
 * return the native status code unchanged. Asynchronous sends store the caller's callback in a
 * field and register one of two long-lived dispatcher delegates, which copy the response and
 * invoke the stored callback. Transponder-level commands share one lazily created transponder
 * handle, which is rebuilt whenever the requested CID, NAD or their use flags change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace LORNEBEX
{
    /// <summary>
    /// Each instance owns one native module handle for its lifetime and at most one transponder
    /// handle at a time. It keeps in fields the callbacks for the latest SAM, queue and APDU sends,
    /// which the dispatcher methods look up when a response arrives.
    /// </summary>
    public class FedmIscReaderModule_PInvoke
    {
        #region member
        /// <summary>
        /// Set by the constructor from FedmIscReader_Init and passed as the first argument to every
        /// module-level import. A zero value never survives construction. The finalizer sets it
        /// back to zero after destroying the native module.
        /// </summary>
        private Int32 m_iModuleHnd;

        /// <summary>
        /// Written only by ReadReaderInfo and returned by GetReaderInfoReport. It stays null until
        /// ReadReaderInfo has run once, and each later call replaces it with the newest text.
        /// </summary>
        private string m_readerInfoReport;
        /// <summary>
        /// Callback of the most recent SendSAMCommand. OnFeiscResponse invokes it for task ID 4. A
        /// new send overwrites it, so responses still pending from an earlier send are delivered to
        /// the newer callback.
        /// </summary>
        private FedmSAMResponseDelegate m_FedmSAMResponseDelegate;
        /// <summary>
        /// Callback of the most recent SendQueueCommand, invoked by OnFeiscResponse for task ID 5.
        /// Like the SAM callback, it holds only the latest registration.
        /// </summary>
        private FedmQueueResponseDelegate m_FedmQueueResponseDelegate;
        /// <summary>
        /// Callback of the most recent SendTclApduCommand. OnFetclResponse reports every error it
        /// detects through it, with null data, as well as the successful response bytes.
        /// </summary>
        private FedmTclApduResponseDelegate m_FedmTclApduResponseDelegate;
        /// <summary>
        /// The dispatcher delegates handed to native code. They are created once in the constructor
        /// and held in fields, so the delegate objects stay reachable for as long as this instance
        /// does, which native code relies on when it calls back through them.
        /// </summary>
        private FetclResponseDelegate m_FetclResponseDelegate;
        /// <summary>
        /// Registered by both SendSAMCommand and SendQueueCommand. OnFeiscResponse separates their
        /// responses by the task ID that native code passes in.
        /// </summary>
        private FeiscResponseDelegate m_FeiscResponseDelegate;

        /// <summary>
        /// Settings that the current transponder handle was created with. The Tcl send methods
        /// compare the requested values against these to decide whether m_iApduHnd can be reused.
        /// Until the first creation they hold the defaults 0 and false.
        /// </summary>
        private Byte m_ucCid;
        /// <summary>
        /// SendTclPing and SendTclDeselect pass this value and m_bUseNad when they create a handle,
        /// but never change them. These two fields therefore keep whatever the last
        /// SendTclApduCommand stored, or 0 and false if there has been none.
        /// </summary>
        private Byte m_ucNad;
        private Boolean m_bUseCid;
        private Boolean m_bUseNad;
        /// <summary>
        /// Transponder handle returned by FETCL_NewTransponder; 0 means none is open. When the
        /// requested settings differ, the old handle is deleted and the field is zeroed before a
        /// new one is requested, so a failed creation leaves it at 0.
        /// </summary>
        private Int32 m_iApduHnd;
        #endregion

        #region native functions

        /// <summary>
        /// Every import uses the Unicode character set with LPWStr strings. A StringBuilder
        /// argument is an output buffer: the marshaler gives native code a buffer sized from the
        /// builder's capacity and copies the text back after the call.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReader_Init", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReader_Init();

        /// <summary>
        /// Called only from the finalizer, with the module handle.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_Destroy", CharSet = CharSet.Unicode)]
        private static extern void FedmIscReaderModule_Destroy(Int32 m_iModuleHnd);

        /// <summary>
        /// Returns a pointer to a native UTF-16 string rather than filling a buffer. GetLibVersion
        /// reads it with Marshal.PtrToStringUni and does not free it.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetLibVersion", CharSet = CharSet.Unicode)]
        private static extern IntPtr FedmIscReaderModule_GetLibVersion(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetDependentLibVersions", CharSet = CharSet.Unicode)]
        private static extern IntPtr FedmIscReaderModule_GetDependentLibVersions(Int32 m_iModuleHnd);

        /// <summary>
        /// Writes its message into the caller's StringBuilder and returns a separate integer
        /// result, which EvalLibDependencies passes back to its own caller.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_EvalLibDependencies", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_EvalLibDependencies(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder evalmsg);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetLastError", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetLastError(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetLastError", CharSet = CharSet.Unicode)]
        private static extern void FedmIscReaderModule_SetLastError(Int32 m_iModuleHnd, Int32 iError);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetLastStatus", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetLastStatus(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetErrorText", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetErrorText(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder str, Int32 iErrorCode);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetStatusText", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetStatusText(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sb, Byte ucStatusByte);

        /// <summary>
        /// The three connect imports differ only in how the device is addressed: a serial port
        /// number, a host string with a port, or a 64-bit device ID. All three act on the module
        /// handle.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ConnectCOMM", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ConnectCOMM(Int32 m_iModuleHnd, Int32 iPortNr);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ConnectTCP", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ConnectTCP(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sHostAdr, Int32 iPortNr);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ConnectUSB", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ConnectUSB(Int32 m_iModuleHnd, Int64 nDeviceID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_DisConnect", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_DisConnect(Int32 m_iModuleHnd);

        /// <summary>
        /// A Boolean return with no MarshalAs attribute is marshaled as a 4-byte Win32 BOOL, so any
        /// nonzero native value arrives as true.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_IsConnected", CharSet = CharSet.Unicode)]
        private static extern Boolean FedmIscReaderModule_IsConnected(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetTcpConnectionState", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetTcpConnectionState(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetPortPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetPortPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sPara, [MarshalAs(UnmanagedType.LPWStr)] String sValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetLogPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetLogPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sPara, [MarshalAs(UnmanagedType.LPWStr)] String sValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetPortPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetPortPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sPara, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sb);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetReaderPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sPara, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sb);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetReaderPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetReaderPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sPara, [MarshalAs(UnmanagedType.LPWStr)] String sValue);

        /// <summary>
        /// The bus address is stored in the native module. SendQueueCommand reads it back through
        /// GetBusAddress on every send.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetBusAddress", CharSet = CharSet.Unicode)]
        private static extern void FedmIscReaderModule_SetBusAddress(Int32 m_iModuleHnd, Byte ucBusAddress);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetBusAddress", CharSet = CharSet.Unicode)]
        private static extern Byte FedmIscReaderModule_GetBusAddress(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetProtocolFrameSupport", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetProtocolFrameSupport(Int32 m_iModuleHnd, UInt32 iType);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetProtocolFrameSupport", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetProtocolFrameSupport(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetFamilyCode", CharSet = CharSet.Unicode)]
        private static extern IntPtr FedmIscReaderModule_GetFamilyCode(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sb);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderName", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetReaderName(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sb);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetTagName", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetTagName(Int32 m_iModuleHnd, Byte type, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sb);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderType", CharSet = CharSet.Unicode)]
        private static extern Byte FedmIscReaderModule_GetReaderType(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderHnd", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetReaderHnd(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetReaderType", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetReaderType(Int32 m_iModuleHnd, Byte ucReaderType);

        /// <summary>
        /// Takes the callback as a plain Delegate and a reader handle instead of the module handle.
        /// The request bytes travel as a reference to the first array element, and their count is
        /// passed separately.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SendSAMCommand", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SendSAMCommand(Delegate cbFct, UInt32 uiFlag, UInt32 uiTimeout, Int32 readerHnd, Int32 iSlot, ref Byte ucRequestDataArray, Int32 iRequestLength);

        /// <summary>
        /// Besides the reader handle, this import also takes the bus address. The queue bytes are
        /// passed in the same way as the SAM request: first element by reference, with an explicit
        /// length.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SendQueueCommand", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SendQueueCommand(Delegate cbFct, Int32 uiFlag, UInt32 uiTimeout, Byte busAddress, Int32 iReaderHnd, Int32 iMode, Int32 iCmdCount, ref Byte cCmdQueue, Int32 iCmdQueueLen);

        /// <summary>
        /// The transponder functions come from a separate library and work on handles of their own.
        /// The callers treat a negative result from FETCL_NewTransponder as an error code and any
        /// other result as the new handle.
        /// </summary>
        [DllImport("fetclce.dll", EntryPoint = "FETCL_NewTransponder", CharSet = CharSet.Unicode)]
        private static extern Int32 FETCL_NewTransponder(Int32 iReaderHnd, Byte ucBusAdr, Byte ucCid, Byte ucNad, Boolean bUseCid, Boolean bUseNad);

        [DllImport("fetclce.dll", EntryPoint = "FETCL_DeleteTransponder", CharSet = CharSet.Unicode)]
        private static extern Int32 FETCL_DeleteTransponder(Int32 iTransponderHnd);

        /// <summary>
        /// Sends on a transponder handle rather than the module handle. The callback receives the
        /// handle, an error code and a response length, but not the bytes; OnFetclResponse fetches
        /// those afterwards with FETCL_GetResponseData.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SendTclApduCommand", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SendTclApduCommand(FetclResponseDelegate cb, UInt32 uiFlag, Int32 m_iApduHnd, ref Byte ucData, Int32 iDataLen);

        [DllImport("fetclce.dll", EntryPoint = "FETCL_Ping", CharSet = CharSet.Unicode)]
        private static extern Int32 FETCL_Ping(Int32 iTransponderHnd);

        [DllImport("fetclce.dll", EntryPoint = "FETCL_Deselect", CharSet = CharSet.Unicode)]
        private static extern Int32 FETCL_Deselect(Int32 iTransponderHnd);

        /// <summary>
        /// Fills the buffer from the transponder handle. OnFetclResponse treats a negative result
        /// as an error code and a positive result as the number of valid bytes.
        /// </summary>
        [DllImport("fetclce.dll", EntryPoint = "FETCL_GetResponseData", CharSet = CharSet.Unicode)]
        private static extern Int32 FETCL_GetResponseData(Int32 iTransponderHnd, ref Byte ucData, Int32 iDataBufLen);

        /// <summary>
        /// Both StartAsyncTask overloads feed this import. The keep-alive arguments come just
        /// before the callback, which is typed as a plain Delegate so that either notification
        /// delegate type can be passed.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_StartAsyncTask", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_StartAsyncTask(Int32 m_iModuleHnd, Int32 iTaskID, Int32 iConnectByHost, [MarshalAs(UnmanagedType.LPWStr)] String sIPAddress, Int32 iIPPort, Int32 iNotifyWithAck, Int32 iInventoryTimeout, Boolean cryptoMode, [MarshalAs(UnmanagedType.LPWStr)] String AuthentKey, Boolean bkeepAlive, Int32 iKeepAliveIdleTime, Int32 iKeepAliveIntervalTime, Delegate del);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_CancelAsyncTask", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_CancelAsyncTask(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_TriggerAsyncTask", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_TriggerAsyncTask(Int32 m_iModuleHnd);

        /// <summary>
        /// Fills the byte buffer that starts at the referenced element and returns a count, which
        /// BuildProtocol uses to trim its 1024-byte buffer.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_BuildProtocol", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_BuildProtocol(Int32 m_iModuleHnd, Byte ucCmdByte, ref Byte protocol);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ReaderAuthentication", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ReaderAuthentication(Int32 m_iModuleHnd, Byte authType, [MarshalAs(UnmanagedType.LPWStr)] String authkey);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SendProtocol__IB", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SendProtocol__IB(Int32 m_iModuleHnd, Byte ucCmdByte);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SendStringProtocol", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SendStringProtocol(Int32 m_iModuleHnd, Byte ucCmdByte, [MarshalAs(UnmanagedType.LPWStr)] String sRequestPrt, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sResponsePrt);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SendTransparent", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SendTransparent(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sSndProtocol, Boolean bCalcCrc, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sRecProtocol);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_FindBaudRate", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_FindBaudRate(Int32 m_iModuleHnd);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_Serialize", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_Serialize(Int32 m_iModuleHnd, Boolean bRead, [MarshalAs(UnmanagedType.LPWStr)] String sFileName);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_TransferXmlFileToReaderCfg", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_TransferXmlFileToReaderCfg(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sFileName);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_TransferReaderCfgToXmlFile", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_TransferReaderCfgToXmlFile(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sFileName);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ReadReaderInfo", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ReadReaderInfo(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder response);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderBoolInfo", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetReaderBoolInfo(Int32 m_iModuleHnd, Byte ucMode, ref Boolean data);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderByteInfo", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetReaderByteInfo(Int32 m_iModuleHnd, Byte ucMode, Int32 iIndex, ref Byte data);

        /// <summary>
        /// Returns the number of bytes written, or a negative code. The wrapper passes a 16-byte
        /// buffer.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetReaderByteArrayInfo", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetReaderByteArrayInfo(Int32 m_iModuleHnd, Byte ucMode, Int32 iIndex, ref Byte data);

        /// <summary>
        /// The Boolean named iMemID receives the EEPROM flag of the configuration wrappers.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ReadCompleteConfiguration", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ReadCompleteConfiguration(Int32 m_iModuleHnd, Boolean iMemID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_WriteCompleteConfiguration", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_WriteCompleteConfiguration(Int32 m_iModuleHnd, Boolean iMemID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ResetCompleteConfiguration", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ResetCompleteConfiguration(Int32 m_iModuleHnd, Boolean iMemID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ApplyConfiguration", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ApplyConfiguration(Int32 m_iModuleHnd, Boolean iMemID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetBoolData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetBoolData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, ref Boolean bValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, ref Byte ucData, Int32 iLength);

        /// <summary>
        /// Unlike the other UChar getters, this one addresses memory by a numeric address and
        /// memory ID instead of a string ID.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharArrayData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharArrayData(Int32 m_iModuleHnd, Int32 iAddress, ref Byte ucData, Int32 iLength, Int32 iMemID);

        /// <summary>
        /// Value-type getters use out parameters, so the managed wrappers can forward them without
        /// initializing them first.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetIntData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetIntData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, out UInt32 iValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetLongData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetLongData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, out Int64 nValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetStringData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetStringData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, ref Byte sValue, Int32 len);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetBoolData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetBoolData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, Boolean bData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, Byte ucData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharArrayData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharArrayData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, ref Byte ucData, Int32 iLength);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetIntData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetIntData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, UInt32 iData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetLongData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetLongData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, Int64 nData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetStringData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetStringData(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sID, [MarshalAs(UnmanagedType.LPWStr)] String sData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_TestConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_TestConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String paraName);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetBoolConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetBoolConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, out Boolean bValue, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, out Byte cValue, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharArrayConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharArrayConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, ref Byte cValue, Int32 datalength, Boolean bEEPROM);

        /// <summary>
        /// Returns, in the StringBuilder, an access ID string for a configuration parameter. The
        /// byte-array and string GetConfigPara overloads use that ID to size their buffers.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetAccessID", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetAccessID(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder response, Boolean EEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUIntConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUIntConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, out UInt32 iValue, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetLongConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetLongConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, out Int64 nValue, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetStringConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetStringConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, ref Byte cValue, Int32 len, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetBoolConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetBoolConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, Boolean bData, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, Byte ucData, Boolean bEEPROM);

        /// <summary>
        /// The EEPROM flag comes before the length here, the reverse of the getter's order.
        /// SetConfigPara reorders its arguments to match.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharArrayConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharArrayConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, ref Byte ucData, Boolean bEEPROM, Int32 iLength);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUIntConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUIntConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, UInt32 iData, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetLongConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetLongConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, Int64 nData, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetStringConfigPara", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetStringConfigPara(Int32 m_iModuleHnd, [MarshalAs(UnmanagedType.LPWStr)] String sParaName, [MarshalAs(UnmanagedType.LPWStr)] String sData, Boolean bEEPROM);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharArrayContainer", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharArrayContainer(Int32 m_iModuleHnd, Int32 arrayID, ref Byte data);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharArrayContainer", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharArrayContainer(Int32 m_iModuleHnd, Int32 arrayID, ref Byte data);

        /// <summary>
        /// The suffixed table imports are separate native entry points. The wrappers choose between
        /// them by value type, by whether the data ID is numeric or a string, and by whether a
        /// block number or address range is given.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetBoolTableData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetBoolTableData(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, out Boolean bValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetBoolTableData_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetBoolTableData_I(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, [MarshalAs(UnmanagedType.LPWStr)] String dataID, out Boolean bValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharTableData_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharTableData_I(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, out Byte ucValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharTableData_IV", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharTableData_IV(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, [MarshalAs(UnmanagedType.LPWStr)] String dataID, out Byte ucValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetIntTableData_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetIntTableData_I(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, out UInt32 iValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetLongTableData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetLongTableData(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, out Int64 nValue);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetStringTableData_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetStringTableData_I(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder nValue, Int32 length);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetBoolTableData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetBoolTableData(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, Boolean bData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharTableData_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharTableData_I(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, Byte ucData);

        /// <summary>
        /// This import and SetLongTableData take the data ID as Int32, while most table imports
        /// take UInt32. The wrappers cast their Int64 IDs to the matching type.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetIntTableData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetIntTableData(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, Int32 iDataID, UInt32 iData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetLongTableData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetLongTableData(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, Int32 iDataID, Int64 nData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharTableData_III", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharTableData_III(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, ref Byte ucData, Int32 iArrayLen);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetStringTableData_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetStringTableData_I(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, [MarshalAs(UnmanagedType.LPWStr)] String sData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharTableData_II", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharTableData_II(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, Int32 iBlockNr, ref Byte ucData, Int32 buflen);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharTableData_III", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharTableData_III(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, ref Byte ucData, Int32 buflen);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharTableDataAddressed", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharTableDataAddressed(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, Int32 iDataID, Int32 iStartAddress, Int32 iNumberOfBytes, ref Byte ucData, Int32 buflen);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetUCharTableData_V", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetUCharTableData_V(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, [MarshalAs(UnmanagedType.LPWStr)] String dataID, ref Byte ucData, Int32 buflen);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetStringTableData_II", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetStringTableData_II(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder nValue, Int32 length, Int32 iBlockNr);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharTableData_II", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharTableData_II(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, Int32 iDataID, Int32 iBlockNr, ref Byte ucData, Int32 iArrayLen);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetUCharTableDataAddressed", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetUCharTableDataAddressed(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, Int32 iDataID, Int32 iStartAddress, Int32 iNumberOfBytes, ref Byte ucData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetStringTableData_II", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetStringTableData_II(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, UInt32 iDataID, Int32 iBlockNr, [MarshalAs(UnmanagedType.LPWStr)] String sData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_VerifyTableData", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_VerifyTableData(Int32 m_iModuleHnd, Int32 iIdx, Int32 iTableID, Int32 iBlockNr, Int32 iBlockCnt);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_FindBoolTableIndex", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_FindBoolTableIndex(Int32 m_iModuleHnd, Int32 iStartIdx, Int32 iTableID, UInt32 iDataID, Boolean bData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_FindUCharTableIndex", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_FindUCharTableIndex(Int32 m_iModuleHnd, Int32 iStartIdx, Int32 iTableID, UInt32 iDataID, Byte ucData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_FindIntTableIndex", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_FindIntTableIndex(Int32 m_iModuleHnd, Int32 iStartIdx, Int32 iTableID, UInt32 iDataID, Int32 iData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_FindLongTableIndex", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_FindLongTableIndex(Int32 m_iModuleHnd, Int32 iStartIdx, Int32 iTableID, UInt32 iDataID, Int64 nData);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_FindStringTableIndex", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_FindStringTableIndex(Int32 m_iModuleHnd, Int32 iStartIdx, Int32 iTableID, UInt32 iDataID, [MarshalAs(UnmanagedType.LPWStr)] String sData);

        /// <summary>
        /// This variant also sets the block count and block size of the receive and transmit data
        /// areas, in addition to the table size.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetTableSize_II", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetTableSize_II(Int32 m_iModuleHnd, Int32 iTableID, Int32 iSize, Int32 iRxDB_BlockCount, Int32 iRxDB_BlockSize, Int32 iTxDB_BlockCount, Int32 iTxDB_BlockSize);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetTableSize_I", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetTableSize_I(Int32 m_iModuleHnd, Int32 iTableID, Int32 iSize);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetTableSize", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetTableSize(Int32 m_iModuleHnd, Int32 iTableID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_GetTableLength", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_GetTableLength(Int32 m_iModuleHnd, Int32 iTableID);

        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_SetTableLength", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_SetTableLength(Int32 m_iModuleHnd, Int32 iTableID, Int32 iLength);

        /// <summary>
        /// ResetTable always passes the same flag value to this import.
        /// </summary>
        [DllImport("OBIDISC4NETnativePI.dll", EntryPoint = "FedmIscReaderModule_ResetTable", CharSet = CharSet.Unicode)]
        private static extern Int32 FedmIscReaderModule_ResetTable(Int32 m_iModuleHnd, Int32 iTableID, UInt32 iFlags);

        #endregion

        #region public methods

        #region member functions

        /// <summary>
        /// Creates the native module before anything else, because every other member needs
        /// m_iModuleHnd. A zero handle makes the constructor throw FedmException with code -139, so
        /// no caller ever receives an instance whose handle is zero.
        /// </summary>
        public FedmIscReaderModule_PInvoke()
        {
            m_iModuleHnd = FedmIscReader_Init();

            if (m_iModuleHnd == 0)
            {
                throw new FedmException("No reader object created!", -139);
            }

            // set event
            m_FetclResponseDelegate = new FetclResponseDelegate(OnFetclResponse);
            // The two dispatchers are created here once and reused for every send. SendSAMCommand
            // and SendQueueCommand register m_FeiscResponseDelegate; SendTclApduCommand registers
            // m_FetclResponseDelegate.
            m_FeiscResponseDelegate = new FeiscResponseDelegate(OnFeiscResponse);
        }

        /// <summary>
        /// Destroys the native module only when the garbage collector finalizes the instance, so
        /// the timing of the release follows the collector. Zeroing the field afterwards leaves a
        /// zero handle for anything that still reads it.
        /// </summary>
        ~FedmIscReaderModule_PInvoke()
        {
            FedmIscReaderModule_Destroy(m_iModuleHnd);
            m_iModuleHnd = 0;
        }

        /// <summary>
        /// A null pointer from native code gives an empty string. Otherwise the UTF-16 text is read
        /// up to its terminating null.
        /// </summary>
        public String GetLibVersion()
        {
            IntPtr ip = FedmIscReaderModule_GetLibVersion(m_iModuleHnd);
            String szVer = "";
            if (ip != IntPtr.Zero)
            {    
                szVer = Marshal.PtrToStringUni(ip);
            }
            return szVer;
        }

        /// <summary>
        /// Same pattern as GetLibVersion: a null pointer gives an empty string, and any other
        /// pointer is read as a null-terminated UTF-16 string.
        /// </summary>
        public String GetDependentLibVersions()
        {
            IntPtr ip = FedmIscReaderModule_GetDependentLibVersions(m_iModuleHnd);
            String szVer = "";
            if (ip != IntPtr.Zero)
            {
                szVer = Marshal.PtrToStringUni(ip);
            }
            return szVer;
        }

        /// <summary>
        /// The buffer holds up to 1024 characters. The message is returned through the out
        /// parameter for any result code, so callers should read the return value to tell success
        /// from failure.
        /// </summary>
        public Int32 EvalLibDependencies(out String message)
        {
          StringBuilder sb = new StringBuilder("", 1024);
          int iRet = FedmIscReaderModule_EvalLibDependencies(m_iModuleHnd, sb);
          message = sb.ToString();
          return iRet;
        }

        /// <summary>
        /// The last error and last status live in the native module and are read through the module
        /// handle. SetLastError lets managed code overwrite the stored error.
        /// </summary>
        public Int32 GetLastError()
        {
            return FedmIscReaderModule_GetLastError(m_iModuleHnd);
        }

        public void SetLastError(Int32 error)
        {
            FedmIscReaderModule_SetLastError(m_iModuleHnd, error);
        }
        
        public Int32 GetLastStatus()
        {
            return FedmIscReaderModule_GetLastStatus(m_iModuleHnd);
        }

        /// <summary>
        /// Native code writes the text for the given code into a 1024-character buffer, and the
        /// method returns that text.
        /// </summary>
        public String GetErrorText(Int32 errorCode)
        {
          StringBuilder sb = new StringBuilder("", 1024);
          Int32 iRet = FedmIscReaderModule_GetErrorText(m_iModuleHnd, sb, errorCode);
          return sb.ToString();
        }

        /// <summary>
        /// Looks up text for a single status byte, using the same 1024-character buffer pattern as
        /// GetErrorText.
        /// </summary>
        public String GetStatusText(Byte status)
        {
          StringBuilder sb = new StringBuilder("", 1024);
          Int32 iRet = FedmIscReaderModule_GetStatusText(m_iModuleHnd, sb, status);
          return sb.ToString();
        }

        /// <summary>
        /// Each connect method returns the native result code unchanged. IsConnected and
        /// GetTcpConnectionState report the state afterwards.
        /// </summary>
        public Int32 ConnectCOMM(Int32 portNumber)
        {
            return FedmIscReaderModule_ConnectCOMM(m_iModuleHnd,portNumber);
        }

        public Int32 ConnectTCP(String host, Int32 portNumber)
        {
            return FedmIscReaderModule_ConnectTCP(m_iModuleHnd,host,portNumber);
        }

        public Int32 ConnectUSB(Int64 deviceID)
        {
            return FedmIscReaderModule_ConnectUSB(m_iModuleHnd,deviceID);
            
        }

        public Int32 DisConnect()
        {
            return FedmIscReaderModule_DisConnect(m_iModuleHnd);
            
        }

        public Boolean IsConnected()
        {
            return FedmIscReaderModule_IsConnected(m_iModuleHnd);
        }

        public Int32 GetTcpConnectionState()
        {
            return  FedmIscReaderModule_GetTcpConnectionState(m_iModuleHnd);
        }

        /// <summary>
        /// Port and log settings are passed as name and value string pairs. GetPortPara reads port
        /// settings back into a 1024-character buffer.
        /// </summary>
        public Int32 SetPortPara(String para, String value)
        {
            return FedmIscReaderModule_SetPortPara(m_iModuleHnd, para, value);
        }

        public Int32 SetLogPara(String para, String value)
        {
            return FedmIscReaderModule_SetLogPara(m_iModuleHnd, para, value);
        }

        public String GetPortPara(String para)
        {
          StringBuilder sb = new StringBuilder("", 1024);
          Int32 iRet = FedmIscReaderModule_GetPortPara(m_iModuleHnd, para, sb);
          return sb.ToString();
        }

        /// <summary>
        /// Requests the protocol-event lock and then repeats the request while the
        /// "IsProtToAppLocked" query returns 0. It stops after 100 repeats, so there are at most
        /// 101 lock requests with a sleep of at least 1 ms after each. The loop tests only the
        /// query's return code, never the text written into sb. The method returns nothing, so
        /// callers cannot tell whether the cap was reached.
        /// </summary>
        public void LockProtocolEvent()
        {
          int iCnt = 0;
          StringBuilder sb = new StringBuilder("", 128);
          // The first request is sent before the loop, so even a query that returns nonzero at
          // once leaves one lock request sent.
          FedmIscReaderModule_SetReaderPara(m_iModuleHnd, "LockProtToApp", "0");
          System.Threading.Thread.Sleep(1);
          while (FedmIscReaderModule_GetReaderPara(m_iModuleHnd, "IsProtToAppLocked", sb) == 0)
          {
            FedmIscReaderModule_SetReaderPara(m_iModuleHnd, "LockProtToApp", "0");
            iCnt++;
            // Example: a query that keeps returning 0 lets iCnt reach 100 after 100 repeat
            // requests, and the break ends the wait.
            if (iCnt >= 100)
            {
              break;
            }
            System.Threading.Thread.Sleep(1);
          }
        }

        /// <summary>
        /// Sends a single unlock request with no wait or check, in contrast to the polling in
        /// LockProtocolEvent.
        /// </summary>
        public void UnLockProtocolEvent()
        {
          FedmIscReaderModule_SetReaderPara(m_iModuleHnd, "UnLockProtToApp", "0");
        }

        public void SetBusAddress(Byte busAddress)
        {
          FedmIscReaderModule_SetBusAddress(m_iModuleHnd, busAddress);
        }

        public Byte GetBusAddress()
        {
          return FedmIscReaderModule_GetBusAddress(m_iModuleHnd);
        }

        /// <summary>
        /// The frame-support type is an unsigned value passed straight through, and the getter
        /// returns the module's current setting.
        /// </summary>
        public Int32 SetProtocolFrameSupport(UInt32 uiType)
        {
            return FedmIscReaderModule_SetProtocolFrameSupport(m_iModuleHnd, uiType);
        }

        public Int32 GetProtocolFrameSupport()
        {
            return FedmIscReaderModule_GetProtocolFrameSupport(m_iModuleHnd);
        }

        /// <summary>
        /// The family code is read from the 1024-character buffer.
        /// </summary>
        public String GetFamilyCode()
        {
          StringBuilder sb = new StringBuilder("", 1024);
          FedmIscReaderModule_GetFamilyCode(m_iModuleHnd, sb);
          return sb.ToString();
        }

        public String GetReaderName()
        {
          StringBuilder sb = new StringBuilder("", 1024);
          Int32 iRet = FedmIscReaderModule_GetReaderName(m_iModuleHnd, sb);
          return sb.ToString();
        }

        /// <summary>
        /// Maps a transponder type byte to its name through the native GetTagName function.
        /// </summary>
        public String GetTransponderName(Byte type)
        {
          StringBuilder sb = new StringBuilder("", 1024);
          Int32 iRet = FedmIscReaderModule_GetTagName(m_iModuleHnd, type, sb);
          return sb.ToString();
        }

        public Byte GetReaderType()
        {
            return FedmIscReaderModule_GetReaderType(m_iModuleHnd);
        }

        /// <summary>
        /// The reader handle is a different value from the module handle. SAM and queue sends and
        /// FETCL_NewTransponder take it, and it is fetched anew on each of those calls.
        /// </summary>
        public Int32 GetReaderHnd()
        {
          return FedmIscReaderModule_GetReaderHnd(m_iModuleHnd);
        }

        /// <summary>
        /// Takes the reader type as a byte and returns the native result code.
        /// </summary>
        public Int32 SetReaderType(Byte type)
        {
            return FedmIscReaderModule_SetReaderType(m_iModuleHnd, type);
        }

        /// <summary>
        /// Copies the request, stores cbFct, and registers the shared dispatcher instead of cbFct.
        /// The native result code is returned at once; the response arrives later through
        /// OnFeiscResponse, which calls cbFct with the error and the response bytes.
        /// </summary>
        public Int32 SendSAMCommand(Int32 iSlot, ref Byte[] arRequestData, Int32 iRequestDataLen, UInt32 uiTimeout,
                                    FedmSAMResponseDelegate cbFct)
        {
            // A null request returns -121 before any state changes, so the stored callback stays
            // as it was.
            if (arRequestData == null)
            {
              return -121;
            }

            Int32 iRet = FEDM_ISC_ERRORCODE.RDR_OK;
            // Only the first iRequestDataLen bytes are sent. A length larger than the array throws
            // IndexOutOfRangeException during the copy, and a length of zero throws when the first
            // element is passed by reference.
            Byte[] ucRequestDataArray = new Byte[iRequestDataLen];
            if (ucRequestDataArray == null)
            {
            return -119;
            }

            // prepare request data buffer
            for (Int32 i = 0; i < iRequestDataLen; i++)
            {
              ucRequestDataArray[i] = arRequestData[i];
            }

            // Stored before the native call, so the callback is already in place whenever
            // OnFeiscResponse dispatches task ID 4.
            m_FedmSAMResponseDelegate = cbFct;
            // Passes the fixed flag value 10, the timeout, the reader handle and the slot with the
            // copied bytes. The native call receives m_FeiscResponseDelegate, never cbFct.
            iRet = FedmIscReaderModule_SendSAMCommand(m_FeiscResponseDelegate, 10,
                                                    uiTimeout, GetReaderHnd(), iSlot, ref ucRequestDataArray[0], iRequestDataLen);
            return iRet;
        }

        /// <summary>
        /// Follows the same steps as SendSAMCommand: a null check returning -121, a copy of the
        /// first iQueueDataLen bytes, storing the callback, then registering the shared dispatcher.
        /// Its responses arrive as task ID 5.
        /// </summary>
        public Int32 SendQueueCommand(Int32 iMode, Int32 iCmdCount, ref Byte[] arQueueData, Int32 iQueueDataLen, UInt32
                                      uiTimeout, FedmQueueResponseDelegate cbFct)
        {
            if (arQueueData == null)
            {
              return -121; 
            }

            Byte[] ucQueueDataArray = new Byte[iQueueDataLen];
            if (ucQueueDataArray == null)
            {
            return -119;    
            }

            // prepare queue data buffer
            for (Int32 i = 0; i < iQueueDataLen; i++)
            {
              ucQueueDataArray[i] = arQueueData[i];
            }

            m_FedmQueueResponseDelegate = cbFct;
            // Reads the bus address and the reader handle from the native module on every send, so
            // a SetBusAddress call before this one takes effect. iMode and iCmdCount are passed
            // through unchanged.
            return FedmIscReaderModule_SendQueueCommand(m_FeiscResponseDelegate, 10, uiTimeout, GetBusAddress(), GetReaderHnd(),
                iMode, iCmdCount, ref ucQueueDataArray[0], iQueueDataLen);
        }

        /// <summary>
        /// Reuses the open transponder handle only if all four requested settings equal the stored
        /// ones; otherwise it deletes and recreates the handle. It then copies the request and
        /// sends it with the FETCL dispatcher. The response is delivered later through
        /// OnFetclResponse and the stored cbFct.
        /// </summary>
        public Int32 SendTclApduCommand(ref Byte[] arApduData, Int32 iApduDataLen, Byte ucCid, Byte ucNad,
                                        Boolean bUseCid, Boolean bUseNad, FedmTclApduResponseDelegate cbFct)
        {
            // A null request returns -121 before any handle is created or replaced.
            if (arApduData == null)
            {
                return -121;
            }

            Int32 iRet = FEDM_ISC_ERRORCODE.RDR_OK;

            // create new FETCL Object
            if (m_iApduHnd == 0)
            {
                // The first creation uses the reader handle and the fixed bus address 255 with the
                // requested settings.
                iRet = FETCL_NewTransponder(GetReaderHnd(), 255,
                    ucCid, ucNad, bUseCid, bUseNad);
                // A negative result is returned as the method's result. m_iApduHnd stays 0, so the
                // next call tries to create the handle again.
                if (iRet < 0)
                {
                    return iRet;
                }
                else
                {
                    // The settings are stored only after a successful creation, so they always
                    // describe the handle in m_iApduHnd.
                    m_ucCid = ucCid;
                    m_ucNad = ucNad;
                    m_bUseCid = bUseCid;
                    m_bUseNad = bUseNad;
                    m_iApduHnd = iRet;  // hAPDU
                }
            }
            else
            {
                // check the parameters (Cid, Nad) are equal to the open APDU object
                if ((m_ucCid != ucCid) || (m_ucNad != ucNad) || (m_bUseCid != bUseCid) || (m_bUseNad != bUseNad))
                {
                    // Example: a handle opened with CID 1 and a new request with CID 2 deletes the
                    // old handle and zeroes the field first, so a failed recreation leaves no
                    // stale handle behind.
                    FETCL_DeleteTransponder(m_iApduHnd);
                    m_iApduHnd = 0;

                    // create new transponder object
                    iRet = FETCL_NewTransponder(GetReaderHnd(), 255,
                                                ucCid, ucNad, bUseCid, bUseNad);
                    if (iRet < 0)
                    {
                        return iRet;
                    }
                    else
                    {
                        m_ucCid = ucCid;
                        m_ucNad = ucNad;
                        m_bUseCid = bUseCid;
                        m_bUseNad = bUseNad;
                        m_iApduHnd = iRet;  // hAPDU
                    }
                }
            }

            // Prepare request parameters
            Byte[] ucApduArray = new Byte[iApduDataLen];

            // check if heap is exhausted
            if (ucApduArray == null)
            {
                return -119;
            }

            // Copy request data into Byte array
            for (Int32 n=0; n<iApduDataLen; n++)
            {
                // The copy gives native code a buffer of exactly iApduDataLen bytes. As in the
                // other sends, a length of zero or a length larger than the array throws before
                // the send.
                ucApduArray[n] = arApduData[n];
            }

            // send command
            m_FedmTclApduResponseDelegate = cbFct;

            // Registers m_FetclResponseDelegate with the fixed flag 10 and the transponder handle,
            // not the module handle. The result is the immediate native code.
            return FedmIscReaderModule_SendTclApduCommand(m_FetclResponseDelegate, 10,
                                                        m_iApduHnd, ref ucApduArray[0], iApduDataLen);
        }

        /// <summary>
        /// Shares the transponder handle with SendTclApduCommand. Only the CID and its use flag
        /// come from the arguments; the NAD and its flag are taken from the stored fields.
        /// </summary>
        public Int32 SendTclPing(Boolean bUseCid, Byte ucCid)
        {
            Int32 iRet = FEDM_ISC_ERRORCODE.RDR_OK;

            // create new FETCL Object
            if (m_iApduHnd == 0)
            {
                // The stored NAD values are 0 and false unless an earlier SendTclApduCommand set
                // them.
                iRet = FETCL_NewTransponder(GetReaderHnd(), 255,
                                            ucCid, m_ucNad, bUseCid, m_bUseNad);
                if (iRet < 0)
                {
                    return iRet;
                }
                else
                {
                    m_ucCid = ucCid;
                    m_bUseCid = bUseCid;
                    m_iApduHnd = iRet;  // hAPDU
                }
            }
            else
            {
                // check the parameters (Cid, Nad) are equal to the open APDU object
                if ((m_ucCid != ucCid) || (m_bUseCid != bUseCid))
                {
                    // Only the CID and its flag are compared here, so a NAD change alone never
                    // causes the handle to be recreated.
                    FETCL_DeleteTransponder(m_iApduHnd);
                    m_iApduHnd = 0;

                    // create new transponder object
                    iRet = FETCL_NewTransponder(GetReaderHnd(), 255,
                                                ucCid, m_ucNad, bUseCid, m_bUseNad);
                    if (iRet < 0)
                    {
                        return iRet;
                    }
                    else
                    {
                        m_ucCid = ucCid;
                        m_bUseCid = bUseCid;
                        m_iApduHnd = iRet;  // hAPDU
                    }
                }
            }

            // send command
            iRet = FETCL_Ping(m_iApduHnd);
            // The ping result is returned directly. No callback is involved, unlike
            // SendTclApduCommand.
            return iRet;
        }

        /// <summary>
        /// Opens or rebuilds the transponder handle in the same way as SendTclPing, then deselects
        /// on it. m_iApduHnd is kept afterwards, so a later call with the same CID and flag reuses
        /// it.
        /// </summary>
        public Int32 SendTclDeselect(Boolean bUseCid, Byte ucCid)
        {
            Int32 iRet = FEDM_ISC_ERRORCODE.RDR_OK;

            // create new FETCL Object
            if (m_iApduHnd == 0)
            {
                iRet = FETCL_NewTransponder(GetReaderHnd(), 255,
                                            ucCid, m_ucNad, bUseCid, m_bUseNad);
                if (iRet < 0)
                {
                    return iRet;
                }
                else
                {
                    m_ucCid = ucCid;
                    m_bUseCid = bUseCid;
                    m_iApduHnd = iRet;  // hAPDU
                }
            }
            else
            {
                // check the parameters (Cid, Nad) are equal to the open APDU object
                if ((m_ucCid != ucCid) || (m_bUseCid != bUseCid))
                {
                    // As in SendTclPing, the handle is cleared before the new one is requested, so
                    // a failed creation leaves m_iApduHnd at 0.
                    FETCL_DeleteTransponder(m_iApduHnd);
                    m_iApduHnd = 0;

                    // create new transponder object
                    iRet = FETCL_NewTransponder(GetReaderHnd(), 255,
                                                ucCid, m_ucNad, bUseCid, m_bUseNad);
                    if (iRet < 0)
                    {
                        return iRet;
                    }
                    else
                    {
                        m_ucCid = ucCid;
                        m_bUseCid = bUseCid;
                        m_iApduHnd = iRet;  // hAPDU
                    }
                }
            }

            // send command
            iRet = FETCL_Deselect(m_iApduHnd);
            // The deselect result is returned directly, with no callback.
            return iRet;
        }

        /// <summary>
        /// Native code calls this for SAM and queue responses. The pointer and the length describe
        /// the response bytes in native memory, and iError is handed to the stored callback
        /// unchanged.
        /// </summary>
        public void OnFeiscResponse(Int32 iTaskID, Int32 iError, Byte ucCmd, IntPtr ucRspDataPoint, Int32 iRspLen)
        {
            Byte[] ucRspData = new Byte[iRspLen];
            // Copies iRspLen bytes into a managed array before dispatch, so the callback receives
            // its own data. A length of 0 gives an empty array, and a negative length makes
            // Marshal.Copy throw.
            Marshal.Copy(ucRspDataPoint, ucRspData, 0, iRspLen);

            // Task ID 4 goes to the SAM callback and 5 to the queue callback; any other ID is
            // dropped. Whichever send matches the ID must have run first, or its callback field is
            // still null and invoking it throws NullReferenceException.
            switch (iTaskID)
            {
                case 4:
                    m_FedmSAMResponseDelegate(iError, ucRspData);
                    break;

                case 5:
                    m_FedmQueueResponseDelegate(iError, ucRspData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// onFetclResponse
        /// </summary>
        /// <param name="iError">error</param>
        /// <param name="iRspApduLen">response APDU length</param>
        public void OnFetclResponse(Int32 iApduHnd, Int32 iError, Int32 iRspApduLen)
        {
            // Checks run in a fixed order: handle, error, length, then the fetch. Each failure
            // reports its code once through the stored APDU callback with null data and returns.
            // The iApduHnd argument, not the field, is the handle the response is read from.
            Int32 iRet = iError;
            Byte[] ucApduData;

            // A handle of zero or less is reported as -4225.
            if (iApduHnd <= 0)
            {
                m_FedmTclApduResponseDelegate(-4225, null);
                return;
            }

            // error
            if (iError != FEDM_ISC_ERRORCODE.RDR_OK)
            {
                // A native error is forwarded unchanged, and no response bytes are fetched.
                m_FedmTclApduResponseDelegate(iError, null);
                return;
            }

            // prepare response APDU
            if (iRspApduLen == 0)
            {
                // A zero response length is reported as -109, without calling into the library.
                m_FedmTclApduResponseDelegate(-109, null);
                return;
            }
            // The buffer holds as many bytes as the native callback reported for the response.
            ucApduData = new Byte[iRspApduLen];

            // check if heap is exhausted
            if (ucApduData == null)
            {
                m_FedmTclApduResponseDelegate(-119, null);
                return;
            }

            // get the response APDU
            iRet = FETCL_GetResponseData(iApduHnd, ref ucApduData[0], iRspApduLen);
            // A negative fetch result is itself the error code passed to the callback.
            if (iRet < 0)
            {
                m_FedmTclApduResponseDelegate(iRet, null);
                return;
            }
            // A positive result is the number of valid bytes. Example: a reported length of 16
            // with a fetch result of 2 delivers a 2-byte array, with iError, which is the OK code
            // at this point.
            if (iRet > 0)
            {
                iRspApduLen = iRet;

                Byte[] new_ucApduData = new Byte[iRspApduLen];
                for (Int32 n = 0; n < iRspApduLen; n++)
                {
                    new_ucApduData[n] = ucApduData[n];
                }
                // dispatch response APDU
                m_FedmTclApduResponseDelegate(iError, new_ucApduData);
            }
        }
        #endregion
        #region helper functions

        /// <summary>
        /// This overload passes keep-alive off with zero idle and interval times. Its callback type
        /// is FedmNewTagDelegate, and the byte timeout is widened to Int32.
        /// </summary>
        public Int32 StartAsyncTask(Int32 TaskID, Int32 ConnectByHost, String IPAddress, Int32 IPPort, Int32 NotifyWithAck, Byte InventoryTimeout, Boolean CryptoMode, String AuthentKey, FedmNewTagDelegate cbFct)
        {
            return FedmIscReaderModule_StartAsyncTask(m_iModuleHnd, TaskID, ConnectByHost, IPAddress, IPPort, NotifyWithAck, InventoryTimeout, CryptoMode, AuthentKey, false, 0, 0, cbFct);  
        }

        /// <summary>
        /// This overload passes the keep-alive settings through and takes a
        /// FedmNewNotificationDelegate. Both overloads hand the caller's delegate straight to
        /// native code instead of routing it through a dispatcher.
        /// </summary>
        public Int32 StartAsyncTask(Int32 TaskID, Int32 ConnectByHost, String IPAddress, Int32 IPPort, Int32 NotifyWithAck, Byte InventoryTimeout, Boolean CryptoMode, String AuthentKey, Boolean KeepAlive, Int32 KeepAliveIdleTime, Int32 KeepAliveIntervalTime, FedmNewNotificationDelegate cbFct)
        {
            return FedmIscReaderModule_StartAsyncTask(m_iModuleHnd, TaskID, ConnectByHost, IPAddress, IPPort, NotifyWithAck, InventoryTimeout, CryptoMode, AuthentKey, KeepAlive, KeepAliveIdleTime, KeepAliveIntervalTime, cbFct);  
        }

        /// <summary>
        /// Cancels the running asynchronous task and returns the native result code.
        /// TriggerAsyncTask acts on the same module handle.
        /// </summary>
        public Int32 CancelAsyncTask()
        {
            return FedmIscReaderModule_CancelAsyncTask(m_iModuleHnd);
        }


        public void TriggerAsyncTask()
        {
            FedmIscReaderModule_TriggerAsyncTask(m_iModuleHnd);
        }
        
        /// <summary>
        /// Native code writes the frame into a 1024-byte buffer and returns its length, and the
        /// buffer is then trimmed. Example: a count of 7 leaves protocol as a 7-byte array.
        /// </summary>
        public Int32 BuildProtocol(Byte cmdByte, out Byte[] protocol)
        {
            protocol = new Byte[1024]; 
            Int32 cnt = FedmIscReaderModule_BuildProtocol(m_iModuleHnd, cmdByte, ref protocol[0]);
            // A negative count makes the array creation throw OverflowException, so a native error
            // code reaches the caller as an exception rather than as the return value.
            Byte[] p = new Byte[cnt];
            Array.Copy(protocol, 0, p, 0, cnt);
            protocol = p;
            // When no exception occurs, the result is always the OK code, whatever the native call
            // returned.
            return FEDM_ISC_ERRORCODE.RDR_OK;
        }

        /// <summary>
        /// The authentication type byte and the key string are passed unchanged, and the native
        /// result is returned.
        /// </summary>
        public Int32 ReaderAuthentication(Byte ucAuthentType, String sAuthentKey)
        {
            return FedmIscReaderModule_ReaderAuthentication(m_iModuleHnd, ucAuthentType, sAuthentKey);
        }

        /// <summary>
        /// Passes only the command byte. Unlike the string overload, no request or response text
        /// crosses the boundary here.
        /// </summary>
        public Int32 SendProtocol(Byte cmdByte)
        {
            return FedmIscReaderModule_SendProtocol__IB(m_iModuleHnd, cmdByte);
        }

        /// <summary>
        /// One 65537-character buffer is shared by SendProtocol, SendTransparent and
        /// ReadReaderInfo. Each clears it before use and copies its text out before returning.
        /// </summary>
        StringBuilder m_sbProtocollStringBuilder = new StringBuilder("", (256*256)+1);
        public Int32 SendProtocol(Byte ucCmdByte, String RequestPrt, out String ResponsePrt)
        {
          // The buffer is cleared so a shorter response cannot carry over characters from an
          // earlier, longer one.
          m_sbProtocollStringBuilder.Remove(0,m_sbProtocollStringBuilder.Length);
          Int32 iRet = FedmIscReaderModule_SendStringProtocol(m_iModuleHnd, ucCmdByte, RequestPrt, m_sbProtocollStringBuilder);
          ResponsePrt = m_sbProtocollStringBuilder.ToString();
          return iRet;
        }

        /// <summary>
        /// Sends the caller's protocol string. CalcChecksum becomes the native bCalcCrc flag, and
        /// the reply is copied out of the shared buffer.
        /// </summary>
        public Int32 SendTransparent(String sSndProtocol, Boolean CalcChecksum, out String sRecProtocol)
        {
          m_sbProtocollStringBuilder.Remove(0,m_sbProtocollStringBuilder.Length);
          Int32 iRet =  FedmIscReaderModule_SendTransparent(m_iModuleHnd, sSndProtocol, CalcChecksum, m_sbProtocollStringBuilder);
          sRecProtocol = m_sbProtocollStringBuilder.ToString();
          return iRet;
        }

        /// <summary>
        /// Searches for the serial baud rate on the module handle and returns the native code.
        /// </summary>
        public Int32 FindBaudRate()
        {
            return FedmIscReaderModule_FindBaudRate(m_iModuleHnd);
        }

        /// <summary>
        /// One native call serves both directions, selected by the read flag, with fileName naming
        /// the file.
        /// </summary>
        public Int32 Serialize(Boolean read, String fileName)
        {
            return FedmIscReaderModule_Serialize(m_iModuleHnd, read, fileName);
        }

        /// <summary>
        /// The two XML transfer methods take only a file name. The direction is set by which import
        /// is called.
        /// </summary>
        public Int32 TransferXmlFileToReaderCfg(String fileName)
        {
            return FedmIscReaderModule_TransferXmlFileToReaderCfg(m_iModuleHnd, fileName);
        }

        public Int32 TransferReaderCfgToXmlFile(String fileName)
        {
            return FedmIscReaderModule_TransferReaderCfgToXmlFile(m_iModuleHnd, fileName);
        }

        /// <summary>
        /// Stores the reader info text in m_readerInfoReport as well as returning the code. Later
        /// GetReaderInfoReport calls return this text until ReadReaderInfo runs again.
        /// </summary>
        public Int32 ReadReaderInfo()
        {
          m_sbProtocollStringBuilder.Remove(0,m_sbProtocollStringBuilder.Length);
          Int32 iRet = FedmIscReaderModule_ReadReaderInfo(m_iModuleHnd, m_sbProtocollStringBuilder);
          m_readerInfoReport = m_sbProtocollStringBuilder.ToString();
          return iRet;
        }

        public Int32 GetReaderInfo(Byte ucMode, out Boolean data)
        {
            // An out parameter has to be assigned before it can be passed by ref, so data gets a
            // default value first.
            data = false;
            return FedmIscReaderModule_GetReaderBoolInfo(m_iModuleHnd, ucMode, ref data);
        }

        public Int32 GetReaderInfo(Byte ucMode, Int32 iIndex, out Byte data)
        {
            data = 0;
            // Same pattern for one byte at iIndex, which starts at zero before the call.
            return FedmIscReaderModule_GetReaderByteInfo(m_iModuleHnd, ucMode, iIndex, ref data);
        }

        public Int32 GetReaderInfo(Byte ucMode, Int32 iIndex, out Byte[] data)
        {
            // The native function writes into a 16-byte temporary buffer and returns how many
            // bytes are valid.
            Byte[] ucArrayTemp = new Byte[16];

            Int32 iDataLen = FedmIscReaderModule_GetReaderByteArrayInfo(m_iModuleHnd, ucMode, iIndex, ref ucArrayTemp[0]);
            // A negative result is passed on as an error code, with data set to null.
            if (iDataLen < 0)
            {
                data = null;
                return iDataLen;
            }
            // Example: a result of 6 produces a 6-byte array holding the first 6 bytes of the
            // buffer, and the method returns the OK code.
            data = new Byte[iDataLen];
            for (Int32 n=0; n<iDataLen; n++)
            {
                data[n] = ucArrayTemp[n];
            }
            return FEDM_ISC_ERRORCODE.RDR_OK;
        }

        /// <summary>
        /// The four complete-configuration methods pass the EEPROM flag through unchanged and
        /// return the native result code.
        /// </summary>
        public Int32 ReadCompleteConfiguration(Boolean EEPROM)
        {
            return FedmIscReaderModule_ReadCompleteConfiguration(m_iModuleHnd, EEPROM);
        }

        public Int32 WriteCompleteConfiguration(Boolean EEPROM)
        {
            return FedmIscReaderModule_WriteCompleteConfiguration(m_iModuleHnd, EEPROM);
        }

        public Int32 ResetCompleteConfiguration(Boolean EEPROM)
        {
            return FedmIscReaderModule_ResetCompleteConfiguration(m_iModuleHnd, EEPROM);
        }

        public Int32 ApplyConfiguration(Boolean EEPROM)
        {
            return FedmIscReaderModule_ApplyConfiguration(m_iModuleHnd, EEPROM);
        }

        public Int32 GetData(String id, out Boolean data)
        {
            data = false;
            // The bool getter needs the same default-then-ref step as GetReaderInfo.
            return FedmIscReaderModule_GetBoolData(m_iModuleHnd, id, ref data);
        }

        public Int32 GetData(String id, out Byte data)
        {
            data = 0;
            // A fixed length of 1 reads a single byte into data.
            return FedmIscReaderModule_GetUCharData(m_iModuleHnd, id, ref data, 1);
        }

        public Int32 GetData(String id, out Byte[] data, Int32 iDataBufLen)
        {
            // The buffer size is chosen by the caller. A size of zero throws when the first
            // element is passed by reference.
            data = new Byte[iDataBufLen];
            return FedmIscReaderModule_GetUCharData(m_iModuleHnd, id, ref data[0], iDataBufLen);
        }

        /// <summary>
        /// Reads iLength bytes starting at iAddress from the memory given by iMemID, into a new
        /// array of that length.
        /// </summary>
        public Int32 GetData(Int32 iAddress, out Byte[] data, Int32 iLength, Int32 iMemID)
        {
            data = new Byte[iLength];
            return FedmIscReaderModule_GetUCharArrayData(m_iModuleHnd, iAddress, ref data[0], iLength, iMemID);
        }

        public Int32 GetData(String id, out UInt32 data)
        {
            return FedmIscReaderModule_GetIntData(m_iModuleHnd, id, out data);
        }

        public Int32 GetData(String id, out Int64 data)
        {
            return FedmIscReaderModule_GetLongData(m_iModuleHnd, id, out data);
        }

        /// <summary>
        /// The buffer is twice the count that FeHexConvert.GetByteCntOfID returns for the ID.
        /// Example: a count of 4 gives an 8-byte buffer.
        /// </summary>
        public Int32 GetData(String id, out String data)
        {
            Int32 len = FeHexConvert.GetByteCntOfID(id)*2;
            Byte[] ucDataTemp = new Byte[len];
            Int32 iRet = FedmIscReaderModule_GetStringData(m_iModuleHnd, id, ref ucDataTemp[0], len);
            // The whole buffer is decoded as ASCII, so any trailing zero bytes native code did not
            // fill become NUL characters in the string.
            data = Encoding.ASCII.GetString(ucDataTemp, 0, len);

            return iRet;
        }

        public Int32 SetData(String id, Boolean data)
        {
            return FedmIscReaderModule_SetBoolData(m_iModuleHnd, id, data);
        }

        public Int32 SetData(String id, Byte data)
        {
            return FedmIscReaderModule_SetUCharData(m_iModuleHnd, id, data);
        }

        public Int32 SetData(String id, ref Byte[] data, Int32 bufLen)
        {
            // bufLen is passed as given next to the first element. A null or empty array throws
            // before the native call.
            return FedmIscReaderModule_SetUCharArrayData(m_iModuleHnd, id, ref data[0], bufLen);
        }

        public Int32 SetData(String id, Int32 data)
        {
            // The cast keeps the bit pattern in the default unchecked context, so -1 arrives as
            // 4294967295.
            return FedmIscReaderModule_SetIntData(m_iModuleHnd, id, (UInt32) data);
        }

        public Int32 SetData(String id, Int64 data)
        {
            return FedmIscReaderModule_SetLongData(m_iModuleHnd, id, data);
        }

        public Int32 SetData(String id, String data)
        {
            // The string is marshaled as UTF-16 text, as with the other string setters.
            return FedmIscReaderModule_SetStringData(m_iModuleHnd, id, data);
        }

        public Int32 TestConfigPara(String paraName)
        {
            // Passes only the parameter name and returns the native code.
            return FedmIscReaderModule_TestConfigPara(m_iModuleHnd, paraName);
        }

        public Int32 GetConfigPara(String paraName, out Boolean data, Boolean EEPROM)
        {
            // Both value getters forward their out parameters directly together with the EEPROM
            // flag.
            return FedmIscReaderModule_GetBoolConfigPara(m_iModuleHnd, paraName, out data, EEPROM); ;
        }

        public Int32 GetConfigPara(String paraName, out Byte data, Boolean EEPROM)
        {
            return FedmIscReaderModule_GetUCharConfigPara(m_iModuleHnd, paraName, out data, EEPROM); ;
        }

        /// <summary>
        /// First looks up the parameter's access ID, then sizes the array by GetByteCntOfID of that
        /// ID, and reads exactly that many bytes.
        /// </summary>
        public Int32 GetConfigPara(String paraName, out Byte[] data, Boolean EEPROM)
        {
            StringBuilder sb = new StringBuilder("", 1024);
            FedmIscReaderModule_GetAccessID(m_iModuleHnd, paraName, sb, EEPROM);
            String id = sb.ToString();
            Int32 len = FeHexConvert.GetByteCntOfID(id);
            data = new Byte[len];
            return FedmIscReaderModule_GetUCharArrayConfigPara(m_iModuleHnd, paraName, ref data[0], len, EEPROM);
        }

        public Int32 GetConfigPara(String paraName, out UInt32 data, Boolean EEPROM)
        {
            return FedmIscReaderModule_GetUIntConfigPara(m_iModuleHnd, paraName, out data, EEPROM);
        }

        public Int32 GetConfigPara(String paraName, out Int64 data, Boolean EEPROM)
        {
            data = 0;
            return FedmIscReaderModule_GetLongConfigPara(m_iModuleHnd, paraName, out data, EEPROM);
        }

        /// <summary>
        /// Uses the same access ID lookup as the byte-array overload, but with a buffer twice the
        /// byte count. The whole buffer is decoded as ASCII, as in GetData.
        /// </summary>
        public Int32 GetConfigPara(String paraName, out String data, Boolean EEPROM)
        {
            StringBuilder sb = new StringBuilder("", 1024);
            FedmIscReaderModule_GetAccessID(m_iModuleHnd, paraName, sb, EEPROM);
            String id = sb.ToString();
            Int32 len = FeHexConvert.GetByteCntOfID(id) * 2;
            Byte[] ucDataTemp = new Byte[len];

            Int32 iRet = FedmIscReaderModule_GetStringConfigPara(m_iModuleHnd, paraName, ref ucDataTemp[0], len, EEPROM);
            data = Encoding.ASCII.GetString(ucDataTemp, 0, len);
            
            return iRet;
        }

        public Int32 SetConfigPara(String paraName, Boolean data, Boolean EEPROM)
        {
            return FedmIscReaderModule_SetBoolConfigPara(m_iModuleHnd, paraName, data, EEPROM);
        }

        public Int32 SetConfigPara(String paraName, Byte data, Boolean EEPROM)
        {
            return FedmIscReaderModule_SetUCharConfigPara(m_iModuleHnd, paraName, data, EEPROM);
        }

        public Int32 SetConfigPara(String paraName, ref Byte[] data, Int32 bufLen, Boolean EEPROM)
        {
            // The arguments are reordered so the EEPROM flag comes before bufLen, to match the
            // native signature.
            return FedmIscReaderModule_SetUCharArrayConfigPara(m_iModuleHnd, paraName, ref data[0], EEPROM, bufLen);
        }

        public Int32 SetConfigPara(String paraName, Int32 data, Boolean EEPROM)
        {
            // Negative values keep their bit pattern when cast to uint, as in SetData.
            return FedmIscReaderModule_SetUIntConfigPara(m_iModuleHnd, paraName, (uint) data, EEPROM);
        }

        public Int32 SetConfigPara(String paraName, Int64 data, Boolean EEPROM)
        {
            return FedmIscReaderModule_SetLongConfigPara(m_iModuleHnd, paraName, data, EEPROM);
        }

        public Int32 SetConfigPara(String paraName, String data, Boolean EEPROM)
        {
            return FedmIscReaderModule_SetStringConfigPara(m_iModuleHnd, paraName, data, EEPROM);
        }

        /// <summary>
        /// Only container IDs 3 and 4 get a buffer, 1024 bytes in each case. Any other ID returns
        /// -113 with data set to null, without calling native code.
        /// </summary>
        public Int32 GetByteContainer(Int32 arrayID, out Byte[] data)
        {
            switch (arrayID)
            {
                case 3:
                    data = new Byte[1024];
                    break;
                case 4:
                    data = new Byte[1024];
                    break;
                default:
                    data = null;
                    return -113;
            }

            return FedmIscReaderModule_GetUCharArrayContainer(m_iModuleHnd, arrayID, ref data[0]);
        }

        /// <summary>
        /// No length is passed, only the first element. A null or empty array throws before the
        /// call.
        /// </summary>
        public Int32 SetByteContainer(Int32 arrayID, ref Byte[] data)
        {
            Int32 error = FEDM_ISC_ERRORCODE.RDR_OK;

            error = FedmIscReaderModule_SetUCharArrayContainer(m_iModuleHnd, arrayID, ref data[0]);

            return error;
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, out Boolean data)
        {
            // Int64 data IDs are cast down to 32 bits, keeping the low bits. Example: 0x100000005
            // becomes 5.
            return FedmIscReaderModule_GetBoolTableData(m_iModuleHnd, idx, tableID, (UInt32) dataID, out data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, String dataID, out Boolean data)
        {
            // String data IDs go to separate native entry points and are not cast.
            return FedmIscReaderModule_GetBoolTableData_I(m_iModuleHnd, idx, tableID, dataID, out data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, out Byte data)
        {
            return FedmIscReaderModule_GetUCharTableData_I(m_iModuleHnd, idx, tableID, (UInt32)dataID, out data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, String dataID, out Byte data)
        {
            return FedmIscReaderModule_GetUCharTableData_IV(m_iModuleHnd, idx, tableID, dataID, out data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, out UInt32 data)
        {
            return FedmIscReaderModule_GetIntTableData_I(m_iModuleHnd, idx, tableID, (UInt32) dataID, out data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, out Int64 data)
        {
            data = 0;
            return FedmIscReaderModule_GetLongTableData(m_iModuleHnd, idx, tableID, (UInt32) dataID, out data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, out String data)
        {
            StringBuilder sb = new StringBuilder("", 1024);
            // The string is read into a 1024-character buffer, and the same capacity is passed as
            // the length.
            Int32 iRet = FedmIscReaderModule_GetStringTableData_I(m_iModuleHnd, idx, tableID, (UInt32) dataID, sb, 1024);
            data = sb.ToString();
            return iRet;
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, Boolean data)
        {
            return FedmIscReaderModule_SetBoolTableData(m_iModuleHnd, idx, tableID, (UInt32) dataID, data);
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, Byte data)
        {
            return FedmIscReaderModule_SetUCharTableData_I(m_iModuleHnd, idx, tableID, (UInt32) dataID, data);
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, UInt32 data)
        {
            // This setter and the long setter cast the ID to Int32 instead of UInt32. Both casts
            // keep the same low 32 bits.
            return FedmIscReaderModule_SetIntTableData(m_iModuleHnd, idx, tableID, (Int32) dataID, data);
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, Int64 data)
        {
            return FedmIscReaderModule_SetLongTableData(m_iModuleHnd, idx, tableID, (Int32) dataID, data);
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, ref Byte[] data, Int32 bufLen)
        {
            return FedmIscReaderModule_SetUCharTableData_III(m_iModuleHnd, idx, tableID, (UInt32) dataID, ref data[0], bufLen);
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, String data)
        {
            return FedmIscReaderModule_SetStringTableData_I(m_iModuleHnd, idx, tableID, (UInt32) dataID, data);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, Int32 Blocknr, out Byte[] data, Int32 iDataBufLen)
        {
            // Reads one block, chosen by Blocknr, into a buffer of the caller's size.
            data = new Byte[iDataBufLen];
            return FedmIscReaderModule_GetUCharTableData_II(m_iModuleHnd, idx, tableID, (UInt32) dataID, Blocknr, ref data[0],
                                                          iDataBufLen);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, out Byte[] data, Int32 iDataBufLen)
        {
            data = new Byte[iDataBufLen];
            return FedmIscReaderModule_GetUCharTableData_III(m_iModuleHnd, idx, tableID, (UInt32) dataID, ref data[0],
                                                           iDataBufLen);
        }

        public Int32 GetTableDataAddressed(Int32 idx, Int32 tableID, Int64 dataID, Int32 startAddress, Int32 numberOfBytes, out Byte[] data)
        {
            // The buffer size equals numberOfBytes and is passed twice: as the byte count to read
            // and as the buffer length.
            data = new Byte[numberOfBytes];
            return FedmIscReaderModule_GetUCharTableDataAddressed(m_iModuleHnd, idx, tableID, (Int32) dataID,
                                                                startAddress, numberOfBytes, ref data[0], numberOfBytes);
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, String dataID, out Byte[] data, Int32 iDataBufLen)
        {
            data = new Byte[iDataBufLen];
            return FedmIscReaderModule_GetUCharTableData_V(m_iModuleHnd, idx, tableID, dataID, ref data[0], iDataBufLen);
        }

        /// <summary>
        /// Works out the block length from the data ID, then reads the block through the Blocknr
        /// overload and copies it into data. IDs not listed return -118 with data set to null.
        /// </summary>
        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, Int32 blockNr, out Byte[] data)
        {
            UInt32 length = 0;
            int error = 0;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_RxCB:
                case FedmIscReaderConst.DATA_TxCB:
                    // The two CB IDs always use 4 bytes.
                    length = 4;
                    break;
                case FedmIscReaderConst.DATA_RxDB:
                case FedmIscReaderConst.DATA_TxDB:
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    // The data block length is read from the table entry's block-size field
                    // through the UInt32 overload. Any non-OK result stops the read and returns
                    // that code with data set to null.
                    error = GetTableData(idx, tableID, FedmIscReaderConst.DATA_BLOCK_SIZE, out length);
                    if (error != FEDM_ISC_ERRORCODE.RDR_OK)
                    {
                        data = null;
                        return error;
                    }
                    break;
                case FedmIscReaderConst.DATA_SEC_STATUS:
                    // The security status uses a 1-byte block.
                    length = 1;
                    break;
                default:
                    data = null;
                    return -118;
            }

            Byte[] ucData = new Byte[length];
            if (ucData == null)
            {
                data = null;
                return -119;
            }
            // data is allocated before the read, so a failed read returns an array of the correct
            // length filled with zeros, not null.
            data = new Byte[length];
            // Calls the overload with a block number and buffer length, which replaces ucData with
            // a new array of that length.
            error = GetTableData(idx, tableID, (UInt32)dataID, blockNr, out ucData, (Int32) length);
            if (error != FEDM_ISC_ERRORCODE.RDR_OK)
            {
                return error;
            }
            for (int i = 0; i < length; i++)
            {
                data[i] = ucData[i];
            }
            return error;
        }

        public Int32 GetTableData(Int32 idx, Int32 tableID, Int64 dataID, Int32 blockNr, out String data)
        {
            StringBuilder sb = new StringBuilder(1024);
            // Reads the block into a 1024-character buffer, with blockNr passed as the last native
            // argument.
            Int32 iRet = FedmIscReaderModule_GetStringTableData_II(m_iModuleHnd, idx, tableID, (UInt32) dataID, sb, 1024, blockNr);
            data = sb.ToString();
            return iRet;
        }

        /// <summary>
        /// The write length comes from the data ID, as in the matching getter, and only that many
        /// bytes of data are written. Unlike the getter, the security status ID is not accepted
        /// here and returns -118.
        /// </summary>
        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, Int32 blockNr, ref Byte[] data)
        {
            if (data == null)
            {
                return -121;
            }

            Byte[] ucData;
            UInt32 length = 0;
            Int32 i;
            Int32 error = FEDM_ISC_ERRORCODE.RDR_OK;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_RxCB:
                case FedmIscReaderConst.DATA_TxCB:
                    length = 4;
                    break;
                case FedmIscReaderConst.DATA_RxDB:
                case FedmIscReaderConst.DATA_TxDB:
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    // Only a negative result from reading the block size stops the write. A
                    // positive non-OK code continues; the write's own result is returned.
                    error = GetTableData(idx, tableID, FedmIscReaderConst.DATA_BLOCK_SIZE, out length);
                    if (error < 0)
                    {
                        return error;
                    }
                    break;
                default:
                    return -118;
            }

            // Data shorter than the block returns -105. Example: a 4-byte block with 3 bytes of
            // data is refused, while 6 bytes of data writes the first 4.
            if (data.Length < length)
            {
                return -105;
            }

            ucData = new Byte[length];
            if (ucData == null)
            {
                return -119;
            }

            for (i = 0; i < length; i++)
            {
                ucData[i] = data[i];
            }
            // The copy means native code receives exactly length bytes, whatever the size of the
            // caller's array.
            error = FedmIscReaderModule_SetUCharTableData_II(m_iModuleHnd, idx, tableID, (Int32)dataID, blockNr, ref ucData[0], (Int32)length);

            return error;
        }

        public Int32 SetTableDataAddressed(Int32 idx, Int32 tableID, Int64 dataID, Int32 startAddress, Int32 numberOfBytes, ref Byte[] data)
        {
            // numberOfBytes and the first element of data are passed as given, with no check
            // against the array's length.
            return FedmIscReaderModule_SetUCharTableDataAddressed(m_iModuleHnd, idx, tableID, (Int32) dataID,
                                                                startAddress, numberOfBytes, ref data[0]);
        }

        public Int32 SetTableData(Int32 idx, Int32 tableID, Int64 dataID, Int32 blockNr, String data)
        {
            // Writes a string into the block given by blockNr.
            return FedmIscReaderModule_SetStringTableData_II(m_iModuleHnd, idx, tableID, (UInt32) dataID, blockNr, data);
        }

        public Int32 VerifyTableData(Int32 idx, Int32 tableID, Int32 blockNr, Int32 blockCnt)
        {
            // Checks blockCnt blocks starting at blockNr for the entry at idx, and returns the
            // native code.
            return FedmIscReaderModule_VerifyTableData(m_iModuleHnd, idx, tableID, blockNr, blockCnt);
        }

        public Int32 FindTableIndex(Int32 startIdx, Int32 tableID, Int64 dataID, Boolean data)
        {
            // Each FindTableIndex overload searches from startIdx for an entry whose field matches
            // data, and returns the native result. They differ only in value type.
            return FedmIscReaderModule_FindBoolTableIndex(m_iModuleHnd, startIdx, tableID, (UInt32) dataID, data);
        }

        public Int32 FindTableIndex(Int32 startIdx, Int32 tableID, Int64 dataID, Byte data)
        {
            return FedmIscReaderModule_FindUCharTableIndex(m_iModuleHnd, startIdx, tableID, (UInt32) dataID, data);
        }

        public Int32 FindTableIndex(Int32 startIdx, Int32 tableID, Int64 dataID, Int32 data)
        {
            return FedmIscReaderModule_FindIntTableIndex(m_iModuleHnd, startIdx, tableID, (UInt32) dataID, data);
        }

        public Int32 FindTableIndex(Int32 startIdx, Int32 tableID, Int64 dataID, Int64 data)
        {
            return FedmIscReaderModule_FindLongTableIndex(m_iModuleHnd, startIdx, tableID, (UInt32) dataID, data);
        }

        public Int32 FindTableIndex(Int32 startIdx, Int32 tableID, Int64 dataID, String data)
        {
            return FedmIscReaderModule_FindStringTableIndex(m_iModuleHnd, startIdx, tableID, (UInt32) dataID, data);
        }

        public Int32 SetTableSize(Int32 tableID, Int32 size, Int32 iRxDB_BlockCount, Int32 iRxDB_BlockSize, Int32 iTxDB_BlockCount, Int32 iTxDB_BlockSize)
        {
            // The longer overload also sets the block counts and block sizes of the receive and
            // transmit data areas.
            return FedmIscReaderModule_SetTableSize_II(m_iModuleHnd, tableID, size, iRxDB_BlockCount, iRxDB_BlockSize, iTxDB_BlockCount, 
                                                    iTxDB_BlockSize); 
        }

        public Int32 SetTableSize(Int32 tableID, Int32 size)
        {
            return FedmIscReaderModule_SetTableSize_I(m_iModuleHnd, tableID, size);
        }

        /// <summary>
        /// Size and length are separate native values. SetTableLength writes the length only.
        /// </summary>
        public Int32 GetTableSize(Int32 tableID)
        {
            return FedmIscReaderModule_GetTableSize(m_iModuleHnd, tableID);
        }

        public Int32 GetTableLength(Int32 tableID)
        {
            return FedmIscReaderModule_GetTableLength(m_iModuleHnd, tableID);
        }

        public Int32 SetTableLength(Int32 tableID, Int32 length)
        {
            return FedmIscReaderModule_SetTableLength(m_iModuleHnd, tableID, length);
        }

        public Int32 ResetTable(Int32 tableID)
        {
            // Every reset passes the fixed flag value 0xFFFF0000. Callers have no way to choose
            // other flags.
            return FedmIscReaderModule_ResetTable(m_iModuleHnd, tableID, 0xFFFF0000);
        }


        public String GetReaderInfoReport()
        {
          // Returns the text stored by the last ReadReaderInfo, or null if it has not run.
          return m_readerInfoReport;
        }

        public Int32 GetHandle()
        {
            // Exposes the raw module handle, which the finalizer later sets back to zero.
            return m_iModuleHnd;
        }
        #endregion

        #endregion
    }
}
