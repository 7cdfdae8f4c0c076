/*
 * Stores the data for one transponder entry and exposes it through keyed get and set calls that
 * return an int status. Most accessors come in pairs: a string form maps a name such as "DATA_AFI"
 * to a FedmIscReaderConst value and forwards it to a numeric form. The numeric form does the work
 * in a switch and returns FEDM_ERROR_NO_ERROR or a negative literal code. Block data sits in byte
 * buffers addressed as block number times the stored blockSize, so blockSize must be set before
 * block reads and writes mean anything. The raw uid bytes feed EPC field decoding, the
 * manufacturer lookups and CreateTagHandler, which picks or keeps a tag handler for the current
 * transponderType.
 */
using System;
using System.Collections.Generic;

namespace LORNEBEX
{
    /// ################################################################################
    /// Transponder data of the ISO table
    /// ################################################################################
    public class FedmIsoTableItem : FedmTableItem
    {
        internal const string identifier = "ISO";
        /// <summary>
        /// The data and bank getters and setters accept a single block only when its last byte
        /// index stays below the matching size. For example, with blockSize 4, TxDB block 2047 ends
        /// at byte 8191 and is accepted, while block 2048 is refused.
        /// </summary>
        public const int TABLE_SEC_STATUS_SIZE = 256;
        public const int TABLE_TxDB_SIZE = 8192;
        public const int TABLE_RxDB_SIZE = 8192;
        /// <summary>
        /// GetRSSI uses this as the cap on antCount: a count above 8 gives an empty result instead
        /// of indexing past the antenna arrays.
        /// </summary>
        public const int TABLE_MAX_ANTENNA = 8;
        public const int TABLE_EPC_BANK_SIZE = 256;
        public const int TABLE_TID_BANK_SIZE = 256;
        public const int TABLE_RES_BANK_SIZE = 256;

        // ####################################################
        // public member variables
        // #################################################### 
        public byte transponderType;
        /// <summary>
        /// Selects the EPC bit layout. 0x00 reads a 12-byte uid split as 8, 28, 24 and 36 bits for
        /// header, domain, object class and serial. 0x01, 0x02 and 0x03 read 8 bytes split as
        /// 2+21+17+24, 2+15+13+34 and 2+26+13+23 bits. Any other value makes the decoders return 0
        /// and DATA_EPC hand back a null array.
        /// </summary>
        internal byte epcType;
        /// <summary>
        /// Raw transponder number, read without a null test almost everywhere it is used.
        /// GetSerialNumberAsLong and SetSerialNumber(long) need at least 8 bytes, EPC type 0x00
        /// decoding needs 12, and the ISO 15693 handler choice reads up to uid[3].
        /// </summary>
        public byte[] uid;
        public byte DsfID;
        /// <summary>
        /// For transponderType 0x04, bit 0x04 makes GetISO14443AManufacturer take the manufacturer
        /// byte from uid[9], provided the uid has at least 10 bytes.
        /// </summary>
        public byte trInfo;
        /// <summary>
        /// For transponderType 0x04 when the trInfo route does not apply, a nonzero value in the
        /// low two bits makes GetISO14443AManufacturer use uid[7].
        /// </summary>
        public byte optInfo;
        public byte protoInfo;
        public byte chipID;
        public byte IDDT;
        public byte AFI;
        /// <summary>
        /// Only the low 16 bits leave through DATA_MEM_SIZE, high byte first.
        /// </summary>
        public long memSize;
        public byte ICRef;
        /// <summary>
        /// Bytes per block for every TxDB, RxDB and bank access that takes only a block number;
        /// block n starts at byte n * blockSize. It stays 0 until a DATA_BLOCK_SIZE write, and
        /// while it is 0 the byte-array block reads return empty arrays with success.
        /// </summary>
        public byte blockSize;
        /// <summary>
        /// Number of valid leading entries in antNumber, antStatus and antRSSI. GetRSSI reads
        /// indices 0 to antCount-1 only, and treats 0 or anything above TABLE_MAX_ANTENNA as no
        /// data.
        /// </summary>
        internal byte antCount;
        public byte FSCI;
        public byte FWI;
        public byte DSI;
        public byte DRI;
        public byte NAD;
        public byte CID;
        public byte productCode;
        public byte fabCode;
        public byte appCode;
        public byte embedderCode;
        public byte verlog;
        public byte config;
        public byte[] atr;
        internal uint DESFire_Value;

        /// <summary>
        /// Gates DATA_TRTYPE in IsDataValid. For the transponder types listed there, it also gates
        /// DATA_SNR, DATA_DSFID, DATA_TRINFO and DATA_OPTINFO. The getters themselves never test
        /// it.
        /// </summary>
        public bool isUid;
        /// <summary>
        /// Must be true before EPC parts can be read. The EPC getters return -143 while it is
        /// false, and the private EPC decoders return -143 as their value.
        /// </summary>
        internal bool isEpc;
        public bool isAFI;
        public bool isSysInfo;
        public bool isISO14443_4Info;
        /// <summary>
        /// GetRSSI returns an empty dictionary while this is false, whatever the antenna arrays
        /// hold.
        /// </summary>
        public bool isRSSI;
        /// <summary>
        /// Every DATA_BLOCK_SIZE write sets this, whichever value type is used, and it can also be
        /// written directly. IsDataValid reports it for both DATA_BLOCK_SIZE and
        /// DATA_IS_BLOCK_SIZE_SET.
        /// </summary>
        public bool isBlockSizeSet;
        public bool isSelected;

        /// <summary>
        /// Passed to every tag handler built in CreateTagHandler and CreateTagHandler_ISO15693.
        /// </summary>
        internal FedmIscReader iscReader;
        /// <summary>
        /// Null until CreateTagHandler runs. Afterwards it is replaced only when the transponder
        /// type calls for a handler with a different tagHandlerType; otherwise the same object is
        /// kept and re-initialised with Init().
        /// </summary>
        internal LORNEBEX.TagHandler.FedmIscTagHandler tagHandler;
        internal uint tabIndex;

        /// <summary>
        /// One status byte per block, read through DATA_SEC_STATUS. That read is bounded by this
        /// array's own length, so it follows whatever block count the second constructor was given.
        /// </summary>
        internal byte[] securityStatus = new byte[TABLE_SEC_STATUS_SIZE];
        /// <summary>
        /// Outgoing block data. VerifyDataBlocks compares it byte for byte with rxPubData at the
        /// same offsets.
        /// </summary>
        internal byte[] txPubData = new byte[TABLE_TxDB_SIZE];              //send
        internal byte[] rxPubData = new byte[TABLE_RxDB_SIZE];              //receive
        /// <summary>
        /// Four configuration blocks of four bytes each. DATA_TxCB and DATA_RxCB address them by
        /// index 0 to 3 and ignore blockSize.
        /// </summary>
        internal byte[][] txCfgData = new byte[4][];            //send
        internal byte[][] rxCfgData = new byte[4][];            //receive
        /// <summary>
        /// The bank buffers use the same blockSize as TxDB and RxDB, so with blockSize 4 a 256-byte
        /// bank holds single blocks 0 to 63.
        /// </summary>
        internal byte[] txDB_EpcBank = new byte[TABLE_EPC_BANK_SIZE];       //data to be written to the transponder EPC bank
        internal byte[] rxDB_EpcBank = new byte[TABLE_EPC_BANK_SIZE];       //EPC bank data
        internal byte[] txDB_TidBank = new byte[TABLE_TID_BANK_SIZE];       //data to be written to the transponder TID bank
        internal byte[] rxDB_TidBank = new byte[TABLE_TID_BANK_SIZE];       //TID bank data
        internal byte[] txDB_ResBank = new byte[TABLE_RES_BANK_SIZE];       //data to be written to the transponder reserved bank
        internal byte[] rxDB_ResBank = new byte[TABLE_RES_BANK_SIZE];       //reserved bank data
        /// <summary>
        /// Two bytes read as one number with index 0 as the low byte: {0x00, 0x30} gives 0x3000
        /// through the uint and long DATA_EPC_CL1_GEN2_PC getters.
        /// </summary>
        public byte[] class1Gen2PC = new byte[2];
        public byte[] class1Gen2XPC_W1 = new byte[2];
        /// <summary>
        /// Parallel arrays in which entry i of all three describes one antenna reading. GetRSSI
        /// keys its result by antNumber[i].
        /// </summary>
        internal byte[] antNumber = new byte[TABLE_MAX_ANTENNA];
        internal byte[] antStatus = new byte[TABLE_MAX_ANTENNA];
        internal byte[] antRSSI = new byte[TABLE_MAX_ANTENNA];


        /// <summary>
        /// Constructur FedmIsoTableItem
        /// </summary>
        public FedmIsoTableItem(uint tabIndex, FedmIscReader iscReader)
        {
            // Keeps the reader reference for later handler creation. In this form every buffer
            // keeps its field-initializer size, so the fixed TABLE_* capacities apply.
            this.tabIndex = tabIndex;
            this.iscReader = iscReader;
            class1Gen2PC[0] = 0;
            class1Gen2PC[1] = 0;
            class1Gen2XPC_W1[0] = 0;
            class1Gen2XPC_W1[1] = 0;

            // The config arrays are jagged and start with null rows. Each row must be allocated
            // here before DATA_TxCB or DATA_RxCB index into it, or those calls would throw.
            for (int i = 0; i < 4; i++)
            {
                txCfgData[i] = new byte[4];
                rxCfgData[i] = new byte[4];
            }

            // Clears security status, both public data buffers, the three banks and the antenna
            // arrays, so a fresh item reports zeros everywhere.
            for (int i = 0; i < TABLE_SEC_STATUS_SIZE; i++)
                securityStatus[i] = 0;

            for (int i = 0; i < TABLE_TxDB_SIZE; i++)
                txPubData[i] = 0;
            for (int i = 0; i < TABLE_RxDB_SIZE; i++)
                rxPubData[i] = 0;

            // init for EPC, TID and Reserved bank
            for (int i = 0; i < TABLE_EPC_BANK_SIZE; i++)
            {
                rxDB_EpcBank[i] = 0;
                txDB_EpcBank[i] = 0;
            }
            for (int i = 0; i < TABLE_TID_BANK_SIZE; i++)
            {
                rxDB_TidBank[i] = 0;
                txDB_TidBank[i] = 0;
            }
            for (int i = 0; i < TABLE_RES_BANK_SIZE; i++)
            {
                rxDB_ResBank[i] = 0;
                txDB_ResBank[i] = 0;
            }

            // Antenna entries start at zero; with antCount also 0, GetRSSI returns nothing until a
            // count is stored.
            for (int i = 0; i < TABLE_MAX_ANTENNA; i++)
            {
                antNumber[i] = 0;
                antStatus[i] = 0;
                antRSSI[i] = 0;
            }
        }

        /// <summary>
        /// Constructur FedmIsoTableItem
        /// </summary>
        public FedmIsoTableItem(uint tabIndex, FedmIscReader iscReader, int rxDB_BlockCount,
            int rxDB_BlockSize, int txDB_BlockCount, int txDB_BlockSize)
        {
            // Same setup as the other constructor, except that securityStatus and the two public
            // data buffers are sized from the caller's block geometry.
            this.tabIndex = tabIndex;
            this.iscReader = iscReader;
            class1Gen2PC[0] = 0;
            class1Gen2PC[1] = 0;
            class1Gen2XPC_W1[0] = 0;
            class1Gen2XPC_W1[1] = 0;

            // securityStatus gets one byte per rx block, and each public buffer gets count times
            // size bytes. For example, 64 blocks of 4 bytes give a 64-byte status array and a
            // 256-byte rxPubData. A negative count or product makes the allocation throw.
            securityStatus = new byte[rxDB_BlockCount];
			rxPubData = new byte[rxDB_BlockCount * rxDB_BlockSize];
			txPubData = new byte[txDB_BlockCount * txDB_BlockSize];

            // The config rows are still fixed at four by four here; only the TxDB, RxDB and status
            // sizes follow the arguments.
            for (int i = 0; i < 4; i++)
            {
                txCfgData[i] = new byte[4];
                rxCfgData[i] = new byte[4];
            }

            // These loops use the caller's counts, which match the lengths just allocated.
            for (int i = 0; i < rxDB_BlockCount; i++)
                securityStatus[i] = 0;

            for (int i = 0; i < txDB_BlockCount * txDB_BlockSize; i++)
                txPubData[i] = 0;
            for (int i = 0; i < rxDB_BlockCount * rxDB_BlockSize; i++)
                rxPubData[i] = 0;

            // init for EPC, TID and Reserved bank
            for (int i = 0; i < TABLE_EPC_BANK_SIZE; i++)
            {
                rxDB_EpcBank[i] = 0;
                txDB_EpcBank[i] = 0;
            }
            for (int i = 0; i < TABLE_TID_BANK_SIZE; i++)
            {
                rxDB_TidBank[i] = 0;
                txDB_TidBank[i] = 0;
            }
            for (int i = 0; i < TABLE_RES_BANK_SIZE; i++)
            {
                rxDB_ResBank[i] = 0;
                txDB_ResBank[i] = 0;
            }

            for (int i = 0; i < TABLE_MAX_ANTENNA; i++)
            {
                antNumber[i] = 0;
                antStatus[i] = 0;
                antRSSI[i] = 0;
            }
        }


