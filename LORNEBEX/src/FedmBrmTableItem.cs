/*
 * Holds one record of a reader's buffered-read (BRM) table and exposes its fields through the
 * generic get and set interface of FedmTableItem. Fields are filled directly through public or
 * internal members, with a flag per group (isUid, isDB, isRSSI and so on) marking which groups
 * hold data. IsDataValid reports those flags, and the GetData overloads return the stored values
 * as bool, byte, uint, long, byte arrays or hex strings. Each string-keyed GetData and IsDataValid
 * maps a name such as "DATA_SNR" to a FedmIscCoreConstants id and forwards to, or mirrors, the
 * long-keyed form. EPC fields are cut out of the uid bytes by bit masks chosen by epcType, and raw
 * data blocks are sliced out of rxPubData in blockSize pieces, while every SetData overload
 * refuses writes with -118.
 */
using System;
using System.Collections.Generic;

namespace LORNEBEX
{
  /**
   * @brief This class is used to represent the data of a command which uses the TABLE_BRM data type.
   */
    public class FedmBrmTableItem : FedmTableItem
    {
        /// <summary>
        /// Fixed name handed out by GetIdentifier; it marks this item as a BRM table record.
        /// </summary>
        internal const String identifier = "BRM";
        /// <summary>
        /// Capacity of the default rxPubData buffer, and the upper bound that every block read
        /// checks against, whichever constructor built the item.
        /// </summary>
        public const int TABLE_RxDB_SIZE = 1024;
        /// <summary>
        /// Capacity of the parallel antNumber and antRSSI arrays; GetRSSI returns an empty result
        /// when antCount exceeds it.
        /// </summary>
        public const int TABLE_MAX_ANTENNA = 32;
        /// <summary>
        /// Raw data-block bytes of the record, laid out as consecutive blocks of blockSize bytes,
        /// so block n starts at offset n * blockSize. The sized constructor replaces this 1024-byte
        /// array with one of rxDB_BlockCount * rxDB_BlockSize bytes.
        /// </summary>
        internal byte[] rxPubData = new byte[TABLE_RxDB_SIZE];

        /// <summary>
        /// Antenna number returned for DATA_ANT_NR by the byte, uint and string overloads; whether
        /// it holds data is reported by isAntNr.
        /// </summary>
        public byte antennaNumber;

        /**
         * \brief Type of transponder.
         */
        public byte transponderType;

        /// <summary>
        /// Selects how uid is split into EPC fields: 0 uses a 12-byte layout, 1 to 3 use 8-byte
        /// layouts, and any other value makes the EPC helpers return 0 or null.
        /// </summary>
        internal byte epcType;
        /// <summary>
        /// Serial number or EPC bytes of the transponder, null until assigned. The EPC helpers
        /// index it directly, so it must hold at least 12 bytes for epcType 0 and 8 bytes for types
        /// 1 to 3.
        /// </summary>
        public byte[] uid;

        /**
         * \brief IDD table
         */
        public byte IDDT;

        /**
         * \brief The AFI 
         */
        public byte AFI;

        /**
         * \brief The DSF-ID
         */
        public byte DsfID;

        /**
         * \brief More informations about transponders.
         */
        public byte trInfo;

        /**
         * \brief max. transponder MAC address (48 bit)
         */
        public byte[] macAddr = new byte[6];
        /**
         * \brief The Gen 2 (Class 1) PC
         *
         * \remark Class1Gen2 protocol only
         *
         * Length 1 word
         *
         */
        public byte[] class1Gen2PC = new byte[2];
        /**
         * \brief The Class1Gen2 XPC_W1
         *
         * \remark Class1Gen2 protocol only
         *
         * Length 1 word
         *
         */
        public byte[] class1Gen2XPC_W1 = new byte[2];

        /**
         * \brief The block address
         */
        public byte dbAddress;

        /**
         * \brief Size of the data in the buffer in blocks
         */
        public long blockCount;

        /**
         * \brief Size of one block in bytes
         */
        public byte blockSize = 4;

        /**
         * \brief Input (max. value is controller dependent)
         */
        public byte input;

        /**
         * \brief State  (contact state message)
         */
        public byte state;

        /// <summary>
        /// Antenna numbers of the RSSI readings; entry i pairs with antRSSI[i], and only the first
        /// antCount entries are read.
        /// </summary>
        internal byte[] antNumber = new byte[TABLE_MAX_ANTENNA];

        /// <summary>
        /// RSSI values parallel to antNumber, read by GetRSSI.
        /// </summary>
        internal byte[] antRSSI = new byte[TABLE_MAX_ANTENNA];

        /// <summary>
        /// Number of valid entries in antNumber and antRSSI; GetRSSI treats 0, or anything above
        /// TABLE_MAX_ANTENNA, as no data.
        /// </summary>
        internal byte antCount;

        /**
         * \brief Direction information
         */
        public byte direction;

        /// <summary>
        /// Time stamp of the record, created empty by both constructors and handed out by
        /// GetReaderTime as this same object, so changes made through the returned reference show
        /// up in the item.
        /// </summary>
        public FeIscReaderTime readerTime;		// time stamp

        /// <summary>
        /// Presence flags, one per data group. All start false and nothing in this class sets them,
        /// so IsDataValid answers false for every group until they are assigned elsewhere. isUid
        /// covers DATA_SNR and DATA_TRTYPE, and isDB covers the block address, block count and
        /// block data ids.
        /// </summary>
        public bool isAntNr = false;
        public bool isUid = false;
        /// <summary>
        /// isEpc is internal, unlike the other flags, so only code in the same assembly can set it;
        /// outside callers read it through GetData with DATA_IS_EPC.
        /// </summary>
        internal bool isEpc = false;
        public bool isDB = false;
        public bool isTimer = false;
        public bool isDate = false;
        public bool isInput = false;
        public bool isMacAddr = false;
        /// <summary>
        /// isRSSI gates GetRSSI as well as the DATA_ANT_RSSI validity query.
        /// </summary>
        public bool isRSSI = false;
        public bool isDirection = false;

