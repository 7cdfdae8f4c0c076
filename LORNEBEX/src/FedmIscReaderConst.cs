using System;

namespace LORNEBEX
{
    /// <summary>
    /// Constants of <see cref="IFedmIscReader"/>
    /// </summary>
    public struct FedmIscReaderConst
    {
        /// <summary>
        /// The communication data table of BRM protocol
        /// </summary>
        public const int BRM_TABLE = 1;

        /// <summary>
        /// The communication data table of ISO protocol
        /// </summary>
        public const int ISO_TABLE = 2;

        /// <summary>
        /// Transponder type
        /// </summary>
        public const long DATA_TRTYPE = 0x08000001L;

        #region transponder serial number (optional since non-ISO protocol is used)

        /// <summary>
        /// Transponder serial number (maximum 32 hex digits)
        /// </summary>
        public const long DATA_SNR = 0x08000002L;

        /// <summary>
        /// Length of transponder serial number in bytes (1 to 255)
        /// </summary>
        public const long DATA_SNR_LEN = 0x08000003L;

        #endregion

        #region EPC identifier

        /// <summary>
        /// EPC identifier
        /// </summary>
        public const long DATA_EPC = 0x08000004L;

        /// <summary>
        /// EPC header
        /// </summary>
        public const long DATA_EPC_HEADER = 0x08000005L;

        /// <summary>
        /// EPC domain
        /// </summary>
        public const long DATA_EPC_DOMAIN = 0x08000006L;

        /// <summary>
        /// EPC object
        /// </summary>
        public const long DATA_EPC_OBJECT = 0x08000007L;

        /// <summary>
        /// EPC serial number
        /// </summary>
        public const long DATA_EPC_SNR = 0x08000008L;

        /// <summary>
        /// EPC tag type
        /// </summary>
        public const long DATA_EPC_TYPE = 0x0800000aL;

        #endregion

        /// <summary>
        /// Application family identifier
        /// </summary>
        public const long DATA_AFI = 0x0800000bL;

        /// <summary>
        /// Data storage format identifier
        /// </summary>
        public const long DATA_DSFID = 0x0800000cL;

        /// <summary>
        /// Memory size
        /// </summary>
        public const long DATA_MEM_SIZE = 0x0800000dL;

        /// <summary>
        /// IC reference
        /// </summary>
        public const long DATA_IC_REF = 0x0800000eL;

        /// <summary>
        /// Transponder information (serial number, informations field of protocol ...)
        /// </summary>
        public const long DATA_TRINFO = 0x0800000fL;

        /// <summary>
        /// Transponder optional info (byte 1 of response frame, ...)
        /// </summary>
        public const long DATA_OPTINFO = 0x08000010L;

        /// <summary>
        /// Maximum frame size according to the PCD
        /// </summary>
        public const long DATA_FSCI = 0x08000011L;

        /// <summary>
        /// Frame waiting time
        /// </summary>
        public const long DATA_FWI = 0x08000012L;

        /// <summary>
        /// Sending divisor
        /// </summary>
        public const long DATA_DSI = 0x08000013L;

        /// <summary>
        /// Receiving divisor
        /// </summary>
        public const long DATA_DRI = 0x08000014L;

        /// <summary>
        /// Node address (only valid if CNR != 14)
        /// </summary>
        public const long DATA_NAD = 0x08000015L;

        /// <summary>
        /// Card identifier (only valid if CNR != 14)
        /// </summary>
        public const long DATA_CID = 0x08000016L;

        /// <summary>
        /// Transponder protocol information
        /// </summary>
        public const long DATA_PROTOINFO = 0x08000017L;

        /// <summary>
        /// The 16-bit protocol control bits of EPC CL1G2 transponder( available bit denotes to within the reading) 
        /// </summary>
        public const long DATA_EPC_CL1_GEN2_PC = 0x08000018L;

        /// <summary>
        /// The length of memory size in KByte
        /// </summary>
        public const long DATA_MEM_SIZE_LEN = 0x08000019L;

        /// <summary>
        /// The chip identifier
        /// </summary>
        public const long DATA_CHIP_ID = 0x08000020L;

        /// <summary>
        /// Receive data buffer
        /// </summary>
        public const long DATA_RxDB = 0x04000001L;

        /// <summary>
        /// Transmit data buffer
        /// </summary>
        public const long DATA_TxDB = 0x04000002L;

        /// <summary>
        /// Secure status
        /// </summary>
        public const long DATA_SEC_STATUS = 0x04000003L;

        /// <summary>
        /// The number of available bytes within the receiving data buffer (maximum 32 KByte)
        /// </summary>
        public const long DATA_BLOCK_SIZE = 0x04000004L;

        /// <summary>
        /// The value for getting or setting
        /// </summary>
        public const long DATA_VALUE = 0x04000005L;

        /// <summary>
        /// Number of physical antennas connected at the reader device
        /// </summary>
        public const long DATA_ANT_COUNT = 0x04000008L;

        /// <summary>
        /// Antenna status of all antennas
        /// </summary>
        public const long DATA_ANT_STATUS = 0x04000009L;

        /// <summary>
        /// Signal strength of the received antenna data
        /// </summary>
        public const long DATA_ANT_RSSI = 0x0400000aL;

        /// <summary>
        /// Receive data command buffer
        /// </summary>
        public const long DATA_RxCB = 0x02000001L;

        /// <summary>
        /// Transmit data command buffer
        /// </summary>
        public const long DATA_TxCB = 0x02000002L;

        /// <summary>
        /// Timer in milliseconds
        /// </summary>
        public const long DATA_TIMER = 0x01000001L;

        /// <summary>
        /// Database start address
        /// </summary>
        public const long DATA_DB_ADR = 0x01000002L;

        /// <summary>
        /// Database number
        /// </summary>
        public const long DATA_DBN = 0x01000003L;

        /// <summary>
        /// Antenna number
        /// </summary>
        public const long DATA_ANT_NR = 0x01000004L;

        /// <summary>
        /// Date for RTC functions
        /// </summary>
        public const long DATA_DATE = 0x01000005L;

        /// <summary>
        /// Value of the digital inputs as a bit field
        /// </summary>
        public const long DATA_INPUT = 0x01000006L;

