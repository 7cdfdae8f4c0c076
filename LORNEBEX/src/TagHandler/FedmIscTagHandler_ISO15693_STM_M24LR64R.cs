using System;

namespace LORNEBEX.TagHandler {
    /// <summary>
    /// Contains all methods of ISO 15693 which are specific for tags of manufactory STMicroelectronics
    /// </summary>
    public class FedmIscTagHandler_ISO15693_STM_M24LR64R : FedmIscTagHandler_ISO15693_STM {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader">Instance of FEDM ISC Reader</param>
        /// <param name="tabItem">Selected table data item</param>
        /// <remarks>
        /// This constructor should be used by the ISO 15693 tag handler classes to ensure a correct allocation of the tag type.
        /// The constructor of ISO 15693 initializes the tag name only! The tag type must be initializated by the constructor of the subclass.
        /// This constructor can be used for all ISO 15693 tags because the specific functions are separated into diff. subclasses.
        /// </remarks>
        public FedmIscTagHandler_ISO15693_STM_M24LR64R(FedmIscReader iscReader, FedmIsoTableItem tabItem) : base(iscReader, TYPE_ISO15693_STM_M24LR64R, tabItem) {
            tagName = "ISO 15693 : STM M24LR64-R";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader">Instance of FEDM ISC Reader</param>
        /// <param name="tagHandlerType">Tag type</param>
        /// <param name="tabItem">Selected table data item</param>
        /// <remarks>
        /// This constructor should be used by the ISO 15693 tag handler classes to ensure a correct allocation of the tag type.
        /// The constructor of ISO 15693 initializes the tag name only! The tag type must be initializated by the constructor of the subclass.
        /// This constructor can be used for all ISO 15693 tags because the specific functions are separated into diff. subclasses.
        /// </remarks>
        internal FedmIscTagHandler_ISO15693_STM_M24LR64R(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem) : base(iscReader, tagHandlerType, tabItem) {
            tagName = "ISO 15693 : STM M24LR64-R";
        }

        /// <summary>
        /// ISO 15961 Read Multiple Blocks for ISO 15693 ST Microelectronics
        /// </summary>
        /// <param name="FirstDataBlock">First block to read</param>
        /// <param name="NoOfDataBlocks">Number of blocks to read</param>
        /// <param name="BlockSize">Size of one block</param>
        /// <param name="SecurityStatus">Security Status of blocks where Status Information Flag is set</param>
        /// <param name="Data">Data read from TAG</param>
        /// <returns>Error</returns>
        public override int ReadMultipleBlocks(uint FirstDataBlock, uint NoOfDataBlocks, out uint BlockSize, out byte[] SecurityStatus, out byte[] Data) {
            // Submit Flags + Protocol Extension (Manufacturing Code Extension)
            uint submitFlg = 0x03;
            // Init output
            BlockSize = 0;
            // The outputs are reset first, so a failed send returns BlockSize 0 and null arrays,
            // not stale data.
            SecurityStatus = null;
            Data = null;

            // General Submit Command with Flagbyte ...
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0x00);

            // Manufacturing Code Extension
            iscReader.SetData("03 10 08 01 01 05 01", true);

            // Non-addressed mode sends no UID. Addressed mode writes the UID and, for non-8-byte
            // UIDs, also sets the extended-UID flag and the length.
            if (nonAddressedMode) {
                // Non addressed ...
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0x00);
            } else {

                // Addressed ...
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0x01);
                // An 8-byte UID uses the default length. Any other length sets the extension bit
                // and writes the actual byte count.
                if (tabItem.uid.Length != 8) {
                    // UID 64 Bit
                    iscReader.SetData("03 10 08 01 01 04 01", true);
                    // The UID length goes into this field so the reader knows how many UID bytes
                    // follow.
                    iscReader.SetData("03 10 09 00 01 00 00", (Int64)(tabItem.uid.Length));
                }
                // Set Tag UID 
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }

