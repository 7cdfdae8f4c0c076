using System;
using System.ComponentModel;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    ///  Provides access to ISO 14443-3 tag methods/commands.
    /// </summary>
    public class FedmIscTagHandler_ISO14443_3 : FedmIscTagHandler_ISO14443_2
    {
        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO14443_3.
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        /// <exception cref="IOException">An communication error during command execution has occurred.</exception>
        public FedmIscTagHandler_ISO14443_3(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_3, tabItem)
        {
            // The name is set only for types 0x04 and 0x05.
            if (tabItem.transponderType == 0x04)
            {
                tagName = "ISO 14443-3 Type A";
            }
            else if (tabItem.transponderType == 0x05)
            {
                tagName = "ISO 14443-3 Type B";
            }
        }

        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO14443_3 for derived transponder classes
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tagHandlerType">
        ///  Specifies the type of instance to be created. It must contain at least the type ID as specified
        ///  by FEDM_ISC_TAG_ISO14443_3.
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        internal FedmIscTagHandler_ISO14443_3(FedmIscReader iscReader, UInt32 tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            // Same naming rule as the public constructor.
            if (tabItem.transponderType == 0x04)
            {
                tagName = "ISO 14443-3 Type A";
            }
            else if (tabItem.transponderType == 0x05)
            {
                tagName = "ISO 14443-3 Type B";
            }
        }

        /// <summary>
        /// Retrieves the information of the selected ISO 14443-3 tag. It provides support for the 
        /// following information:
        /// <list type="table">
        ///  <listheader>
        ///   <description>
        ///    Type A
        ///   </description>
        ///  </listheader> 
        ///  <item>
        ///   <term>Card Info 1</term>
        ///   <description>
        ///    PUPI ID
        ///   </description>
        ///  </item>
        ///  <item>
        ///   <term>Card Info 2</term>
        ///   <description>
        ///    TN identifier code
        ///   </description>
        ///  </item>
        ///  <item>
        ///   <term>Card Info 3</term>
        ///   <description>
        ///    Contains the following information: SAK (Select AcKnowledge), ATQA (Answer To reQuest A), RF Technology, RF Protocol byte
        ///   </description>
        ///  </item>
        ///  <listheader>
        ///   <description>
        ///    Type B
        ///   </description>
        ///  </listheader> 
        ///  <item>
        ///   <term>Card Info 1</term>
        ///   <description>
        ///    Contains the following information: ATQB (Answer To reQuest B), PUPI, Common Parameter set, RF Technology, RF Protocol byte
        ///   </description>
        ///  </item>
        /// </list>
        /// </summary>
        /// <param name="CardInfoFormat">
        /// [out] Specifies the format of the card information: 
        /// <list type="table">
        ///   <listheader>
        ///    <description>Value Description</description>
        ///   </listheader> 
        ///   <item>
        ///     <description>1:  if Card Info 1 is selected</description>
        ///   </item>
        ///   <item>
        ///     <description>2:  if Card Info 2 is selected</description>
        ///   </item>
        ///   <item>
        ///     <description>3:  if Card Info 3 is selected</description>
        ///   </item>
        /// </list>
        /// </param>
        /// <param name="CardInfo">[out] Specifies the card information.</param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int GetCardInfo(out byte CardInfoFormat, out byte[] CardInfo)
        {
            int CardInfoLength = 0;
            Byte[] tmp = new Byte[1];

            CardInfoFormat = 0x00;
            // CardInfo stays null when the format is 0 or unknown.
            CardInfo = null;

            // get card info format //
            iscReader.GetData("03 10 10 06 01 00 00", out CardInfoFormat);

            // The format byte read from the reader decides how many bytes follow.
            switch (CardInfoFormat)
            {
                // A format of 0 means no card information is available, and an error code is
                // returned.
                case 0:
                    return (-109);

                // card info 1 //
                case 1:
                    iscReader.GetData(0x0803, 1, 0x0A, out tmp);

                    // This check always passes, because a byte is never negative.
                    if (tmp[0] >= 0)
                    {
                        // The length is 4 plus the stored byte minus 1. For example, a stored 5
                        // gives 8 bytes.
                        CardInfoLength = 4 + (int)tmp[0] - 1;
                        CardInfo = new Byte[CardInfoLength];
                        // All formats read from the same start address. Only the length differs.
                        iscReader.GetData(0x0800, CardInfoLength, 0x0A, out CardInfo);
                    }
                    break;

                // card info 2 //
                case 2:
                    CardInfoLength = 4;
                    CardInfo = new Byte[CardInfoLength];
                    iscReader.GetData(0x0800, CardInfoLength, 0x0A, out CardInfo);
                    break;

                // card info 3 //
                case 3:
                    CardInfoLength = 3;
                    CardInfo = new Byte[CardInfoLength];
                    iscReader.GetData(0x0800, CardInfoLength, 0x0A, out CardInfo);
                    break;

                default:
                    return (-109);
            }
            return (0);
        }

        /// <summary>
        ///  Sends the ISO 14443-3 specific commands 'Halt or idle state (0xC0)' and 
        ///  'Reset (0x02)' to the transponder.
        /// </summary>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int Halt()
        {
            // The command byte is written first, then the mode, and the frame is sent afterwards.
            // The value 12 << 4 is 0xC0.
            iscReader.SetData("03 10 08 00 01 00 00", (byte)(12 << 4));
            iscReader.SetData("03 10 08 01 01 00 00", (byte)0x02);

            // The result of the send is returned unchanged.
            return iscReader.SendProtocol((byte)0xB0);
        }
    }
}