        /// <summary>
        /// State of the communication link
        /// </summary>
        public const long DATA_STATE = 0x01000007L;

        /// <summary>
        /// MAC address of the reader device
        /// </summary>
        public const long DATA_MAC_ADR = 0x01000008L;

        /// <summary>
        /// Predicative function to check, if block size has been set by an anticollision command
        /// </summary>
        public const long DATA_IS_BLOCK_SIZE_SET = 0x80000001L;

        /// <summary>
        /// Checks, if a transponder is selected
        /// </summary>
        public const long DATA_IS_SELECTED = 0x80000002L;

        /// <summary>
        /// Predicative function to check, if transponder serial number has been loaded by an anticollision command
        /// </summary>
        public const long DATA_IS_SNR = 0x80000003L;

        /// <summary>
        /// Verify that the transponder response contains a valid EPC identifier
        /// </summary>
        public const long DATA_IS_EPC = 0x80000004L;

        /// <summary>
        /// Verify that the transponder response contains a valid AFI
        /// </summary>
        public const long DATA_IS_AFI = 0x80000005L;

        /// <summary>
        /// Verify that the transponder response contains a valid DSFID
        /// </summary>
        public const long DATA_IS_DSFID = 0x80000006L;

        /// <summary>
        /// Verify that the transponder response contains valid transponder information
        /// </summary>
        public const long DATA_IS_TRINFO = 0x80000007L;

        /// <summary>
        /// Verify that the transponder response contains valid transponder proprietary information
        /// </summary>
        public const long DATA_IS_SYSINFO = 0x80000008L;

        /// <summary>
        /// Predicative function to check, if reader device DB has been initialized successfully with <see cref="FedmIscReaderCore.InitDB"/>
        /// </summary>
        public const long DATA_IS_DB = 0x80000009L;

        /// <summary>
        /// Predicative function to check, if device RTC has been read or set successfully
        /// </summary>
        public const long DATA_IS_TIMER = 0x8000000aL;

        /// <summary>
        /// Predicative function to check, if antenna is the one that is performaning the reading
        /// </summary>
        public const long DATA_IS_ANT_NR = 0x8000000bL;

        /// <summary>
        /// Verify that DATA_DATE is valid
        /// </summary>
        public const long DATA_IS_DATE = 0x8000000cL;

        /// <summary>
        /// Verify that the transponder response contains valid anticollision information
        /// </summary>
        public const long DATA_IS_ISO14443_4_INFO = 0x8000000dL;

        /// <summary>
        /// Verify that the transponder responses contains valid input information
        /// </summary>
        public const long DATA_IS_INPUT = 0x8000000eL;

        /// <summary>
        /// Verify that the transponder response contains valid RSSI information
        /// </summary>
        public const long DATA_IS_RSSI = 0x8000000fL;

        /// <summary>
        /// Verify that DATA_MAC_ADR is valid
        /// </summary>
        public const long DATA_IS_MAC_ADR = 0x80000010L;

        /// <summary>
        /// All parameters
        /// </summary>
        public const long DATA_ALL = 0xffff0000L;

        /// <summary>
        /// Receive data buffer with filtered 96bit EPC memory bank 
        /// </summary>
        /// <remarks>
        /// The serial number of the filtered memory bank is always located at the first block of database memory location from data buffer (for example <see cref="IFedmIscReader.GetDataByteArray"/>)  
        /// The filtered data is already formated as the serial number number (for example <see cref="IFedmIscReader.GetDataHexString"/>)
        /// </remarks> 
        public const long DATA_RxDB_EPC_BANK = 0x04001001L;

        /// <summary>
        /// Transmit data buffer with 96bit EPC memory bank to be filtered
        /// </summary>
        /// <remarks>
        /// The serial number to be filtered must be aligned at the first block of database memory location including the clip bits, for example <see cref="IFedmIscReader.SetDataByteArray"/> or <see cref="IFedmIscReader.SetDataHexString"/>
        /// </remarks>
        public const long DATA_TxDB_EPC_BANK = 0x04001002L;

        /// <summary>
        /// Receive data buffer with filtered TID memory bank
        /// </summary>
        /// <remarks>
        /// The serial number of the filtered memory bank is always located at the first block of database memory location from data buffer (for example <see cref="IFedmIscReader.GetDataByteArray"/>)
        /// </remarks>
        public const long DATA_RxDB_TID_BANK = 0x04001003L;

        /// <summary>
        /// Transmit data buffer with TID memory bank to be filtered
        /// </summary>
        /// <remarks>
        /// The serial number to be filtered must be aligned at the first block of database memory location including the clip bits, for example <see cref="IFedmIscReader.SetDataByteArray"/>
        /// </remarks>
        public const long DATA_TxDB_TID_BANK = 0x04001004L;

        /// <summary>
        /// Receive data buffer with filtered Reserved memory bank
        /// </summary>
        /// <remarks>
        /// The serial number of the filtered memory bank is always located at the first block of database memory location from data buffer (for example <see cref="IFedmIscReader.GetDataByteArray"/>)
        /// </remarks>   
        public const long DATA_RxDB_RES_BANK = 0x04001005L;

        /// <summary>
        /// Transmit data buffer with Reserved memory bank to be filtered
        /// </summary>
        /// <remarks>
        /// The serial number to be filtered must be aligned at the first block of database memory location including the clip bits, for example <see cref="IFedmIscReader.SetDataByteArray"/>
        /// </remarks>
        public const long DATA_TxDB_RES_BANK = 0x04001006L;

        /// <summary>
        /// Motorola Semiconductors
        /// </summary>
        public const int ISO_MFR_MOTOROLA = 0x01;

        /// <summary>
        /// STMicroelectronics
        /// </summary>
        public const int ISO_MFR_STM = 0x02;

        /// <summary>
        /// Hitachi, Ltd
        /// </summary>
        public const int ISO_MFR_HITACHI = 0x03;

        /// <summary>
        /// Philips Semiconductors, also known as NXP Semiconductors 
        /// </summary>
        public const int ISO_MFR_PHILIPS = 0x04;

        /// <summary>
        /// NXP Semiconductors
        /// </summary>
        public const int ISO_MFR_NXP = 0x04;

        /// <summary>
        /// Infineon Technologies AG
        /// </summary>
        public const int ISO_MFR_INFINEON = 0x05;