        /// <summary>
        /// Hex text of the whole uid as produced by FeHexConvert; the string DATA_SNR getter
        /// formats the same array.
        /// </summary>
        public override string GetUid()
        {
            return FeHexConvert.ByteArrayToHexString(uid);
        }

        /// <summary>
        /// Looks up a name only for transponderType 0x03, using uid[1]; other types get an empty
        /// string. A 0x03 item with a null or one-byte uid throws.
        /// </summary>
        public string GetISO15693Manufacturer()
        {
            // uid[1] is also the byte CreateTagHandler_ISO15693 switches on first.
            if (transponderType == 0x03)
            {
                return GetISO15693Manufacturer(uid[1]);
            }

            return "";
        }

        /// <summary>
        /// Examines only transponderType 0x04, and the trInfo test comes first. With trInfo bit
        /// 0x04 set and a 10-byte uid, the lookup uses uid[9]. Otherwise, a nonzero low two bits in
        /// optInfo and at least 8 bytes select uid[7]. For example, trInfo 0x00 with optInfo 0x01
        /// and a 7-byte uid returns "". Both routes reuse the ISO 15693 code table.
        /// </summary>
        public string GetISO14443AManufacturer()
        {
            if (transponderType == 0x04)
            {
                // Both byte and length are tested before indexing, so a short uid falls through to
                // the empty result instead of throwing.
                if ((trInfo & 0x04) != 0 &&
                    uid.Length >= 10)
                {
                    return GetISO15693Manufacturer(uid[9]);
                }
                else if ((optInfo & 0x03) > 0 &&
                    uid.Length >= 8)
                {
                    return GetISO15693Manufacturer(uid[7]);
                }
            }

            return "";
        }


        /// <summary>
        /// Reports whether a named value has been filled in by mapping each name to the flag that
        /// guards it. Unlisted names give false, and so do the buffer names DATA_SEC_STATUS,
        /// DATA_TxDB, DATA_RxDB, DATA_TxCB and DATA_RxCB.
        /// </summary>
        public override bool IsDataValid(string dataID)
        {
            if (dataID.Equals("DATA_TRTYPE"))
                return isUid;
            else if (dataID.Equals("DATA_SNR"))
            {
                // DATA_SNR counts only for the listed transponder types. For example, type 0x02
                // returns false even when isUid is true.
                switch (transponderType)
                {
                    case 0x00:
                    case 0x01:
                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x80:
                    case 0x81:
                    case 0x83:
                    case 0x84:
                    case 0x88:
                    case 0x89:
                        return isUid;

                    default:
                        return false;
                }
            }
            else if (dataID.Equals("DATA_EPC"))
                return isEpc;
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return isEpc;
            else if (dataID.Equals("DATA_DSFID"))
            {
                // DATA_DSFID is valid only for types 0x00, 0x01 and 0x03. Any other type leaves
                // this branch without a return and reaches the final false.
                switch (transponderType)
                {
                    case 0x00:
                    case 0x01:
                    case 0x03:
                        return isUid;
                }
            }
            else if (dataID.Equals("DATA_TRINFO") &&
                    transponderType == 0x04)
                return isUid;
            else if (dataID.Equals("DATA_OPTINFO") &&
                   transponderType == 0x04)
                return isUid;
            else if (dataID.Equals("DATA_AFI"))
                return isAFI;
            else if (dataID.Equals("DATA_IC_REF"))
                return isSysInfo;
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return isSelected;
            else if (dataID.Equals("DATA_IS_ISO14443_4_INFO"))
                return isISO14443_4Info;
            else if (dataID.Equals("DATA_BLOCK_SIZE") ||
                     dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return isBlockSizeSet;
            else if (dataID.Equals("DATA_MEM_SIZE"))
                return isSysInfo;
            else if (dataID.Equals("DATA_SEC_STATUS") ||
                     dataID.Equals("DATA_TxDB") ||
                     dataID.Equals("DATA_RxDB") ||
                     dataID.Equals("DATA_TxCB") ||
                     dataID.Equals("DATA_RxCB"))
                return false;
            else if (dataID.Equals("DATA_ANT_RSSI"))
                return isRSSI;

            // Also reached by DATA_TRINFO and DATA_OPTINFO when transponderType is not 0x04,
            // because their conditions fail and no later branch matches.
            return false;
        }

        /// <summary>
        /// Numeric twin of the string form, with the same rules. Unlisted IDs, and the DSFID,
        /// TRINFO and OPTINFO cases for other types, end at the final return false.
        /// </summary>
        public override bool IsDataValid(long dataID)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TRTYPE:
                    return isUid;
                case FedmIscReaderConst.DATA_SNR:
                    {
                        switch (transponderType)
                        {
                            case 0x00:
                            case 0x01:
                            case 0x03:
                            case 0x04:
                            case 0x05:
                            case 0x06:
                            case 0x07:
                            case 0x08:
                            case 0x80:
                            case 0x81:
                            case 0x83:
                            case 0x84:
                            case 0x88:
                            case 0x89:
                                return isUid;

                            default:
                                return false;
                        }
                    }
                case FedmIscReaderConst.DATA_EPC:
                    return isEpc;
                case FedmIscReaderConst.DATA_EPC_TYPE:
                    return isEpc;

                case FedmIscReaderConst.DATA_DSFID:
                    {
                        switch (transponderType)
                        {
                            case 0x00:
                            case 0x01:
                            case 0x03:
                                return isUid;
                        }
                        // break leaves the outer switch, so these cases end at the final return
                        // false.
                        break;
                    }
                case FedmIscReaderConst.DATA_TRINFO:
                    {
                        switch (transponderType)
                        {
                            case 0x04:
                                return isUid;
                        }
                        break;
                    }
                case FedmIscReaderConst.DATA_OPTINFO:
                    {
                        switch (transponderType)
                        {
                            case 0x04:
                                return isUid;
                        }
                        break;
                    }
                case FedmIscReaderConst.DATA_AFI:
                    return isAFI;
                case FedmIscReaderConst.DATA_IC_REF:
                    return isSysInfo;
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    return isSelected;
                case FedmIscReaderConst.DATA_IS_ISO14443_4_INFO:
                    return isISO14443_4Info;
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    return isBlockSizeSet;
                case FedmIscReaderConst.DATA_MEM_SIZE:
                    return isSysInfo;

                case FedmIscReaderConst.DATA_SEC_STATUS:
                case FedmIscReaderConst.DATA_TxDB:
                case FedmIscReaderConst.DATA_RxDB:
                case FedmIscReaderConst.DATA_TxCB:
                case FedmIscReaderConst.DATA_RxCB:
                    return false;
                case FedmIscReaderConst.DATA_ANT_RSSI:
                    return isRSSI;
            }

            return false;
        }


        /// <summary>
        /// Only four flag names are readable as bool. Any other name leaves data false and returns
        /// -118 without consulting the numeric form.
        /// </summary>
        public override int GetData(string dataID, out bool data)
        {
            data = false;

            if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
            {
                data = isBlockSizeSet;
                return FedmError.FEDM_ERROR_NO_ERROR;
            }
            else if (dataID.Equals("DATA_IS_SELECTED"))
            {
                data = isSelected;
                return FedmError.FEDM_ERROR_NO_ERROR;
            }
            else if (dataID.Equals("DATA_IS_ISO14443_4_INFO"))
            {
                data = isISO14443_4Info;
                return FedmError.FEDM_ERROR_NO_ERROR;
            }
            else if (dataID.Equals("DATA_IS_EPC"))
            {
                data = isEpc;
                return FedmError.FEDM_ERROR_NO_ERROR;
            }

            return -118;
        }

        /// <summary>
        /// data is cleared first, so an unknown ID comes back as false together with -118.
        /// </summary>
        public override int GetData(long dataID, out bool data)
        {
            data = false;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        data = isBlockSizeSet;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        data = isSelected;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_ISO14443_4_INFO:
                    {
                        data = isISO14443_4Info;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_EPC:
                    {
                        data = isEpc;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
            }

            return -118;
        }

        /// <summary>
        /// Forwards each name to the numeric byte getter. DATA_MEM_SIZE, DATA_SNR and DATA_EPC are
        /// not mapped here, so asking for them as a byte returns -118.
        /// </summary>
        public override int GetData(string dataID, out byte data)
        {
            data = 0x00;

            if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscReaderConst.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscReaderConst.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_DSFID"))
                return GetData(FedmIscReaderConst.DATA_DSFID, out data);
            else if (dataID.Equals("DATA_AFI"))
                return GetData(FedmIscReaderConst.DATA_AFI, out data);
             else if (dataID.Equals("DATA_TRINFO"))
                return GetData(FedmIscReaderConst.DATA_TRINFO, out data);
            else if (dataID.Equals("DATA_PROTOINFO"))
                return GetData(FedmIscReaderConst.DATA_PROTOINFO, out data);
            else if (dataID.Equals("DATA_OPTINFO"))
                return GetData(FedmIscReaderConst.DATA_OPTINFO, out data);
            else if (dataID.Equals("DATA_FSCI"))
                return GetData(FedmIscReaderConst.DATA_FSCI, out data);
            else if (dataID.Equals("DATA_FWI"))
                return GetData(FedmIscReaderConst.DATA_FWI, out data);
            else if (dataID.Equals("DATA_DSI"))
                return GetData(FedmIscReaderConst.DATA_DSI, out data);
            else if (dataID.Equals("DATA_DRI"))
                return GetData(FedmIscReaderConst.DATA_DRI, out data);
            else if (dataID.Equals("DATA_NAD"))
                return GetData(FedmIscReaderConst.DATA_NAD, out data);
            else if (dataID.Equals("DATA_CID"))
                return GetData(FedmIscReaderConst.DATA_CID, out data);
            else if (dataID.Equals("DATA_IC_REF"))
                return GetData(FedmIscReaderConst.DATA_IC_REF, out data);
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return GetData(FedmIscReaderConst.DATA_IS_SELECTED, out data);
            else if (dataID.Equals("DATA_IS_ISO14443_4_INFO"))
                return GetData(FedmIscReaderConst.DATA_IS_ISO14443_4_INFO, out data);
            else if (dataID.Equals("DATA_IS_EPC"))
                return GetData(FedmIscReaderConst.DATA_IS_EPC, out data);
             else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscReaderConst.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return GetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, out data);

            return -118;
        }

