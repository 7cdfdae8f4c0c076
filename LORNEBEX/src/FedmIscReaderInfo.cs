/*
 * Holds a reader's identification and capability values as plain public fields, with flags that
 * record which info modes have been filled in. Nothing here talks to the reader; other code writes
 * the fields and sets the matching IsMode flag. The getters turn multi-byte arrays into numbers,
 * reading index 0 as the most significant byte. Each getter returns 0 while the mode that supplies
 * its array has not been marked as read. A free-form report string can also be stored and fetched
 * back.
 */
namespace LORNEBEX
{
    public class FedmIscReaderInfo
    {
        #region members

        public byte RfcDevVer;
        public byte RfcHwType;
        public byte ReaderType;
        public byte AccDevVer;
        public byte AccHwType;
        public byte AccEmbAppDevVer;
        public byte UsbcDevVer;
        public byte UsbcHwType;
        public byte FpgaDevVer;
        public byte FpgaHwType;
        public byte SelfTest;
        public byte CprFctTemplate;
        public byte CprFctList0;
        public byte CprFctList1;
        public byte CprFctList2;
        public byte CprioHwVer;
        public byte CprioNoOfInputs;
        public byte CprioNoOfOutputs;
        public byte CprioNoOfRelays;
        public byte CprioNoOfSignalers;
        public byte RfcFrequency;
        public byte RfcPortTypes;
        public byte RfcInfo;
        public byte NoOfSlots;
        public byte LanFlags;
        public byte WlanFlags;
        public byte NoOfInputs;
        public byte NoOfOutputs;
        public byte NoOfRelays;
        public byte NoOfPeopleCounter;

        /// <summary>
        /// Each getter below returns 0 while the flag for the mode that supplies its bytes is
        /// false, so a zero result can mean either an unread mode or a real value of 0; set a flag
        /// only after the fields of that mode are written.
        /// </summary>
        public bool IsMode0x00Read;
        public bool IsMode0x01Read;
        public bool IsMode0x02Read;
        public bool IsMode0x03Read;
        public bool IsMode0x04Read;
        public bool IsMode0x05Read;
        public bool IsMode0x06Read;
        public bool IsMode0x07Read;
        public bool IsMode0x08Read;
        public bool IsMode0x10Read;
        public bool IsMode0x11Read;
        public bool IsMode0x12Read;
        public bool IsMode0x40Read;
        public bool IsMode0x41Read;
        public bool IsMode0x50Read;
        public bool IsMode0x51Read;
        public bool IsMode0x52Read;
        public bool IsMode0x53Read;
        public bool IsMode0x54Read;
        public bool IsMode0x55Read;
        public bool IsMode0x56Read;
        public bool IsMode0x57Read;
        public bool IsMode0x60Read;
        public bool IsMode0x61Read;
        public bool IsMode0x80Read;
        public bool IsRfcFrequency;

        /// <summary>
        /// Holds only the last string passed to AddReport, and is null until AddReport is first
        /// called.
        /// </summary>
        private string m_sReport;

        /// <summary>
        /// Every array has a fixed length chosen here, and code that copies reader data into them
        /// must stay within it; the getters read the 2- and 4-byte arrays big-endian.
        /// </summary>
        public byte[] RfcSwVer = new byte[2];
        public byte[] RfcTrType = new byte[2];
        public byte[] RfcRxBufferSize = new byte[2];
        public byte[] RfcTxBufferSize = new byte[2];
        public byte[] RfcUhfTrType = new byte[2];
        public byte[] AccSwVer = new byte[2];
        public byte[] AccEmbAppSwVer = new byte[2];
        public byte[] UsbcSwVer = new byte[2];
        public byte[] FpgaSwVer = new byte[2];
        public byte[] DecoderType = new byte[5];
        public byte[] FwIdentifier = new byte[10];
        public byte[] BootSwVer = new byte[2];
        public byte[] KeybStatus = new byte[2];
        public byte[] KeybSwVer = new byte[2];
        public byte[] KeybHwVer = new byte[2];
        public byte[] CprioSwVer = new byte[2];
        public byte[] RfcSupportedTagDriver = new byte[14];
        public byte[] RfcHwInfo = new byte[2];
        public byte[] RfcDHw = new byte[2];
        public byte[] RfcAHw = new byte[2];
        public byte[] SlotInfo = new byte[4];
        public byte[] NoOfCfgPages = new byte[2];
        public byte[] CfgReadPermissions = new byte[16];
        public byte[] CfgWritePermissions = new byte[16];
        public byte[] LanMac = new byte[6];
        public byte[] LanIpV4 = new byte[4];
        public byte[] LanIpV6 = new byte[16];
        public byte[] LanNetmaskV4 = new byte[4];
        public byte[] LanNetmaskV6 = new byte[16];
        public byte[] LanGatewayV4 = new byte[4];
        public byte[] LanGatewayV6 = new byte[16];
        public byte[] WlanMac = new byte[6];
        public byte[] WlanIpV4 = new byte[4];
        public byte[] WlanIpV6 = new byte[16];
        public byte[] WlanNetmaskV4 = new byte[4];
        public byte[] WlanNetmaskV6 = new byte[16];
        public byte[] WlanGatewayV4 = new byte[4];
        public byte[] WlanGatewayV6 = new byte[16];
        public byte[] RfcDevID = new byte[4];
        public byte[] RfcLicenseCustom = new byte[4];
        public byte[] RfcLicenseFw = new byte[2];
        public byte[] RfcLicenseTrType = new byte[2];
        public byte[] RfcLicenseFct = new byte[2];
        public byte[] RfcLicenseUhfTrType = new byte[2];
        public byte[] RfcLicenseUhfFct = new byte[2];