        /// <summary>
        /// Cylink
        /// </summary>
        public const int ISO_MFR_CYLINK = 0x06;

        /// <summary>
        /// Texas Instruments
        /// </summary>
        public const int ISO_MFR_TI = 0x07;

        /// <summary>
        /// Fujitsu Limited
        /// </summary>
        public const int ISO_MFR_FUJITSU = 0x08;

        /// <summary>
        /// Matsushita Electronics Corporation
        /// </summary>
        public const int ISO_MFR_MATSUSHITA = 0x09;

        /// <summary>
        /// NEC
        /// </summary>
        public const int ISO_MFR_NEC = 0x0a;

        /// <summary>
        /// Oki Semiconductor
        /// </summary>
        public const int ISO_MFR_OKI = 0x0b;

        /// <summary>
        /// Toshiba Corporation
        /// </summary>
        public const int ISO_MFR_TOSHIBA = 0x0c;

        /// <summary>
        /// Mitsubishi Electric Corporation
        /// </summary>
        public const int ISO_MFR_MITSUBISHI = 0x0d;

        /// <summary>
        /// Samsung Electronics Co. Ltd
        /// </summary>
        public const int ISO_MFR_SAMSUNG = 0x0e;

        /// <summary>
        /// Hyundai Electronics Industries Co. Ltd
        /// </summary>
        public const int ISO_MFR_HYUNDAI = 0x0f;

        /// <summary>
        /// LG-Semiconductors Co. Ltd
        /// </summary>
        public const int ISO_MFR_LG = 0x10;

        /// <summary>
        /// Emosyn-EM Microelectronics
        /// </summary>
        public const int ISO_MFR_EMOSYN_EM = 0x11;

        /// <summary>
        /// INSIDE Technology
        /// </summary>
        public const int ISO_MFR_INSIDE = 0x12;

        /// <summary>
        /// ORGA Kartensysteme GmbH
        /// </summary>
        public const int ISO_MFR_ORGA = 0x13;

        /// <summary>
        /// SHARP Corporation
        /// </summary>
        public const int ISO_MFR_SHARP = 0x14;

        /// <summary>
        /// ATMEL
        /// </summary>
        public const int ISO_MFR_ATMEL = 0x15;

        /// <summary>
        /// EM Microelectronic-Marin SA
        /// </summary>
        public const int ISO_MFR_EM = 0x16;

        /// <summary>
        /// KSW Microtec GmbH
        /// </summary>
        public const int ISO_MFR_KSW = 0x17;

        /// <summary>
        /// ZMD AG
        /// </summary>
        public const int ISO_MFR_ZMD = 0x18;

        /// <summary>
        /// XICOR, Inc.
        /// </summary>
        public const int ISO_MFR_XICOR = 0x19;

        /// <summary>
        /// Sony Corporation
        /// </summary>
        public const int ISO_MFR_SONY = 0x1a;

        /// <summary>
        /// Malaysia Microelectronic
        /// </summary>
        public const int ISO_MFR_MALAYSIA = 0x1b;

        /// <summary>
        /// Emosyn
        /// </summary>
        public const int ISO_MFR_EMOSYN = 0x1c;

        /// <summary>
        /// Shanghai Fudan Microelectronics Co. Ltd.
        /// </summary>
        public const int ISO_MFR_SHANGHAI_FUDAN = 0x1d;

        /// <summary>
        /// Magellan Technology Pty Limited
        /// </summary>
        public const int ISO_MFR_MAGELLAN = 0x1e;

        /// <summary>
        /// Melexis NV BO
        /// </summary>
        public const int ISO_MFR_MELEXIS = 0x1f;

        /// <summary>
        /// Renesas Technology Corp.
        /// </summary>
        public const int ISO_MFR_RENESAS = 0x20;

        /// <summary>
        /// TAGSYS
        /// </summary>
        public const int ISO_MFR_TAGSYS = 0x21;

        /// <summary>
        /// Transcore
        /// </summary>
        public const int ISO_MFR_TRANSCORE = 0x22;

        /// <summary>
        /// Shanghai belling corp., ltd.
        /// </summary>
        public const int ISO_MFR_SHANGHAI_BELLING = 0x23;

        /// <summary>
        /// Masktech Germany GmbH
        /// </summary>
        public const int ISO_MFR_MASKTECH = 0x24;

        /// <summary>
        /// Innovision Research and Technology Plc
        /// </summary>
        public const int ISO_MFR_INNOVISION = 0x25;

        /// <summary>
        /// Hitachi ULSI Systems Co., Ltd.
        /// </summary>
        public const int ISO_MFR_HITACHI_ULSI = 0x26;

        /// <summary>
        /// Cypak AB 
        /// </summary>
        public const int ISO_MFR_CYPAK = 0x27;

        /// <summary>
        /// Ricoh 
        /// </summary>
        public const int ISO_MFR_RICOH = 0x28;

        /// <summary>
        /// ASK 
        /// </summary>
        public const int ISO_MFR_ASK = 0x29;

        /// <summary>
        /// Unicore Microsystems, LLC
        /// </summary>
        public const int ISO_MFR_UNICORE = 0x2a;

        /// <summary>
        /// Dallas Semiconductor/Maxim 
        /// </summary>
        public const int ISO_MFR_MAXIM = 0x2b;

        /// <summary>
        /// Impinj, Inc. 
        /// </summary>
        public const int ISO_MFR_IMPINJ = 0x2c;

        /// <summary>
        /// RightPlug Alliance 
        /// </summary>
        public const int ISO_MFR_RIGHTPLUG = 0x2d;

        /// <summary>
        /// Broadcom Corporation
        /// </summary>
        public const int ISO_MFR_BROADCOM = 0x2e;

        /// <summary>
        /// MStar Semiconductor, Inc
        /// </summary>
        public const int ISO_MFR_MSTAR = 0x2f;

        /// <summary>
        /// eeDar Technology Inc. 
        /// </summary>
        public const int ISO_MFR_EEDAR = 0x30;

        /// <summary>
        /// RFIDsec 
        /// </summary>
        public const int ISO_MFR_RFIDSEC = 0x31;

        /// <summary>
        /// Schweizer Electronic AG 
        /// </summary>
        public const int ISO_MFR_SCHWEIZER = 0x32;

