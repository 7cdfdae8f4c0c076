namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Handler for I-Code SLI-S tags; every command is built the same way: command code, mode
    /// flags, optional UID, then parameters, sent as ISO command set 0xB1.
    /// </summary>
    public class FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_S : FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_L
    {
        /// <summary>
        /// Passes this family's handler type to the base; the internal constructor lets derived
        /// handlers pass their own type.
        /// </summary>
        public FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_S(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_NXP_ICODE_SLI_S, tabItem)
        {
            tagName = "ISO 15693 : NXP I-Code SLI-S";
        }

        internal FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_S(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 15693 : NXP I-Code SLI-S";
        }

        public int ReadEPC(out byte[] Epc)
        {
            Epc = null;

            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xa8);    // command code of ISO command
            // Clears the mode byte before one of the three branches below writes the
            // non-addressed, select or addressed flag.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);
            if (nonAddressedMode)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);    // non-addressed
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);    // select flag
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);    // addressed flag
                // The UID is only sent in addressed mode and is written as 8 bytes, so tabItem.uid
                // must hold the tag's full 8-byte UID.
                iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // UID
            }
            // The command byte is written again right before sending; when changing the command,
            // keep both writes at the same value.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xa8);    // command code of ISO command
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x04);    // use antenna parameter
            int err = iscReader.SendProtocol(0xb1);			// idd of ISO command set
            if (err != 0)
                return (err);

            // Reached only when sending succeeded, so on any error Epc stays null and the reader's
            // error code is returned.
            iscReader.GetData("03 10 17 03 12 00 00", out Epc);
            return (0);
        }
        public int ProtectPage(byte PageNumber, byte ProtectionStatus)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xb6);    // command code of ISO command
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);
            if (nonAddressedMode)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);    // non-addressed
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);    // select flag
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);    // addressed flag
                iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // UID
            }
            // ProtectPage and LockPageProtectionCondition write the page number to the same
            // request field.
            iscReader.SetData("03 10 12 04 01 00 00", PageNumber);
            iscReader.SetData("03 10 12 05 01 00 00", ProtectionStatus);
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xb6);    // command code of ISO command
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x04);    // use antenna parameter
            // Returns the reader's status code; zero means success.
            return (iscReader.SendProtocol(0xb1));			// idd of ISO command set

        }

        public int LockPageProtectionCondition(byte PageNumber)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xb7);    // command code of ISO command
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);
            if (nonAddressedMode)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);    // non-addressed
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);    // select flag
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);    // addressed flag
                iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // UID
            }
            iscReader.SetData("03 10 12 04 01 00 00", PageNumber);
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xb7);    // command code of ISO command
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x04);    // use antenna parameter
            return (iscReader.SendProtocol(0xb1));			// idd of ISO command set

        }

        /// <summary>
        /// Gets a multiple block security status information starting from the first data block specified.
        /// </summary>
        /// <param name="FirstDataBlock">First data block number.</param>
        /// <param name="NoOfDataBlocks">Number of consecutive data blocks.</param>
        /// <param name="SecurityStatus">All received security status. Each byte specifies the
        /// status for the corresponding data block.</param>
        public int GetMultipleBlockProtectionStatus(byte FirstDataBlock, byte NoOfDataBlocks, out byte[] SecurityStatus)
        {
            SecurityStatus = null;
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xb8);    // command code of ISO command
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);
            if (nonAddressedMode)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);    // non-addressed
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);    // select flag
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);    // addressed flag
                iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // UID
            }
            iscReader.SetData("03 10 12 26 01 00 00", FirstDataBlock);
            iscReader.SetData("03 10 12 27 01 00 00", NoOfDataBlocks);
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xb8);    // command code of ISO command
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x04);    // use antenna parameter
            int err = iscReader.SendProtocol(0xb1);			// idd of ISO command set
            // On failure SecurityStatus stays null; on success it holds one byte per block,
            // starting at FirstDataBlock.
            if (err == 0)
                // read received security status information from the data base
                iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_SEC_STATUS,
                    FirstDataBlock, NoOfDataBlocks, out SecurityStatus);
            return (err);
        }

        /// <summary>
        /// Uses the same destroy sequence as the SLI-L base class.
        /// </summary>
        private int DestroySLI_S()
        {
            return (DestroySLI_L());
        }

        private int PasswordProtection(byte PasswordParameter)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xbb);    // command code of ISO command
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);
            if (nonAddressedMode)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);    // non-addressed
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);    // select flag
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);    // addressed flag
                iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // UID
            }
            // The password parameter is sent as a single byte in its own request field.
            iscReader.SetData("03 10 12 06 01 00 00", PasswordParameter);
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xbb);    // command code of ISO command
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x04);    // use antenna parameter
            return (iscReader.SendProtocol(0xb1));			// idd of ISO command set

        }
    }
}
