using System;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Implements the functions for the ISO 15693 Tag NXP I-CODE SLI-L. 
    /// </summary> 
    /// <remarks>
    /// This class will be created within the "SelectTag" method if an ISO 15693 Tag NXP I-CODE SLI-L
    /// is transponder in the antenna field. Since this class is derived from the base class FedmIscTagHandler_ISO15693_NXP_ICODE_SLI
    /// it has also the functions of these base class available.</remarks>
    public class FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_L : FedmIscTagHandler_ISO15693_NXP_ICODE_SLI
    {
        /// <summary>
		/// This constructor automatically will be called within the "SelectTag" method if an
        /// ISC reader has reported a ISO 15693 Tag NXP I-CODE SLI-L.
		/// </summary>
		/// <param name="iscReader">
		/// A reference to the ISC reader instance from the base class
		/// </param>
        /// <param name="tabItem">
        /// A reference to the FedmIsoTableItem, which represent the tag response
        /// </param>
		public FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_L(FedmIscReader iscReader, FedmIsoTableItem tabItem): 
			base(iscReader, 0xE0040002, tabItem)
        {
            // The tag name is a display label only; the type constant passed to the base
            // constructor is what identifies the handler.
            tagName = "ISO 15693 : NXP I-Code SLI-L";
        }
        /// <summary>
        /// Internal overload lets a further derived handler pass its own type constant while
        /// keeping this label and the command set.
        /// </summary>
        internal FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_L(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem) :
            base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 15693 : NXP I-Code SLI-L";
        }

        /// <summary>
        /// The Password Protect EAS command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int PasswordProtectEAS()
        {
            // Every SLI-L command first writes its command code and clears the mode byte, so flags
            // left from an earlier call never leak into this request.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xA6);
            // Zeroing the whole mode byte here matters because the branch below sets only its low
            // bits.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                // Addressed mode needs the UID in the request; the selected and non-addressed
                // branches leave any earlier UID in place, which the reader ignores for those
                // modes.
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            // The command code is written a second time after the mode setup, so the value sent is
            // always this one even if the mode block touched the same byte.
            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xA6);
            // This trailer byte is set to 4 by every command in this class, right before sending.
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            // All SLI-L commands go out through the same reader protocol; only the command byte
            // set above tells them apart.
            return iscReader.SendProtocol((byte)0xB1);
        }

        /// <summary>
        /// The Password Protect AFI command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int PasswordProtectAFI()
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xA6);
            // Same layout as the EAS variant; only the flag value in the mode byte differs, 0x10
            // here against 0x00 there.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x10);  

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xA6);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }

        /// <summary>
        /// The Write EAS-ID command - BINARY
        /// </summary>
        /// <param name="EASID">
        /// Holds the EAS-ID
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int WriteEASID(string EASID)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xA7);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            // The EAS-ID is passed as a string and stored in a two-byte field, so the string must
            // describe exactly two bytes.
            iscReader.SetData("03 10 12 07 02 00 00", EASID);
            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xA7);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }
        
        /// <summary>
        /// The Get Random Number command - BINARY
        /// </summary>
        /// <param name="RandomNo">
        /// Holds the received Random Number
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int GetRandomNumber(out byte[] RandomNo)
        {
            // Set first so a caller sees null, not stale data, when the send fails and the method
            // returns early.
            RandomNo = null;

            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB2);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if ( nonAddressedMode == true )
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if ( tabItem.isSelected )
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xB2);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            // The response is read only on success; on any nonzero code the reader data may hold a
            // previous answer.
            int ret = iscReader.SendProtocol((byte)0xB1);
            if( ret != 0 )
                return ret;

            // The random number is taken as two bytes from the response area of the reader.
            iscReader.GetData ("03 10 17 01 02 00 00", out RandomNo);
            return 0;
        }

        /// <summary>
        /// The Set Password command - BINARY
        /// </summary>
        /// <param name="PasswordIdentifier">
        /// Holds the Password Identifier. Range is from 0x01 to 0x04.
        /// </param>
        /// <param name="Password">
        /// Holds the Password.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int SetPassword(byte PasswordIdentifier, string Password)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB3);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            // Identifier is written as one byte with no range check here; values outside 0x01 to
            // 0x04 are left to the tag to reject.
            iscReader.SetData("03 10 12 09 01 00 00", PasswordIdentifier);
            // The password string fills a four-byte field, so it must describe exactly four bytes.
            iscReader.SetData("03 10 12 10 04 00 00", Password);
            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xB3);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }
        
        /// <summary>
        /// The Write Password command - BINARY
        /// </summary>
        /// <param name="PasswordIdentifier">
        /// Holds the Password Identifier. Range is from 0x01 to 0x04.
        /// </param>
        /// <param name="Password">
        /// Holds the Password.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int WritePassword(byte PasswordIdentifier, string Password)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB4);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            iscReader.SetData("03 10 12 09 01 00 00", PasswordIdentifier);
            // Same field layout as SetPassword; only the command code differs.
            iscReader.SetData("03 10 12 10 04 00 00", Password);
            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xB4);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }
        
        /// <summary>
        /// The Lock Password command - BINARY
        /// </summary>
        /// <param name="PasswordIdentifier">
        /// Holds the Password Identifier. Range is from 0x01 to 0x04.
        /// </param>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int LockPassword(byte PasswordIdentifier)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB5);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            // Lock takes the identifier alone, with no password field.
            iscReader.SetData("03 10 12 09 01 00 00", PasswordIdentifier);
            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xB5);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }

        /// <summary>
        /// The Destroy SLI_L command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int DestroySLI_L()
        {
            // This command has no parameters beyond the address mode, so calling it on the wrong
            // UID cannot be caught here.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB9);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xB9);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }

        /// <summary>
        /// The Enable Privacy command - BINARY
        /// </summary>
        /// <returns>
        /// <p>0: no error occurred</p>
        /// <p>&lt;0: Reader error or ISO 15693 Tag error. Call to "ReturnCodeDescription" 
        /// function in base class.</p>
        /// </returns>
        /// <remarks>
        /// This function is available only for ISO 15693 NXP I-CODE SLI-L.
        /// </remarks>
        public int EnablePrivacy()
        {
            // Like Destroy, only the command code and address mode are sent.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xBA);
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

            // Create Addressed or Non-Addressed request
            if (nonAddressedMode == true)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            else if (tabItem.isSelected)
                iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
            else
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)1);
                iscReader.SetData("03 10 11 06 08 00 00", this.tabItem.uid);
            }

            iscReader.SetData ("03 10 11 00 01 00 00", (byte)0xBA);
            iscReader.SetData ("03 10 11 02 01 00 00", (byte)4);

            return iscReader.SendProtocol((byte)0xB1);
        }       
    }
}
