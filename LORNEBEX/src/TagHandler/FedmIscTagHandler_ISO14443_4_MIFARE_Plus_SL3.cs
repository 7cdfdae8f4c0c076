using System;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Implements the functions for the MIFARE Plus cards in the Security Level 3. 
    /// </summary> 
    /// <remarks>
    /// This class will be created within the "SelectTag" method if an ISO 14443-4 MIFARE Plus card in Security Level 3
    /// is transponder in the antenna field. Since this class is derived from the base class FedmIscTagHandler_ISO14443_4_MIFARE_Plus
    /// it has also the functions of these base class available.</remarks>
    public class FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL3 : FedmIscTagHandler_ISO14443_4_MIFARE_Plus
    {
        /// <summary>
        /// This constructor automatically will be called within the "SelectTag" method if an
        /// ISC reader has reported a ISO 14443-4 MIFARE Plus SL3.
        /// </summary>
        /// <param name="iscReader">
        /// A reference to the ISC reader instance from the base class
        /// </param>
        /// <param name="tabItem">
        /// A reference to the FedmIsoTableItem, which represent the tag response
        /// </param>
        public FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL3(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4_MIFARE_PLUS_SL3, tabItem)
        {
            // Label only; the value 54 passed to the base constructor is the handler type.
            tagName = "ISO 14443-4 Type A : MIFARE Plus in Security Level 3";
        }
        /// <summary>
        /// Internal overload lets a derived handler pass its own type while reusing this command
        /// set.
        /// </summary>
        internal FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL3(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem) :
            base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 14443-4 Type A : MIFARE Plus in Security Level 3";
        }

        /// <summary>
        /// Reset the authentication status and set the card in Security Level 2 - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int ResetAuthentication()
        {
            // All SL3 commands write the command byte and clear the following mode byte before the
            // parameters, so no field from an earlier call carries over.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0x78);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);

            // Every SL3 command goes through the same reader protocol; the command byte chosen
            // above picks the operation.
            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                // On success the stored card error details are reset, so callers can read them
                // after any call without stale values.
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                // Return code 0x97 means the card itself reported an error; its source byte and
                // two-byte code are copied into the fields. Any other nonzero code leaves both
                // fields as they were.
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Read Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_Encrypted(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            // All read variants share one private helper and differ only in the command byte, 0x30
            // to 0x37.
            return Read(0x30, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Encrypted in MACed communication mode command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_EncryptedMaced(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x31, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Plain command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_Plain(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x32, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Plain in MACed communication mode command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_PlainMaced(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x33, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Encrypted command and Unmaced the data - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_EncryptedUnmaced(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x34, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Encrypted command and Unmaced the data, but return MAC to the ISC system - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_EncryptedUnmaced_RespondMaced(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x35, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Plain command and Unmaced the data - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_PlainUnmaced(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x36, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Read Plain command and Unmaced the data, but return MAC to the ISC system - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Read_PlainUnmaced_RespondMaced(uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            return Read(0x37, BlockNo, Ext, out ResponseData);
        }

        /// <summary>
        /// The Write Encrypted command - BINARY
        /// </summary>
        /// <param name="BlockNo">
        /// Input parameter - block, where the data shall be written.
        /// </param>
        /// <param name="Length">
        /// Input parameter - length in blocks to write.
        /// </param>
        /// <param name="RequestData">
        /// Input parameter - holds the data to write.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Write_Encrypted(uint BlockNo, byte Length, byte[] RequestData)
        {
            // All write variants share one helper and differ only in the command byte, 0xA0 to
            // 0xA3.
            return Write(0xA0, BlockNo, Length, RequestData);
        }

        /// <summary>
        /// The Write Encrypted in MACed communication mode command - BINARY
        /// </summary>
        /// <param name="BlockNo">
        /// Input parameter - block, where the data shall be written.
        /// </param>
        /// <param name="Length">
        /// Input parameter - length in blocks to write.
        /// </param>
        /// <param name="RequestData">
        /// Input parameter - holds the data to write.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Write_EncryptedMaced(uint BlockNo, byte Length, byte[] RequestData)
        {
            return Write(0xA1, BlockNo, Length, RequestData);
        }

        /// <summary>
        /// The Write Plain command - BINARY
        /// </summary>
        /// <param name="BlockNo">
        /// Input parameter - block, where the data shall be written.
        /// </param>
        /// <param name="Length">
        /// Input parameter - length in blocks to write.
        /// </param>
        /// <param name="RequestData">
        /// Input parameter - holds the data to write.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Write_Plain(uint BlockNo, byte Length, byte[] RequestData)
        {
            return Write(0xA2, BlockNo, Length, RequestData);
        }

        /// <summary>
        /// The Write Plain in MACed communication mode command - BINARY
        /// </summary>
        /// <param name="BlockNo">
        /// Input parameter - block, where the data shall be written.
        /// </param>
        /// <param name="Length">
        /// Input parameter - length in blocks to write.
        /// </param>
        /// <param name="RequestData">
        /// Input parameter - holds the data to write.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Write_PlainMaced(uint BlockNo, byte Length, byte[] RequestData)
        {
            return Write(0xA3, BlockNo, Length, RequestData);
        }

        /// <summary>
        /// The Increment Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Increment_Encrypted(uint SourceBlockNo, uint Value)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB0);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            // Value commands put the source block into its own field, apart from the block field
            // used by reads and writes.
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            // Value is sent as a four-byte field, the full range of the uint.
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            // Increment and decrement alone change no stored block; a following Transfer writes
            // the result to a destination block.
            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Increment Encrypted in MACed command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Increment_EncryptedMaced(uint SourceBlockNo, uint Value)
        {
            // MACed variant: same fields as Increment_Encrypted, command byte 0xB1.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB1);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Decrement Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Decrement_Encrypted(uint SourceBlockNo, uint Value)
        {
            // Same fields as increment; only the command byte tells the card to subtract.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB2);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Decrement Encrypted in MACed command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Decrement_EncryptedMaced(uint SourceBlockNo, uint Value)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB3);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Transfer command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Transfer(uint DestinationBlockNo)
        {
            // Transfer carries only the destination block, so it must follow an increment,
            // decrement or restore on the card to have a value to write.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB4);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            // Destination block goes in its own field, separate from the source block field.
            iscReader.SetData("03 10 45 17 02 00 00", DestinationBlockNo);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Transfer in MACed command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Transfer_Maced(uint DestinationBlockNo)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB5);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 17 02 00 00", DestinationBlockNo);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Increment-Transfer Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Increment_Transfer_Encrypted(uint SourceBlockNo, uint DestinationBlockNo, uint Value)
        {
            // Combined form sends source, destination and value in one request, so no separate
            // Transfer call is needed.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB6);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 17 02 00 00", DestinationBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Increment-Transfer in MACed Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Increment_Transfer_EncryptedMaced(uint SourceBlockNo, uint DestinationBlockNo, uint Value)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB7);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 17 02 00 00", DestinationBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Decrement-Transfer Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Decrement_Transfer_Encrypted(uint SourceBlockNo, uint DestinationBlockNo, uint Value)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB8);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 17 02 00 00", DestinationBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Decrement-Transfer in MACed Encrypted command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Decrement_Transfer_EncryptedMaced(uint SourceBlockNo, uint DestinationBlockNo, uint Value)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xB9);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);
            iscReader.SetData("03 10 45 17 02 00 00", DestinationBlockNo);
            iscReader.SetData("03 10 45 22 04 00 00", Value);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Restore command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Restore(uint SourceBlockNo)
        {
            // Restore loads a source block with no value change; a Transfer then writes it to a
            // destination block.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xC2);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// The Restore in MACed command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 14443-4 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 14443-4 MIFARE Plus SL3.
        /// </remarks>
        public int Restore_Maced(uint SourceBlockNo)
        {
            iscReader.SetData("03 10 45 00 01 00 00", (byte)0xC3);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);
            iscReader.SetData("03 10 45 15 02 00 00", SourceBlockNo);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// Shared read path; the 16 below is the block size in bytes that the buffer check assumes.
        /// </summary>
        private int Read(byte CmdByte, uint BlockNo, byte Ext, out byte[] ResponseData)
        {
            // Set first so callers get null on every failure path, including the size check.
            ResponseData = null;
            uint ulAddr = 0;

            // Rejects a block count whose data would not fit the tag's receive buffer, before
            // anything is sent; for example 4 blocks need 64 bytes, so a 48-byte buffer returns
            // -104.
            if (Ext * (16) > tabItem.rxPubData.Length)
            {
                return -104;
            }

            iscReader.SetData("03 10 45 00 01 00 00", CmdByte);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);

            iscReader.SetData("03 10 45 12 02 00 00", BlockNo);
            iscReader.SetData("03 10 45 14 01 00 00", Ext);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                // Only the low byte of the block number is used as the table offset, so block
                // 0x0105 is stored at offset 5.
                ulAddr = BlockNo & 0x000000FF;
                // Data is copied from the tag table only on success; on error ResponseData stays
                // null.
                iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, (int)ulAddr, (int)Ext, out ResponseData);
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }

        /// <summary>
        /// Shared write path; checks the send buffer can hold Length blocks of 16 bytes each before
        /// anything is sent.
        /// </summary>
        private int Write(byte CmdByte, uint BlockNo, byte Length, byte[] RequestData)
        {
            // For example, Length 3 needs 48 bytes; a smaller send buffer returns -104 and nothing
            // is sent.
            if (Length * (16) > tabItem.txPubData.Length)
            {
                return -104;
            }

            uint ulAddr = 0;

            iscReader.SetData("03 10 45 00 01 00 00", CmdByte);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0x00);

            iscReader.SetData("03 10 45 12 02 00 00", BlockNo);
            iscReader.SetData("03 10 45 14 01 00 00", Length);

            // As in Read, only the low byte of the block number selects the table offset.
            ulAddr = BlockNo & 0x000000FF;
            // Block size 16 is set in the table before the data, so the data write below is laid
            // out in 16-byte blocks.
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_BLOCK_SIZE, (byte)0x10);
            // The data must be placed in the table before the send, because the reader takes the
            // outgoing bytes from there.
            iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB, (int)ulAddr, (int)Length, 0x10, RequestData);

            int ret = iscReader.SendProtocol((byte)0xC2);

            if (ret == 0)
            {
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (ret == 0x97)
            {
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return ret;
        }
    }
}