            // Set Submit Flags
            iscReader.SetData("03 10 09 01 01 00 00", (Byte)0x00);
            // submitFlg 03h is written into bits 0 and 1 of the submit flag byte. The
            // byte is cleared first, so no earlier flags remain.
            iscReader.SetData("03 10 09 01 01 00 02", submitFlg);
            // Set first and number of blocks
            iscReader.SetData("03 10 09 02 02 00 00", FirstDataBlock);
            // NoOfDataBlocks goes into a one-byte field. Counts above 255 do not fit.
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks);
            // Set command code
            iscReader.SetData("03 10 08 00 01 00 00", (byte)0x23);
            // Send frame to ISO15693-Module 
            int err = iscReader.SendProtocol(0xB0);

            // The table data is read back only after a successful send. On any error the reset
            // outputs from the start of the method are returned.
            if (err == 0) {
                // Get block size
                iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_BLOCK_SIZE, out BlockSize);
                // Get security status
                iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_SEC_STATUS, (int)FirstDataBlock, (int)NoOfDataBlocks, out SecurityStatus);
                // Get data
                iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, (int)FirstDataBlock, (int)NoOfDataBlocks, out Data);
            }
            // A non-zero value is the reader or protocol error code. The out parameters are then
            // left as they were reset at the start.
            return err;
        }

        /// <summary>
        /// ISO15961 Write Multiple Blocks for ISO 15693 ST Microelectronics
        /// </summary>
        /// <param name="FirstDataBlock">First block to write</param>
        /// <param name="NoOfDataBlocks">Number of block to write</param>
        /// <param name="BlockSize">Size off block</param>
        /// <param name="Data">Data to write</param>
        /// <returns>Error</returns>
        public override int WriteMultipleBlocks(uint FirstDataBlock, uint NoOfDataBlocks, uint BlockSize, byte[] Data) {
            // Submit Flags + Protocol Extension (Manufacturing Code Extension)
            uint submitFlg = 0x03;

            // The whole range must fit in the transmit buffer. For example, first block 10, 4
            // blocks and block size 4 need (10 + 4) * 4 = 56 bytes in txPubData, otherwise -104 is
            // returned before anything is sent.
            if ((Int64)((FirstDataBlock + NoOfDataBlocks) * BlockSize) > tabItem.txPubData.Length)
                return -104;	// read data from tag failed, because to many addresses / blocks required	

            // General Submit Command with Flagbyte ...
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0x00);

            // Manufacturing Code Extension
            iscReader.SetData("03 10 08 01 01 05 01", true);

            if (nonAddressedMode) {
                // Non addressed ...
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0x00);
            } else {

                // Addressed ...
                iscReader.SetData("03 10 08 01 01 00 03", (byte)0x01);
                if (tabItem.uid.Length != 8) {
                    // UID 64 Bit
                    iscReader.SetData("03 10 08 01 01 04 01", true);
                    iscReader.SetData("03 10 09 00 01 00 00", (Int64)(tabItem.uid.Length));
                }
                // Set Tag UID 
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }

            // Set Submit Flags
            iscReader.SetData("03 10 09 01 01 00 00", (Byte)0x00);
            iscReader.SetData("03 10 09 01 01 00 02", submitFlg);
            // Set first, number and size of blocks
            iscReader.SetData("03 10 09 02 02 00 00", FirstDataBlock);
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks);
            // The block size is truncated to one byte for the request. It is still stored in full
            // in the table below.
            iscReader.SetData("03 10 09 05 01 00 00", (byte)BlockSize);
            // Set command code
            iscReader.SetData("03 10 08 00 01 00 00", (byte)0x24);

            // Set Tag Handler data
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_BLOCK_SIZE, BlockSize);
            // The data is copied into the tag's table item before the send, because the send
            // transmits from that table and not from the Data array directly.
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB, (int)FirstDataBlock, (int)NoOfDataBlocks, (int)BlockSize, Data);

            // Send frame to ISO15693-Module ...
            int err = iscReader.SendProtocol(0xB0);
            // Error 3 means the tag reported a problem at a block. The failing address is then
            // read into errorDBAddress for the caller.
            if (err == 0x00000003) {
                // Errorcode
                iscReader.GetData("03 10 10 04 02 00 00", out errorDBAddress);
            }
            return err;
        }

        /// <summary>
        /// ISO15693 Custom Command Write Sector Password for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="PasswordNumber">Number of password to write (3=Sector Write)</param>
        /// <param name="Password">4 Byte Hex-String enclosed in Hex-Brackets </param>
        /// <returns>Error</returns>
        public int WriteSectorPassword(byte PasswordNumber, string Password) {
            // This uses the same command byte B1h as the password write, with the sector password
            // selected by number.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB1);                  // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);                  // ... Set all flags to 0 ...
            if (nonAddressedMode) {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            } else {
                if (tabItem.isSelected == true) {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                } else {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            iscReader.SetData("03 10 12 14 01 00 00", PasswordNumber);              // ... tell the Password Number              
            iscReader.SetData("03 10 12 15 04 00 00", Password);                    // ... and Password ...            
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02);                  // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return (iscReader.SendProtocol(0xB1));
        }

        /// <summary>
        /// ISO15693 Custom Command Lock Sector Password for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="SectorNumber">Sector number (0...63)</param>
        /// <param name="SectorSecurityStatus">New security status: FFh = Unlocked</param>
        /// <returns>Error</returns>
        public int LockSectorPassword(byte SectorNumber, byte SectorSecurityStatus) {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB2);                  // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);                  // ... Set all flags to 0 ...
            if (nonAddressedMode) {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            } else {
                if (tabItem.isSelected == true) {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                } else {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // Lock type 02h makes the next field a sector number (0 to 63 per the doc comment),
            // not a block.
            iscReader.SetData("03 10 12 19 01 00 00", (byte)0x02);                  // ...  tell the Lock Type (02h = Sector Security Status) ...           
            iscReader.SetData("03 10 12 20 01 00 00", SectorNumber);                // ... tell the dfBlockNumber ...            
            // FFh is documented as unlocked. Other values are passed to the tag unchecked.
            iscReader.SetData("03 10 12 21 01 00 00", SectorSecurityStatus);        // ... and Sector Security Status ...            
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02);                  // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return (iscReader.SendProtocol(0xB1));
        }

        /// <summary>
        /// ISO15693 Custom Command Present Sector Password for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="PasswordNumber">Password number (3=Sector Write)</param>
        /// <param name="Password">4 Byte Hex-String enclosed in Hex-Brackets </param>
        /// <returns>Error</returns>
        public int PresentSectorPassword(byte PasswordNumber, string Password) {
            // Command B3h presents the password. A following sector write relies on this command
            // having succeeded first.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB3);                  // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);                  // ... Set all flags to 0 ...
            if (nonAddressedMode) {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            } else {
                if (tabItem.isSelected == true) {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                } else {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            iscReader.SetData("03 10 12 14 01 00 00", PasswordNumber);              // ... tell the Password Number ...            
            iscReader.SetData("03 10 12 15 04 00 00", Password);                    // ... and Password ...            
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02);                  // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return (iscReader.SendProtocol(0xB1));
        }


    }
}
