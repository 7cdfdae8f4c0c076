/*
 * Runs read, write, EPC rewrite, kill, lock and block-permalock requests against one transponder
 * held in a FedmIsoTableItem, and decodes PC, XPC, EPC, TID and TID-bank fields already stored in
 * that item. Each tag operation checks its arguments and stages request parameters in the reader
 * with SetData calls. Any payload goes into the item's transmit buffers. It then calls
 * SendProtocol (0xB0 for block reads and writes, 0xB3 for kill, lock and permalock) and takes
 * results from the item's receive buffers, or fetches ISOErrorCode when the result is 149. The
 * operations share iscReader, tabItem, nonAddressedMode and ISOErrorCode from the base class.
 * Passwords are hex strings whose byte count is half their length.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_EPC_Class1_Gen2 : FedmIscTagHandler
    {
        /// <summary>
        /// Bank numbers taken by the Bank parameters. Each selects its own pair of receive and
        /// transmit buffers in the table item and is also sent to the reader as the bank value.
        /// Every method that takes a Bank returns -106 for any other value.
        /// </summary>
        public const uint BANK_RESERVED = 0;
        public const uint BANK_EPC = 1;
        public const uint BANK_TID = 2;
        public const uint BANK_USER = 3;
        /// <summary>
        /// Combined lock codes for the five-code Lock overload: bits 5-4 give the 2-bit mask and
        /// bits 1-0 the 2-bit action. UNLOCK 32 (0x20) gives mask 2, action 0; LOCK 34 (0x22) gives
        /// mask 2, action 2; UNLOCK_PERMANENTLY 49 (0x31) gives mask 3, action 1; UNCHANGED gives
        /// mask 0, action 0.
        /// </summary>
        public const byte UNCHANGED = 0;
        public const byte UNLOCK = 32;
        public const byte UNLOCK_PERMANENTLY = 49;
        public const byte LOCK = 34;
        /// <summary>
        /// 19 | 32 is 51 (0x33), which splits into mask 3 and action 3.
        /// </summary>
        public const byte LOCK_PERMANENTLY = 19 | UNLOCK;

        /// <summary>
        /// Public constructor that fixes the handler type to TYPE_EPC_CLASS1_GEN2.
        /// </summary>
        public FedmIscTagHandler_EPC_Class1_Gen2(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_EPC_CLASS1_GEN2, tabItem)
        {
            this.tagName = "EPC_Class1_Gen2";
        }

        /// <summary>
        /// Lets a derived handler pass its own type code while reusing all operations here; the ISO
        /// 18000-3M3 handler uses it and then replaces tagName with its own.
        /// </summary>
        internal FedmIscTagHandler_EPC_Class1_Gen2(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "EPC_Class1_Gen2";
        }

        private bool IsUidWithTid()
        {
            // Reports whether the table item's IDDT value equals 2.
            if (tabItem.IDDT == 2)
            {
                return true;
            }
            return false;
        }

        private bool IsExtendedPC_W1()
        {
            // Tests bit 1 (0x02) of the first stored PC byte; 0x32 gives true, 0x30 gives false.
            if ((tabItem.class1Gen2PC[0] & 0x02) > 0)
            {
                return true;
            }
            return false;
        }

        public uint GetProtocolControl()
        {
            // Joins the two stored PC bytes with class1Gen2PC[0] as the low byte: {0x30, 0x00}
            // gives 0x0030.
            return (uint)(tabItem.class1Gen2PC[0] + ((uint)tabItem.class1Gen2PC[1] << 8));
        }

        public uint GetExtendedProtocolControlW1()
        {
            // Same byte order as GetProtocolControl, applied to the stored XPC_W1 bytes.
            return (uint)(tabItem.class1Gen2XPC_W1[0] + ((uint)tabItem.class1Gen2XPC_W1[1] << 8));
        }

        public string GetEpcOfUid()
        {
            string uid = FeHexConvert.ByteArrayToHexString(tabItem.uid);
            if (uid.Length == 0)
            {
                return "";
            }
            // The top five bits of PC byte 0 are the EPC length in 16-bit words, doubled here to
            // bytes. For example 0x30 gives 6 words, 12 bytes, and the first 24 hex characters of
            // the UID string. The substring assumes two hex characters per UID byte, and the UID
            // must be at least that long.
            int epcLen = (((tabItem.class1Gen2PC[0] & 0xF8) >> 3) * 2);
            // A zero EPC length yields an empty string even when the UID itself is not empty.
            if (epcLen == 0)
            {
                return "";
            }
            return uid.Substring(0, epcLen*2);
        }

        public string GetTidOfUid()
        {
            string uid = FeHexConvert.ByteArrayToHexString(tabItem.uid);
            if (uid.Length == 0)
            {
                return "";
            }
            // Same EPC length rule as GetEpcOfUid; the TID is taken to be whatever follows the EPC
            // in the UID.
            int epcLen = (((tabItem.class1Gen2PC[0] & 0xF8) >> 3) * 2);

            // Empty when the EPC covers the whole UID. With PC byte 0 of 0x30 and a 20-byte UID
            // (40 characters), the last 16 characters are returned. With an EPC length of zero,
            // the whole UID string is returned.
            if ((epcLen*2) >= uid.Length)
            {
                return "";
            }
            return uid.Substring(epcLen*2, (uid.Length - (epcLen*2)));
        }

        private uint GetTagModelNumber()
        {
            // 12-bit value made of the low nibble of TID byte 3 as the upper four bits and TID
            // byte 2 as the lower eight; byte 3 = 0x1A and byte 2 = 0x05 give 0xA05.
            return (uint)(((tabItem.rxDB_TidBank[3] & 0x0F) << 8) + tabItem.rxDB_TidBank[2]);
        }

        private uint GetMaskDesignerID()
        {
            // Value of up to 11 bits: the low seven bits of TID byte 0 shifted left by four, plus
            // the high nibble of TID byte 3. Byte 0 = 0x00 and byte 3 = 0x1A give 1; byte 0 = 0x01
            // and byte 3 = 0x2A give 0x12.
            return (uint)(((tabItem.rxDB_TidBank[0] & 0x7F) << 4) + ((tabItem.rxDB_TidBank[3] & 0xF0) >> 4));
        }

        private string GetMaskDesignerName()
        {
            // Maps IDs 1 to 16 to fixed name strings by direct comparison. ID 10 and any ID
            // outside that range yield an empty string.
            uint designerID = GetMaskDesignerID();
            if (designerID == 1)
            {
                return "Impinj";
            }
            if (designerID == 2)
            {
                return "Texas Instruments";
            }
            if (designerID == 3)
            {
                return "Alien Technology";
            }
            if (designerID == 4)
            {
                return "Intelleflex";
            }
            if (designerID == 5)
            {
                return "ATMEL";
            }
            if (designerID == 6)
            {
                return "NXP Semiconductors";
            }
            if (designerID == 7)
            {
                return "STMicroelectronics SA";
            }
            if (designerID == 8)
            {
                return "EP Microelectronics";
            }
            if (designerID == 9)
            {
                return "Motorola";
            }
            if (designerID == 10)
            {
                return "";
            }
            if (designerID == 11)
            {
                return "EM Microelectronic-Marin SA";
            }
            if (designerID == 12)
            {
                return "Renesas Technology";
            }
            if (designerID == 13)
            {
                return "MStar";
            }
            if (designerID == 14)
            {
                return "Tyco International";
            }
            if (designerID == 15)
            {
                return "Quanray Electronics";
            }
            if (designerID == 16)
            {
                return "Fujitsu Limited";
            }
            return "";
        }

        /// <summary>
        /// Reads a whole bank by repeated read commands from address 0, letting the reader report
        /// how many blocks came back each round; blocks are 2 bytes, and a 0x800-byte buffer caps
        /// the total at 1024 blocks. Data and NoOfDataBlocksRead always hold what was collected,
        /// even on error, except -105, where Data stays null.
        /// </summary>
        public int ReadCompleteBank(uint Bank, string Password, out byte[] Data, out uint NoOfDataBlocksRead)
        {
            // Data stays null until the final copy, so any early return leaves it null.
            Data = null;
            NoOfDataBlocksRead = 0;
            uint StartAddr = 0;
            uint blocksInResponse = 0;
            // Staging area for all rounds. Each round's blocks go to offset StartAddr*2, so these
            // 0x800 bytes bound the whole bank read.
            byte[] tempData = new byte[0x800];
            byte[] tempBuffer = null;
            if (Password == null)
            {
                throw new FedmException("Password object is null!", -121);
            }
            // An odd number of hex characters cannot form whole bytes; an empty string means no
            // password is sent at all.
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            switch (Bank)
            {
                case BANK_RESERVED:
                case BANK_EPC:
                case BANK_TID:
                case BANK_USER:
                    break;
                default:
                    return -106;
            }

            // Request setup shared with the other 0xB0 methods. The addressing value follows
            // nonAddressedMode. In addressed mode the UID is sent, and the UID length with its
            // extra flag is sent only when the UID is not 8 bytes long.
            iscReader.SetData("03 10 08 01 01 00 00", 0);
            iscReader.SetData("03 10 08 01 01 05 01", true);
            iscReader.SetData("03 10 08 01 01 06 01", true);

            if (nonAddressedMode == true)
            {
                iscReader.SetData("03 10 08 01 01 00 03", 0);
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", 1);

                //ISO 18000-3M3 does not need CAS extended length of 96 Bit 
                if (tabItem.uid.Length != 8)
                {
                    iscReader.SetData("03 10 08 01 01 04 01", true);
                    iscReader.SetData("03 10 09 00 01 00 00", tabItem.uid.Length);
                } 
            
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            
            iscReader.SetData("03 10 09 01 01 00 00", 0);
            iscReader.SetData("03 10 09 01 01 00 02", Bank);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 09 01 01 07 01", true);
                // The byte count is half the hex length, so 8 characters send a length of 4.
                iscReader.SetData("03 10 24 00 01 00 00", (byte)(Password.Length / 2));
                iscReader.SetData("03 10 24 01 31 00 00", Password);
            }
            // The first request starts at block 0 with a block count of 0. The number of blocks
            // actually returned is read back after each round.
            iscReader.SetData("03 10 09 02 02 00 00", 0u);
            iscReader.SetData("03 10 09 04 01 00 00", 0);
            iscReader.SetData("03 10 08 00 01 00 00", 35);
            // Reset so that a code from an earlier call does not remain when this request ends
            // with anything other than 149.
            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB0);
            // Result 0 stores its blocks and ends the loop. Result 148 stores its blocks and
            // requests again from the next address. Any other result leaves the loop without
            // storing anything from that round.
            while ((erg == 0) || (erg == 148))
            {
                // The reader reports how many blocks this round returned; exactly that many are
                // fetched from the item's receive buffer for the bank, starting at StartAddr.
                iscReader.GetData("03 10 10 02 01 00 00", out blocksInResponse);

                switch (Bank)
                {
                    case BANK_RESERVED:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB_RES_BANK, (int)StartAddr,
                            (int)blocksInResponse, out tempBuffer);
                        break;

                    case BANK_EPC:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB_EPC_BANK, (int)StartAddr,
                            (int)blocksInResponse, out tempBuffer);
                        break;

                    case BANK_TID:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB_TID_BANK, (int)StartAddr,
                            (int)blocksInResponse, out tempBuffer);
                        break;

                    case BANK_USER:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, (int)StartAddr,
                            (int)blocksInResponse, out tempBuffer);
                        break;

                    default:
                        return -106;
                }

                // Checked before copying. With StartAddr 1000 and 30 new blocks, 2060 bytes exceed
                // 2048, and the method returns -105 without building Data.
                if (((StartAddr + blocksInResponse) * 2) > 0x800)
                {
                    return -105;
                }

                // Each round's bytes follow the earlier ones: a first round of 20 blocks fills
                // bytes 0-39, and the second round starts at byte 40.
                for (int i = 0; i < (blocksInResponse * 2); i++)
                {
                    tempData[(StartAddr * 2) + i] = tempBuffer[i];
                }

                StartAddr += blocksInResponse;
                NoOfDataBlocksRead += blocksInResponse;

                if (erg == 0)
                {
                    break;
                }

                // The follow-up request starts at the first block not yet read and sets the flag
                // at this location, which is cleared after the loop.
                iscReader.SetData("03 10 09 02 02 00 00", StartAddr);
                iscReader.SetData("03 10 08 01 01 07 01", true);
                erg = iscReader.SendProtocol(0xB0);
            }

            // ISOErrorCode is filled only for result 149; for every other result it keeps the 0
            // set before sending.
            if (erg == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode);
            }

            iscReader.SetData("03 10 08 01 01 07 01", false);

            // If the first request already failed, no blocks were counted and Data becomes a
            // zero-length array.
            Data = new byte[NoOfDataBlocksRead * 2];

            for (int i = 0; i < (NoOfDataBlocksRead * 2); i++)
            {
                Data[i] = tempData[i];
            }

            return erg;
        }


        /// <summary>
        /// Reads NoOfDataBlocks 2-byte blocks from FirstDataBlock in a single request. Data is
        /// filled from the item's receive buffer for the bank only on result 0; otherwise it stays
        /// null.
        /// </summary>
        public int ReadMultipleBlocks(uint Bank, uint FirstDataBlock, uint NoOfDataBlocks, string Password, out byte[] Data)
        {
            Data = null;
            if (Password == null)
            {
                throw new FedmException("Password object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            switch (Bank)
            {
                case BANK_RESERVED:
                    // The requested range must fit the item's receive buffer for the bank.
                    // FirstDataBlock 4 with 8 blocks needs 24 bytes; if the buffer is smaller,
                    // -104 is returned before anything is sent.
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.rxDB_ResBank.Length)
                    {
                        return -104;
                    }
                    break;

                case BANK_EPC:
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.rxDB_EpcBank.Length)
                    {
                        return -104;
                    }
                    break;

                case BANK_TID:
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.rxDB_TidBank.Length)
                    {
                        return -104;
                    }
                    break;

                case BANK_USER:
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.rxPubData.Length)
                    {
                        return -104;
                    }
                    break;

                default:
                    return -106;
            }

            // Same addressing and password setup as ReadCompleteBank, without the extra flag set
            // there.
            iscReader.SetData("03 10 08 01 01 00 00", 0);
            iscReader.SetData("03 10 08 01 01 05 01", true);

            if (nonAddressedMode == true)
            {
                iscReader.SetData("03 10 08 01 01 00 03", 0);
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", 1);

                //ISO 18000-3M3 does not need CAS extended length of 96 Bit 
                if (tabItem.uid.Length != 8)
                {
                    iscReader.SetData("03 10 08 01 01 04 01", true);
                    iscReader.SetData("03 10 09 00 01 00 00", tabItem.uid.Length);
                } 
            
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            
            iscReader.SetData("03 10 09 01 01 00 00", 0);
            iscReader.SetData("03 10 09 01 01 00 02", Bank);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 09 01 01 07 01", true);
                iscReader.SetData("03 10 24 00 01 00 00", (byte)(Password.Length / 2));
                iscReader.SetData("03 10 24 01 31 00 00", Password);
            }
            // Unlike ReadCompleteBank, the caller's start block and count go straight into the
            // request.
            iscReader.SetData("03 10 09 02 02 00 00", FirstDataBlock);
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks);
            iscReader.SetData("03 10 08 00 01 00 00", 35);
            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB0);

            if (erg == 0)
            {
                switch (Bank)
                {
                    case BANK_RESERVED:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB_RES_BANK, (int)FirstDataBlock,
                            (int)NoOfDataBlocks, out Data);
                        break;

                    case BANK_EPC:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB_EPC_BANK, (int)FirstDataBlock,
                            (int)NoOfDataBlocks, out Data);
                        break;

                    case BANK_TID:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB_TID_BANK, (int)FirstDataBlock,
                            (int)NoOfDataBlocks, out Data);
                        break;

                    case BANK_USER:
                        iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, (int)FirstDataBlock,
                            (int)NoOfDataBlocks, out Data);
                        break;

                    default:
                        return -106;
                }
            }
            else if (erg == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode);
            }

            return erg;
        }
        

        /// <summary>
        /// Writes NoOfDataBlocks 2-byte blocks from Data to the tag starting at FirstDataBlock.
        /// Data is first copied into the item's transmit buffer for the bank, and then a single
        /// request is sent.
        /// </summary>
        public int WriteMultipleBlocks(uint Bank, uint FirstDataBlock, uint NoOfDataBlocks, string Password, byte[] Data)
        {
            if ((Password == null) || (Data == null))
            {
                throw new FedmException("Password and/or Data object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            switch (Bank)
            {
                case BANK_RESERVED:
                    // Bounds are checked against the transmit buffers, not the receive buffers
                    // used by the read methods; the arithmetic is the same (start plus count,
                    // times 2).
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.txDB_ResBank.Length)
                    {
                        return -104;
                    }
                    break;

                case BANK_EPC:
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.txDB_EpcBank.Length)
                    {
                        return -104;
                    }
                    break;

                case BANK_TID:
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.txDB_TidBank.Length)
                    {
                        return -104;
                    }
                    break;

                case BANK_USER:
                    if ((FirstDataBlock + NoOfDataBlocks) * 2 > tabItem.txPubData.Length)
                    {
                        return -104;
                    }
                    break;

                default:
                    return -106;
            }

            // Same addressing and password setup as the read methods.
            iscReader.SetData("03 10 08 01 01 00 00", 0);
            iscReader.SetData("03 10 08 01 01 05 01", true);

            if (nonAddressedMode == true)
            {
                iscReader.SetData("03 10 08 01 01 00 03", 0);
            }
            else
            {
                iscReader.SetData("03 10 08 01 01 00 03", 1);

                //ISO 18000-3M3 does not need CAS extended length of 96 Bit 
                if (tabItem.uid.Length != 8)
                {
                    iscReader.SetData("03 10 08 01 01 04 01", true);
                    iscReader.SetData("03 10 09 00 01 00 00", tabItem.uid.Length);
                } 
            
                iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            }
            
            iscReader.SetData("03 10 09 01 01 00 00", 0);
            iscReader.SetData("03 10 09 01 01 00 02", Bank);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 09 01 01 07 01", true);
                iscReader.SetData("03 10 24 00 01 00 00", (byte)(Password.Length / 2));
                iscReader.SetData("03 10 24 01 31 00 00", Password);
            }
            iscReader.SetData("03 10 09 02 02 00 00", FirstDataBlock);
            iscReader.SetData("03 10 09 04 01 00 00", NoOfDataBlocks);
            // Block size 2 is sent to the reader and also stored in the table item; SetTableData
            // below splits Data in 2-byte blocks.
            iscReader.SetData("03 10 09 05 01 00 00", 2);
            iscReader.SetData("03 10 08 00 01 00 00", 36);
            tabItem.blockSize = 2;
            // Data is placed in the item's transmit buffer at FirstDataBlock before the request is
            // sent. The earlier bounds check ensures the range fits that buffer, and it has
            // already rejected every other bank.
            switch (Bank)
            {
                case BANK_RESERVED:
                    iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB_RES_BANK, (int)FirstDataBlock, (int)NoOfDataBlocks, 2, Data);
                    break;

                case BANK_EPC:
                    iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB_EPC_BANK, (int)FirstDataBlock, (int)NoOfDataBlocks, 2, Data);
                    break;

                case BANK_TID:
                    iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB_TID_BANK, (int)FirstDataBlock, (int)NoOfDataBlocks, 2, Data);
                    break;

                case BANK_USER:
                    iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB, (int)FirstDataBlock, (int)NoOfDataBlocks, 2, Data);
                    break;
            }
            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB0);
            // Result 3 makes the method read a block address from the reader into errorDBAddress;
            // result 149 fills ISOErrorCode as elsewhere.
            if (erg == 3)
            {
                iscReader.GetData("03 10 10 04 02 00 00", out errorDBAddress);
            }
            else if (erg == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode);
            }

            return erg;
        }



        /// <summary>
        /// Rewrites the PC word and EPC in the EPC bank from block 1, with a PC whose length field
        /// matches NewEPC. NewEPC must be hex in whole 16-bit words; an empty string passes and
        /// writes only the PC block.
        /// </summary>
        public int WriteEPC(string NewEPC, string Password)
        {
            if ((NewEPC == null) || (Password == null))
            {
                throw new FedmException("NewEPC and/or Password object is null!", -121);
            }
            // Four hex characters make one 16-bit word, so 24 characters are 6 words, and 22
            // characters throw.
            if ((NewEPC.Length % 4) > 0)
            {
                throw new FedmException("NewEPC length is unvalid!", -153);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            byte[] tempPC = new byte[2];
            byte[] tempEpc = null;
            // Two bytes for the PC plus one byte per two hex characters, so 24 characters give 14
            // bytes.
            byte[] tempBuffer = new byte[(NewEPC.Length / 2) + 2];

            tempEpc = FeHexConvert.HexStringToByteArray(NewEPC);
            // The word count goes into the top five bits of PC byte 0, so 6 words give 0x30. Only
            // the low five bits of the count are kept, and tempPC[1] stays 0.
            tempPC[0] |= (byte)(((NewEPC.Length / 4) & 0x1F) << 3);         // StoredEPCLengthBits

            // The PC is stored with tempPC[1] first, and each EPC word below has its two bytes
            // swapped in the same way.
            tempBuffer[0] = tempPC[1];
            tempBuffer[1] = tempPC[0];

            // i steps through the EPC bytes two at a time; EPC bytes 0x12 0x34 are stored as 0x34
            // 0x12.
            for (int i = 0; i < (NewEPC.Length / 2); i += 2)
            {
                tempBuffer[i + 2] = tempEpc[i + 1];
                tempBuffer[i + 3] = tempEpc[i];
            }

            // The buffer goes into the transmit EPC bank at block 1 as tempBuffer.Length/2 blocks:
            // 7 for a 6-word EPC, the same count sent as the block number below.
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB_EPC_BANK, 1, tempBuffer.Length / 2, 2, tempBuffer);

            // Unlike the block methods, this request is always addressed by UID. It always sends
            // the UID length with the extended flag, whatever nonAddressedMode is and however long
            // the UID is.
            iscReader.SetData("03 10 110 00 96 00 00", tabItem.uid);
            iscReader.SetData("03 10 09 00 01 00 00", tabItem.uid.Length);
            iscReader.SetData("03 10 08 01 01 00 00", 0);
            iscReader.SetData("03 10 08 01 01 00 03", 1);
            iscReader.SetData("03 10 08 01 01 05 01", true);
            iscReader.SetData("03 10 08 01 01 04 01", true);
            iscReader.SetData("03 10 09 01 01 00 00", 0);
            iscReader.SetData("03 10 09 01 01 00 02", 1);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 09 01 01 07 01", true);
                iscReader.SetData("03 10 24 00 01 00 00", (byte)(Password.Length / 2));
                iscReader.SetData("03 10 24 01 31 00 00", Password);
            }
            iscReader.SetData("03 10 09 02 02 00 00", 1u);
            // The block count is the number of EPC words plus one for the PC word.
            iscReader.SetData("03 10 09 04 01 00 00", (byte)((NewEPC.Length / 4) + 1));
            tabItem.blockSize = 2;
            iscReader.SetData("03 10 08 00 01 00 00", 36);
            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB0);
            if (erg == 149)
            {
                iscReader.GetData("03 10 11 25 01 00 00", out ISOErrorCode);
            }

            return erg;
        }



        /// <summary>
        /// Kills the tag addressed by its UID, with an optional password, through protocol 0xB3
        /// with command value 24. Its parameters are staged at other locations than those of the
        /// 0xB0 methods, and the UID is always sent regardless of nonAddressedMode.
        /// </summary>
        public int Kill(string Password)
        {
            // A null tabItem, reader or password all raise the same exception and code.
            if ((tabItem == null) || (iscReader == null) || (Password == null))
            {
                throw new FedmException("Reader object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            // DOWN
            iscReader.SetData("03 10 113 00 96 00 00", tabItem.uid);		// _Destination -> UID
            iscReader.SetData("03 10 27 01 01 00 00", 0);
            iscReader.SetData("03 10 27 01 01 00 03", 1);
            iscReader.SetData("03 10 27 01 01 04 01", true);
            iscReader.SetData("03 10 28 00 01 00 00", tabItem.uid.Length);			// LENGTH
            // With an empty password, a data length of 0 is sent instead of password bytes.
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 30 01 31 00 00", Password);	// _Data1[]
                iscReader.SetData("03 10 30 00 01 00 00", (byte)(Password.Length / 2));// LENGTH
            }
            else
            {
                iscReader.SetData("03 10 30 00 01 00 00", 0);
            }

            // CMD
            iscReader.SetData("03 10 27 00 01 00 00", 24);

            // PROT_B3M3_KILL
            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB3);

            if (erg == 149)
            {
                // For 0xB3 requests, the ISO error code is read from a different location than for
                // 0xB0 requests.
                iscReader.GetData("03 10 11 28 01 00 00", out ISOErrorCode);
            }

            return erg;
        }


        /// <summary>
        /// The same kill request as the single-argument Kill, plus three recommissioning flags
        /// packed into one byte.
        /// </summary>
        public int Kill(string Password, bool Recom_AssertedLSB, bool Recom_Asserted2SB, bool Recom_Asserted3SB)
        {
            byte b = 0;

            if ((tabItem == null) || (iscReader == null) || (Password == null))
            {
                throw new FedmException("Reader object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            // DOWN
            iscReader.SetData("03 10 113 00 96 00 00", tabItem.uid);		// _Destination -> UID
            iscReader.SetData("03 10 27 01 01 00 00", 0);
            iscReader.SetData("03 10 27 01 01 00 03", 1);
            iscReader.SetData("03 10 27 01 01 04 01", true);
            iscReader.SetData("03 10 28 00 01 00 00", tabItem.uid.Length);			// LENGTH
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 30 01 31 00 00", Password);	// _Data1[]
                iscReader.SetData("03 10 30 00 01 00 00", (byte)(Password.Length / 2));// LENGTH
            }
            else
            {
                iscReader.SetData("03 10 30 00 01 00 00", 0);
            }

            // The extra flag is set only when at least one bit is requested. Requesting LSB and
            // 3SB, for example, sends 0x05; requesting none sends 0 without the flag.
            if ((Recom_AssertedLSB == true) ||
                (Recom_Asserted2SB == true) ||
                (Recom_Asserted3SB == true))
            {
                // DOWN
                iscReader.SetData("03 10 27 01 01 03 01", true);	// RECOM_ASSERT_LSB
                if (Recom_AssertedLSB == true)
                {
                    b |= 0x01;
                }
                if (Recom_Asserted2SB == true)
                {
                    b |= 0x02;					// RECOM_ASSERT_2SB
                }
                if (Recom_Asserted3SB == true)
                {
                    b |= 0x04;					// RECOM_ASSERT_3SB
                }
                iscReader.SetData("03 10 28 26 01 00 00", b);
            }
            else
            {
                iscReader.SetData("03 10 28 26 01 00 00", 0);		// NO_RECOM_ASSERT_LSB, NO_RECOM_ASSERT_2SB, NO_RECOM_ASSERT_3SB
            }

            // CMD
            iscReader.SetData("03 10 27 00 01 00 00", 24);

            // PROT_B3M3_KILL
            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB3);

            if (erg == 149)
            {
                iscReader.GetData("03 10 11 28 01 00 00", out ISOErrorCode);
            }

            return erg;
        }


        /// <summary>
        /// Splits each combined code into a mask (bits 5-4) and an action (bits 1-0) and passes
        /// them to the eleven-argument overload; all other bits are dropped. LOCK (0x22) for
        /// lockEPC gives EPCMask 2 and EPCAction 2.
        /// </summary>
        public int Lock(string Password, byte lockKill, byte lockAccess, byte lockEPC, byte lockTID, byte lockUser)
        {
            return Lock(Password, (byte)((lockKill & 0x30) >> 4), (byte)(lockKill & 0x03),
                                (byte)((lockAccess & 0x30) >> 4), (byte)(lockAccess & 0x03),
                                (byte)((lockEPC & 0x30) >> 4), (byte)(lockEPC & 0x03),
                                (byte)((lockTID & 0x30) >> 4), (byte)(lockTID & 0x03),
                                (byte)((lockUser & 0x30) >> 4), (byte)(lockUser & 0x03));
        }


        /// <summary>
        /// Packs five 2-bit masks and five 2-bit actions into three bytes and sends them with
        /// command 34 through protocol 0xB3, always addressed by UID. Only the low two bits of each
        /// argument are used.
        /// </summary>
        public int Lock(string Password, byte KillMask, byte KillAction, byte AccessMask, byte AccessAction, byte EPCMask, byte EPCAction, byte TIDMask, byte TIDAction, byte UserMask, byte UserAction)
        {
            if ((tabItem == null) || (iscReader == null) || (Password == null))
            {
                throw new FedmException("Reader object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }

            byte[] BitMask = new byte[3];

            // Byte 0 holds the Kill, Access, EPC and TID masks from the high bits down. Byte 1
            // holds the User mask, then the Kill, Access and EPC actions. Byte 2 holds the TID and
            // User actions in its upper nibble, and its lower nibble stays 0.
            BitMask[0] |= (byte)((KillMask & 0x03) << 6);
            BitMask[0] |= (byte)((AccessMask & 0x03) << 4);
            BitMask[0] |= (byte)((EPCMask & 0x03) << 2);
            BitMask[0] |= (byte)(TIDMask & 0x03);
            BitMask[1] |= (byte)((UserMask & 0x03) << 6);
            BitMask[1] |= (byte)((KillAction & 0x03) << 4);
            BitMask[1] |= (byte)((AccessAction & 0x03) << 2);
            BitMask[1] |= (byte)(EPCAction & 0x03);
            BitMask[2] |= (byte)((TIDAction & 0x03) << 6);
            // Example: only EPCMask 2 and EPCAction 2 give bytes 0x08, 0x02, 0x00.
            BitMask[2] |= (byte)((UserAction & 0x03) << 4);

            // DOWN			
            iscReader.SetData("03 10 113 00 96 00 00", tabItem.uid);		// _Destination -> UID
            iscReader.SetData("03 10 27 01 01 00 00", 0);
            iscReader.SetData("03 10 27 01 01 00 03", 1);
            iscReader.SetData("03 10 27 01 01 04 01", true);
            iscReader.SetData("03 10 28 00 01 00 00", tabItem.uid.Length);	// Data length
            iscReader.SetData("03 10 28 06 01 00 00", (1 << 7) | (1 << 2));
            // Length 3 matches the three BitMask bytes sent next.
            iscReader.SetData("03 10 31 00 01 00 00", 3);
            iscReader.SetData("03 10 31 01 31 00 00", BitMask);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 32 01 31 00 00", Password);	// Data
                iscReader.SetData("03 10 32 00 01 00 00", (byte)(Password.Length / 2));// Data Length
            }
            else
            {
                iscReader.SetData("03 10 32 00 01 00 00", 0);
            }

            // CMD
            iscReader.SetData("03 10 27 00 01 00 00", 34);

            ISOErrorCode = 0;
            int erg = iscReader.SendProtocol(0xB3);

            if (erg == 149)
            {
                iscReader.GetData("03 10 11 28 01 00 00", out ISOErrorCode);
            }

            return erg;
        }


        /// <summary>
        /// Sets permalock bits for BlockRange mask units starting at BlockPointer in the given
        /// bank, through protocol 0xB3 with command 0x25. Addressing follows nonAddressedMode, as
        /// in the block read and write methods.
        /// </summary>
        public int BlockPermalock(uint Bank, uint BlockPointer, uint BlockRange, string Password, byte[] Mask)
        {
            if ((Password == null) || (Mask == null))
            {
                throw new FedmException("Password and/or Mask object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }
            // BlockRange may be 0 to 4. Mask may have at most two bytes per range unit and must
            // have an even length: BlockRange 2 allows 0, 2 or 4 bytes, while 3 or 6 bytes return
            // -106. These checks run before Bank is validated.
            if (BlockRange > 4)
            {
                return -106;
            }
            if (Mask.Length > (2 * BlockRange))
            {
                return -106;
            }
            if ((Mask.Length % 2) > 0)
            {
                return -106;
            }

            switch (Bank)
            {
                case BANK_RESERVED:
                case BANK_EPC:
                case BANK_TID:
                case BANK_USER:
                    break;
                default:
                    return -106;
            }

            // DOWN
            iscReader.SetData("03 10 27 01 01 00 00", 0x00);
            iscReader.SetData("03 10 27 01 01 05 01", true);
            if (nonAddressedMode == true)
            {
                iscReader.SetData("03 10 27 01 01 00 03", 0);
            }
            else
            {
                iscReader.SetData("03 10 27 01 01 00 03", 1);
                
                //ISO 18000-3M3 does not need CAS extended length of 96 Bit 
                if (tabItem.uid.Length != 8)
                {
                    iscReader.SetData("03 10 27 01 01 04 01", true);
                    iscReader.SetData("03 10 28 00 01 00 00", tabItem.uid.Length);
                } 
            
                iscReader.SetData("03 10 113 00 96 00 00", tabItem.uid);	// _Destination -> UID
            }
            
            iscReader.SetData("03 10 28 01 01 00 00", 0);
            iscReader.SetData("03 10 28 01 01 00 02", Bank);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 28 01 01 07 01", true);
                iscReader.SetData("03 10 32 00 01 00 00", (byte)(Password.Length / 2));
                iscReader.SetData("03 10 32 01 31 00 00", Password);
            }
            iscReader.SetData("03 10 28 07 02 00 00", BlockPointer);

            iscReader.SetData("03 10 28 09 01 00 00", BlockRange);
            // Mask is passed as given, so it may be shorter than 2*BlockRange bytes.
            iscReader.SetData("03 10 28 10 08 00 00", Mask);

            // CMD
            iscReader.SetData("03 10 27 00 01 00 00", 0x25);
            ISOErrorCode = 0;

            int erg = iscReader.SendProtocol(0xB3);

            if (erg == 149)
            {
                iscReader.GetData("03 10 11 28 01 00 00", out ISOErrorCode);
            }

            return erg;
        }


        /// <summary>
        /// Queries permalock state for BlockRange units from BlockPointer with command 0x26. On
        /// result 0, Mask receives the first 2*BlockRange bytes the reader returns; otherwise it
        /// stays null.
        /// </summary>
        public int ReadPermalockStatus(uint Bank, uint BlockPointer, uint BlockRange, string Password, out byte[] Mask)
        {
            Mask = null;
            byte[] tempData = null;

            if (Password == null)
            {
                throw new FedmException("Password object is null!", -121);
            }
            if ((Password.Length > 0) && ((Password.Length % 2) > 0))
            {
                throw new FedmException("Password length is unvalid!", -108);
            }
            // Unlike BlockPermalock, there is no mask to check, only the 0 to 4 range for
            // BlockRange and the bank number.
            if (BlockRange > 4)
            {
                return -106;
            }

            switch (Bank)
            {
                case BANK_RESERVED:
                case BANK_EPC:
                case BANK_TID:
                case BANK_USER:
                    break;
                default:
                    return -106;
            }

            // DOWN
            iscReader.SetData("03 10 27 01 01 00 00", 0x00);
            iscReader.SetData("03 10 27 01 01 05 01", true);
            if (nonAddressedMode == true)
            {
                iscReader.SetData("03 10 27 01 01 00 03", 0);
            }
            else
            {
                iscReader.SetData("03 10 27 01 01 00 03", 1);
                //ISO 18000-3M3 does not need CAS extended length of 96 Bit 
                if (tabItem.uid.Length != 8)
                {
                    iscReader.SetData("03 10 27 01 01 04 01", true);
                    iscReader.SetData("03 10 28 00 01 00 00", tabItem.uid.Length);
                } 
            
                iscReader.SetData("03 10 113 00 96 00 00", tabItem.uid);	// _Destination -> UID
            }
            
            iscReader.SetData("03 10 28 01 01 00 00", 0);
            iscReader.SetData("03 10 28 01 01 00 02", Bank);
            if (Password.Length > 0)
            {
                iscReader.SetData("03 10 28 01 01 07 01", true);
                iscReader.SetData("03 10 32 00 01 00 00", (byte)(Password.Length / 2));
                iscReader.SetData("03 10 32 01 31 00 00", Password);
            }
            iscReader.SetData("03 10 28 07 02 00 00", BlockPointer);
            iscReader.SetData("03 10 28 09 01 00 00", BlockRange);

            // CMD
            iscReader.SetData("03 10 27 00 01 00 00", 0x26);
            ISOErrorCode = 0;

            int erg = iscReader.SendProtocol(0xB3);

            if (erg == 0)
            {
                // The returned field is fetched whole, but only the bytes covered by BlockRange
                // are copied out.
                iscReader.GetData("03 10 28 18 08 00 00", out tempData);

                // BlockRange 3 gives 6 bytes, and BlockRange 0 gives an empty array.
                Mask = new byte[2 * BlockRange];
                for (int i = 0; i < (2 * BlockRange); i++)
                {
                    Mask[i] = tempData[i];
                }
            }
            else if (erg == 149)
            {
                iscReader.GetData("03 10 11 28 01 00 00", out ISOErrorCode);
            }

            return erg;
        }
    }
}