        /// <summary>
        /// Builds an empty item with the default 1024-byte data buffer, zeroed PC and XPC words and
        /// MAC address, and a fresh time stamp; blockSize stays 4 and uid stays null.
        /// </summary>
        public FedmBrmTableItem()
        {
            class1Gen2PC[0] = 0;
            class1Gen2PC[1] = 0;
            class1Gen2XPC_W1[0] = 0;
            class1Gen2XPC_W1[1] = 0;

            // Time-stamp
            readerTime = new FeIscReaderTime();

            for (int i = 0; i < TABLE_RxDB_SIZE; i++)
            {
                rxPubData[i] = 0;
            }
            for (int i = 0; i < 6; i++)
            {
                macAddr[i] = 0;
            }
        }

        /// <summary>
        /// Builds an item whose data buffer holds exactly rxDB_BlockCount blocks of rxDB_BlockSize
        /// bytes; for example 64 blocks of 4 bytes give a 256-byte buffer. The parameters only size
        /// the buffer: the blockSize field used by the block reads stays 4 and blockCount stays 0.
        /// A negative product makes the array creation throw OverflowException.
        /// </summary>
        public FedmBrmTableItem(int rxDB_BlockCount, int rxDB_BlockSize)
        {
            class1Gen2PC[0] = 0;
            class1Gen2PC[1] = 0;
            class1Gen2XPC_W1[0] = 0;
            class1Gen2XPC_W1[1] = 0;

            // Time-stamp
            readerTime = new FeIscReaderTime();

            // Replaces the 1024-byte array created by the field initializer.
            rxPubData = new byte[rxDB_BlockCount * rxDB_BlockSize];

            for (int i = 0; i < rxDB_BlockCount * rxDB_BlockSize; i++)
            {
                rxPubData[i] = 0;
            }
            for (int i = 0; i < 6; i++)
            {
                macAddr[i] = 0;
            }
        }

        /*
         *	table access functions
         */
        public override String GetUid()
        {
            // Renders the whole uid as hex text through FeHexConvert, the same conversion that
            // backs DATA_SNR in the string-valued GetData.
            return FeHexConvert.ByteArrayToHexString(uid);
        }

        /* *\
         *  Get DB address
        \* */
        public byte GetBlockAddress()
        {
            return this.dbAddress;
        }

        /* *\
         *  Get DB size
        \* */
        public int GetBlockCount()
        {
            // Narrows the long blockCount to int; in the default unchecked context, counts above
            // Int32.MaxValue wrap around.
            return (int)this.blockCount;
        }

        /**
         *	\brief Tests if the selected item is valid
         *
         *	This function can be used to find out, whether the selected item contains valid data.
         *	For instance if a read command was executed on a tag as second command after an inventory command,
         *	but the inventory didn't find a tag, the items are not valid.
         *
         *	\param dataID identifier of the selected item (e.g. see #DATA_SNR)
         *	\return FEDM_TRUE = data field is valid<br>
         *			FEDM_FALSE = data field is not valid (e.g. no tag was in the field)<br>
         */
        public override bool IsDataValid(String dataID)
        {
            // String-keyed twin of IsDataValid(long): each name maps to the same flag as its
            // constant. For DATA_SNR and DATA_TRTYPE the uid flag counts only for the listed
            // transponder types, and any other type gives false even when isUid is set. Names not
            // listed here give false.
            if (dataID.Equals("DATA_SNR") || dataID.Equals("DATA_TRTYPE"))
                switch (transponderType)
                {
                    case 0:
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 128:
                    case 129:
                    case 131:
                    case 132:
                    case 136:
                    case 137:
                        return isUid;
                    default:
                        return false;
                }
            else if (dataID.Equals("DATA_EPC") ||
                dataID.Equals("DATA_EPC_TYPE"))
                return isEpc;
            else if (dataID.Equals("DATA_DB_ADR") ||
                dataID.Equals("DATA_DBN") ||
                dataID.Equals("DATA_RxDB"))
                return isDB;
            else if (dataID.Equals("DATA_TIMER"))
                return isTimer;
            else if (dataID.Equals("DATA_DATE"))
                return isDate;
            else if (dataID.Equals("DATA_ANT_NR"))
                return isAntNr;
            else if (dataID.Equals("DATA_INPUT"))
                return isInput;
            else if (dataID.Equals("DATA_MAC_ADR"))
                return isMacAddr;
            else if (dataID.Equals("DATA_ANT_RSSI"))
                return isRSSI;
            else
            {
                return false;
            }
        }

        /**
         *	\brief Tests if the data stored in an item is valid
         *
         *	Some commands that can be executed with the selected protocol make it necessary to call this function after ValidateHostCommand.<br>
         *	e.g. the inventory command of the ISO15693 protocol<br>
         *
         *	In such a case there may be no tag in the RF field. After the check, with this function, if there is a valid data block for reading out,
         *	a data block can be read with the GetData function.<br>
         *	Further information is in the description of ValidateHostCommand.
         *
         *	\param dataID identifier of the data field (e.g. LORNEBEX.FedmIscCoreConstants.DATA_SNR)
         *	\return TRUE = there is a data block and valid for further processing data with GetData<br>
         *			FALSE = no data block or data not valid<br>
         */
        public override bool IsDataValid(long dataID)
        {
            // Answers from the presence flags only, never from the stored values. Example: with
            // isUid true and transponderType 3, DATA_SNR gives true; with transponderType 2 it
            // gives false, because 2 is not among the listed types.
            switch (dataID)
            {
                // return snr
                case FedmIscCoreConstants.DATA_SNR:
                case FedmIscCoreConstants.DATA_TRTYPE:
                    switch (transponderType)
                    {
                        case 0:
                        case 1:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 128:
                        case 129:
                        case 131:
                        case 132:
                        case 136:
                        case 137:
                            return isUid;
                        default:
                            return false;
                    }
                // Both EPC ids share isEpc, just as the block data, block address and block count
                // ids below share isDB.
                case FedmIscCoreConstants.DATA_EPC:
                case FedmIscCoreConstants.DATA_EPC_TYPE:

                    return isEpc;
                // return rxPubData
                case FedmIscCoreConstants.DATA_RxDB:
                case FedmIscCoreConstants.DATA_DB_ADR:
                case FedmIscCoreConstants.DATA_DBN:

                    return isDB;
                case FedmIscCoreConstants.DATA_TIMER:

                    return isTimer;
                case FedmIscCoreConstants.DATA_DATE:

                    return isDate;
                case FedmIscCoreConstants.DATA_ANT_NR:

                    return isAntNr;
                case FedmIscCoreConstants.DATA_INPUT:

                    return isInput;
                case FedmIscCoreConstants.DATA_MAC_ADR:

                    return isMacAddr;
                case FedmIscCoreConstants.DATA_ANT_RSSI:

                    return isRSSI;
    
                // Ids without a flag case here report false.
                default:
                    return false;

            }
        }