        /// <summary>
        /// AMIC Technology Corp 
        /// </summary>
        public const int ISO_MFR_AMIC = 0x33;

        /// <summary>
        /// Mikron JSC
        /// </summary>
        public const int ISO_MFR_MIKRON_JSC = 0x34;

        /// <summary>
        /// Fraunhofer Institute of Photonic Microsystems 
        /// </summary>
        public const int ISO_MFR_FRAUNHOFER_IPMS = 0x35;

        /// <summary>
        /// IDS Microchip AG 
        /// </summary>
        public const int ISO_MFR_IDS = 0x36;

        /// <summary>
        /// Kovio 
        /// </summary>
        public const int ISO_MFR_KOVO = 0x37;

        /// <summary>
        /// HMT Microelectronic
        /// </summary>
        public const int ISO_MFR_HMT = 0x38;

        /// <summary>
        /// Silicon Craft Technology Public Co., Ltd 
        /// </summary>
        public const int ISO_MFR_SILICON_CRAFT = 0x39;

        /// <summary>
        /// Advanced Film Device Inc. 
        /// </summary>
        public const int ISO_MFR_ADV_FILM_DEV = 0x3a;

        /// <summary>
        /// Nitecrest Ltd 
        /// </summary>
        public const int ISO_MFR_NITECREST = 0x3b;

        /// <summary>
        /// Verayo Inc. 
        /// </summary>
        public const int ISO_MFR_VERAYO = 0x3c;

        /// <summary>
        /// HID Global 
        /// </summary>
        public const int ISO_MFR_HID = 0x3d;

        /// <summary>
        /// Productivity Engineering Gmbh 
        /// </summary>
        public const int ISO_MFR_PROD_ENG = 0x3e;

        /// <summary>
        /// Austriamicrosystems AG
        /// </summary>
        public const int ISO_MFR_AUSTRIA_MICRO = 0x3f;

        /// <summary>
        /// Gemalto SA
        /// </summary>
        public const int ISO_MFR_GEMALTO = 0x40;

        /// <summary>
        /// Renesas Electronics Corporation
        /// </summary>
        public const int ISO_MFR_RENESAS_ELECTR = 0x41;

        /// <summary>
        /// 3Alogics Inc
        /// </summary>
        public const int ISO_MFR_3ALOGICS = 0x42;

        /// <summary>
        /// Top TroniQ Asia Limited
        /// </summary>
        public const int ISO_MFR_TOP_TRONIQ = 0x43;

        /// <summary>
        /// Gentag Inc
        /// </summary>
        public const int ISO_MFR_GENTAG = 0x44;

        /// <summary>
        /// Motorola Semiconductors
        /// </summary>
        public const string MOTOROLA = "Motorola";

        /// <summary>
        /// STMicroelectronics
        /// </summary>
        public const string STM = "STMicroelectronics SA";

        /// <summary>
        /// Hitachi, Ltd
        /// </summary>
        public const string HITACHI = "Hitachi, Ltd";

        /// <summary>
        /// Philips Semiconductors, also known as NXP Semiconductors 
        /// </summary>
        public const string NXP = "NXP Semiconductors";

        /// <summary>
        /// Infineon Technologies AG
        /// </summary>
        public const string INFINEON = "Infineon Technologies AG";

        /// <summary>
        /// Cylink
        /// </summary>
        public const string CYLINK = "Cylink";

        /// <summary>
        /// Texas Instruments
        /// </summary>
        public const string TI = "Texas Instruments";

        /// <summary>
        /// Fujitsu Limited
        /// </summary>
        public const string FUJITSU = "Fujitsu Limited";

        /// <summary>
        /// Matsushita Electronics Corporation
        /// </summary>
        public const string MATSUSHITA = "Matsushita Electronics Corporation";

        /// <summary>
        /// NEC
        /// </summary>
        public const string NEC = "NEC";

        /// <summary>
        /// Oki Semiconductor
        /// </summary>
        public const string OKI = "OKI Electric Industry Co. Ltd";

        /// <summary>
        /// Toshiba Corporation
        /// </summary>
        public const string TOSHIBA = "Toshiba Corporation";

        /// <summary>
        /// Mitsubishi Electric Corporation
        /// </summary>
        public const string MITSUBISHI = "Mitsubishi Electric Corporation";

        /// <summary>
        /// Samsung Electronics Co. Ltd
        /// </summary>
        public const string SAMSUNG = "Samsung Electronics Co. Ltd";

        /// <summary>
        /// Hyundai Electronics Industries Co. Ltd
        /// </summary>
        public const string HYUNDAI = "Hyundai Electronics Industries Co. Ltd";

        /// <summary>
        /// LG-Semiconductors Co. Ltd
        /// </summary>
        public const string LG = "LG-Semiconductors Co. Ltd";

        /// <summary>
        /// Emosyn-EM Microelectronics
        /// </summary>
        public const string EMOSYN_EM = "Emosyn-EM Microelectronics";

        /// <summary>
        /// INSIDE Technology
        /// </summary>
        public const string INSIDE = "INSIDE Technology";

        /// <summary>
        /// ORGA Kartensysteme GmbH
        /// </summary>
        public const string ORGA = "ORGA Kartensysteme GmbH";

        /// <summary>
        /// SHARP Corporation
        /// </summary>
        public const string SHARP = "SHARP Corporation";

        /// <summary>
        /// ATMEL
        /// </summary>
        public const string ATMEL = "ATMEL";

        /// <summary>
        /// EM Microelectronic-Marin SA
        /// </summary>
        public const string EM = "EM Microelectronic-Marin SA";

        /// <summary>
        /// KSW Microtec GmbH
        /// </summary>
        public const string KSW = "KSW Microtec GmbH";

        /// <summary>
        /// ZMD AG
        /// </summary>
        public const string ZMD = "ZMD AG";

        /// <summary>
        /// XICOR, Inc.
        /// </summary>
        public const string XICOR = "XICOR, Inc.";

        /// <summary>
        /// Sony Corporation
        /// </summary>
        public const string SONY = "Sony Corporation";

        /// <summary>
        /// Malaysia Microelectronic
        /// </summary>
        public const string MALAYSIA = "Malaysia Microelectronic Solutions Sdn. Bhd";