        #endregion

        /// <summary>
        /// A new byte array already holds zeros, so the only loop that leaves a value other than
        /// the default is the one that fills RfcSupportedTagDriver with 0xFF.
        /// </summary>
        public FedmIscReaderInfo()
        {
            for (int i = 0; i < 2; i++)
            {
                RfcSwVer[i] = 0;
                RfcTrType[i] = 0;
                RfcUhfTrType[i] = 0;
                RfcRxBufferSize[i] = 0;
                RfcTxBufferSize[i] = 0;
                AccSwVer[i] = 0;
                AccEmbAppSwVer[i] = 0;
                UsbcSwVer[i] = 0;
                FpgaSwVer[i] = 0;
                BootSwVer[i] = 0;
                RfcHwInfo[i] = 0;
                RfcDHw[i] = 0;
                RfcAHw[i] = 0;
                NoOfCfgPages[i] = 0;
                RfcLicenseFw[i] = 0;
                RfcLicenseTrType[i] = 0;
                RfcLicenseFct[i] = 0;
                RfcLicenseUhfTrType[i] = 0;
                RfcLicenseUhfFct[i] = 0;
                KeybStatus[i] = 0;
                KeybSwVer[i] = 0;
                KeybHwVer[i] = 0;
                CprioSwVer[i] = 0;
            }

            for (int i = 0; i < 4; i++)
            {
                RfcDevID[i] = 0;
                RfcLicenseCustom[i] = 0;
                LanIpV4[i] = 0;
                LanNetmaskV4[i] = 0;
                LanGatewayV4[i] = 0;
                WlanIpV4[i] = 0;
                WlanNetmaskV4[i] = 0;
                WlanGatewayV4[i] = 0;
                SlotInfo[i] = 0;
            }

            for (int i = 0; i < 5; i++)
            {
                DecoderType[i] = 0;
            }

            for (int i = 0; i < 6; i++)
            {
                LanMac[i] = 0;
                WlanMac[i] = 0;
            }

            for (int i = 0; i < 10; i++)
            {
                FwIdentifier[i] = 0;
            }

            for (int i = 0; i < 14; i++)
            {
                // Every one of the 14 entries starts at 0xFF, unlike all other arrays here, which
                // start at 0.
                RfcSupportedTagDriver[i] = 0xFF;
            }

            for (int i = 0; i < 16; i++)
            {
                CfgReadPermissions[i] = 0;
                CfgWritePermissions[i] = 0;
                LanIpV6[i] = 0;
                LanNetmaskV6[i] = 0;
                LanGatewayV6[i] = 0;
                WlanIpV6[i] = 0;
                WlanNetmaskV6[i] = 0;
                WlanGatewayV6[i] = 0;
            }
        }

        /// <summary>
        /// Combines the two bytes high byte first, so {0x01, 0x00} gives (1 &lt;&lt; 8) + 0 = 256.
        /// Returns 0 until IsMode0x01Read is set, even if the bytes were already written.
        /// </summary>
        public uint GetRfcRxBufferSize()
        {
            if (!IsMode0x01Read)
            {
                return 0u;
            }
            return ((uint)RfcRxBufferSize[0] << 8) + RfcRxBufferSize[1];
        }

        /// <summary>
        /// Uses the same layout and gate as GetRfcRxBufferSize: {0x00, 0x80} gives 128, and the
        /// result is 0 while IsMode0x01Read is false.
        /// </summary>
        public uint GetRfcTxBufferSize()
        {
            if (!IsMode0x01Read)
            {
                return 0u;
            }
            return ((uint)RfcTxBufferSize[0] << 8) + RfcTxBufferSize[1];
        }

        /// <summary>
        /// Packs the four bytes into one value with index 0 highest, so {0x00, 0x01, 0x02, 0x03}
        /// gives 0x00010203 = 66051. The uint casts keep the shifted high byte unsigned, so a value
        /// of 0x80 or more in index 0 does not give a negative intermediate. Returns 0 unless
        /// IsMode0x80Read is set.
        /// </summary>
        public uint GetDeviceID()
        {
            if (!IsMode0x80Read)
            {
                return 0u;
            }
            return ((uint)RfcDevID[0] << 24) + ((uint)RfcDevID[1] << 16) + ((uint)RfcDevID[2] << 8) + RfcDevID[3];
        }

        /// <summary>
        /// Replaces any earlier report rather than appending to it; passing null clears it.
        /// </summary>
        public void AddReport(string sReport)
        {
            m_sReport = sReport;
        }

        public string GetReport()
        {
            return m_sReport;
        }

        /// <summary>
        /// Either of two modes, 0x40 or 0x41, supplies the page count, so the value is returned
        /// when at least one of their flags is set; {0x00, 0x40} gives 64 pages.
        /// </summary>
        public uint GetNoOfCfgPages()
        {
            if (!IsMode0x40Read && !IsMode0x41Read)
            {
                return 0u;
            }
            return ((uint)NoOfCfgPages[0] << 8) + NoOfCfgPages[1];
        }
    }
}