        /// <summary>
        /// Returns the stored bytes directly and the four flags as 1 or 0. Nothing here checks
        /// isUid or isEpc, so the result is whatever was last stored, which is zero for a new item.
        /// </summary>
        public override int GetData(long dataID, out byte data)
        {
            data = 0x00;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        data = blockSize;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_TRTYPE:
                    {
                        data = transponderType;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_EPC_TYPE:
                    {
                        data = epcType;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_AFI:
                    {
                        data = AFI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        data = DsfID;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_TRINFO:
                    {
                        data = trInfo;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_OPTINFO:
                    {
                        data = optInfo;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_PROTOINFO:
                    {
                        data = protoInfo;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_FSCI:
                    {
                        data = FSCI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_FWI:
                    {
                        data = FWI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DSI:
                    {
                        data = DSI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DRI:
                    {
                        data = DRI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_NAD:
                    {
                        data = NAD;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_CID:
                    {
                        data = CID;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IC_REF:
                    {
                        data = ICRef;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        // Flags become 1 for true and 0 for false, matching what the byte setters
                        // accept back, where any nonzero byte means true.
                        if (isSelected)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_ISO14443_4_INFO:
                    {
                        if (isISO14443_4Info)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_EPC:
                    {
                        if (isEpc)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        if (isBlockSizeSet)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
            }

            return -118;
        }

        /// <summary>
        /// The widest name map. Besides the single-byte values it covers DATA_SNR, DATA_EPC,
        /// DATA_MEM_SIZE and DATA_EPC_CL1_GEN2_PC, but it has no entry for DATA_IS_EPC.
        /// </summary>
        public override int GetData(string dataID, out byte[] data)
        {
            data = null;

            if (dataID.Equals("DATA_SNR"))
                return GetData(FedmIscReaderConst.DATA_SNR, out data);
            else if (dataID.Equals("DATA_EPC"))
                return GetData(FedmIscReaderConst.DATA_EPC, out data);
            else if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscReaderConst.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscReaderConst.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_AFI"))
                return GetData(FedmIscReaderConst.DATA_AFI, out data);
            else if (dataID.Equals("DATA_DSFID"))
                return GetData(FedmIscReaderConst.DATA_DSFID, out data);
            else if (dataID.Equals("DATA_TRINFO"))
                return GetData(FedmIscReaderConst.DATA_TRINFO, out data);
            else if (dataID.Equals("DATA_OPTINFO"))
                return GetData(FedmIscReaderConst.DATA_OPTINFO, out data);
            else if (dataID.Equals("DATA_PROTOINFO"))
                return GetData(FedmIscReaderConst.DATA_PROTOINFO, out data);
            else if (dataID.Equals("DATA_FSCI"))
                return GetData(FedmIscReaderConst.DATA_FSCI, out data);
            else if (dataID.Equals("DATA_FWI"))
                return GetData(FedmIscReaderConst.DATA_FWI, out data);
            else if (dataID.Equals("DATA_DSI"))
                return GetData(FedmIscReaderConst.DATA_DSI, out data);
            else if (dataID.Equals("DATA_DRI"))
                return GetData(FedmIscReaderConst.DATA_DRI, out data);
            else if (dataID.Equals("DATA_NAD"))
                return GetData(FedmIscReaderConst.DATA_NAD, out data);
            else if (dataID.Equals("DATA_CID"))
                return GetData(FedmIscReaderConst.DATA_CID, out data);
            else if (dataID.Equals("DATA_MEM_SIZE"))
                return GetData(FedmIscReaderConst.DATA_MEM_SIZE, out data);
            else if (dataID.Equals("DATA_IC_REF"))
                return GetData(FedmIscReaderConst.DATA_IC_REF, out data);
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return GetData(FedmIscReaderConst.DATA_IS_SELECTED, out data);
            else if (dataID.Equals("DATA_IS_ISO14443_4_INFO"))
                return GetData(FedmIscReaderConst.DATA_IS_ISO14443_4_INFO, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscReaderConst.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return GetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC, out data);

            return -118;
        }

        /// <summary>
        /// Every result is a freshly allocated array, so callers may change it without affecting
        /// the item. Most cases break to the final success return; a few return success directly,
        /// with the same effect.
        /// </summary>
        public override int GetData(long dataID, out byte[] data)
        {
            data = null;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        data = new byte[1];
                        data[0] = blockSize;
                        break;
                    }
                case FedmIscReaderConst.DATA_SNR:
                    {
                        // An empty uid gives -115. A null uid throws here, because Length is read
                        // before any null test.
                        if (uid.Length == 0)
                            return -115;
                        
                        data = new byte[uid.Length];
                        for (int i = 0; i < uid.Length; i++)
                        {
                            data[i] = uid[i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_EPC:
                    {
                        // Checks run in order: empty uid (-115) first, then isEpc false (-143).
                        // The copied length then follows epcType: 12 bytes for 0x00, 8 for 0x01 to
                        // 0x03. For any other epcType, data stays null while the call still
                        // returns success.
                        if (uid.Length == 0)
                            return -115;
                        if (!isEpc)
                            return -143;
                        switch (epcType)
                        {
                            case 0x00:
                                {
                                    data = new byte[12];
                                    for (int i = 0; i < 12; i++)
                                    {
                                        data[i] = uid[i];
                                    }
                                    break;
                                }
                            // Types 0x01 to 0x03 copy uid[0..7]; a shorter uid throws
                            // IndexOutOfRangeException.
                            case 0x01:
                            case 0x02:
                            case 0x03:
                                {
                                    data = new byte[8];
                                    for (int i = 0; i < 8; i++)
                                    {
                                        data[i] = uid[i];
                                    }
                                    break;
                                }
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TRTYPE:
                    {
                        data = new byte[1];
                        data[0] = transponderType;
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_TYPE:
                    {
                        data = new byte[1];
                        data[0] = epcType;
                        break;
                    }
                case FedmIscReaderConst.DATA_AFI:
                    {
                        data = new byte[1];
                        data[0] = AFI;
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        data = new byte[1];
                        data[0] = DsfID;
                        break;
                    }
                case FedmIscReaderConst.DATA_TRINFO:
                    {
                        data = new byte[1];
                        data[0] = trInfo;
                        break;
                    }
                case FedmIscReaderConst.DATA_OPTINFO:
                    {
                        data = new byte[1];
                        data[0] = optInfo;
                        break;
                    }
                case FedmIscReaderConst.DATA_PROTOINFO:
                    {
                        data = new byte[1];
                        data[0] = protoInfo;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_FSCI:
                    {
                        data = new byte[1];
                        data[0] = FSCI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_FWI:
                    {
                        data = new byte[1];
                        data[0] = FWI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DSI:
                    {
                        data = new byte[1];
                        data[0] = DSI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DRI:
                    {
                        data = new byte[1];
                        data[0] = DRI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_NAD:
                    {
                        data = new byte[1];
                        data[0] = NAD;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_CID:
                    {
                        data = new byte[1];
                        data[0] = CID;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_MEM_SIZE:
                    {
                        // Only the low 16 bits of memSize are written, most significant first. For
                        // example, memSize 0x1A2B3 gives {0xA2, 0xB3}.
                        data = new byte[2];
                        data[0] = (byte)((memSize >> 8) & 0xFF);
                        data[1] = (byte)(memSize & 0xFF);
                        break;
                    }
                case FedmIscReaderConst.DATA_IC_REF:
                    {
                        data = new byte[1];
                        data[0] = ICRef;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        data = new byte[1];
                        if (isSelected)
                            data[0] = 0x01;
                        else
                            data[0] = 0x00;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_ISO14443_4_INFO:
                    {
                        data = new byte[1];
                        if (isISO14443_4Info)
                            data[0] = 0x01;
                        else
                            data[0] = 0x00;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        data = new byte[1];
                        if (isBlockSizeSet)
                            data[0] = 0x01;
                        else
                            data[0] = 0x00;
                        break;
                    }
                // Copies the two bytes in array order, so index 0 comes first here even though the
                // numeric getters treat it as the low byte.
                case FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC:
                    {
                        data = new byte[2];
                        for (int i = 0; i < 2; i++)
                        {
                            data[i] = class1Gen2PC[i];
                        }
                    }
                    break;
                default:
					return -118;
            }
            // Reached by every case that breaks; unknown IDs have already returned -118 from the
            // default branch.
            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Maps the block-addressed names. TxCB, RxCB and SEC_STATUS are mapped here, but the
        /// multi-block form has no entries for them.
        /// </summary>
        public override int GetData(string dataID, int blockNr, out byte[] data)
        {
            data = null;

            if (dataID.Equals("DATA_SEC_STATUS"))
                return GetData(FedmIscReaderConst.DATA_SEC_STATUS, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB"))
                return GetData(FedmIscReaderConst.DATA_TxDB, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB"))
                return GetData(FedmIscReaderConst.DATA_RxDB, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_TxCB"))
                return GetData(FedmIscReaderConst.DATA_TxCB, blockNr, out data);
            else if (dataID.Equals("DATA_RxCB"))
                return GetData(FedmIscReaderConst.DATA_RxCB, blockNr, out data);

            return -118;
        }

        /// <summary>
        /// Copies one block out of the chosen buffer. Data and bank blocks use the stored
        /// blockSize, so block n covers bytes n*blockSize to n*blockSize+blockSize-1. A negative or
        /// too-large block number gives -132 before anything is copied.
        /// </summary>
        public override int GetData(long dataID, int blockNr, out byte[] data)
        {
            data = null;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_SEC_STATUS:
                    {
                        // data is allocated before the range test, so a -132 from this case still
                        // hands back a one-byte array, while the other cases leave data null on
                        // failure.
                        data = new byte[1];
                        if (blockNr < 0 || blockNr >= securityStatus.Length)
                            return -132;
                        data[0] = securityStatus[blockNr];

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // With blockSize 8, block 1023 ends at byte 1024*8-1 = 8191, below 8192,
                        // and passes; block 1024 returns -132. With blockSize 0 this test cannot
                        // fail for blockNr >= 0, and the result is an empty array.
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TxDB_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = txPubData[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RxDB_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = rxPubData[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxCB:
                    {
                        // Config blocks are always four blocks of four bytes, independent of
                        // blockSize.
                        if (blockNr < 0 || blockNr >= 4)
                            return -132;
                        data = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            data[i] = txCfgData[blockNr][i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxCB:
                    {
                        if (blockNr < 0 || blockNr >= 4)
                            return -132;
                        data = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            data[i] = rxCfgData[blockNr][i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        // The banks are 256 bytes, so with blockSize 4, blocks 0 to 63 are
                        // readable: block 63 gives 64*4-1 = 255, which is below 256.
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = txDB_EpcBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = txDB_TidBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = txDB_ResBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = rxDB_EpcBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = rxDB_TidBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = new byte[blockSize];
                        for (int i = 0; i < (int)blockSize; i++)
                        {
                            data[i] = rxDB_ResBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                default:
                    return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Maps only TxDB, RxDB and the six bank names; security status and config blocks have no
        /// multi-block read.
        /// </summary>
        public override int GetData(string dataID, int blockNr, int blockCnt, out byte[] data)
        {
            data = null;

            if (dataID.Equals("DATA_TxDB"))
                return GetData(FedmIscReaderConst.DATA_TxDB, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB"))
                return GetData(FedmIscReaderConst.DATA_RxDB, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, blockCnt, out data);

            return -118;
        }

        /// <summary>
        /// Copies blockCnt consecutive blocks starting at blockNr into one array of
        /// blockCnt*blockSize bytes. A blockCnt of zero or less returns -132, as does a negative
        /// blockNr.
        /// </summary>
        public override int GetData(long dataID, int blockNr, int blockCnt, out byte[] data)
        {
            data = null;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // The upper test is (blockNr + blockCnt + 1) * blockSize - 1 against the
                        // buffer size. With blockSize 4 and blockNr 0, blockCnt 2047 gives
                        // 2048*4-1 = 8191 and passes. blockCnt 2048 gives 2049*4-1 = 8195 and
                        // returns -132.
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_TxDB_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = txPubData[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_RxDB_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = rxPubData[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        // Same rule against a 256-byte bank. With blockSize 4 and blockNr 10,
                        // blockCnt 53 gives (10+53+1)*4-1 = 255 and passes, copying bytes 40 to
                        // 251. blockCnt 54 gives 259 and returns -132.
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = txDB_EpcBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = txDB_TidBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = txDB_ResBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = rxDB_EpcBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = rxDB_TidBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = new byte[blockCnt * (int)blockSize];
                        for (int i = 0; i < (blockCnt * (int)blockSize); i++)
                        {
                            data[i] = rxDB_ResBank[blockNr * (int)blockSize + i];
                        }

                        break;
                    }
                default:
                    return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Adds "DATA_EPC_HEADER", "DATA_VALUE" and "DATA_EPC_CL1_GEN2_PC" to the names the byte
        /// overload knows, but not "DATA_IS_EPC".
        /// </summary>
        public override int GetData(string dataID, out uint data)
        {
            data = 0x00;

            if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscReaderConst.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_HEADER"))
                return GetData(FedmIscReaderConst.DATA_EPC_HEADER, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscReaderConst.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_AFI"))
                return GetData(FedmIscReaderConst.DATA_AFI, out data);
            else if (dataID.Equals("DATA_DSFID"))
                return GetData(FedmIscReaderConst.DATA_DSFID, out data);
            else if (dataID.Equals("DATA_TRINFO"))
                return GetData(FedmIscReaderConst.DATA_TRINFO, out data);
            else if (dataID.Equals("DATA_OPTINFO"))
                return GetData(FedmIscReaderConst.DATA_OPTINFO, out data);
            else if (dataID.Equals("DATA_PROTOINFO"))
                return GetData(FedmIscReaderConst.DATA_PROTOINFO, out data);
            else if (dataID.Equals("DATA_FSCI"))
                return GetData(FedmIscReaderConst.DATA_FSCI, out data);
            else if (dataID.Equals("DATA_FWI"))
                return GetData(FedmIscReaderConst.DATA_FWI, out data);
            else if (dataID.Equals("DATA_DSI"))
                return GetData(FedmIscReaderConst.DATA_DSI, out data);
            else if (dataID.Equals("DATA_DRI"))
                return GetData(FedmIscReaderConst.DATA_DRI, out data);
            else if (dataID.Equals("DATA_NAD"))
                return GetData(FedmIscReaderConst.DATA_NAD, out data);
            else if (dataID.Equals("DATA_CID"))
                return GetData(FedmIscReaderConst.DATA_CID, out data);
            else if (dataID.Equals("DATA_IC_REF"))
                return GetData(FedmIscReaderConst.DATA_IC_REF, out data);
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return GetData(FedmIscReaderConst.DATA_IS_SELECTED, out data);
            else if (dataID.Equals("DATA_IS_ISO14443_4_INFO"))
                return GetData(FedmIscReaderConst.DATA_IS_ISO14443_4_INFO, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscReaderConst.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_VALUE"))
                return GetData(FedmIscReaderConst.DATA_VALUE, out data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return GetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC, out data);

            return -118;
        }

        /// <summary>
        /// Widens single bytes to uint and adds the EPC header, which is computed from uid rather
        /// than stored. Unlike the byte getter, DATA_EPC_TYPE here also requires isEpc and returns
        /// -143 otherwise; the plain byte fields have no such check.
        /// </summary>
        public override int GetData(long dataID, out uint data)
        {
            data = 0x00;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        data = blockSize;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_VALUE:
                    {
                        data = DESFire_Value;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_TRTYPE:
                    {
                        data = transponderType;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_EPC_HEADER:
                    {
                        if (!isEpc)
                            return -143;
                        // GetEpcHeader returns uid[0] for EPC type 0x00, and the top two bits of
                        // uid[0] for types 0x01 to 0x03. For example, uid[0] = 0xB5 yields 0xB5 or
                        // 2.
                        data = (uint)GetEpcHeader();
                        break;
                    }
                // This uint path refuses the EPC type without isEpc, while the byte getter returns
                // epcType unconditionally.
                case FedmIscReaderConst.DATA_EPC_TYPE:
                    {
                        if (!isEpc)
                            return -143;
                        data = epcType;
                        break;
                    }
                case FedmIscReaderConst.DATA_AFI:
                    {
                        data = AFI;
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        data = DsfID;
                        break;
                    }
                case FedmIscReaderConst.DATA_TRINFO:
                    {
                        data = trInfo;
                        break;
                    }
                case FedmIscReaderConst.DATA_OPTINFO:
                    {
                        data = optInfo;
                        break;
                    }
                case FedmIscReaderConst.DATA_PROTOINFO:
                    {
                        data = protoInfo;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_FSCI:
                    {
                        data = FSCI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_FWI:
                    {
                        data = FWI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DSI:
                    {
                        data = DSI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_DRI:
                    {
                        data = DRI;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_NAD:
                    {
                        data = NAD;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_CID:
                    {
                        data = CID;
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IC_REF:
                    {
                        data = ICRef;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        if (isSelected)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_ISO14443_4_INFO:
                    {
                        if (isISO14443_4Info)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        if (isBlockSizeSet)
                            data = 1;
                        else
                            data = 0;

                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC:
                    {
                        // Index 0 goes to bits 0 to 7 and index 1 to bits 8 to 15, so {0x30, 0x00}
                        // reads as 0x0030.
                        data = (uint)(class1Gen2PC[0] + (class1Gen2PC[1] << 8));
                    }
                    break;
                default:
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Maps the names whose values can exceed a byte: the serial number as a number and the
        /// decoded EPC parts.
        /// </summary>
        public override int GetData(string dataID, out long data)
        {
            data = 0L;

            if (dataID.Equals("DATA_SNR"))
                return GetData(FedmIscReaderConst.DATA_SNR, out data);
            else if (dataID.Equals("DATA_EPC_DOMAIN"))
                return GetData(FedmIscReaderConst.DATA_EPC_DOMAIN, out data);
            else if (dataID.Equals("DATA_EPC_OBJECT"))
                return GetData(FedmIscReaderConst.DATA_EPC_OBJECT, out data);
            else if (dataID.Equals("DATA_EPC_SNR"))
                return GetData(FedmIscReaderConst.DATA_EPC_SNR, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC, out data);

            return -118;
        }

        /// <summary>
        /// Returns numbers up to 64 bits: the uid as a number, the three decoded EPC parts and the
        /// two PC bytes. Unlisted IDs fall out of the switch to -118.
        /// </summary>
        public override int GetData(long dataID, out long data)
        {
            data = 0L;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_SNR:
                    {
                        // The numeric serial only covers uids of up to 8 bytes. A longer uid
                        // breaks out of the switch and ends at -118; a shorter one throws inside
                        // GetSerialNumberAsLong, which reads exactly eight bytes.
                        if (uid.GetLength(0) <= 8)
                        {
                            data = GetSerialNumberAsLong();
                            return FedmError.FEDM_ERROR_NO_ERROR;
                        }
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_DOMAIN:
                    {
                        // Each EPC part needs isEpc, and each decoder picks its bit field by
                        // epcType, so epcType must match the layout the uid was filled with.
                        if (!isEpc)
                            return -143;
                        data = GetEpcDomainManager();
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_EPC_OBJECT:
                    {
                        if (!isEpc)
                            return -143;
                        data = GetEpcObjectClass();
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_EPC_SNR:
                    {
                        if (!isEpc)
                            return -143;
                        data = GetEpcSerialNumber();
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
                case FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC:
                    {
                        // The cast to long comes before the shift, so the result is built in
                        // 64-bit arithmetic; {0x00, 0x30} gives 0x3000.
                        data = class1Gen2PC[0] + ((long)class1Gen2PC[1] << 8);
                        return FedmError.FEDM_ERROR_NO_ERROR;
                    }
            }

            return -118;
        }

        /// <summary>
        /// Name map for hex text output. The flags, DATA_BLOCK_SIZE and DATA_MEM_SIZE are not
        /// mapped and give -118.
        /// </summary>
        public override int GetData(string dataID, out string data)
        {
            data = null;

            if (dataID.Equals("DATA_SNR"))
                return GetData(FedmIscReaderConst.DATA_SNR, out data);
            else if (dataID.Equals("DATA_EPC"))
                return GetData(FedmIscReaderConst.DATA_EPC, out data);
            else if (dataID.Equals("DATA_EPC_HEADER"))
                return GetData(FedmIscReaderConst.DATA_EPC_HEADER, out data);
            else if (dataID.Equals("DATA_EPC_DOMAIN"))
                return GetData(FedmIscReaderConst.DATA_EPC_DOMAIN, out data);
            else if (dataID.Equals("DATA_EPC_OBJECT"))
                return GetData(FedmIscReaderConst.DATA_EPC_OBJECT, out data);
            else if (dataID.Equals("DATA_EPC_SNR"))
                return GetData(FedmIscReaderConst.DATA_EPC_SNR, out data);
            else if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscReaderConst.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscReaderConst.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_AFI"))
                return GetData(FedmIscReaderConst.DATA_AFI, out data);
            else if (dataID.Equals("DATA_DSFID"))
                return GetData(FedmIscReaderConst.DATA_DSFID, out data);
            else if (dataID.Equals("DATA_TRINFO"))
                return GetData(FedmIscReaderConst.DATA_TRINFO, out data);
            else if (dataID.Equals("DATA_OPTINFO"))
                return GetData(FedmIscReaderConst.DATA_OPTINFO, out data);
            else if (dataID.Equals("DATA_PROTOINFO"))
                return GetData(FedmIscReaderConst.DATA_PROTOINFO, out data);
            else if (dataID.Equals("DATA_FSCI"))
                return GetData(FedmIscReaderConst.DATA_FSCI, out data);
            else if (dataID.Equals("DATA_FWI"))
                return GetData(FedmIscReaderConst.DATA_FWI, out data);
            else if (dataID.Equals("DATA_DSI"))
                return GetData(FedmIscReaderConst.DATA_DSI, out data);
            else if (dataID.Equals("DATA_DRI"))
                return GetData(FedmIscReaderConst.DATA_DRI, out data);
            else if (dataID.Equals("DATA_NAD"))
                return GetData(FedmIscReaderConst.DATA_NAD, out data);
            else if (dataID.Equals("DATA_CID"))
                return GetData(FedmIscReaderConst.DATA_CID, out data);
            else if (dataID.Equals("DATA_IC_REF"))
                return GetData(FedmIscReaderConst.DATA_IC_REF, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC, out data);

            return -118;
        }

        /// <summary>
        /// Formats each value as hex through FeHexConvert. Single bytes go through ByteToHexString,
        /// the uid and PC bytes through ByteArrayToHexString, and the decoded EPC parts through
        /// IntegerToHexString or LongToHexString. Only the EPC-derived cases and DATA_EPC_TYPE
        /// check isEpc.
        /// </summary>
        public override int GetData(long dataID, out string data)
        {
            data = null;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TRTYPE:
                    {
                        data = FeHexConvert.ByteToHexString(transponderType);
                        break;
                    }
                case FedmIscReaderConst.DATA_SNR:
                    {
                        // Formats uid whatever isUid or isEpc say, unlike the byte[] getter, which
                        // refuses an empty uid with -115.
                        data = FeHexConvert.ByteArrayToHexString(uid);
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_TYPE:
                    {
                        if (!isEpc)
                            return -143;
                        data = FeHexConvert.ByteToHexString(epcType);
                        break;
                    }
                case FedmIscReaderConst.DATA_AFI:
                    {
                        data = FeHexConvert.ByteToHexString(AFI);
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        data = FeHexConvert.ByteToHexString(DsfID);
                        break;
                    }
                case FedmIscReaderConst.DATA_TRINFO:
                    {
                        data = FeHexConvert.ByteToHexString(trInfo);
                        break;
                    }
                case FedmIscReaderConst.DATA_OPTINFO:
                    {
                        data = FeHexConvert.ByteToHexString(optInfo);
                        break;
                    }
                case FedmIscReaderConst.DATA_PROTOINFO:
                    {
                        data = FeHexConvert.ByteToHexString(protoInfo);
                        break;
                    }
                case FedmIscReaderConst.DATA_FSCI:
                    {
                        data = FeHexConvert.ByteToHexString(FSCI);
                        break;
                    }
                case FedmIscReaderConst.DATA_FWI:
                    {
                        data = FeHexConvert.ByteToHexString(FWI);
                        break;
                    }
                case FedmIscReaderConst.DATA_DSI:
                    {
                        data = FeHexConvert.ByteToHexString(DSI);
                        break;
                    }
                case FedmIscReaderConst.DATA_DRI:
                    {
                        data = FeHexConvert.ByteToHexString(DRI);
                        break;
                    }
                case FedmIscReaderConst.DATA_NAD:
                    {
                        data = FeHexConvert.ByteToHexString(NAD);
                        break;
                    }
                case FedmIscReaderConst.DATA_CID:
                    {
                        data = FeHexConvert.ByteToHexString(CID);
                        break;
                    }
                case FedmIscReaderConst.DATA_IC_REF:
                    {
                        data = FeHexConvert.ByteToHexString(ICRef);
                        break;
                    }
                // The EPC cases compute their value from uid on each call, so changing uid or
                // epcType changes the text returned next time.
                case FedmIscReaderConst.DATA_EPC_HEADER:
                    {
                        if (!isEpc)
                            return -143;
                        data = FeHexConvert.IntegerToHexString(GetEpcHeader());
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_DOMAIN:
                    {
                        if (!isEpc)
                            return -143;
                        data = FeHexConvert.LongToHexString(GetEpcDomainManager());
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_OBJECT:
                    {
                        if (!isEpc)
                            return -143;
                        data = FeHexConvert.LongToHexString(GetEpcObjectClass());
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_SNR:
                    {
                        if (!isEpc)
                            return -143;
                        data = FeHexConvert.LongToHexString(GetEpcSerialNumber());
                        break;
                    }
                case FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC:
                    {
                        data = FeHexConvert.ByteArrayToHexString(class1Gen2PC);
                    }
                    break;
                default:
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// Same block-addressed names as the byte[] form, forwarded to the hex-text getter.
        /// </summary>
        public override int GetData(string dataID, int blockNr, out string data)
        {
            data = null;

            if (dataID.Equals("DATA_SEC_STATUS"))
                return GetData(FedmIscReaderConst.DATA_SEC_STATUS, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB"))
                return GetData(FedmIscReaderConst.DATA_TxDB, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB"))
                return GetData(FedmIscReaderConst.DATA_RxDB, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, out data);
            else if (dataID.Equals("DATA_TxCB"))
                return GetData(FedmIscReaderConst.DATA_TxCB, blockNr, out data);
            else if (dataID.Equals("DATA_RxCB"))
                return GetData(FedmIscReaderConst.DATA_RxCB, blockNr, out data);

            return -118;
        }

        /// <summary>
        /// Hex text of one block. The range tests mirror the byte[] form: the TxDB and RxDB cases
        /// test (blockNr + 1) * blockSize &gt; size, which for whole numbers accepts exactly the
        /// same inputs as (blockNr + 1) * blockSize - 1 &gt;= size.
        /// </summary>
        public override int GetData(long dataID, int blockNr, out string data)
        {
            data = null;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_SEC_STATUS:
                    {
                        // Status is one byte per block, so the text for block n covers just
                        // securityStatus[n], bounded by the array's own length.
                        if (blockNr < 0 || blockNr >= securityStatus.Length)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(securityStatus, blockNr, 1);

                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // With blockSize 4, block 2047 gives 8192, which is not greater than 8192,
                        // so it passes; block 2048 gives 8196 and returns -132.
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize > TABLE_TxDB_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txPubData, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize > TABLE_RxDB_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxPubData, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxCB:
                    {
                        if (blockNr < 0 || blockNr >= 4)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txCfgData[blockNr], 0, 4);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxCB:
                    {
                        if (blockNr < 0 || blockNr >= 4)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxCfgData[blockNr], 0, 4);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txDB_EpcBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txDB_TidBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txDB_ResBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxDB_EpcBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxDB_TidBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxDB_ResBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                default:
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Maps only TxDB, RxDB and the bank names; there is no multi-block text form for status or
        /// config blocks.
        /// </summary>
        public override int GetData(string dataID, int blockNr, int blockCnt, out string data)
        {
            data = null;

            if (dataID.Equals("DATA_TxDB"))
                return GetData(FedmIscReaderConst.DATA_TxDB, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB"))
                return GetData(FedmIscReaderConst.DATA_RxDB, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, blockCnt, out data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return GetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, blockCnt, out data);

            return -118;
        }

        /// <summary>
        /// Hex text of blockCnt consecutive blocks from blockNr. The bounds are the same as for the
        /// byte[] multi-block reader, so both forms accept the same ranges.
        /// </summary>
        public override int GetData(long dataID, int blockNr, int blockCnt, out string data)
        {
            data = null;

            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // (blockNr + blockCnt + 1) * blockSize > size matches the bank cases' '- 1
                        // >= size' form. For example, blockSize 4, blockNr 0 and blockCnt 2047
                        // pass.
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize > TABLE_TxDB_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txPubData, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize > TABLE_RxDB_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxPubData, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txDB_EpcBank, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txDB_TidBank, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(txDB_ResBank, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxDB_EpcBank, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxDB_TidBank, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -132;
                        data = FeHexConvert.ByteArrayToHexString(rxDB_ResBank, blockNr * (int)blockSize, blockCnt * (int)blockSize);
                        break;
                    }
                default:
                    return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// Only three flags can be set by name from a bool; anything else returns -118.
        /// </summary>
        public override int SetData(string dataID, bool data)
        {
            if (dataID.Equals("DATA_IS_SELECTED"))
                return SetData(FedmIscReaderConst.DATA_IS_SELECTED, data);
            else if (dataID.Equals("DATA_IS_EPC"))
                return SetData(FedmIscReaderConst.DATA_IS_EPC, data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return SetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, data);

            return -118;
        }

        /// <summary>
        /// Writes one flag and nothing else. For example, setting DATA_IS_EPC does not fill uid or
        /// epcType, so the EPC decoders then read whatever those hold.
        /// </summary>
        public override int SetData(long dataID, bool data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_IS_SELECTED: { isSelected = data; break; }
                case FedmIscReaderConst.DATA_IS_EPC: { isEpc = data; break; }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET: { isBlockSizeSet = data; break; }
				default: return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// Maps names for byte writes. Block size, AFI and DSFID are the only stored values
        /// writable this way; the other names are flags.
        /// </summary>
        public override int SetData(string dataID, byte data)
        {
            if (dataID.Equals("DATA_DSFID"))
                return SetData(FedmIscReaderConst.DATA_DSFID, data);
            else if (dataID.Equals("DATA_AFI"))
                return SetData(FedmIscReaderConst.DATA_AFI, data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return SetData(FedmIscReaderConst.DATA_BLOCK_SIZE, data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return SetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, data);
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return SetData(FedmIscReaderConst.DATA_IS_SELECTED, data);
            else if (dataID.Equals("DATA_IS_EPC"))
                return SetData(FedmIscReaderConst.DATA_IS_EPC, data);

            return -118;
        }

        /// <summary>
        /// Writes a single byte. For the three flag IDs, any nonzero byte counts as true.
        /// </summary>
        public override int SetData(long dataID, byte data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_AFI:
                    {
                        AFI = data;
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        DsfID = data;
                        break;
                    }
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        // Changing blockSize remaps every block address without moving buffer
                        // contents. For example, block 3 covers bytes 12 to 15 with size 4 but
                        // bytes 24 to 31 with size 8.
                        blockSize = data;
                        isBlockSizeSet = true;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        // Only 0x00 clears the flag; 0x01 and 0xFF both set it.
                        if (data != 0x00)
                            isBlockSizeSet = true;
                        else
                            isBlockSizeSet = false;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        if (data != 0x00)
                            isSelected = true;
                        else
                            isSelected = false;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_EPC:
                    {
                        if (data != 0x00)
                            isEpc = true;
                        else
                            isEpc = false;
                        break;
                    }
				default:	return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        public override int SetData(string dataID, byte[] data)
        {
            return -118;
        }

        public override int SetData(int dataID, byte[] data)
        {
            return -118;
        }


        /// <summary>
        /// Maps the block-addressed names to the byte[] block writer.
        /// </summary>
        public override int SetData(string dataID, int blockNr, byte[] data)
        {
            if (dataID.Equals("DATA_SEC_STATUS"))
                return SetData(FedmIscReaderConst.DATA_SEC_STATUS, blockNr, data);
            else if (dataID.Equals("DATA_TxDB"))
                return SetData(FedmIscReaderConst.DATA_TxDB, blockNr, data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, data);
            else if (dataID.Equals("DATA_RxDB"))
                return SetData(FedmIscReaderConst.DATA_RxDB, blockNr, data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, data);
            else if (dataID.Equals("DATA_TxCB"))
                return SetData(FedmIscReaderConst.DATA_TxCB, blockNr, data);
            else if (dataID.Equals("DATA_RxCB"))
                return SetData(FedmIscReaderConst.DATA_RxCB, blockNr, data);

            return -118;
        }

        /// <summary>
        /// Writes one block of the stored blockSize, taken from the front of data; bytes beyond
        /// blockSize are ignored. A bad block number returns -104 before the length test, and a
        /// short array returns -105. Once the range passes, a null array throws when its Length is
        /// read.
        /// </summary>
        public override int SetData(long dataID, int blockNr, byte[] data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TxDB_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        // The tx buffers use Array.Copy and the rx buffers an explicit loop; both
                        // copy data[0..blockSize-1] to offset blockNr * blockSize.
                        Array.Copy(data, 0, txPubData, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RxDB_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        // With blockSize 4 and blockNr 5, bytes 20 to 23 of rxPubData are
                        // overwritten.
                        for (int i = 0; i < (int)blockSize; i++)
                            rxPubData[blockNr * (int)blockSize + i] = data[i];
                        break;
                    }
                case FedmIscReaderConst.DATA_TxCB:
                    {
                        // Config blocks always take exactly four bytes; a longer array contributes
                        // only its first four.
                        if (blockNr < 0 || blockNr >= 4)
                            return -104;
                        else if (data.Length < 4)
                            return -105;

                        for (int i = 0; i < 4; i++)
                            txCfgData[blockNr][i] = data[i];
                        break;
                    }
                case FedmIscReaderConst.DATA_RxCB:
                    {
                        if (blockNr < 0 || blockNr >= 4)
                            return -104;
                        else if (data.Length < 4)
                            return -105;

                        for (int i = 0; i < 4; i++)
                            rxCfgData[blockNr][i] = data[i];
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        // A 256-byte bank with blockSize 4 accepts blocks 0 to 63 here, the same
                        // range as the single-block reader.
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        Array.Copy(data, 0, txDB_EpcBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        Array.Copy(data, 0, txDB_TidBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        Array.Copy(data, 0, txDB_ResBank, blockNr * (int)blockSize, (int)blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        for (int i = 0; i < (int)blockSize; i++)
                            rxDB_EpcBank[blockNr * (int)blockSize + i] = data[i];
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        for (int i = 0; i < (int)blockSize; i++)
                            rxDB_TidBank[blockNr * (int)blockSize + i] = data[i];
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length < (int)blockSize)
                            return -105;

                        for (int i = 0; i < (int)blockSize; i++)
                            rxDB_ResBank[blockNr * (int)blockSize + i] = data[i];
                        break;
                    }
				default:	
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Maps only TxDB, RxDB and the bank names to the multi-block writer that takes its own
        /// block size.
        /// </summary>
        public override int SetData(string dataID, int blockNr, int blockCnt, int blockSize, byte[] data)
        {
            if (dataID.Equals("DATA_TxDB"))
                return SetData(FedmIscReaderConst.DATA_TxDB, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB"))
                return SetData(FedmIscReaderConst.DATA_RxDB, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, blockCnt, blockSize, data);

            return -118;
        }

        /// <summary>
        /// Here blockSize is a parameter that hides the field. Offsets and lengths use the caller's
        /// value, and the stored blockSize and isBlockSizeSet stay as they were. For example,
        /// blockNr 2, blockCnt 3 and blockSize 16 copy 48 bytes to offset 32. A blockSize of 0
        /// passes every check and copies nothing.
        /// </summary>
        public override int SetData(long dataID, int blockNr, int blockCnt, int blockSize, byte[] data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // Same bound as the multi-block reader, computed with the parameter. For
                        // TxDB with blockSize 16, blockNr 0 and blockCnt 511 give (0+511+1)*16-1 =
                        // 8191 and pass.
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_TxDB_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        // Copies exactly blockCnt*blockSize bytes from the start of data; a longer
                        // array's tail is ignored.
                        Array.Copy(data, 0, txPubData, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_RxDB_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, rxPubData, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, txDB_EpcBank, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, txDB_TidBank, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, txDB_ResBank, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, rxDB_EpcBank, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, rxDB_TidBank, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length < blockCnt * blockSize)
                            return -105;

                        Array.Copy(data, 0, rxDB_ResBank, blockNr * blockSize, blockCnt * blockSize);
                        break;
                    }
				default:	
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// Maps the same names as the byte form, forwarding them to the uint writer.
        /// </summary>
        public override int SetData(string dataID, uint data)
        {
            if (dataID.Equals("DATA_DSFID"))
                return SetData(FedmIscReaderConst.DATA_DSFID, data);
            else if (dataID.Equals("DATA_AFI"))
                return SetData(FedmIscReaderConst.DATA_AFI, data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return SetData(FedmIscReaderConst.DATA_BLOCK_SIZE, data);
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return SetData(FedmIscReaderConst.DATA_IS_SELECTED, data);
            else if (dataID.Equals("DATA_IS_EPC"))
                return SetData(FedmIscReaderConst.DATA_IS_EPC, data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return SetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, data);

            return -118;
        }

        /// <summary>
        /// Only the low byte of data is kept, so 0x1234 stored as AFI becomes 0x34. Flag IDs treat
        /// any nonzero value as true.
        /// </summary>
        public override int SetData(long dataID, uint data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_AFI:
                    {
                        AFI = (byte)(data & 0xFF);
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        DsfID = (byte)(data & 0xFF);
                        break;
                    }
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        // Block sizes above 255 wrap: 0x110 becomes 0x10 while isBlockSizeSet is
                        // still set.
                        blockSize = (byte)(data & 0xFF);
                        isBlockSizeSet = true;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        if (data != 0x00)
                            isSelected = true;
                        else
                            isSelected = false;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_EPC:
                    {
                        if (data != 0x00)
                            isEpc = true;
                        else
                            isEpc = false;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        if (data != 0x00)
                            isBlockSizeSet = true;
                        else
                            isBlockSizeSet = false;
                        break;
                    }

				default:	
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// DATA_SNR is accepted only in this long form and the string form. DATA_BLOCK_SIZE raises
        /// isBlockSizeSet here before forwarding.
        /// </summary>
        public override int SetData(string dataID, long data)
        {
            if (dataID.Equals("DATA_DSFID"))
                return SetData(FedmIscReaderConst.DATA_DSFID, data);
            else if (dataID.Equals("DATA_AFI"))
                return SetData(FedmIscReaderConst.DATA_AFI, data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
            {
                // The flag is set before the numeric writer runs, and that writer sets it again.
                isBlockSizeSet = true;
                return SetData(FedmIscReaderConst.DATA_BLOCK_SIZE, data);
            }
            else if (dataID.Equals("DATA_SNR"))
                return SetData(FedmIscReaderConst.DATA_SNR, data);
            else if (dataID.Equals("DATA_IS_SELECTED"))
                return SetData(FedmIscReaderConst.DATA_IS_SELECTED, data);
            else if (dataID.Equals("DATA_IS_EPC"))
                return SetData(FedmIscReaderConst.DATA_IS_EPC, data);
            else if (dataID.Equals("DATA_IS_BLOCK_SIZE_SET"))
                return SetData(FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET, data);

            return -118;
        }

        /// <summary>
        /// Like the uint writer, this form keeps only the low byte for AFI, DSFID and block size.
        /// It also adds DATA_SNR, which writes into the existing uid.
        /// </summary>
        public override int SetData(long dataID, long data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_AFI:
                    {
                        AFI = (byte)(data & 0xFF);
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        DsfID = (byte)(data & 0xFF);
                        break;
                    }
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        blockSize = (byte)(data & 0xFF);
						 isBlockSizeSet = true;
                         break;
                    }
				case FedmIscReaderConst.DATA_SNR:
				{
					// SetSerialNumber(long) overwrites the first eight bytes of the existing uid
					// in place, least significant byte first.
					SetSerialNumber( data );
					break;
				}
                case FedmIscReaderConst.DATA_IS_SELECTED:
                    {
                        if (data != 0x00)
                            isSelected = true;
                        else
                            isSelected = false;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_EPC:
                    {
                        if (data != 0x00)
                            isEpc = true;
                        else
                            isEpc = false;
                        break;
                    }
                case FedmIscReaderConst.DATA_IS_BLOCK_SIZE_SET:
                    {
                        if (data != 0x00)
                            isBlockSizeSet = true;
                        else
                            isBlockSizeSet = false;
                        break;
                    }

				default: return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// Text can set the serial number, block size, AFI and DSFID; flags cannot be set from
        /// text, and unknown names return -118.
        /// </summary>
        public override int SetData(string dataID, string data)
        {
            if (dataID.Equals("DATA_SNR"))
                return SetData(FedmIscReaderConst.DATA_SNR, data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
            {
                isBlockSizeSet = true;
                return SetData(FedmIscReaderConst.DATA_BLOCK_SIZE, data);
            }
            else if (dataID.Equals("DATA_AFI"))
                return SetData(FedmIscReaderConst.DATA_AFI, data);
            else if (dataID.Equals("DATA_DSFID"))
                return SetData(FedmIscReaderConst.DATA_DSFID, data);
            else
                return -118;
        }

        /// <summary>
        /// Parses hex text into the stored value. DATA_SNR swaps in a new uid array, while the
        /// other cases write single bytes.
        /// </summary>
        public override int SetData(long dataID, string data)
        {
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_SNR:
                    {
                        // Replaces the uid reference with the parsed array instead of writing into
                        // the existing one, so the uid length follows the text; the long form
                        // keeps the old array.
                        SetSerialNumber(FeHexConvert.HexStringToByteArray(data));
                        break;
                    }
                case FedmIscReaderConst.DATA_BLOCK_SIZE:
                    {
                        blockSize = FeHexConvert.HexStringToByte(data);
                        isBlockSizeSet = true;
                        break;
                    }
                case FedmIscReaderConst.DATA_AFI:
                    {
                        AFI = FeHexConvert.HexStringToByte(data);
                        break;
                    }
                case FedmIscReaderConst.DATA_DSFID:
                    {
                        DsfID = FeHexConvert.HexStringToByte(data);
                        break;
                    }
				default:	return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        public override int SetData(string dataID, int blockNr, string data)
        {
            if (dataID.Equals("DATA_SEC_STATUS"))
                return SetData(FedmIscReaderConst.DATA_SEC_STATUS, blockNr, data);
            else if (dataID.Equals("DATA_TxDB"))
                return SetData(FedmIscReaderConst.DATA_TxDB, blockNr, data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, data);
            else if (dataID.Equals("DATA_RxDB"))
                return SetData(FedmIscReaderConst.DATA_RxDB, blockNr, data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, data);
            else if (dataID.Equals("DATA_TxCB"))
                return SetData(FedmIscReaderConst.DATA_TxCB, blockNr, data);
            else if (dataID.Equals("DATA_RxCB"))
                return SetData(FedmIscReaderConst.DATA_RxCB, blockNr, data);

            return -118;
        }

        /// <summary>
        /// Parses a hex string into one block. Checks run in order: block range (-104), odd length
        /// (-108), then byte count against blockSize (-107). With blockSize 4, "0A0B0C0D" fills the
        /// block, "0A0B0C" gives -107 and "0A0B0C0" gives -108.
        /// </summary>
        public override int SetData(long dataID, int blockNr, string data)
        {
			int i = 0;
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // Once the range test passes, a null string throws when its Length is
                        // read.
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TxDB_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        // Each byte comes from the two-character slice at i*2 and is written as
                        // soon as it is parsed. If parsing throws part way, the earlier bytes of
                        // the block have already changed.
                        for (i = 0; i < (int)blockSize; i++)
                            txPubData[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RxDB_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            rxPubData[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxCB:
                    {
                        // Config blocks need exactly eight hex characters, one pair for each of
                        // the four bytes.
                        if (blockNr < 0 || blockNr >= 4)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != 4)
                            return -107;

                        for (i = 0; i < 4; i++)
                            txCfgData[blockNr][i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxCB:
                    {
                        if (blockNr < 0 || blockNr >= 4)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != 4)
                            return -107;

                        for (i = 0; i < 4; i++)
                            rxCfgData[blockNr][i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            txDB_EpcBank[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            txDB_TidBank[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            txDB_ResBank[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            rxDB_EpcBank[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            rxDB_TidBank[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || (blockNr + 1) * (int)blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockSize)
                            return -107;

                        for (i = 0; i < (int)blockSize; i++)
                            rxDB_ResBank[blockNr * (int)blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
				default:	
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Maps the bank and data names to the multi-block hex writer that takes its own block
        /// size.
        /// </summary>
        public override int SetData(string dataID, int blockNr, int blockCnt, int blockSize, string data)
        {
            if (dataID.Equals("DATA_TxDB"))
                return SetData(FedmIscReaderConst.DATA_TxDB, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_TxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_EPC_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_TxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_TID_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_TxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_TxDB_RES_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB"))
                return SetData(FedmIscReaderConst.DATA_RxDB, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB_EPC_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_EPC_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB_TID_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_TID_BANK, blockNr, blockCnt, blockSize, data);
            else if (dataID.Equals("DATA_RxDB_RES_BANK"))
                return SetData(FedmIscReaderConst.DATA_RxDB_RES_BANK, blockNr, blockCnt, blockSize, data);

            return -118;
        }

        /// <summary>
        /// Hex form of the multi-block write. The string must hold exactly blockCnt * blockSize
        /// bytes, that is, twice as many characters: blockCnt 2 with blockSize 4 needs 16
        /// characters. The blockSize parameter hides the field, as in the byte[] form.
        /// </summary>
        public override int SetData(long dataID, int blockNr, int blockCnt, int blockSize, string data)
        {
			int i = 0;
            switch (dataID)
            {
                case FedmIscReaderConst.DATA_TxDB:
                    {
                        // Range is tested first, with the caller's blockSize, so an out-of-range
                        // request returns -104 even if the text is malformed.
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_TxDB_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        // Byte i lands at blockNr * blockSize + i. For example, blockNr 1 and
                        // blockSize 4 put the first parsed byte at offset 4.
                        for (i = 0; i < (blockCnt * blockSize); i++)
                            txPubData[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));

                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_RxDB_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            rxPubData[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            txDB_EpcBank[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            txDB_TidBank[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_TxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            txDB_ResBank[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_EPC_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_EPC_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            rxDB_EpcBank[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_TID_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_TID_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            rxDB_TidBank[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
                case FedmIscReaderConst.DATA_RxDB_RES_BANK:
                    {
                        if (blockNr < 0 || blockCnt <= 0 || (blockNr + blockCnt + 1) * blockSize - 1 >= TABLE_RES_BANK_SIZE)
                            return -104;
                        else if (data.Length % 2 == 1)
                            return -108;
                        else if (data.Length / 2 != blockCnt * blockSize)
                            return -107;

                        for (i = 0; i < (blockCnt * blockSize); i++)
                            rxDB_ResBank[blockNr * blockSize + i] = FeHexConvert.HexStringToByte(data.Substring(i * 2, 2));
                        break;
                    }
				default:	
					return -118;
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


		/// <summary>
		/// Builds a new dictionary on every call, so callers own the result. It stays empty unless
		/// isRSSI is true and antCount is between 1 and TABLE_MAX_ANTENNA.
		/// </summary>
		public override Dictionary<byte, FedmIscRssiItem> GetRSSI()
		{
			Dictionary<byte, FedmIscRssiItem> list = new Dictionary<byte, FedmIscRssiItem>();

			// Each early return hands back the empty dictionary rather than null, so callers can
			// iterate it without a test.
			if (!isRSSI)
				return list;

			if (antCount == 0)
				return list;

			if (antCount > TABLE_MAX_ANTENNA)
				return list;

			for (int i = 0; i < antCount; i++)
			{
				// Keys are antenna numbers, not indices. Dictionary.Add throws ArgumentException
				// if two entries share an antenna number.
				list.Add(antNumber[i], new FedmIscRssiItem(antNumber[i], antStatus[i], antRSSI[i]));
			}

			return list;
		}


        /// <summary>
        /// Compares rx against tx byte for byte over blockCnt blocks from blockNr, and returns -128
        /// at the first difference. The range test here is (blockNr + blockCnt) * blockSize - 1, so
        /// with blockSize 4, blocks 0 to 2047 can all be checked in one call.
        /// </summary>
        public override int VerifyDataBlocks(int blockNr, int blockCnt)
        {
            // A negative blockNr returns -104. A blockCnt of zero or less passes this test, skips
            // the loop and reports success.
            if (blockNr < 0 || (blockNr + blockCnt) * (int)blockSize - 1 >= TABLE_RxDB_SIZE)
                return -104;

            // With blockSize 4, blockNr 1 and blockCnt 2, bytes 4 to 11 of both buffers are
            // compared.
            for (int x = blockNr; x < (blockNr + blockCnt); x++)
                for (int y = 0; y < (int)blockSize; y++)
                {
                    if ((int)rxPubData[x * (int)blockSize + y] != (int)txPubData[x * (int)blockSize + y])
                        return -128;
                }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        public override string GetIdentifier()
		{
			return identifier;
		}


		/// <summary>
		/// Hands out the uid array itself, so changes made by the caller change the item.
		/// </summary>
		private byte[] GetSerialNumber()
		{
			return uid;
		}


		/// <summary>
		/// Keeps the caller's array rather than a copy, so later changes to it show in this item.
		/// </summary>
		private void SetSerialNumber(byte[] uid)
		{
			this.uid = uid;
		}


		/// <summary>
		/// Writes the lowest byte of the number to uid[0], so 0x0102030405060708 becomes {08, 07,
		/// 06, 05, 04, 03, 02, 01}. uid must already exist with at least 8 bytes; bytes past index
		/// 7 keep their old values.
		/// </summary>
		private void SetSerialNumber(long uid)
		{
			for (int index = 0; index < 8; index++)
			{
				this.uid[index] = (byte)(uid & 0xFF);
				uid >>= 8;
			}
		}


		/// <summary>
		/// Builds the number with uid[0] as the most significant byte: {01, 02, 03, 04, 05, 06, 07,
		/// 08} gives 0x0102030405060708. Shifting left before each OR leaves the first byte in the
		/// top 8 bits after the eighth round.
		/// </summary>
		private long GetSerialNumberAsLong()
		{
			long snr = 0;

			for (int i = 0; i < 8; i++)
			{
				snr <<= 8;
				snr |= uid[i];
			}

			return snr;
		}


		private string sprintf(string format, int header, long domainManager, long objectClass, long uid)
		{
			string ret = "";

			int sep1 = format.IndexOf('%') + 1;
			int sep2 = format.IndexOf("X", sep1);
			int length = int.Parse(format.Substring(sep1, sep2));
			string value = header.ToString("X").ToUpper() + ".";
			for (int i = 0; i < length - value.Length; i++)
				ret += "0";
			ret += value;
			sep1 = sep2 + 1;
			sep2 = format.IndexOf("%", sep1);
			ret += format.Substring(sep1, sep2);

			sep1 = format.IndexOf('%', sep2) + 1;
			sep2 = format.IndexOf("X", sep1);
			length = int.Parse(format.Substring(sep1, sep2));
			value = domainManager.ToString("X").ToUpper() + ".";
			for (int i = 0; i < length - value.Length; i++)
				ret += "0";
			ret += value;
			sep1 = sep2 + 1;
			sep2 = format.IndexOf("%", sep1);
			ret += format.Substring(sep1, sep2);

			sep1 = format.IndexOf('%', sep2) + 1;
			sep2 = format.IndexOf("X", sep1);
			length = int.Parse(format.Substring(sep1, sep2));
			value = objectClass.ToString("X").ToUpper() + ".";
			for (int i = 0; i < length - value.Length; i++)
				ret += "0";
			ret += value;
			sep1 = sep2 + 1;
			sep2 = format.IndexOf("%", sep1);
			ret += format.Substring(sep1, sep2);

			sep1 = format.IndexOf('%', sep2) + 1;
			sep2 = format.IndexOf("X", sep1);
			length = int.Parse(format.Substring(sep1, sep2));
			value = uid.ToString("X").ToUpper();
			for (int i = 0; i < length - value.Length; i++)
				ret += "0";
			ret += value;

			return ret;
		}


		/// <summary>
		/// Returns an empty string when isEpc is false and null for an epcType outside 0x00 to
		/// 0x03. Otherwise, each EPC type passes its own format string and the four decoded parts
		/// to sprintf.
		/// </summary>
		private string GetEpc()
		{
			if (!isEpc)
				return "";

			// The four decoders are called fresh here, so the text always reflects the current uid
			// and epcType.
			switch (epcType)
			{
				case 0x00:
				{
					return sprintf("%02X.%07X.%06X.09X",
									GetEpcHeader(),
									GetEpcDomainManager(),
									GetEpcObjectClass(),
									GetEpcSerialNumber());
				}
				case 0x01:
				{
					return sprintf("%02X.%06X.%05X.06X",
									GetEpcHeader(),
									GetEpcDomainManager(),
									GetEpcObjectClass(),
									GetEpcSerialNumber());
				}
				case 0x02:
				{
					return sprintf("%02X.%04X.%04X.09X",
									GetEpcHeader(),
									GetEpcDomainManager(),
									GetEpcObjectClass(),
									GetEpcSerialNumber());
				}
				case 0x03:
				{
					return sprintf("%02X.%07X.%04X.08X",
									GetEpcHeader(),
									GetEpcDomainManager(),
									GetEpcObjectClass(),
									GetEpcSerialNumber());
				}
				default: return null;
			}
		}


		/// <summary>
		/// -143 doubles as the return value when isEpc is false. The getters in this class test
		/// isEpc before calling, so it does not reach them through those paths.
		/// </summary>
		private int GetEpcHeader()
		{
			if (!isEpc)
                return -143; 

			switch (epcType)
			{
				case 0x00:
				{
					return (uid[0]);
				}
				case 0x01:
				case 0x02:
				case 0x03:
				{
					// The 8-byte layouts keep the header in the top two bits of uid[0]. For
					// example, 0xB5 masked with 0xC0 is 0x80, shifted right by 6 is 2.
					return ((uid[0] & 0xC0) >> 6);
				}
				default: return 0;
			}
		}


		/// <summary>
		/// Bits are taken right after the header. Types 0x01, 0x02 and 0x03 start at bit 5 of
		/// uid[0] and take 21, 15 and 26 bits.
		/// </summary>
		private long GetEpcDomainManager()
		{
			if (!isEpc)
                return -143; 

			switch (epcType)
			{
				case 0x00:
				{
					// Type 0x00 uses all of uid[1] to uid[3] plus the high nibble of uid[4], 28
					// bits in all. For example, bytes 12 34 56 78 give 0x1234567.
					return (((uid[1] << 20) | (uid[2] << 12) | (uid[3] << 4) | ((uid[4] & 0xF0) >> 4)));
				}
				case 0x01:
				{
					return (((uid[0] & 0x3F) << 15) | (uid[1] << 7) | ((uid[2] & 0xFE) >> 1));
				}
				case 0x02:
				{
					return (((uid[0] & 0x3F) << 9) | (uid[1] << 1) | ((uid[2] & 0x80) >> 7));
				}
				case 0x03:
				{
					return (((uid[0] & 0x3F) << 20) | (uid[1] << 12) | (uid[2] << 4) | ((uid[3] & 0xF0) >> 4));
				}
				default: return 0;
			}
		}


		/// <summary>
		/// Continues where the domain field ends: 24 bits for type 0x00 (low nibble of uid[4]
		/// through the high nibble of uid[7]), 17 bits for 0x01, and 13 bits each for 0x02 and
		/// 0x03.
		/// </summary>
		private long GetEpcObjectClass()
		{
			if (!isEpc)
                return -143; 

			switch (epcType)
			{
				case 0x00:
				{
					return (((uid[4] & 0x0F) << 20) | (uid[5] << 12) | (uid[6] << 4) | ((uid[7] & 0xF0) >> 4));
				}
				case 0x01:
				{
					// For example, uid[2] = 0x01, uid[3] = 0x02 and uid[4] = 0x03 give 0x10203,
					// because only the lowest bit of uid[2] belongs to this field.
					return (((uid[2] & 0x01) << 16) | (uid[3] << 8) | (uid[4]));
				}
				case 0x02:
				{
					return (((uid[2] & 0x7F) << 6) | ((uid[3] & 0xFC) >> 2));
				}
				case 0x03:
				{
					return (((uid[3] & 0x0F) << 9) | (uid[4] << 1) | ((uid[5] & 0x80) >> 7));
				}
				default: return 0;
			}
		}


		/// <summary>
		/// Takes the remaining bits to the end of the uid: 36 for type 0x00, and 24, 34 and 23 for
		/// the others. So header, domain, object class and serial add up to 96 bits for type 0x00
		/// and 64 bits for the rest.
		/// </summary>
		private long GetEpcSerialNumber()
		{
			if (!isEpc)
                return -143; 

			switch (epcType)
			{
				case 0x00:
				{
					// The (long) casts keep bits 32 and above. They also stop uid[8] << 24 from
					// turning negative in int arithmetic when uid[8] is 0x80 or more.
					return (((long)(uid[7] & 0x0F) << 32) | ((long)uid[8] << 24) | (uid[9] << 16) | (uid[10] << 8) | (uid[11]));
				}
				case 0x01:
				{
					return ((uid[5] << 16) | (uid[6] << 8) | (uid[7]));
				}
				case 0x02:
				{
					return (((long)(uid[3] & 0x03) << 32) | ((long)uid[4] << 24) | (uid[5] << 16) | (uid[6] << 8) | (uid[7]));
				}
				case 0x03:
				{
					return (((uid[5] & 0x7F) << 16) | (uid[6] << 8) | (uid[7]));
				}
				default: return 0;
			}
		}


		/// <summary>
		/// Get ISO15693 Manufacturer
		/// </summary>
		/// <param name="ucMfrByte">manufacturer code</param>
		/// <returns>Manufacturer as String</returns>
		private string GetISO15693Manufacturer(byte ucMfrByte)
		{
			// A plain lookup table in which codes 1 to 68 map to fixed names, except 54. Code 54,
			// like 0 and any code above 68, falls to the default and returns an empty string. Case
			// 51 sits after 53, which makes no difference in a switch.
			switch (ucMfrByte)
			{
				case 1:
					return "Motorola";
				case 2:
					return "STMicroelectronics SA";
				case 3:
					return "Hitachi, Ltd";
				case 4:
					return "NXP Semiconductors";
				case 5:
					return "Infineon Technologies AG";
				case 6:
					return "Cylink";
				case 7:
					return "Texas Instruments";
				case 8:
					return "Fujitsu Limited";
				case 9:
					return "Matsushita Electronics Corporation";
				case 10:
					return "NEC";
				case 11:
					return "OKI Electric Industry Co. Ltd";
				case 12:
					return "Toshiba Corporation";
				case 13:
					return "Mitsubishi Electric Corporation";
				case 14:
					return "Samsung Electronics Co. Ltd";
				case 15:
					return "Hyundai Electronics Industries Co. Ltd";
				case 16:
					return "LG-Semiconductors Co. Ltd";
				case 17:
					return "Emosyn-EM Microelectronics";
				case 18:
					return "INSIDE Technology";
				case 19:
					return "ORGA Kartensysteme GmbH";
				case 20:
					return "SHARP Corporation";
				case 21:
					return "ATMEL";
				case 22:
					return "EM Microelectronic-Marin SA";
				case 23:
					return "KSW Microtec GmbH";
				case 24:
					return "ZMD AG";
				case 25:
					return "XICOR, Inc.";
				case 26:
					return "Sony Corporation";
				case 27:
					return "Malaysia Microelectronic Solutions Sdn. Bhd";
				case 28:
					return "Emosyn";
				case 29:
					return "Shanghai Fudan Microelectronics Co. Ltd.";
				case 30:
					return "Magellan Technology Pty Limited";
				case 31:
					return "Melexis NV BO";
				case 32:
					return "Renesas Technology Corp.";
				case 33:
					return "TAGSYS";
				case 34:
					return "Transcore";
				case 35:
					return "Shanghai belling corp., ltd.";
				case 36:
					return "Masktech Germany GmbH";
				case 37:
					return "Innovision Research and Technology Plc";
				case 38:
					return "Hitachi ULSI Systems Co., Ltd.";
				case 39:
					return "Cypak AB";
				case 40:
					return "Ricoh";
				case 41:
					return "ASK";
				case 42:
					return "Unicore Microsystems, LLC";
				case 43:
					return "Dallas Semiconductor/Maxim";
				case 44:
					return "Impinj, Inc.";
				case 45:
					return "RightPlug Alliance";
				case 46:
					return "Broadcom Corporation";
				case 47:
					return "MStar Semiconductor, Inc";
				case 48:
					return "eeDar Technology Inc.";
				case 49:
					return "RFIDsec";
				case 50:
					return "Schweizer Electronic AG";
				case 52:
					return "Mikron JSC";
				case 53:
					return "Fraunhofer Institute of Photonic Microsystems";
				case 51:
					return "AMIC Technology Corp";
				case 55:
					return "Kovo";
				case 56:
					return "HMT Microelectronic";
				case 57:
					return "Silicon Craft Technology";
				case 58:
					return "Advanced Film Device Inc.";
				case 59:
					return "Nitecrest Ltd";
				case 60:
					return "Verayo Inc.";
				case 61:
					return "HID Global";
				case 62:
					return "Productivity Engineering Gmbh";
				case 63:
					return "Austriamicrosystems AG";
				case 64:
					return "Gemalto SA";
				case 65:
					return "Renesas Electronics Corporation";
				case 66:
					return "3Alogics Inc";
				case 67:
					return "Top TroniQ Asia Limited";
				case 68:
					return "Gentag Inc";
				default:
					return "";
			}
		}


        /// <summary>
        /// Makes tagHandler fit transponderType. For each type group, an existing handler whose
        /// tagHandlerType equals the group's number is kept and re-initialised; otherwise a new
        /// handler of that group's class is built. Unlisted types get the base handler with type 1,
        /// like the first group. Type 0x03 is handed to CreateTagHandler_ISO15693, and the call
        /// always returns success.
        /// </summary>
        internal int CreateTagHandler()
        {
            switch (transponderType)
            {
                case 0x00:
                case 0x01:
                case 0x06:
                case 0x07:
                case 0x0C:
                case 0x80:
                case 0x81:
                case 0x83:
                case 0x88:
                case 0x89:
                {
                    // A handler of another type is discarded and replaced. A matching one stays
                    // the same object and only runs Init(), so references to it held elsewhere
                    // still point at the live handler.
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 1u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler(iscReader, 1u, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler(iscReader, 1u, this);
                    }
                    break;
                }
                // Handler choice for this type depends on uid bytes rather than on the type alone;
                // the helper's status is not passed on.
                case 0x03:
                {
                    CreateTagHandler_ISO15693();
                    break;
                }
                // Types 0x04 and 0x05 share one handler class and one type number, so switching
                // between them keeps the existing handler.
                case 0x04:
                case 0x05:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 20u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443(iscReader, this);
                    }
                    break;
                }
                case 0x08:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 31u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_2_Innovision_Jewel(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_2_Innovision_Jewel(iscReader, this);
                    }
                    break;
                }
                case 0x09:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 100u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO18000_3M3(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO18000_3M3(iscReader, this);
                    }
                    break;
                }                
                case 0x84:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 10u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_EPC_Class1_Gen2(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_EPC_Class1_Gen2(iscReader, this);
                    }
                    break;
                }
                case 0x0A:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 32u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_2_STM_SR176(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_2_STM_SR176(iscReader, this);
                    }
                    break;
                }
                case 0x0B:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 33u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_2_STM_SRIxxx(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_2_STM_SRIxxx(iscReader, this);
                    }
                    break;
                }
                case 0x10:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 21u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_Innovatron(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_Innovatron(iscReader, this);
                    }
                    break;
                }
                case 0x11:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 47u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_3_ASK_CTx(iscReader, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler_ISO14443_3_ASK_CTx(iscReader, this);
                    }
                    break;
                }
                // Type 0x0E leaves tagHandler untouched, so it may stay null or keep a handler
                // from an earlier type.
                case 0x0E:
                {
                    break;
                }
                // Any type not named above behaves like the first group and gets the base handler
                // with type 1.
                default:
                {
                    if (tagHandler != null)
                    {
                        if (tagHandler.tagHandlerType != 1u)
                            this.tagHandler = new TagHandler.FedmIscTagHandler(iscReader, 1u, this);
                        else
                            this.tagHandler.Init();
                    }
                    else
                    {
                        this.tagHandler = new TagHandler.FedmIscTagHandler(iscReader, 1u, this);
                    }
                    break;
                }
            }

            return FedmError.FEDM_ERROR_NO_ERROR;
        }


        /// <summary>
        /// Reads uid[1], the same byte GetISO15693Manufacturer looks up, and for some values bits
        /// of uid[2] or uid[3], to pick a 32-bit handler code. That code is then compared with the
        /// current handler's tagHandlerType to decide whether a new handler is built. The uid needs
        /// at least 2 bytes, 3 when uid[2] is read, and 4 for 0x2B.
        /// </summary>
        private int CreateTagHandler_ISO15693()
        {
            bool tagChanged = false;
            uint tagHandlerType = 0;

            //search for transponder handler type
            switch (uid[1])
            {
                case 0x02:
                {
                    // Masking with 0xFC ignores the low two bits of uid[2], so 0x2B and 0x28 both
                    // give 0x28 and select 0xE0020280.
                    switch (uid[2] & 0xFC)
                    {
                        case 0x20: tagHandlerType = 0xE0022000; break;
                        case 0x28: tagHandlerType = 0xE0020280; break;
                        case 0x2C: tagHandlerType = 0xE00202C0; break;
                        default: tagHandlerType = 0xE0020000; break;
                    }
                    break;
                }
                case 0x04:
                {
                    // uid[2] is compared whole, and the codes do not follow its order: 0x02 gives
                    // 0xE0040006 while 0x06 gives 0xE0040002.
                    switch (uid[2])
                    {
                        case 0x01: tagHandlerType = 0xE0040001; break;
                        case 0x02: tagHandlerType = 0xE0040006; break;
                        case 0x06: tagHandlerType = 0xE0040002; break;
                        default: tagHandlerType = 0xE0040000; break;
                    }
                    break;
                }
                case 0x05:
                {
                    // Only bits 1 to 4 of uid[2] matter. All of them zero selects 0xE005FFFF, so
                    // 0x01 and 0xE1 both pick it.
                    switch (uid[2] & 0x1E)
                    {
                        case 0x00: tagHandlerType = 0xE005FFFF; break;
                        default: tagHandlerType = 0xE0050000; break;
                    }
                    break;
                }
                case 0x07:
                {
                    // Tested in order. A high nibble of exactly 0xC picks 0xE007E000; otherwise,
                    // bits 4 to 6 all zero pick 0xE0078000. For example, uid[2] = 0xC5 gives the
                    // first, 0x85 the second (0x85 & 0x70 = 0), and 0x95 the generic 0xE0070000.
                    if ((uid[2] & 0xF0) == 0xC0)
                        tagHandlerType = 0xE007E000;
                    else if ((uid[2] & 0x70) == 0x00)
                        tagHandlerType = 0xE0078000;
                    else
                        tagHandlerType = 0xE0070000;
                    break;
                }
                case 0x08:
                {
                    switch (uid[2])
                    {
                        case 0x00:
                        case 0x01:
                        case 0x02: tagHandlerType = 0xE0080001; break;
                        default: tagHandlerType = 0xE0080000; break;
                    }
                    break;
                }
                case 0x16:
                {
					// Bits 2 to 6 of uid[2] must equal 0x04, so both 0x04 and 0x87 select
					// 0xE0160004.
					if ((uid[2] & 0x7C) == 0x04)
						tagHandlerType = 0xE0160004;
					else
						tagHandlerType = 0xE0160000;
                    break;
                }
                case 0x17:
                {
                    tagHandlerType = 0xE0170000;
                    break;
                }
				case 0x2B:
				{
					// Only the high nibble of uid[3] is used here. For example, 0x25 gives
					// 0xE02B0020, and 0x45 falls to 0xE02B0000.
					switch (uid[3] & 0xF0)
					{
						case 0x10: tagHandlerType = 0xE02B0010; break;
						case 0x20: tagHandlerType = 0xE02B0020; break;
						case 0x30: tagHandlerType = 0xE02B0030; break;
						default: tagHandlerType = 0xE02B0000; break;
					}
					break;
				}
                default:
                {
                    // Any other uid[1] gets 0xE0000000. No case of the creation switch below names
                    // that code, so it ends in the generic ISO 15693 handler.
                    tagHandlerType = 0xE0000000;
                    break;
                }
            }

            // A null handler always counts as changed. With an existing handler, a different
            // tagHandlerType marks a change and assigns a plain ISO 15693 handler at once, which
            // the switch below then replaces. An equal type only runs Init() and keeps the object.
            if (tagHandler != null)
            {
                if (tagHandler.tagHandlerType != tagHandlerType)
                {
                    tagChanged = true;
                    this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693(iscReader, this);
                }
                else
                {
                    this.tagHandler.Init();
                }
            }
            else
            {
                tagChanged = true;
            }

			// create tag handler dyn.
			if (tagChanged)
			{
				// Each code maps to its own handler class; codes without a case, including
				// 0xE0000000, get the generic ISO 15693 handler.
				switch (tagHandlerType)
				{
					case 0xE02B0010:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Maxim_MAX66100		(iscReader, this);	break;
					case 0xE02B0020:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Maxim_MAX66120		(iscReader, this);	break;
					case 0xE02B0030:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Maxim_MAX66140		(iscReader, this);	break;
					case 0xE0020000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_STM					(iscReader, this);	break;
					case 0xE0022000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_STM_LRI2K			(iscReader, this);	break;
					case 0xE0020280:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_STM_LRIS2K			(iscReader, this);	break;
					case 0xE00202C0:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_STM_M24LR64R		(iscReader, this);	break;
					case 0xE0040000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_NXP					(iscReader, this);	break;
					case 0xE0040001:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_NXP_ICODE_SLI		(iscReader, this);	break;
					case 0xE0040006:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_S		(iscReader, this);	break;
					case 0xE0040002:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_L		(iscReader, this);	break;
					case 0xE0050000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Infineon			(iscReader, this);	break;
					case 0xE005FFFF:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Infineon_my_d		(iscReader, this);	break;
					case 0xE0070000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_TI					(iscReader, this);	break;
					case 0xE007E000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_TI_Tag_it_HFI_Pro	(iscReader, this);	break;
					case 0xE0078000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_TI_Tag_it_HFI_Plus	(iscReader, this);	break;
					case 0xE0080000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Fujitsu				(iscReader, this);	break;
					case 0xE0080001:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_Fujitsu_MB89R1xx	(iscReader, this);	break;
					case 0xE0160000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_EM					(iscReader, this);	break;
					case 0xE0160004:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_EM_4034				(iscReader, this);	break;
					case 0xE0170000:	this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693_KSW					(iscReader, this);	break;
					default:			this.tagHandler = new TagHandler.FedmIscTagHandler_ISO15693						(iscReader, this);	break;
				}
			}

            // Success is returned whether the handler was kept or replaced; nothing in this method
            // reports a failure.
            return FedmError.FEDM_ERROR_NO_ERROR;
        }
    }
}