        /// <summary>
        /// Emosyn
        /// </summary>
        public const string EMOSYN = "Emosyn";

        /// <summary>
        /// Shanghai Fudan Microelectronics Co. Ltd.
        /// </summary>
        public const string SHANGHAI_FUDAN = "Shanghai Fudan Microelectronics Co. Ltd.";

        /// <summary>
        /// Magellan Technology Pty Limited
        /// </summary>
        public const string MAGELLAN = "Magellan Technology Pty Limited";

        /// <summary>
        /// Melexis NV BO
        /// </summary>
        public const string MELEXIS = "Melexis NV BO";

        /// <summary>
        /// Renesas Technology Corp.
        /// </summary>
        public const string RENESAS = "Renesas Technology Corp.";

        /// <summary>
        /// TAGSYS
        /// </summary>
        public const string TAGSYS = "TAGSYS";

        /// <summary>
        /// Transcore
        /// </summary>
        public const string TRANSCORE = "Transcore";

        /// <summary>
        /// Shanghai belling corp., ltd.
        /// </summary>
        public const string SHANHAI_BELLING = "Shanghai belling corp., ltd.";

        /// <summary>
        /// Masktech Germany GmbH
        /// </summary>
        public const string MASKTECH = "Masktech Germany GmbH";

        /// <summary>
        /// Innovision Research and Technology Plc
        /// </summary>
        public const string INNOVISION = "Innovision Research and Technology Plc";

        /// <summary>
        /// Hitachi ULSI Systems Co., Ltd.
        /// </summary>
        public const string HITACHI_ULSI = "Hitachi ULSI Systems Co., Ltd.";

        /// <summary>
        /// Cypak AB 
        /// </summary>
        public const string CYPAK = "Cypak AB";

        /// <summary>
        /// Ricoh 
        /// </summary>
        public const string RICOH = "Ricoh";

        /// <summary>
        /// ASK 
        /// </summary>
        public const string ASK = "ASK";

        /// <summary>
        /// Unicore Systems
        /// </summary>
        public const string UNICORE = "Unicore Microsystems, LLC";

        /// <summary>
        /// Dallas Semiconductor/Maxim 
        /// </summary>
        public const string MAXIM = "Dallas Semiconductor/Maxim";

        /// <summary>
        /// Impinj, Inc. 
        /// </summary>
        public const string IMPINJ = "Impinj, Inc.";

        /// <summary>
        /// RightPlug Alliance 
        /// </summary>
        public const string RIGHTPLUG = "RightPlug Alliance";

        /// <summary>
        /// Broadcom Corporation
        /// </summary>
        public const string BROADCOM = "Broadcom Corporation";

        /// <summary>
        /// MStar Semiconductor, Inc
        /// </summary>
        public const string MSTAR = "MStar Semiconductor, Inc";

        /// <summary>
        /// eeDar Technology Inc. 
        /// </summary>
        public const string EEDAR = "eeDar Technology Inc.";

        /// <summary>
        /// RFIDsec 
        /// </summary>
        public const string RFIDSEC = "RFIDsec";

        /// <summary>
        /// Schweizer Electronic AG 
        /// </summary>
        public const string SCHWEIZER = "Schweizer Electronic AG";

        /// <summary>
        /// Mikron JSC
        /// </summary>
        public const string MIKRON_JSC = "Mikron JSC";

        /// <summary>
        /// AMIC Technology Corp 
        /// </summary>
        public const string AMIC = "AMIC Technology Corp";

        /// <summary>
        ///  Kovio 
        /// </summary>
        public const string KOVO = "Kovo";

        /// <summary>
        /// Fraunhofer Institute of Photonic Microsystems 
        /// </summary>
        public const string FRAUNHOFER_IPMS = "Fraunhofer Institute of Photonic Microsystems";

        /// <summary>
        /// IDS Microchip AG
        /// </summary>
        public const string IDS = "IDS Microchip AG";

        /// <summary>
        /// HMT Microelectronic
        /// </summary>
        public const string HMT = "HMT Microelectronic";

        /// <summary>
        /// Silicon Craft Technology Public Co Ltd 
        /// </summary>
        public const string SILICAN_CRAFT = "Silicon Craft Technology";

        /// <summary>
        /// Advanced Film Device Inc 
        /// </summary>
        public const string ADV_FILM_DEV = "Advanced Film Device Inc.";

        /// <summary>
        /// Nitecrest Ltd 
        /// </summary>
        public const string NITECREST = "Nitecrest Ltd";

        /// <summary>
        /// Verayo Inc.
        /// </summary>
        public const string VERAYO = "Verayo Inc.";

        /// <summary>
        /// HID Global
        /// </summary>
        public const string HID = "HID Global";

        /// <summary>
        /// Productivity Engineering Gmbh 
        /// </summary>
        public const string PROD_ENG = "Productivity Engineering Gmbh";

        /// <summary>
        /// Austriamicrosystems AG
        /// </summary>
        public const string AUSTRIA_MICRO = "Austriamicrosystems AG";

        /// <summary>
        /// Gemalto SA
        /// </summary>
        public const string GEMALTO = "Gemalto SA";

        /// <summary>
        /// Renesas Electronics Corporation
        /// </summary>
        public const string RENESAS_ELECTR = "Renesas Electronics Corporation";

        /// <summary>
        /// 3Alogics Inc
        /// </summary>
        public const string _3ALOGICS = "3Alogics Inc";

        /// <summary>
        /// Top TroniQ Asia Limited
        /// </summary>
        public const string TOP_TRONIQ = "Top TroniQ Asia Limited";

        /// <summary>
        /// Gentag Inc
        /// </summary>
        public const string GENTAG = "Gentag Inc";

        /// <summary>
        /// ISO 14443-3: (Transponder) Default after reset (switching on the power) and REQUEST-A / WAKE-UP-A command                  
        /// ISO 14443-3: (Transponder) Default after REQUEST-B / WAKE-UP-B without adress (ALL) 
        /// ISO 15693: Transponder in quiet state responses to commands where addressed by UID is set 
        /// ISO 15693: The addressed (UID) transponder executes the command 
        /// ISO 15693: The adress flag requires that the UID field is present.        
        /// ICLASS: No UID in Response from transponder        
        /// ISO 18000-3 M3: The content of the UID is ignored in this mode, and transponders respond regardless of the content of their UID meory        
        /// Innovatron Type B
        /// </summary>
        public const int ISO_MODE_NONADR = 0;