        /// <summary>
        /// Only the name DATA_IS_EPC is understood and forwarded to the long overload; every other
        /// name leaves data false and returns -118.
        /// </summary>
        public override int GetData(String dataID, out bool data)
        {
            data = false;
            if (dataID.Equals("DATA_IS_EPC"))
            {
                return GetData(FedmIscCoreConstants.DATA_IS_EPC, out data);
            }
            return -118;
        }

        public override int GetData(long dataID, out bool data)
        {
            data = false;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_IS_EPC:
                    // Returns isEpc itself, the same flag IsDataValid uses for the EPC ids.
                    data =isEpc;
					return FedmErrors.FEDM_OK;
                /***************************************************************************/
                default:
                    return -118;
            }
        }
        /**
         *	\brief Get a specific unsigned byte value of the selected item
         *
         *	This function is used to read out specific values of the selected item. This function is used for reading values with the byte datatype.<br>
         *	The preconditions for correct results with this function are comparable to the use of <a href="#GetRequestParameter">GetRequestParameter</a> and <a href="#GetResponseParameter">GetResponseParameter</a><br>
         *	except that this data fields would be empty after the use of <a href="#ValidateHostCommand">ValidateHostCommand</a>.
         *
         *	\param dataID identifier of the data field
         *	\param data output parameter to return the read byte value
         *	\return see \link LORNEBEX.FedmErrors Return and data type \endlink
         */
        public override int GetData(string dataID, out byte data)
        {
            // Maps each supported name to its constant and forwards to GetData(long, out byte); a
            // name not listed leaves data 0 and returns -118. DATA_TRINFO can be read only through
            // this byte pair.
            if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscCoreConstants.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_TRINFO"))
                return GetData(FedmIscCoreConstants.DATA_TRINFO, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscCoreConstants.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_DB_ADR"))
                return GetData(FedmIscCoreConstants.DATA_DB_ADR, out data);
            else if (dataID.Equals("DATA_ANT_NR"))
                return GetData(FedmIscCoreConstants.DATA_ANT_NR, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscCoreConstants.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_INPUT"))
                return GetData(FedmIscCoreConstants.DATA_INPUT, out data);
            else if (dataID.Equals("DATA_STATE"))
                return GetData(FedmIscCoreConstants.DATA_STATE, out data);

            data = 0;
            return -118;
        }

        public override int GetData(long dataID, out byte data)
        {
            // Copies a single one-byte field into data and returns FEDM_OK; any other id sets data
            // to 0 and returns -118. Values come back as stored with no look at the presence
            // flags, so IsDataValid tells whether they mean anything.
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_ANT_NR:
                    data = this.antennaNumber;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_TRTYPE:
                    data = this.transponderType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_TRINFO:
                    data = this.trInfo;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_TYPE:
                    data = this.epcType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DB_ADR:
                    data = this.dbAddress;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_BLOCK_SIZE:
                    data = this.blockSize;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_INPUT:
                    data = this.input;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_STATE:
                    data = this.state;
                    break;
                /***************************************************************************/
                default:
                    data = 0;
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /// <summary>
        /// Maps names to constants for the byte-array form and forwards; a name not listed sets
        /// data to null and returns -118.
        /// </summary>
        public override int GetData(String dataID, out byte[] data)
        {
            if (dataID.Equals("DATA_SNR"))
                return GetData(FedmIscCoreConstants.DATA_SNR, out data);
            else if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscCoreConstants.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscCoreConstants.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_DB_ADR"))
                return GetData(FedmIscCoreConstants.DATA_DB_ADR, out data);
            else if (dataID.Equals("DATA_ANT_NR"))
                return GetData(FedmIscCoreConstants.DATA_ANT_NR, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscCoreConstants.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_MAC_ADR"))
                return GetData(FedmIscCoreConstants.DATA_MAC_ADR, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC, out data);

            data = null;
            return -118;
        }
        /// <summary>
        /// Builds a new array on every call, so the caller can change the result without touching
        /// this item. Single-byte fields come back as one-element arrays, while uid, the MAC
        /// address and the PC word are copied byte by byte.
        /// </summary>
        public override int GetData(long dataID, out byte[] data)
        {
            data = null;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_SNR:
                    // Copies the full length of uid, whatever the transponder type; uid must
                    // already be assigned.
                    data = new byte[uid.Length];
                    for (int  i=0; i<uid.Length; i++)
						data[i] = uid[i];
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC:
                    // The EPC length follows epcType: 12 bytes for type 0 and 8 bytes for types 1
                    // to 3, always taken from the start of uid. Any other epcType leaves data
                    // null.
                    switch (epcType)
                    {
                        case 0:
                            data = new byte[12];
                            for (int  i=0; i<12; i++)
								data[i] = uid[i];
                            break;
                        case 1:
                        case 2:
                        case 3:
                            data = new byte[8];
                            for (int i = 0; i < 8; i++)
                                data[i] = uid[i];
                            break;
                        default:
                            break;
                    }
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_TRTYPE:
                    data = new byte[1];
                    data[0] = this.transponderType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_TYPE:
                    data = new byte[1];
                    data[0] = this.epcType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DB_ADR:
                    data = new byte[1];
                    data[0] = this.dbAddress;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_BLOCK_SIZE:
                    data = new byte[1];
                    data[0] = this.blockSize;
                    return FedmErrors.FEDM_OK;
                /***************************************************************************/
				case FedmIscCoreConstants.DATA_MAC_ADR:
					data = new byte[6];
					for (int i=0; i<6; i++)
					    data[i] = macAddr[i];
					break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC:
                    // The two PC bytes come back in array order, index 0 first, the same order the
                    // string form prints.
                    data = new byte[2];
					for (int i=0; i<2; i++)
					    data[i] = class1Gen2PC[i];
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /// <summary>
        /// Reads one block of rxPubData as bytes. Example with blockSize 4: block 2 is bytes 8 to
        /// 11, and the check (2 + 1) * 4 = 12 against TABLE_RxDB_SIZE passes. A negative block
        /// number returns -103 here, while the long overload returns -106 for it.
        /// </summary>
        public override int GetData(String dataID, int blockNr, out byte[] data)
        {
            data = null;
            if (dataID.Equals("DATA_RxDB"))
            {
                if (blockNr < 0)
                    return -103;
                // Rejects a block whose last byte would lie past TABLE_RxDB_SIZE; with blockSize 4
                // the highest block accepted is 255, since (255 + 1) * 4 = 1024.
                if (((blockNr + 1) * blockSize) > TABLE_RxDB_SIZE)
                    return -106;

                // The copy is fresh, so writes to data never reach rxPubData.
                data = new byte[blockSize];
                for (int i = 0; i < blockSize; i++)
                {
                    data[i] = rxPubData[blockNr * blockSize + i];
                }
                return FedmErrors.FEDM_OK;
            }
            return -118;
        }

        /// <summary>
        /// Long-keyed single-block read with the same bounds and slicing as the string form, except
        /// that a negative block number gives -106.
        /// </summary>
        public override int GetData(long dataID, int blockNr, out byte[] data)
        {
            data = null;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_RxDB:
                    if (blockNr < 0)
                        return -106;
                    if (((blockNr + 1) * blockSize) > TABLE_RxDB_SIZE)
                        return -106;

                    data = new byte[blockSize];
                    for (int i = 0; i < blockSize; i++)
                        data[i] = rxPubData[blockNr * blockSize + i];
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /// <summary>
        /// Reads blockCnt consecutive blocks starting at blockNr. The limit test counts one block
        /// beyond the range: with blockSize 4, blockNr 0 and blockCnt 2 it checks (0 + 2 + 1) * 4 =
        /// 12 against 1024 and then copies the 8 bytes at offsets 0 to 7.
        /// </summary>
        public override int GetData(String dataID, int blockNr, int blockCnt, out byte[] data)
        {
            data = null;
            if (dataID.Equals("DATA_RxDB"))
            {
                // A negative start or a count below 1 returns -106 before any array is made.
                if (blockNr < 0 || blockCnt < 1)
                    return -106;
                if (((blockNr + blockCnt + 1) * blockSize) > TABLE_RxDB_SIZE)
                    return -106;

                // Result length is blockCnt * blockSize, and the copy starts at byte blockNr *
                // blockSize.
                data = new byte[blockCnt * blockSize];
                for (int i = 0; i < blockCnt * blockSize; i++)
                {
                    data[i] = rxPubData[blockNr * blockSize + i];
                }
                return FedmErrors.FEDM_OK;
            }
            return -118;
        }

        /// <summary>
        /// Long-keyed multi-block read with the same checks, the same extra-block limit test and
        /// the same copy as the string form above.
        /// </summary>
        public override int GetData(long dataID, int blockNr, int blockCnt, out byte[] data)
        {
            data = null;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_RxDB:
                    if (blockNr < 0 || blockCnt < 1)
                        return -106;
                    if (((blockNr + blockCnt + 1) * blockSize) > TABLE_RxDB_SIZE)
                        return -106;

                    data = new byte[blockCnt * blockSize];
                    for (int i = 0; i < (blockCnt * blockSize); i++)
                        data[i] = rxPubData[blockNr * blockSize + i];
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /**
         *	\brief Get a specific unsigned integer value of the selected item
         *
         *	This function is used to read out specific values of the selected item. This function is for reading values with the uint datatype.<br>
         *	Preconditions like at the "get byte value" function.
         *
         *	\param dataID identifier of the data field
         *	\param data output parameter to return the read uint value
         *	\return see \link LORNEBEX.FedmErrors Return and data type \endlink
         */
        public override int GetData(String dataID, out uint data)
        {
            // Maps names to constants for the uint form; DATA_EPC_TYPE has a case in the
            // long-keyed overload but no name here. Unknown names give 0 and -118.
            if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscCoreConstants.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_DB_ADR"))
                return GetData(FedmIscCoreConstants.DATA_DB_ADR, out data);
            else if (dataID.Equals("DATA_ANT_NR"))
                return GetData(FedmIscCoreConstants.DATA_ANT_NR, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscCoreConstants.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_INPUT"))
                return GetData(FedmIscCoreConstants.DATA_INPUT, out data);
            else if (dataID.Equals("DATA_STATE"))
                return GetData(FedmIscCoreConstants.DATA_STATE, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC, out data);

            data = 0;
            return -118;
        }
        public override int GetData(long dataID, out uint data)
        {
            // Byte fields are widened to uint unchanged.
            data = 0;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_TRTYPE:
                    data = this.transponderType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_TYPE:
                    data = this.epcType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DB_ADR:
                    data = this.dbAddress;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_ANT_NR:
                    data = this.antennaNumber;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_BLOCK_SIZE:
                    data = this.blockSize;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_INPUT:
                    data = this.input;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_STATE:
                    data = this.state;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC:
                    // Combines the two PC bytes with index 0 as the low byte: {0x00, 0x30} gives
                    // 0x3000, that is 12288.
                    data = class1Gen2PC[0] + ((uint)class1Gen2PC[1] << 8);
                    break;

                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /**
         *	\brief Get a specific unsigned long value of the selected item
         *
         *	\param dataID identifier of the data field
         *	\param data output parameter to return the read unsigned long value
         *	\return see \link LORNEBEX.FedmErrors Return and data type \endlink
         */
        public override int GetData(String dataID, out long data)
        {
            // Maps names to constants for the long form, which also offers the EPC domain manager,
            // object class and serial number as numbers; unknown names give 0 and -118.
            if (dataID.Equals("DATA_SNR"))
                return GetData(FedmIscCoreConstants.DATA_SNR, out data);
            else if (dataID.Equals("DATA_EPC_DOMAIN"))
                return GetData(FedmIscCoreConstants.DATA_EPC_DOMAIN, out data);
            else if (dataID.Equals("DATA_EPC_OBJECT"))
                return GetData(FedmIscCoreConstants.DATA_EPC_OBJECT, out data);
            else if (dataID.Equals("DATA_EPC_SNR"))
                return GetData(FedmIscCoreConstants.DATA_EPC_SNR, out data);
            else if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscCoreConstants.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscCoreConstants.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_DB_ADR"))
                return GetData(FedmIscCoreConstants.DATA_DB_ADR, out data);
            else if (dataID.Equals("DATA_DBN"))
                return GetData(FedmIscCoreConstants.DATA_DBN, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscCoreConstants.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_INPUT"))
                return GetData(FedmIscCoreConstants.DATA_INPUT, out data);
            else if (dataID.Equals("DATA_STATE"))
                return GetData(FedmIscCoreConstants.DATA_STATE, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC, out data);

            data = 0;
            return -118;
        }
        public override int GetData(long dataID, out long data)
        {
            data = 0;

            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_SNR:
                    // The serial number is packed into a long only when uid holds at most eight
                    // bytes; a longer uid returns -118 and leaves data 0.
                    if (this.uid.Length <= 8)
                    {
                        data = GetSerialNumberAsLong();
                        return FedmErrors.FEDM_OK;
                    }
                    else
                        return -118;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_DOMAIN:
                    // The three EPC parts are cut from uid by the bit-field helpers below
                    // according to epcType; for an epcType outside 0 to 3 they yield 0 and the
                    // call still returns FEDM_OK.
                    data = GetEpcDomainManager();
                    return FedmErrors.FEDM_OK;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_OBJECT:
                    data = GetEpcObjectClass();
                    return FedmErrors.FEDM_OK;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_SNR:
                    data = GetEpcSerialNumber();
                    return FedmErrors.FEDM_OK;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_TRTYPE:
                    // The remaining cases widen single fields into the long result and fall
                    // through to FEDM_OK.
                    data = this.transponderType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_TYPE:
                    data = this.epcType;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DB_ADR:
                    data = this.dbAddress;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DBN:
                    // blockCount is already a long and is returned whole here; GetBlockCount is
                    // the int view of it.
                    data = this.blockCount;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_BLOCK_SIZE:
                    data = this.blockSize;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_INPUT:
                    data = this.input;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_STATE:
                    data = this.state;
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC:
                    // Same low-byte-first combination as the uint case; the shift happens in int
                    // before the cast, which is wide enough for 16 bits.
                    data = (long)(class1Gen2PC[0] + (class1Gen2PC[1] << 8));
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /**
         *	\brief Get a specific string value of the selected item
         *
         *	This function returns string values (e.g. error messages, device information or ISO15693 TAG Informations).
         *
         *	\param dataID identifier of the data field
         *	\param data output parameter to return the read string value
         *	\return see \link LORNEBEX.FedmErrors Return and data type \endlink
         */
        public override int GetData(String dataID, out String data)
        {
            // Maps names to constants for the text form and forwards; unknown names give null and
            // -118.
            if (dataID.Equals("DATA_SNR"))
                return GetData(FedmIscCoreConstants.DATA_SNR, out data);
            else if (dataID.Equals("DATA_EPC_CL1_GEN2_PC"))
                return GetData(FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC, out data);
            else if (dataID.Equals("DATA_EPC"))
                return GetData(FedmIscCoreConstants.DATA_EPC, out data);
            else if (dataID.Equals("DATA_EPC_HEADER"))
                return GetData(FedmIscCoreConstants.DATA_EPC_HEADER, out data);
            else if (dataID.Equals("DATA_EPC_DOMAIN"))
                return GetData(FedmIscCoreConstants.DATA_EPC_DOMAIN, out data);
            else if (dataID.Equals("DATA_EPC_OBJECT"))
                return GetData(FedmIscCoreConstants.DATA_EPC_OBJECT, out data);
            else if (dataID.Equals("DATA_EPC_SNR"))
                return GetData(FedmIscCoreConstants.DATA_EPC_SNR, out data);
            else if (dataID.Equals("DATA_TRTYPE"))
                return GetData(FedmIscCoreConstants.DATA_TRTYPE, out data);
            else if (dataID.Equals("DATA_EPC_TYPE"))
                return GetData(FedmIscCoreConstants.DATA_EPC_TYPE, out data);
            else if (dataID.Equals("DATA_DB_ADR"))
                return GetData(FedmIscCoreConstants.DATA_DB_ADR, out data);
            else if (dataID.Equals("DATA_DBN"))
                return GetData(FedmIscCoreConstants.DATA_DBN, out data);
            else if (dataID.Equals("DATA_ANT_NR"))
                return GetData(FedmIscCoreConstants.DATA_ANT_NR, out data);
            else if (dataID.Equals("DATA_BLOCK_SIZE"))
                return GetData(FedmIscCoreConstants.DATA_BLOCK_SIZE, out data);
            else if (dataID.Equals("DATA_INPUT"))
                return GetData(FedmIscCoreConstants.DATA_INPUT, out data);
            else if (dataID.Equals("DATA_STATE"))
                return GetData(FedmIscCoreConstants.DATA_STATE, out data);

            data = null;
            return -118;
        }

        public override int GetData(long dataID, out String data)
        {
            // Every value is turned into hex text through FeHexConvert, so for example the
            // transponder type and block count come back as hex strings rather than decimal ones.
            data = null;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_SNR:
                    data = FeHexConvert.ByteArrayToHexString(uid);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_CL1_GEN2_PC:
                    // Prints the PC bytes in array order, index 0 first, whereas the numeric forms
                    // treat index 0 as the low byte; {0x00, 0x30} reads as 0x3000 when taken as a
                    // number.
                    data = FeHexConvert.ByteArrayToHexString(class1Gen2PC);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC:
                    // GetEpc assembles the dotted EPC text from the four bit fields; for an
                    // epcType outside 0 to 3 it yields null.
                    data = GetEpc();
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_HEADER:
                    // The header comes from GetEpcHeader as an int and the other EPC parts as
                    // longs, each converted by the matching FeHexConvert routine.
                    data = FeHexConvert.IntegerToHexString(GetEpcHeader());
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_DOMAIN:
                    data = FeHexConvert.LongToHexString(GetEpcDomainManager());
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_OBJECT:
                    data = FeHexConvert.LongToHexString(GetEpcObjectClass());
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_SNR:
                    data = FeHexConvert.LongToHexString(GetEpcSerialNumber());
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_TRTYPE:
                    data = FeHexConvert.ByteToHexString(this.transponderType);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_EPC_TYPE:
                    data = FeHexConvert.ByteToHexString(this.epcType);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DB_ADR:
                    data = FeHexConvert.ByteToHexString(this.dbAddress);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_DBN:
                    data = FeHexConvert.LongToHexString(this.blockCount);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_ANT_NR:
                    data = FeHexConvert.ByteToHexString(this.antennaNumber);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_BLOCK_SIZE:
                    data = FeHexConvert.ByteToHexString(this.blockSize);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_INPUT:
                    data = FeHexConvert.ByteToHexString(this.input);
                    break;
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_STATE:
                    data = FeHexConvert.ByteToHexString(this.state);
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /// <summary>
        /// Returns one block of rxPubData as hex text without an intermediate array, using the
        /// offset blockNr * blockSize and the same bounds check as the byte form.
        /// </summary>
        public override int GetData(String dataID, int blockNr, out String data)
        {
            data = null;
            if (dataID.Equals("DATA_RxDB"))
            {
                if (blockNr < 0)
                    return -106;
                if (((blockNr + 1) * blockSize) > TABLE_RxDB_SIZE)
                    return -106;

                // Converts blockSize bytes starting at blockNr * blockSize, the same slice the
                // byte-array overload copies.
                data = FeHexConvert.ByteArrayToHexString(rxPubData, blockNr * blockSize, blockSize);
                return FedmErrors.FEDM_OK;
            }
            return -118;
        }

        public override int GetData(long dataID, int blockNr, out String data)
        {
            data = null;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_RxDB:
                    if (blockNr < 0)
                        return -106;
                    if (((blockNr + 1) * blockSize) > TABLE_RxDB_SIZE)
                        return -106;

                    data = FeHexConvert.ByteArrayToHexString(rxPubData, blockNr * blockSize, blockSize);
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /// <summary>
        /// Hex text of blockCnt blocks starting at blockNr, with the same extra-block limit test as
        /// the byte form. Only the start is checked for being negative here; the long overload also
        /// rejects a count below 1 with -106.
        /// </summary>
        public override int GetData(String dataID, int blockNr, int blockCnt, out String data)
        {
            data = null;
            if (dataID.Equals("DATA_RxDB"))
            {
                if (blockNr < 0)
                    return -106;
                if (((blockNr + blockCnt + 1) * blockSize) > TABLE_RxDB_SIZE)
                    return -106;

                data = FeHexConvert.ByteArrayToHexString(rxPubData, blockNr * blockSize, blockCnt * blockSize);
                return FedmErrors.FEDM_OK;
            }
            return -118;
        }

        /// <summary>
        /// Long-keyed hex text of several blocks, with the negative-start and count-below-1 checks
        /// followed by the extra-block limit test.
        /// </summary>
        public override int GetData(long dataID, int blockNr, int blockCnt, out String data)
        {
            data = null;
            switch (dataID)
            {
                /***************************************************************************/
                case FedmIscCoreConstants.DATA_RxDB:
                    if (blockNr < 0 || blockCnt < 1)
                        return -106;
                    if (((blockNr + blockCnt + 1) * blockSize) > TABLE_RxDB_SIZE)
                        return -106;

                    data = FeHexConvert.ByteArrayToHexString(rxPubData, blockNr * blockSize, blockCnt * blockSize);
                    break;
                /***************************************************************************/
                default:
                    return -118;
            }
            return FedmErrors.FEDM_OK;
        }

        /**
         *
         *	\brief Get the reader specific time and date of the last response
         *
         *	Request the reader specific time and date which is the response access time.
         *
         *	For C and C++ use the pointer, returned with this function for further editing of the readers time and date.
         *	With #LORNEBEX.FeIscReaderTime.year the date values will be set.
         *	#LORNEBEX.FeIscReaderTime.days has following meanings:
         *	Bit 0 is corresponding with sunday, bit 1 with monday and bit 6 with saturday<br>
         *
         *	\return pointer to  #LORNEBEX.FeIscReaderTime
         */

        public FeIscReaderTime GetReaderTime()
        {
            // Returns the stored FeIscReaderTime object itself, not a copy.
            return readerTime;
        }
        
        /// <summary>
        /// Every SetData overload returns -118 without touching the item, so its contents change
        /// only through its fields.
        /// </summary>
        public override int SetData(String dataID, bool data)
        {
            return -118;
        }

        public override int SetData(long dataID, bool data)
        {
            return -118;
        }

        public override int SetData(String dataID, byte data)
        {
            return -118;
        }
        public override int SetData(long dataID, byte data)
        {
            return -118;
        }
        public override int SetData(String dataID, byte[] data)
        {
            return -118;
        }
        public override int SetData(int dataID, byte[] data)
        {
            return -118;
        }
        public override int SetData(String dataID, int blockNr, byte[] data)
        {
            return -118;
        }
        public override int SetData(long dataID, int blockNr, byte[] data)
        {
            return -118;
        }
        public override int SetData(String dataID, int blockNr, int blockCnt, int blockSize, byte[] data)
        {
            return -118;
        }
        public override int SetData(long dataID, int blockNr, int blockCnt, int blockSize, byte[] data)
        {
            return -118;
        }
        public override int SetData(String dataID, uint data)
        {
            return -118;
        }
        public override int SetData(long dataID, uint data)
        {
            return -118;
        }
        public override int SetData(String dataID, long data)
        {
            return -118;
        }
        public override int SetData(long dataID, long data)
        {
            return -118;
        }
        public override int SetData(String dataID, String data)
        {
            return -118;
        }
        public override int SetData(long dataID, String data)
        {
            return -118;
        }
        public override int SetData(String dataID, int blockNr, String data)
        {
            return -118;
        }
        public override int SetData(long dataID, int blockNr, String data)
        {
            return -118;
        }
        public override int SetData(String dataID, int blockNr, int blockCnt, int blockSize, String data)
        {
            return -118;
        }
        public override int SetData(long dataID, int blockNr, int blockCnt, int blockSize, String data)
        {
            return -118;
        }

        /**
         *	\brief Get the RSSI values of the last inventory command
         *
         *	This function can be used after calling ValidateHostCommand with an inventory command. In the returned map collection are all antenna specific RSSI values.
         *	The antenna numbers are the keys of the map.
         *
         *	\return map collection including the RSSI values
         *
         *	\sa LORNEBEX_i-scan® .NET Class Library : FedmIscRssiItem
         */
        public override Dictionary<byte, FedmIscRssiItem> GetRSSI()
        {
            // Builds a new dictionary on each call; an empty one means no RSSI data, because
            // isRSSI is false or because antCount is 0 or above TABLE_MAX_ANTENNA.
            Dictionary<byte, FedmIscRssiItem> rssi = new Dictionary<byte, FedmIscRssiItem>();

            if (isRSSI == false)
                return rssi;
            if (antCount == 0)
                return rssi;
            if (antCount > TABLE_MAX_ANTENNA)
                return rssi;

            // Keys are the antenna numbers, so two equal entries in antNumber make Dictionary.Add
            // throw ArgumentException. Example: antCount 2 with antNumber {1, 2} and antRSSI {60,
            // 55} gives two items keyed 1 and 2.
            for (int i = 0; i < antCount; i++)
                rssi.Add(antNumber[i], new FedmIscRssiItem(antNumber[i], 0, antRSSI[i]));

            return rssi;
        }

        /// <summary>
        /// Returns -118 for every block range.
        /// </summary>
        public override int VerifyDataBlocks(int blockNr, int blockCnt)
        {
            return -118;
        }

        /**
         *	\brief Get table item name
         *
         *	\return This function returns the table item name
         *	\sa LORNEBEX_i-scan® .NET Class Library : FedmIscCoreConstants
         */
        public override String GetIdentifier()
        {
            // Returns the BRM identifier constant.
            string s = "";

            s = identifier;
            return s;
        }

        /* ********************** */
        /*  support functions     */
        /* ********************** */

        byte[] GetSerialNumber()
        {
            // Returns the uid array itself, so changes made through the result reach this item.
            return uid;
        }
        /// <summary>
        /// Packs uid[0] to uid[7] into a long, most significant byte first, so uid must hold at
        /// least eight bytes. Example: bytes 00 00 00 00 00 00 01 02 give 0x0102, that is 258; a
        /// first byte of 0x80 or more makes the result negative.
        /// </summary>
        Int64 GetSerialNumberAsLong()
        {
            Int64 serialNumber = 0;

            for (int i = 0; i < 8; i++)
            {
                serialNumber = serialNumber << 8;
                serialNumber |= uid[i];
            }

            return serialNumber;
        }

        /// <summary>
        /// Writes the four EPC parts as uppercase hex from ToString("X"), adding '0' characters in
        /// front until a width read from format is reached, and copies pieces of the format text in
        /// between. The first three parts get a trailing dot that counts toward that width, so
        /// header 0x35 with width 2 becomes "35." with no padding.
        /// </summary>
        string sprintf(string format, int header, Int64 domainManager, Int64 objectClass, Int64 uid)
        {
            /* for simple uses only */
            string txt = "";
            int start = format.IndexOf('%') + 1;
            int end = format.IndexOf("X", start);
            int len = Int32.Parse(format.Substring(start, end));
            string temp = header.ToString("X").ToUpper() + ".";

            for (int i = 0; i < len - temp.Length; i++)
                txt += "0";
            txt += temp;

            start = end + 1;
            end = format.IndexOf("%", start);

            txt += format.Substring(start, end);

            /* ----------------------------------------- */

            start = format.IndexOf('%', end) + 1;
            end = format.IndexOf("X", start);
            len = Int32.Parse(format.Substring(start, end));
            temp = domainManager.ToString("X").ToUpper() + ".";

            for (int i = 0; i < len - temp.Length; i++)
                txt += "0";
            txt += temp;

            start = end + 1;
            end = format.IndexOf("%", start);

            txt += format.Substring(start, end);

            /* ----------------------------------------- */

            start = format.IndexOf('%', end) + 1;
            end = format.IndexOf("X", start);
            len = Int32.Parse(format.Substring(start, end));
            temp = objectClass.ToString("X").ToUpper() + ".";

            for (int i = 0; i < len - temp.Length; i++)
                txt += "0";
            txt += temp;

            start = end + 1;
            end = format.IndexOf("%", start);

            txt += format.Substring(start, end);

            /* ----------------------------------------- */

            start = format.IndexOf('%', end) + 1;
            end = format.IndexOf("X", start);
            len = Int32.Parse(format.Substring(start, end));
            // The last part, the serial number, gets no trailing dot.
            temp = uid.ToString("X").ToUpper();

            for (int i = 0; i < len - temp.Length; i++)
                txt += "0";
            txt += temp;

            return txt;
        }

        /// <summary>
        /// Chooses a format with different field widths for each EPC layout and formats the header,
        /// domain manager, object class and serial number as dotted hex text; an epcType outside 0
        /// to 3 yields null.
        /// </summary>
        String GetEpc()
        {
            switch (epcType)
            {
                case 0:
                    return sprintf("%02X.%07X.%06X.09X", GetEpcHeader(), GetEpcDomainManager(), GetEpcObjectClass(), GetEpcSerialNumber());
                case 1:
                    return sprintf("%02X.%06X.%05X.06X", GetEpcHeader(), GetEpcDomainManager(), GetEpcObjectClass(), GetEpcSerialNumber());
                case 2:
                    return sprintf("%02X.%04X.%04X.09X", GetEpcHeader(), GetEpcDomainManager(), GetEpcObjectClass(), GetEpcSerialNumber());
                case 3:
                    return sprintf("%02X.%07X.%04X.08X", GetEpcHeader(), GetEpcDomainManager(), GetEpcObjectClass(), GetEpcSerialNumber());
                default:
                    return null;
            }
        }

        /// <summary>
        /// Header of the EPC: the whole first byte for the 12-byte layout, otherwise the top two
        /// bits of uid[0]. Example: uid[0] = 0x81 gives 0x81 for type 0 and (0x80 &gt;&gt; 6) = 2
        /// for types 1 to 3.
        /// </summary>
        int GetEpcHeader()
        {
            switch (epcType)
            {
                case 0:
                    return uid[0];
                case 1:
                case 2:
                case 3:
                    return (uid[0] & 0xC0) >> 6;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Domain manager bits that follow the header. Type 0 takes 28 bits: uid[1] to uid[3] and
        /// the high nibble of uid[4]. Types 1, 2 and 3 start with the low six bits of uid[0] and
        /// take 21, 15 and 26 bits. Example for type 1 with uid 81 02 05: (1 &lt;&lt; 15) | (2
        /// &lt;&lt; 7) | (4 &gt;&gt; 1) = 33026. The shifts run in int, which is wide enough for
        /// all four layouts.
        /// </summary>
        Int64 GetEpcDomainManager()
        {
            switch (epcType)
            {
                case 0:
                    return ((uid[1] << 20) |
                        (uid[2] << 12) |
                        (uid[3] << 4) |
                        ((uid[4] & 0x0F0) >> 4)
                        );
                case 1:
                    return ((uid[0] & 0x3F) << 15) |
                        (uid[1] << 7) |
                        ((uid[2] & 0xFE) >> 1);
                case 2:
                    return ((uid[0] & 0x3F) << 9) |
                        (uid[1] << 1) |
                        ((uid[2] & 0x80) >> 7);
                case 3:
                    return ((uid[0] & 0x3F) << 20) |
                        (uid[1] << 12) |
                        (uid[2] << 4) |
                        ((uid[3] & 0xF0) >> 4);
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Object class bits after the domain manager. Type 0: low nibble of uid[4], uid[5], uid[6]
        /// and high nibble of uid[7], 24 bits. Type 1: lowest bit of uid[2] plus uid[3] and uid[4],
        /// 17 bits. Type 2: low seven bits of uid[2] plus the top six of uid[3], 13 bits. Type 3:
        /// low nibble of uid[3], uid[4] and the top bit of uid[5], 13 bits.
        /// </summary>
        Int64 GetEpcObjectClass()
        {
            switch (epcType)
            {
                case 0:
                    return ((uid[4] & 0x0F) << 20) |
                        (uid[5] << 12) |
                        (uid[6] << 4) |
                        ((uid[7] & 0xF0) >> 4);
                case 1:
                    return ((uid[2] & 0x01) << 16) |
                        (uid[3] << 8) |
                        (uid[4]);
                case 2:
                    return ((uid[2] & 0x7F) << 6) |
                        ((uid[3] & 0xFC) >> 2);
                case 3:
                    return ((uid[3] & 0x0F) << 9) |
                        (uid[4] << 1) |
                        ((uid[5] & 0x80) >> 7);
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Serial number from the remaining bits: 36 for type 0 (low nibble of uid[7] and uid[8] to
        /// uid[11]), 24 for type 1, 34 for type 2 (low two bits of uid[3] and uid[4] to uid[7]) and
        /// 23 for type 3. With the header and the other parts, each 8-byte layout adds up to 64
        /// bits and the 12-byte layout to 96.
        /// </summary>
        Int64 GetEpcSerialNumber()
        {
           switch (epcType)
            {
                case 0:
                    // The two top terms are cast to long first: a 36-bit value cannot be built in
                    // int, and 0xFF << 24 in int would turn negative and sign-extend when combined
                    // into the long.
                    return (((long)(uid[7 ] & 0x0F) << 32) |
                        ((long)uid[8] << 24) |
                        (uid[9] << 16) |
                        (uid[10] << 8) |
                        (uid[ 11 ])
                        );
                case 1:
                    return (uid[5] << 16) |
                        (uid[6] << 8) |
                        (uid[7]);
                case 2:
                    // Uses the same long casts as type 0, since this serial number spans 34 bits.
                    return ((long)(uid[3] & 0x3) << 32) |
                        ((long)uid[4] << 24) |
                        (uid[5] << 16) |
                        (uid[6] << 8) |
                        (uid[7]);
                case 3:
                    return ((uid[5] & 0x7F) << 16) |
                        (uid[6] << 8) |
                        (uid[7]);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Shallow copy through MemberwiseClone: the clone shares uid, rxPubData, the antenna
        /// arrays, macAddr, the PC and XPC arrays and readerTime with this item, so changing their
        /// contents through one shows in the other.
        /// </summary>
        public object Clone()
        {
            object TempClone = null;
            TempClone = this.MemberwiseClone();
            return TempClone;
        }
    }
}
