using System;
// BEGIN_LORNEBEX_NAMESPACE
namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Class to handle reader functions.
    /// </summary>
    public class FedmIscTagHandler
    {
        #region public consts

        // to determine the tag type groups

        /// <summary>
        /// Type flag of a tag without any attributes
        /// </summary>
        public const uint TYPE_BASIC = 0x00000001;
        /// <summary>
        /// Tag Type of tag class EPC Class 1 Gen 2
        /// </summary>
        public const uint TYPE_EPC_CLASS1_GEN2 = 0x0000000A;
        /// <summary>
        /// Tag Type of tag class ISO 14443
        /// </summary>
        public const uint TYPE_ISO14443 = 0x00000014;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443 Innovatron
        /// </summary>
        public const uint TYPE_ISO14443_INNOVATRON = 0x00000015;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-2
        /// </summary>
        public const uint TYPE_ISO14443_2 = 0x0000001E;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-2 Innovision Jewel
        /// </summary>
        public const uint TYPE_ISO14443_2_INNOVISION_JEWEL = 0x0000001F;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-2 ST SR176
        /// </summary>
        public const uint TYPE_ISO14443_2_STM_SR176         = 0x00000020;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-2 ST SRIxxx
        /// </summary>
        public const uint TYPE_ISO14443_2_STM_SRIxxx        = 0x00000021;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-3
        /// </summary>
        public const uint TYPE_ISO14443_3 = 0x00000028;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-3 Infineon my-d
        /// </summary>
        public const uint TYPE_ISO14443_3_INFINEON_MY_D = 0x00000029;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-3 Infineon my-d move
        /// </summary>
        public const uint TYPE_ISO14443_3_INFINEON_MY_D_MOVE = 0x0000002A;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-3 MIFARE 1k and 4k 
        /// </summary>
        public const uint TYPE_ISO14443_3_MIFARE_CLASSIC = 0x0000002B;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-3 MIFARE Ultralight 
        /// </summary>
        public const uint TYPE_ISO14443_3_MIFARE_ULTRALIGHT = 0x0000002C;
        /// <summary>
        /// Tag Type Value of tag class MIFARE Plus SL1
        /// </summary>
        public const uint TYPE_ISO14443_3_MIFARE_PLUS_SL1   = 0x0000002D;
        /// <summary>
        /// Tag Type Value of tag class MIFARE Plus SL2
        /// </summary>
        public const uint TYPE_ISO14443_3_MIFARE_PLUS_SL2   = 0x0000002E;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-3 ASK
        /// </summary>
        public const uint TYPE_ISO14443_3_ASK_CTX           = 0x0000002F;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4
        /// </summary>
        public const uint TYPE_ISO14443_4     = 0x00000032;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 MIFARE DESfire
        /// </summary>
        public const uint TYPE_ISO14443_4_MIFARE_DESFIRE = 0x00000033;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 MIFARE PlusX SL1
        /// </summary>
        public const uint TYPE_ISO14443_4_MIFARE_PLUS_SL1   = 0x00000034;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 MIFARE PlusX SL2
        /// </summary>
        public const uint TYPE_ISO14443_4_MIFARE_PLUS_SL2   = 0x00000035;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 MIFARE PlusX SL3
        /// </summary>
        public const uint TYPE_ISO14443_4_MIFARE_PLUS_SL3   = 0x00000036;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 Maxim CryptoRF
        /// </summary>
        public const uint TYPE_ISO14443_4_MAXIM    = 0x0000003C;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 Maxim CryptoRF MAX66000
        /// </summary>
        public const uint TYPE_ISO14443_4_MAXIM_MAX66000 = 0x0000003D;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 Maxim CryptoRF MAX66020
        /// </summary>
        public const uint TYPE_ISO14443_4_MAXIM_MAX66020 = 0x0000003E;
        /// <summary>
        /// Tag Type Value of tag class ISO 14443-4 Maxim CryptoRF MAX66040
        /// </summary>
        public const uint TYPE_ISO14443_4_MAXIM_MAX66040 = 0x0000003F;
        /// <summary>
        /// Tag Type Value of tag class ISO 18000-3M3
        /// </summary>
        public const uint TYPE_ISO18000_3M3 = 0x00000064;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693
        /// </summary>
        public const uint TYPE_ISO15693 = 0xE0000000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 ST
        /// </summary>
        public const uint TYPE_ISO15693_STM = 0xE0020000;
        /// <summary>
        /// Tag Type Value of tag type ISO 15693 ST LRI2K
        /// </summary>
        public const uint TYPE_ISO15693_STM_LRI2K = 0xE0022000;
        /// <summary>
        /// Tag Type Value of tag type ISO 15693 ST LRIS2K
        /// </summary>
        public const uint TYPE_ISO15693_STM_LRIS2K = 0xE0020280;
        /// <summary>
        /// Tag Type Value of tag type ISO 15693 ST M24LR64R
        /// </summary>
        public const uint TYPE_ISO15693_STM_M24LR64R = 0xE00202C0;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 NXP
        /// </summary>
        public const uint TYPE_ISO15693_NXP = 0xE0040000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 NXP ICODE SLI
        /// </summary>
        public const uint TYPE_ISO15693_NXP_ICODE_SLI = 0xE0040001;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 NXP ICODE SLI-L
        /// </summary>
        public const uint TYPE_ISO15693_NXP_ICODE_SLI_L = 0xE0040002;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 NXP ICODE SLI-S
        /// </summary>
        public const uint TYPE_ISO15693_NXP_ICODE_SLI_S = 0xE0040006;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Infineon
        /// </summary>
        public const uint TYPE_ISO15693_Infineon = 0xE0050000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Infineon my-d 
        /// </summary>
        public const uint TYPE_ISO15693_Infineon_my_d = 0xE005FFFF;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 TI
        /// </summary>
        public const uint TYPE_ISO15693_TI = 0xE0070000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 TI Tag-it HF-I Pro
        /// </summary>
        public const uint TYPE_ISO15693_TI_Tag_it_HFI_Pro = 0xE007E000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 TI Tag-it HF-I Plus
        /// </summary>
        public const uint TYPE_ISO15693_TI_Tag_it_HFI_Plus = 0xE0078000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Fujitsu
        /// </summary>
        public const uint TYPE_ISO15693_Fujitsu = 0xE0080000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Fujitsu MB89R1xx
        /// </summary>
        public const uint TYPE_ISO15693_Fujitsu_MB89R1xx = 0xE0080001;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 EM
        /// </summary>
        public const uint TYPE_ISO15693_EM = 0xE0160000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 EM4034
        /// </summary>
        public const uint TYPE_ISO15693_EM_4034 = 0xE0160004;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 KSW
        /// </summary>
        public const uint TYPE_ISO15693_KSW = 0xE0170000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Maxim
        /// </summary>
        public const uint TYPE_ISO15693_MAXIM = 0xE02B0000;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Maxim MAX66100
        /// </summary>
        public const uint TYPE_ISO15693_MAXIM_MAX66100 = 0xE02B0010;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Maxim MAX66120
        /// </summary>
        public const uint TYPE_ISO15693_MAXIM_MAX66120 = 0xE02B0020;
        /// <summary>
        /// Tag Type Value of tag class ISO 15693 Maxim MAX66140
        /// </summary>
        public const uint TYPE_ISO15693_MAXIM_MAX66140 = 0xE02B0030;
        #endregion


        #region protected and internal members
        /// <summary>
        /// Block address of the last failed write; set when the reader returns code 3, and by the
        /// Infineon commands also with 0x95.
        /// </summary>
        protected uint   errorDBAddress;
        internal string tagName = "";
        /// <summary>
        /// Error code reported by the tag; cleared before each command and filled only when the
        /// reader returns 149.
        /// </summary>
        protected byte   ISOErrorCode;
        internal FedmIscReader    iscReader;
        internal FedmIsoTableItem tabItem;
        internal uint tagHandlerType;
        /// <summary>
        /// When true, commands go to any tag in the field rather than to this tag's UID.
        /// </summary>
        internal bool nonAddressedMode;
        #endregion

        /// <summary>
        /// Create an instance of FedmIscTagHandler.
        /// </summary>
        /// <param name="iscReader">The instance of FedmIscReader.</param>
        /// <param name="tagHandlerType">The type of FedmIscTagHandler</param>
        /// <param name="tabItem">The current instance of FedmIsoTableItem</param>
        public FedmIscTagHandler(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
		{
            // Both references are checked before use because the constructor reads
            // tabItem.transponderType through iscReader right away.
            if (tabItem == null)
            {
                throw new FedmException("tabItem object is null!", -121);
            }
            if (iscReader == null)
            {
                throw new FedmException("iscReader object is null!", -121);
            }
            this.iscReader       = iscReader;
            this.tagHandlerType  = tagHandlerType;
            this.tabItem         = tabItem;
            // The name comes from the reader's lookup for the transponder type; subclasses then
            // replace it with their own fixed name.
            this.tagName         = iscReader.GetTransponderName(tabItem.transponderType);
            this.ISOErrorCode    = 0;
            this.errorDBAddress  = 0;
		}

        /// <summary>
        /// Initialize an instance of FedmIscTagHandler.
        /// </summary>
        public virtual void Init()
        {
            // Resets the name and both error fields. ISO 15693 constructors call this after
            // setting their own name, so the name they set is replaced by the lookup result.
            this.tagName         = iscReader.GetTransponderName(tabItem.transponderType);
            this.ISOErrorCode    = 0;
            this.errorDBAddress  = 0;
        }

        /// <summary>
        /// Get the last ISO error code.
        /// </summary>
        /// <returns>The last ISO error code.</returns>
        public virtual byte GetLastISOErrorCode()
        {
            return this.ISOErrorCode;
        }

        /// <summary>
        /// Get the last error reading address.
        /// </summary>
        /// <returns>The last error reading address.</returns>
        public UInt32 GetLastErrorDBAddress()
        {
            return this.errorDBAddress;
        }


        /// <summary>
        /// Get the type of tag handler.
        /// </summary>
        /// <returns>The tag handler type.</returns>
        public UInt32 GetTagHandlerType()
        {
            return this.tagHandlerType;
        }

        /// <summary>
        /// Get the type of tag driver.
        /// </summary>
        /// <returns>The tag driver type.</returns>
        public UInt32 GetTagDriverType()
        {
            return this.tabItem.transponderType;
        }

        /// <summary>
        /// Get the name of tag.
        /// </summary>
        /// <returns>The name of tag.</returns>
        public string GetTagName()
        {
            return this.tagName;
        }

        /// <summary>
        /// Get tag's UID.
        /// </summary>
        /// <returns>tag's UID in the format we got from the reader.</returns>
        public string GetUid()
        {
            // The UID bytes are turned into a hex string in stored order, with no reordering.
            return FeHexConvert.ByteArrayToHexString(tabItem.uid);
        }

        /// <summary>
        /// Get received signal strength indication (RSSI)
        /// </summary>
        /// <param name="number">antenna numbers</param>
        /// <param name="status">antenna statuses</param>
        /// <param name="RSSI">antenna RSSI value(s)</param>
        /// <returns>number of receiving antennas</returns>
        public int GetRSSI(out byte[] number, out byte[] status, out byte[] RSSI)
        {
            int i;

            // When the item has no antenna data, this throws instead of returning 0 or empty
            // arrays, so callers must be ready for the exception.
            if (tabItem.antCount > 0)
            {
                number = new byte[tabItem.antCount];
                status = new byte[tabItem.antCount];
                RSSI = new byte[tabItem.antCount];

                // Copies only the first antCount entries, so the item's antenna arrays must hold
                // at least that many.
                for (i = 0; i < tabItem.antCount; i++)
                {
                    number[i] = tabItem.antNumber[i];
                    status[i] = tabItem.antStatus[i];
                    RSSI[i] = tabItem.antRSSI[i];
                }

            }
            else
            {
                throw new FedmException("No RSSI values available", -109);
            }

            return tabItem.antCount;

        }

        /// <summary>
        /// Read multiple blocks of a selected transponder.
        /// </summary>
        /// <param name="FirstDataBlock">First block for reading.</param>
        /// <param name="NoOfDataBlocks">Number of blocks to be read.</param>
        /// <param name="BlockSize">Returns the size of a block in bytes.</param>
        /// <param name="Data">Returns an array containing the read data.</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int ReadMultipleBlocks(uint FirstDataBlock, uint NoOfDataBlocks, out uint BlockSize, out byte[] Data)
        {
            int ret;

            BlockSize = 0;
            Data = null;

            // build commands

            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);

            // The mode byte sets how the tag is reached: 0 sends to any tag in the field, 2 relies
            // on a tag already selected, 1 sends to the UID written next. Every command in these
            // classes picks the mode in this same order, so nonAddressedMode wins over isSelected.
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                // Addressed mode with a tag that is not selected: the UID must be placed in the
                // request so the reader can address this one tag.
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }

            iscReader.SetData("03 10 09 03 01 00 00", FirstDataBlock); // first data block
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks); // no of data blocks
            iscReader.SetData("03 10 08 00 01 00 00", (byte)(35));     // Multiple read

            // send command
            ISOErrorCode = 0;
            ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            // Return code 149 means the tag itself answered with an error, so the tag's own ISO
            // error code is fetched; any other nonzero code leaves ISOErrorCode at 0.
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code
            }
            else if (ret == 0)
            {
                // get block size
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, 
                    FedmIscReaderConst.DATA_BLOCK_SIZE, out BlockSize);

                // get data
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, 
                    FedmIscReaderConst.DATA_RxDB, (int)FirstDataBlock, (int)NoOfDataBlocks, out Data);
            }

            return ret;
        }


        /// <summary>
        /// Read multiple blocks of a selected transponder.
        /// </summary>
        /// <param name="FirstDataBlock">First block for reading.</param>
        /// <param name="NoOfDataBlocks">Number of blocks to be read.</param>
        /// <param name="BlockSize">Returns the size of a block in bytes.</param>
        /// <param name="SecurityStatus">Returns an array containing the security states of the blocks.</param>
        /// <param name="Data">Returns an array containing the read data.</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public virtual int ReadMultipleBlocks(uint FirstDataBlock, uint NoOfDataBlocks, out uint BlockSize,
            out byte[] SecurityStatus, out byte[] Data)
        {
			int ret;

			BlockSize = 0;
			SecurityStatus = null;
			Data = null;


			// build commands

			// begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            // Unlike the overload without security status, this one sets this flag before
            // addressing.
            iscReader.SetData("03 10 08 01 01 03 01", true);   // com flags odd

			if (nonAddressedMode)
			{
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
			}
			else if (tabItem.isSelected)
			{
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
			}
			else
			{
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
			}

            iscReader.SetData("03 10 09 03 01 00 00", FirstDataBlock); // first data block
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks); // no of data blocks
            iscReader.SetData("03 10 08 00 01 00 00", (byte)(35));     // Multiple read

			// send command
            ISOErrorCode = 0;
			ret = iscReader.SendProtocol(0xB0); // level 1 functionality
			if (ret == 0)
			{
				// get data
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_BLOCK_SIZE, out BlockSize);
                // Security states and data are read over the same block range as the request, so
                // both arrays line up block for block.
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_SEC_STATUS, (int)FirstDataBlock, (int)NoOfDataBlocks, out SecurityStatus);
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, (int)FirstDataBlock, (int)NoOfDataBlocks, out Data);
			}
			else if (ret == 149)
			{ 
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
			}

			return ret;
        }


		/// <summary>
		/// Write multiple blocks of a selected transponder.
		/// </summary>
		/// <param name="FirstDataBlock">First block for writing.</param>
		/// <param name="NoOfDataBlocks">Number of blocks to be written.</param>
		/// <param name="BlockSize">The size of a block in bytes.</param>
		/// <param name="Data">The array containing the data to be written.</param>
		/// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
		public virtual int WriteMultipleBlocks(uint FirstDataBlock, uint NoOfDataBlocks, uint BlockSize, byte[] Data)
		{
			int ret;

			if (Data == null)
			{
				throw new FedmException("Data object is null!", -121);
			}

			// Rejects a write whose end would pass the table item's transmit buffer, e.g. blocks
			// 2..5 of 4 bytes need (2 + 4) * 4 = 24 bytes, so a 16-byte buffer returns -104 before
			// anything is sent. The sum and product are unsigned and can wrap, so very large block
			// numbers can slip past this check.
			if ((FirstDataBlock + NoOfDataBlocks) * BlockSize > tabItem.txPubData.Length)
			{
				return -104;	
			}

			// build commands

			// begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
			if (nonAddressedMode)
			{
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
			}
			else if (tabItem.isSelected)
			{
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
			}
			else
			{
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
			}
            iscReader.SetData("03 10 09 03 01 00 00", FirstDataBlock); // first data block
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks); // no of data blocks
            iscReader.SetData("03 10 09 05 01 00 00", BlockSize); // block size
            iscReader.SetData("03 10 08 00 01 00 00", (byte)(36));     // Multiple write


			// build table
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_BLOCK_SIZE, BlockSize);
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB, (int)FirstDataBlock, (int)NoOfDataBlocks, (int)BlockSize, Data);

			// send command
            ISOErrorCode = 0;
			ret = iscReader.SendProtocol(0xB0); // level 1 functionality
			// Return code 3 carries the block address where the write failed; it is kept for
			// GetLastErrorDBAddress and is not reset by a later successful call.
			if (ret == 3)
			{
                iscReader.GetData("03 10 10 04 02 00 00", out errorDBAddress); // get write error address
			}
			else if (ret == 149)
			{
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
			}

			return ret;
        }


    } // class

    /// <summary>
    /// Class to handle ISO15693 compliant reader functions.
    /// </summary>
    public class FedmIscTagHandler_ISO15693 : FedmIscTagHandler
    {
        /// <summary>
        /// Create an instance of FedmIscTagHandler_ISO15693.
        /// </summary>
        /// <param name="iscReader">The instance of FedmIscReader</param>
        /// <param name="tabItem">The current instance of FedmIsoTableItem</param>
        public FedmIscTagHandler_ISO15693(FedmIscReader iscReader, FedmIsoTableItem tabItem)
			: base(iscReader, TYPE_ISO15693, tabItem)
        {
            // Overwritten at once by Init below, which takes the name from the reader's lookup
            // again.
            this.tagName = "ISO 15693";
            this.Init();

        }
        /// <summary>
        /// Create an instance of FedmIscTagHandler_ISO15693.
        /// </summary>
        /// <param name="iscReader">The instance of FedmIscReader</param>
        /// <param name="tagHandlerType">The type of FedmIscTagHandler_ISO15693</param>
        /// <param name="tabItem">The current instance of FedmIsoTableItem</param>
		internal FedmIscTagHandler_ISO15693(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 15693";
            this.Init();
        }

        /// <summary>
        /// Initialize an instance of FedmIscTagHandler_ISO15693.
        /// </summary>
        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Get the name of manufacturer.
        /// </summary>
        /// <returns>The name of a manufacturer.</returns>
        public string GetManufacturerName()
        {
            // Returns an empty string instead of throwing when there is no table item.
            if (this.tabItem == null)
            {
                return "";
            }

            return this.tabItem.GetISO15693Manufacturer();
        }
        
        /// <summary>
        /// This command sets a transponder to quiet mode, where it does not response to any inventory command.
        /// </summary>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int StayQuiet()
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            // Always addressed by UID, whatever nonAddressedMode or isSelected say, so only this
            // tag goes quiet and not every tag in the field.
            iscReader.SetData("03 10 08 01 01 00 03", (byte)1);
            iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)2);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command permanently locks a range of data blocks
        /// </summary>
        /// <param name="FirstDataBlock">First block for locking (indicates the first block addressed by the operation).</param>
        /// <param name="NoOfDataBlocks">Number of blocks to be locked (indicates the number of blocks to be locked)</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int LockMultipleBlocks(uint FirstDataBlock, uint NoOfDataBlocks)
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
                // A UID that is not 8 bytes long needs the length extension flag and the UID
                // length, so the reader does not assume the default 8-byte UID. Only this command
                // adds that extension; the others send the UID as is.
                if (tabItem.uid.Length != 8)
                {
                    // UIDLenExtension
                    iscReader.SetData("03 10 08 01 01 04 01", true);
                    iscReader.SetData("03 10 09 00 01 00 00", (long)tabItem.uid.Length);
                }
            }
            iscReader.SetData("03 10 09 03 01 00 00", FirstDataBlock); // first data block
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks); // no of data blocks

            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)34);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality			
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command brings a transponder from the selected or quiet states back to the ready.
        /// </summary>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int ResetToReady()
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)38);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command writes an application family identifier (AFI) and is applicable for transponders that support the AFI.
        /// </summary>
        /// <param name="AFI">An AFI value to be programmed into the transponder.</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int WriteAFI(byte AFI)
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            // build tab
            iscReader.SetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_AFI, AFI);
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)39);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command locks the AFI value. Locking the AFI value is irreversible.
        /// </summary>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int LockAFI()
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)40);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// his command writes the data storage format identifier (DSFID) into the transponder.
        /// </summary>
        /// <param name="DSFID">A DSFID value to be programmed into the transponder.</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int WriteDSFID(byte DSFID)
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            // build tab
            iscReader.SetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_DSFID, DSFID);
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)41);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command locks the DSFID value. Locking the DSFID value is irreversible.
        /// </summary>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int LockDSFID()
        {
            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)42);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command delivers all the parameter values of which the transponder has knowledge.
        /// </summary>
        /// <param name="Uid">Returns the UID of the transponder.</param>
        /// <param name="AFI">Returns the application family identifier (AFI) of the transponder.</param>
        /// <param name="MemSize">Returns the number of blocks and block size in the transponder memory.</param>
        /// <param name="ICRef">Returns the IC reference and defines the manufacturer of the transponder.</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int GetSystemInformation(out string Uid, out byte AFI, out uint MemSize, out byte ICRef)
        {
            Uid = null;
            AFI = 0;
            MemSize = 0;
            ICRef = 0;

            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)43);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            // The output values are read back from the table only on success; otherwise they keep
            // the null and zero defaults set above.
            if (ret == 0)
            {
                // get response
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_SNR,  out Uid);
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_AFI,  out AFI);
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_MEM_SIZE, out MemSize);
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_IC_REF, out ICRef);
            }
            else if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }

        /// <summary>
        /// This command gets a set of user selected memory block locking status information from a transponder.
        /// </summary>
        /// <param name="FirstDataBlock">First block for reading.</param>
        /// <param name="NoOfDataBlocks">Number of blocks to be read.</param>
        /// <param name="SecurityStatus">Returns an array containing the security states of the blocks.</param>
        /// <returns>Returns 0 if a tag was found and no error has occurred or an LORNEBEX standard error.</returns>
        public int GetMultipleBlockSecurityStatus(uint FirstDataBlock, uint NoOfDataBlocks, out byte[] SecurityStatus)
        {
            SecurityStatus = null;

            // begin frame
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0);
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0); // non addressed
            }
            else if (tabItem.isSelected)
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)2); // addressed
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", (byte)1); // addressed
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            iscReader.SetData("03 10 09 03 01 00 00", FirstDataBlock); // first data block
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks); // no of data blocks
            // command
            iscReader.SetData("03 10 08 00 01 00 00", (byte)44);

            // send command
            ISOErrorCode = 0;
            int ret = iscReader.SendProtocol(0xB0); // level 1 functionality
            if (ret == 0)
            {
                iscReader.GetTableData(Convert.ToInt32(tabItem.tabIndex), FedmIscReaderConst.ISO_TABLE, 
                    FedmIscReaderConst.DATA_SEC_STATUS, (int)FirstDataBlock, (int)NoOfDataBlocks, 
                    out SecurityStatus);
            }
            else if (ret == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode); // get ISO error code	
            }

            return ret;
        }


    } // class FedmIscTagHandler_ISO15693

    /// <summary>
    /// ISO 15693 handler that keeps its fixed tag name and adds a lookup of error text for
    /// manufacturer error codes.
    /// </summary>
    public class FedmIscTagHandler_ISO15693_Maxim : FedmIscTagHandler_ISO15693
    {

        /// <summary>
        /// Create an instance of FedmIscTagHandler_ISO15693_Maxim.
        /// </summary>
        /// <param name="iscReader">The instance of FedmIscReader</param>
        /// <param name="tabItem">The current instance of FedmIsoTableItem</param>
        public FedmIscTagHandler_ISO15693_Maxim(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_MAXIM, tabItem)
        {
            // Set after the base constructor has run Init, so for this class the fixed name stays
            // in place.
            this.tagName = "ISO 15693 : Maxim";
        }

        /// <summary>
        /// Create an instance of FedmIscTagHandler_ISO15693_Maxim.
        /// </summary>
        /// <param name="iscReader">The instance of FedmIscReader</param>
        /// <param name="tagHandlerType">The type of FedmIscTagHandler_ISO15693_Maxim</param>
        /// <param name="tabItem">The current instance of FedmIsoTableItem</param>
        internal FedmIscTagHandler_ISO15693_Maxim(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 15693 : Maxim";
        }

        /// <summary>
        /// Get a string containing the error text for the given error code.
        /// </summary>
        /// <param name="ErrorCode">The manufacturer specific error code delivered with tag handler function.</param>
        /// <returns>Returns the error text string.</returns>
        private string GetErrorText(byte ErrorCode)
        {
            // Codes that are not listed map to an empty string rather than a generic message.
            switch (ErrorCode)
            {
                case 0x01:
                    {
                        return "The memory block is write protected";
                    }
                case 0x02:
                    {
                        return "The memory block is read protected";
                    }
                case 0x03:
                    {
                        return "The memory block is read protected and write protected";
                    }
                case 0x50:
                    {
                        return "The memory page involved in the computation did not end with a correct 8-bit CRC";
                    }
                case 0x10:
                    {
                        return "Invalid block number";
                    }
                case 0x11:
                    {
                        return "Already locked";
                    }
                case 0x12:
                    {
                        return "Write access failed because block is locked";
                    }
                case 0x13:
                    {
                        return "Power failure during generate secret";
                    }
                case 0xA0:
                    {
                        return "Invalid generate secret control code";
                    }
                case 0xA1:
                    {
                        return "The computed secret was not locked because secret locking was not enabled";
                    }
                case 0xA2:
                    {
                        return "Invalid compute page MAC page number";
                    }
                case 0xA3:
                    {
                        return "No valid data in read/write buffer";
                    }
                case 0xA4:
                    {
                        return "Copy buffer block number mismatch";
                    }
                case 0xA6:
                    {
                        return "Copy buffer invalid MAC";
                    }
                case 0xA7:
                    {
                        return "Secret in memory corrupted";
                    }
                case 0xA8:
                    {
                        return "The computed secret was not locked because secret locking was not enabled in conjunction with 8-bit page CRC";
                    }
                default:
                    {
                        return "";
                    }
            }
        }


    } // class FedmIscTagHandler_ISO15693_Maxim


}
// END_LORNEBEX_NAMESPACE