        /// <summary>
        /// ISO 14443-3: (Transponder) After triggering REQUEST-A / WAKE-UP-A with addressing (ADR) 
        /// ISO 14443-3: (Transponder) After REQUEST-B / WAKE-UP-B with addressing (ADR) 
        /// ISO 15693: Transponder in quiet state responses if UID field is present 
        /// ISO 15693: Transponder in ready state responses if the UID field is present 
        /// ICLASS: (Transponder) Response with UID is generated 
        /// ISO 18000-3: (Transponder) Transponders within A-Field execute the command 
        /// ISO 18000-3 M3: The content of the UID is considered in this mode
        /// </summary>
        public const int ISO_MODE_ADR = 1;

        /// <summary>
        /// ISO 14443-3: (Transponder) After SELECT of transponder (have to checked in response!!) 
        /// ISO 15693: Transponder in selected state executes the command (no UID necessary) 
        /// ICLASS: (Transponder) Response with UID is generated  
        /// ISO 18000-3: (Transponder) The selected transponder executes the command 
        /// ISO 18000-3: Same behaviour as addressed mode! 
        /// </summary>
        public const int ISO_MODE_SEL = 2;

        /// <summary>
        /// ISO 15693: Inventory shall be executed in AFI select mode and the response shall not contain a UID 
        /// ICLASS: Read Block command with multi-read of config block in application zones forbidden [Config CRC error] 
        /// ICLASS: Write Block command with Write-Lock of config block in application zones  [Update Err7:0=0x4D] 
        /// ISO 18000-3: In A/B blocked sessions transponders shall not respond to repeated read commands 
        /// ISO 18000-3: Forbid application zones 
        /// </summary>
        public const int ISO_MODE_SEC = 8;

        /// <summary>
        /// ISO 15093: Same as ISO_MODE_SEC 
        /// ICLASS: Write Block command with Write-Lock of block 00 (forbidden when enabling Read-Protect Mode)  [Update Err7:0=0x4E] 
        /// ISO 18000-3: Same as ISO_MODE_SEC 
        /// </summary>
        public const int ISO_MODE_WR_NE = 8;

        /// <summary>
        /// ICLASS: Response UID is in the LSB-first order 
        /// ISO 18000: Response contains B2 UID 16-bit checksum mode is included 
        /// Innovatron Type B
        /// </summary>
        public const int ISO_MODE_UID_LF = 0x10;

        /// <summary>
        /// ISO 18000-3 M3: Antenna field optimisation shall be carried out 
        /// </summary>
        public const int ISO_MODE_ANT = 0x10;

        /// <summary>
        /// ICLASS: Read Block command with config included, only application zones 
        /// ICLASS: App state response included [Sel Err7:0=AppState] 
        /// </summary>
        public const int ISO_MODE_CINF = 0x20;

        /// <summary>
        /// ISO 18000-3 M3: Extended address mode with 64-Bit  
        /// </summary>
        public const int ISO_MODE_EXT_ADR = 0x20;

        /// <summary>
        /// ISO 18000-3: Tag session shall operate in presence check mode 
        /// </summary>
        public const int ISO_MODE_PRESC = 0x20;

        /// <summary>
        /// ISO 15693: (Transponder) Transponder extracts internal drive strength from command  
        /// </summary>
        public const int ISO_MODE_DRV_SEL = 0x40;

        /// <summary>
        /// ISO 18000-3 M3: Notification mode shall be used 
        /// </summary>
        public const int ISO_MODE_NOTIFY = 0x40;

        /// <summary>
        /// ISO 14443 Layer 3: Response contains parameters of transponder proprietary protocol
        /// </summary>
        /// <remarks>Stset bit if there are more item to receive</remarks>
        public const int ISO_MODE_MORE = 0x80;

        /// <summary>
        /// Device type: ID ISC.M02
        /// </summary>
        public const int TYPE_ISCM02 = 31;

        /// <summary>
        /// Device type: ID ISC.M02.M8
        /// </summary>
        public const int TYPE_ISCM02_M8 = 33;

        /// <summary>
        /// Device type: ID ISC.LR200
        /// </summary>
        public const int TYPE_ISCLR200 = 41;

        /// <summary>
        /// Device type: ID ISC.LR2000
        /// </summary>
        public const int TYPE_ISCLR2000 = 42;

        /// <summary>
        /// Device type: ID ISC.LR2500-B
        /// </summary>
        public const int TYPE_ISCLR2500_B = 43;

        /// <summary>
        /// Device type: ID ISC.LR2500-A
        /// </summary>
        public const int TYPE_ISCLR2500_A = 44;

        /// <summary>
        /// Device type: ID ISC.LR1002
        /// </summary>
        public const int TYPE_ISCLR1002 = 45;

        /// <summary>
        /// Device type: ID ISC.PRH101
        /// </summary>
        public const int TYPE_ISCPRH101 = 60;

        /// <summary>
        /// Device type: ID ISC.PRH101-USB
        /// </summary>
        public const int TYPE_ISCPRH101_U = 61;

        /// <summary>
        /// Device type: ID ISC.PRH102
        /// </summary>
        public const int TYPE_ISCPRH102 = 63;

        /// <summary>
        /// Device type: ID ISC.PRH100
        /// </summary>
        public const int TYPE_ISCPRH100 = 72;

        /// <summary>
        /// Device type: ID ISC.PRH100-USB
        /// </summary>
        public const int TYPE_ISCPRH100_U = 71;

        /// <summary>
        /// Device type: ID ISC.MR100
        /// </summary>
        public const int TYPE_ISCMR100 = 74;

        /// <summary>
        /// Device type: ID ISC.MR100-USB
        /// </summary>
        public const int TYPE_ISCMR100_U = 73;

        /// <summary>
        /// Device type: ID ISC.PR100
        /// </summary>
        public const int TYPE_ISCPR100 = 74;

        /// <summary>
        /// Device type: ID ISC.MR200
        /// </summary>
        public const int TYPE_ISCMR200 = 75;

