/*
 * Wraps an ISO 14443-4 transponder session kept in the native fetclce library, identified by an
 * integer handle that the constructors create and the finalizer deletes. Apdu, Ping and Deselect
 * go through that handle. On status 0x96 they fetch a one-byte ISO error code from the native
 * response, keep it for GetLastISOErrorCode and also write it into the reader's data with SetData.
 * GetTransponderInfo takes another route: it sends reader command 0xB2 and reads the ISO table
 * entry matched by DATA_IS_SELECTED. CID and NAD settings live in fields and reach the native
 * session only when EnableCID or EnableNAD rebuilds the handle.
 */
using System.Runtime.InteropServices;

namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_4 : FedmIscTagHandler_ISO14443_3
    {
        #region members

        protected byte m_ucCID;
        protected byte m_ucNAD;
        protected bool m_bUseCID;
        protected bool m_bUseNAD;
        /// <summary>
        /// This is the native session handle. A negative value is an error code returned by
        /// FETCL_NewTransponder, and the public calls hand it back unchanged instead of calling the
        /// library.
        /// </summary>
        protected int m_iFetclHnd;
        /// <summary>
        /// Every command that gets past the handle check resets this to 0 first, so it reflects
        /// only the most recent call.
        /// </summary>
        protected byte m_ucISO14443ErrorCode;

        #endregion

        #region native functions

        [DllImport("fetclce", EntryPoint = "FETCL_Apdu", CharSet = CharSet.Unicode)]
        private static extern int FETCL_Apdu(int iFetclHnd, ref byte ReqData, int ReqLen, FeTclInit init);

        [DllImport("fetclce", EntryPoint = "FETCL_GetResponseData", CharSet = CharSet.Unicode)]
        private static extern int FETCL_GetResponseData(int iFetclHnd, ref byte RspData, int RspBufferLen);

        [DllImport("fetclce", EntryPoint = "FETCL_NewTransponder", CharSet = CharSet.Unicode)]
        private static extern int FETCL_NewTransponder(int iReaderHnd, byte BusAddress, byte CID, byte NAD, bool UseCID, bool UseNAD);

        [DllImport("fetclce", EntryPoint = "FETCL_DeleteTransponder", CharSet = CharSet.Unicode)]
        private static extern int FETCL_DeleteTransponder(int iFetclHnd);

        [DllImport("fetclce", EntryPoint = "FETCL_Ping", CharSet = CharSet.Unicode)]
        private static extern int FETCL_Ping(int iFetclHnd);

        [DllImport("fetclce", EntryPoint = "FETCL_Deselect", CharSet = CharSet.Unicode)]
        private static extern int FETCL_Deselect(int iFetclHnd);

        #endregion

        #region constructors

        public FedmIscTagHandler_ISO14443_4(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4, tabItem)
        {
            SetTagName(tabItem);
            m_iFetclHnd = 0;
            // The session starts with CID and NAD off and both values 0. Init then clears the
            // fields to match, so fields and handle agree after construction.
            m_iFetclHnd = FETCL_NewTransponder(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0, 0, false, false);
            Init();
        }

        internal FedmIscTagHandler_ISO14443_4(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            SetTagName(tabItem);
            m_iFetclHnd = 0;
            m_iFetclHnd = FETCL_NewTransponder(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0, 0, false, false);
            Init();
        }

        /// <summary>
        /// Deletes the native session only for a positive handle, so a failed creation (negative)
        /// or a handle already cleared to 0 is not passed to FETCL_DeleteTransponder.
        /// </summary>
        ~FedmIscTagHandler_ISO14443_4()
        {
            if (m_iFetclHnd > 0)
            {
                FETCL_DeleteTransponder(m_iFetclHnd);
                m_iFetclHnd = 0;
            }
        }

        /// <summary>
        /// Types 4 and 5 get the Type A and Type B names; any other transponderType leaves tagName
        /// as it was.
        /// </summary>
        private void SetTagName(FedmIsoTableItem tabItem)
        {
            if (tabItem.transponderType == 4)
            {
                tagName = "ISO 14443-4 Type A";
            }
            else if (tabItem.transponderType == 5)
            {
                tagName = "ISO 14443-4 Type B";
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Resets the CID and NAD fields and the error code but does not rebuild the native
        /// session. So after EnableCID(true), a later Init leaves IsCIDEnabled false while the
        /// handle still uses CID, until EnableCID or EnableNAD is called again.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_ucCID = 0;
            m_ucNAD = 0;
            m_bUseCID = false;
            m_bUseNAD = false;
            m_ucISO14443ErrorCode = 0;
        }

        public override byte GetLastISOErrorCode()
        {
            return m_ucISO14443ErrorCode;
        }

        /// <summary>
        /// Only stores the value; it takes effect when EnableCID or EnableNAD next rebuilds the
        /// session, so call SetCID before enabling.
        /// </summary>
        public void SetCID(byte CID)
        {
            m_ucCID = CID;
        }

        /// <summary>
        /// Rebuilds the native session with the current CID, NAD and both enable flags, then
        /// returns 0 or the negative handle on failure.
        /// </summary>
        public int EnableCID(bool Enable)
        {
            m_bUseCID = Enable;
            return RecreateTransponder();
        }

        public byte GetCID()
        {
            return m_ucCID;
        }

        public bool IsCIDEnabled()
        {
            return m_bUseCID;
        }

        public void SetNAD(byte NAD)
        {
            m_ucNAD = NAD;
        }

        public int EnableNAD(bool Enable)
        {
            m_bUseNAD = Enable;
            return RecreateTransponder();
        }

        public byte GetNAD()
        {
            return m_ucNAD;
        }

        public bool IsNADEnabled()
        {
            return m_bUseNAD;
        }

        public int GetTransponderInfo(out byte FSCI, out byte FWI, out byte DSI, out byte DRI, out byte NADSupport, out byte CIDSupport)
        {
            FSCI = 0;
            FWI = 0;
            DSI = 0;
            DRI = 0;
            NADSupport = 0;
            CIDSupport = 0;

            // Writes two values into the reader's data before sending 0xB2. The out parameters
            // stay 0 on any failure.
            iscReader.SetData("03 10 14 00 01 00 00", (byte)0x2B);
            iscReader.SetData("03 10 14 01 01 00 00", (byte)0x02);
            m_ucISO14443ErrorCode = 0;

            int status = iscReader.SendProtocol((byte)0xB2);
            if (status == 0)
            {
                // Reads the first ISO table entry matching DATA_IS_SELECTED; if there is none, the
                // call returns -115 even though the command succeeded.
                int index = iscReader.FindTableIndex(0, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_IS_SELECTED, true);
                if (index < 0)
                {
                    return -115;
                }
                iscReader.GetTableData(index, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_FSCI, out FSCI);
                iscReader.GetTableData(index, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_FWI, out FWI);
                iscReader.GetTableData(index, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_DSI, out DSI);
                iscReader.GetTableData(index, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_DRI, out DRI);
                iscReader.GetTableData(index, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_NAD, out NADSupport);
                iscReader.GetTableData(index, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_CID, out CIDSupport);
            }
            else if (status == 0x96)
            {
                // Reads the error byte from the same reader data address that Apdu and
                // HandleIsoError write to, so GetLastISOErrorCode works the same on both routes.
                iscReader.GetData("03 10 11 27 01 00 00", out m_ucISO14443ErrorCode);
            }
            return status;
        }

        public int Apdu(byte[] RequestData, out byte[] ResponseData)
        {
            ResponseData = null;
            if (m_iFetclHnd < 0)
            {
                return m_iFetclHnd;
            }

            byte[] buffer = new byte[2048];
            m_ucISO14443ErrorCode = 0;

            // Passes a reference to element 0 so the native code sees the array's bytes; an empty
            // RequestData throws IndexOutOfRangeException here.
            int status = FETCL_Apdu(m_iFetclHnd, ref RequestData[0], RequestData.Length, null);
            // Status 0x96 is not returned yet, because its error byte still has to be fetched from
            // the response data.
            if (status != 0 && status != 0x96)
            {
                return status;
            }

            int length = FETCL_GetResponseData(m_iFetclHnd, ref buffer[0], 2048);
            if (length < 0)
            {
                return length;
            }
            if (length == 0)
            {
                // A call that reports success with no bytes becomes -109, so a 0 return always
                // comes with a non-empty ResponseData.
                return -109;
            }

            // On 0x96 the first response byte is the ISO error code, and ResponseData stays null.
            if (status == 0x96)
            {
                m_ucISO14443ErrorCode = buffer[0];
                iscReader.SetData("03 10 11 27 01 00 00", m_ucISO14443ErrorCode);
                return status;
            }

            ResponseData = new byte[length];
            for (int i = 0; i < length; i++)
            {
                ResponseData[i] = buffer[i];
            }
            return 0;
        }

        public int Ping()
        {
            if (m_iFetclHnd < 0)
            {
                return m_iFetclHnd;
            }
            m_ucISO14443ErrorCode = 0;
            int status = FETCL_Ping(m_iFetclHnd);
            return HandleIsoError(status);
        }

        public int Deselect()
        {
            if (m_iFetclHnd < 0)
            {
                return m_iFetclHnd;
            }
            m_ucISO14443ErrorCode = 0;
            int status = FETCL_Deselect(m_iFetclHnd);
            return HandleIsoError(status);
        }

        #endregion

        #region private methods

        private int RecreateTransponder()
        {
            if (m_iFetclHnd > 0)
            {
                FETCL_DeleteTransponder(m_iFetclHnd);
            }
            m_iFetclHnd = FETCL_NewTransponder(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), m_ucCID, m_ucNAD, m_bUseCID, m_bUseNAD);
            if (m_iFetclHnd < 0)
            {
                return m_iFetclHnd;
            }
            return 0;
        }

        /// <summary>
        /// Handles 0x96 the same way as Apdu but with a one-byte buffer; any other status,
        /// including 0, passes through unchanged.
        /// </summary>
        private int HandleIsoError(int status)
        {
            if (status == 0x96)
            {
                byte[] buffer = new byte[1];
                int length = FETCL_GetResponseData(m_iFetclHnd, ref buffer[0], 1);
                if (length < 0)
                {
                    return length;
                }
                if (length == 0)
                {
                    return -109;
                }
                m_ucISO14443ErrorCode = buffer[0];
                iscReader.SetData("03 10 11 27 01 00 00", m_ucISO14443ErrorCode);
            }
            return status;
        }

        #endregion
    }
}