        /// <summary>
        /// Device type: ID ISC.MR101
        /// </summary>
        public const int TYPE_ISCMR101 = 76;

        /// <summary>
        /// Device type: ID ISC.MR102
        /// </summary>
        public const int TYPE_ISCMR102 = 77;

        /// <summary>
        /// Device type: ID ISC.MR101-U
        /// </summary>
        public const int TYPE_ISCMR101_U = 78;

        //-----------------------
        // new 13.56 MHz CPR devices
        //-----------------------

        /// <summary>
        /// Device type: ID CPR.M02
        /// </summary>
        public const int TYPE_CPRM02 = 80;

        /// <summary>
        /// Device type: ID CPR.02
        /// </summary>
        public const int TYPE_CPR02 = 81;

        /// <summary>
        /// Device type: ID CPR40.xx-U
        /// </summary>
        public const int TYPE_CPR40_XX_U = 82;

        /// <summary>
        /// Device type: ID CPR40.xx
        /// </summary>
        public const int TYPE_CPR40_XX = 83;

        /// <summary>
        /// Device type: ID CPR50.xx
        /// </summary>
        public const int TYPE_CPR50_XX = 84;

        /// <summary>
        /// Device type: ID CPR44.xx
        /// </summary>
        public const int TYPE_CPR44_XX = 85;

        /// <summary>
        /// Device type: ID CPR30.xx
        /// </summary>
        public const int TYPE_CPR30_XX = 86;

        /// <summary>
        /// Device type: ID CPR52.xx
        /// </summary>
        public const int TYPE_CPR52_XX = 87;

        /// <summary>
        /// Device type: ID CPR.04-USB
        /// </summary>
        public const int TYPE_CPR04_U = 88;

        /// <summary>
        /// Device type: ID CPR46.xx
        /// </summary>
        public const int TYPE_CPR46_XX = 89;

        /// <summary>
        /// Device type: ID ISC.UM02
        /// </summary>
        public const int TYPE_ISCUM02 = 50;

        /// <summary>
        /// Device type: ID ISC.MRU102
        /// </summary>
        public const int TYPE_ISCMRU102 = 54;

        /// <summary>
        /// Device type: ID ISC.MRU200
        /// </summary>
        public const int TYPE_ISCMRU200 = 55;

        /// <summary>
        /// Device type: ID ISC.LRU1000
        /// </summary>
        public const int TYPE_ISCLRU1000 = 92;

        /// <summary>
        /// Device type: ID ISC.LRU2000
        /// </summary>
        public const int TYPE_ISCLRU2000 = 93;

        /// <summary>
        /// Device type: ID ISC.LRU3000
        /// </summary>
        public const int TYPE_ISCLRU3000 = 94;

        /// <summary>
        /// Device type: ID MAX50.xx
        /// </summary>
        public const int TYPE_MAX50_XX = 100;

        /// <summary>
        /// Device type: ID ISC.PRHD102
        /// </summary>
        public const int TYPE_ISCPRHD102 = 62;

        /// <summary>
        /// Device name: ID ISC.M02
        /// </summary>
        public const string NAME_ISCM02 = "ID ISC.M02";

        /// <summary>
        /// Device name: ID ISC.M02.M8
        /// </summary>
        public const string NAME_ISCM02_M8 = "ID ISC.M02.M8";

        /// <summary>
        /// Device name: ID ISC.LR200
        /// </summary>
        public const string NAME_ISCLR200 = "ID ISC.LR200";

        /// <summary>
        /// Device name: ID ISC.LR2000
        /// </summary>
        public const string NAME_ISCLR2000 = "ID ISC.LR2000";

        /// <summary>
        /// Device name: ID ISC.LR2500-A
        /// </summary>
        public const string NAME_ISCLR2500_A = "ID ISC.LR2500-A";

        /// <summary>
        /// Device name: ID ISC.LR2500-B
        /// </summary>
        public const string NAME_ISCLR2500_B = "ID ISC.LR2500-B";

        /// <summary>
        /// Device name: ID ISC.LR1002
        /// </summary>
        public const string NAME_ISCLR1002 = "ID ISC.LR1002";

        /// <summary>
        /// Device name: ID ISC.PRH101-USB
        /// </summary>
        public const string NAME_ISCPRH101_U = "ID ISC.PRH101-U";

        /// <summary>
        /// Device name: ID ISC.PRH101
        /// </summary>
        public const string NAME_ISCPRH101 = "ID ISC.PRH101";

        /// <summary>
        /// Device name: ID ISC.PRH102
        /// </summary>
        public const string NAME_ISCPRH102 = "ID ISC.PRH102";

        /// <summary>
        /// Device name: ID ISC.PRH100-USB
        /// </summary>
        public const string NAME_ISCPRH100_U = "ID ISC.PRH100-U";

        /// <summary>
        /// Device name: ID ISC.PRH100
        /// </summary>
        public const string NAME_ISCPRH100 = "ID ISC.PRH100";

        /// <summary>
        /// Device name: ID ISC.MR100-USB
        /// </summary>
        public const string NAME_ISCMR100_U = "ID ISC.MR100-U";

        /// <summary>
        /// Device name: ID ISC.MR100
        /// </summary>
        public const string NAME_ISCMR100 = "ID ISC.MR100";

        /// <summary>
        /// Device name: ID ISC.PR100
        /// </summary>
        public const string NAME_ISCPR100 = "ID ISC.PR100";
        /// <summary>
        /// Device name: ID ISC.MR200
        /// </summary>
        public const string NAME_ISCMR200 = "ID ISC.MR200";

        /// <summary>
        /// Device name: ID ISC.MR101
        /// </summary>
        public const string NAME_ISCMR101 = "ID ISC.MR101";

        /// <summary>
        /// Device name: ID ISC.MR102
        /// </summary>
        public const string NAME_ISCMR102 = "ID ISC.MR102";

        /// <summary>
        /// Device name: ID ISC.MR101-U
        /// </summary>
        public const string NAME_ISCMR101_U = "ID ISC.MR101-U";

        /// <summary>
        /// Device name: ID CPR.M02
        /// </summary>
        public const string NAME_CPRM02 = "ID CPR.M02";

        /// <summary>
        /// Device name: ID CPR.02
        /// </summary>
        public const string NAME_CPR02 = "ID CPR.02";

        /// <summary>
        /// Device name: ID CPR30.xx
        /// </summary>
        public const string NAME_CPR30_XX = "ID CPR30.xx";

        /// <summary>
        /// Device name: ID CPR40.xx-U
        /// </summary>
        public const string NAME_CPR40_XX_U = "ID CPR40.xx-U";

        /// <summary>
        /// Device name: ID CPR40.xx
        /// </summary>
        public const string NAME_CPR40_XX = "ID CPR40.xx";

        /// <summary>
        /// Device name: ID CPR44.xx
        /// </summary>
        public const string NAME_CPR44_XX = "ID CPR44.xx";

        /// <summary>
        /// Device name: ID CPR.04-USB
        /// </summary>
        public const string NAME_CPR04_U = "ID CPR.04-USB";

        /// <summary>
        /// Device name: ID CPR50.xx
        /// </summary>
        public const string NAME_CPR50_XX = "ID CPR50.xx";

        /// <summary>
        /// Device name: ID CPR52.xx
        /// </summary>
        public const string NAME_CPR52_XX = "ID CPR52.xx";

        /// <summary>
        /// Device name: ID MAX50.xx
        /// </summary>
        public const string NAME_MAX50_XX = "ID MAX50.xx";

        /// <summary>
        /// Device name: ID ISC.UM02
        /// </summary>
        public const string NAME_ISCUM02 = "ID ISC.UM02";

        /// <summary>
        /// Device name: ID ISC.MRU102
        /// </summary>
        public const string NAME_ISCMRU102 = "ID ISC.MRU102";

        /// <summary>
        /// Device name: ID ISC.MRU200
        /// </summary>
        public const string NAME_ISCMRU200 = "ID ISC.MRU200";

        /// <summary>
        /// Device name: ID ISC.LRU1000
        /// </summary>
        public const string NAME_ISCLRU1000 = "ID ISC.LRU1000";

        /// <summary>
        /// Device name: ID ISC.LRU2000
        /// </summary>
        public const string NAME_ISCLRU2000 = "ID ISC.LRU2000";

        /// <summary>
        /// Device name: ID ISC.LRU3000
        /// </summary>
        public const string NAME_ISCLRU3000 = "ID ISC.LRU3000";

        /// <summary>
        /// Device name: ID ISC.PRHD102
        /// </summary>
        public const string NAME_ISCPRHD102 = "ID ISC.PRHD102";

        /// <summary>
        /// Transponder type ICODE1
        /// </summary>
        public const int TR_TYPE_ICODE1 = 0x00;

        /// <summary>
        /// Transponder type TAG-IT Mode 0 
        /// </summary>
        public const int TR_TYPE_TAGIT = 0x01;

        /// <summary>
        /// Transponder type IOS15693 
        /// </summary>
        public const int TR_TYPE_ISO15693 = 0x03;

        /// <summary>
        /// Transponder type IOS14443 TypeA 
        /// </summary>
        public const int TR_TYPE_ISO14443A = 0x04;

        /// <summary>
        /// Transponder type IOS14443 TypeB 
        /// </summary>
        public const int TR_TYPE_ISO14443B = 0x05;

        /// <summary>
        /// Transponder type EPC class 1 
        /// </summary>
        public const int TR_TYPE_EPC = 0x06;

        /// <summary>
        /// Transponder type ICODE UID  12(16 in unaligned memory mode) byte UID
        /// </summary>
        public const int TR_TYPE_ICODE_UID = 0x07;

        /// <summary>
        /// Transponder type Innovision Jewel tag proprietary protocol
        /// </summary>
        public const int TR_TYPE_JEWEL = 0x08;

        /// <summary>
        /// Transponder type ISO/IEC 18000-3 mode 3
        /// </summary>
        public const int TR_TYPE_ISO18000_3M3 = 0x09;

        /// <summary>
        /// Transponder type ST SR176
        /// </summary>
        public const int TR_TYPE_STM_SR176 = 0x0a;

        /// <summary>
        /// Transponder type ST SRI512, SRIX4K, SRI4K, SRI2K, (parameter: any)
        /// </summary>
        public const int TR_TYPE_STM_SRIxx = 0x0b;

        /// <summary>
        /// Transponder type Microchip MCRFxxx (parameter 1-63)
        /// </summary>
        public const int TR_TYPE_MCRFxxx = 12;

        /// <summary>
        /// Transponder type keyboard
        /// </summary>
        public const int TR_TYPE_KEYBOARD = 0x0e;

        /// <summary>
        /// Transponder type Innovatron Radio Protocol for contactless Systems
        /// </summary>
        public const int TR_TYPE_INNOVATRON = 16;

        /// <summary>
        /// ASK ISO-Type B 
        /// </summary>
        public const int TR_TYPE_ASK_CTx = 17;

        /// <summary>
        /// Transponder type ISO/IEC 18000-6 type A
        /// </summary>
        public const int TR_TYPE_ISO18000_6_A = 0x80;

        /// <summary>
        /// Transponder type ISO/IEC 18000-6 type B
        /// </summary>
        public const int TR_TYPE_ISO18000_6_B = 0x81;

        /// <summary>
        /// EM4222 transponders  
        /// </summary>
        public const int TR_TYPE_EM4222 = 0x83;

        /// <summary>
        /// EPC Gen.2 class 1 
        /// </summary>
        public const int TR_TYPE_EPC_CLASS1_GEN2 = 0x84;

        /// <summary>
        /// EPC class 0  
        /// </summary>
        public const int TR_TYPE_EPC_CLASS0 = 0x88;

        /// <summary>
        /// EPC class 1 
        /// </summary>
        public const int TR_TYPE_EPC_CLASS1_GEN1 = 0x89;

        /// <summary>
        /// EPC type 1
        /// </summary>
        public const int EPC_TYPE_1 = 0;

        /// <summary>
        /// EPC type 2
        /// </summary>
        public const int EPC_TYPE_2 = 1;

        /// <summary>
        /// EPC type 3
        /// </summary>
        public const int EPC_TYPE_3 = 2;

        /// <summary>
        /// EPC type 4
        /// </summary>
        public const int EPC_TYPE_4 = 3;
    }
}
