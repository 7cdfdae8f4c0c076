using System;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    ///  Provides access to ISO 14443-2 tag methods/commands.
    /// </summary>
    public class FedmIscTagHandler_ISO14443_2 : FedmIscTagHandler_ISO14443
    {
        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO14443_2.
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        /// <exception cref="IOException">An communication error during command execution has occurred.</exception>
        public FedmIscTagHandler_ISO14443_2(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_2, tabItem)
        {
            // The name is set only for types 0x04 and 0x05.
            if (tabItem.transponderType == 0x04)
            {
                tagName = "ISO 14443-2 Type A";
            }
            else if (tabItem.transponderType == 0x05)
            {
                tagName = "ISO 14443-2 Type B";
            }
        }

        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO14443_2 for derived transponder classes
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tagHandlerType">
        ///  Specifies the type of instance to be created. It must contain at least the type ID as specified
        ///  by FEDM_ISC_TAG_ISO14443_2.
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        internal FedmIscTagHandler_ISO14443_2(FedmIscReader iscReader, UInt32 tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            // Same naming rule as the public constructor.
            if (tabItem.transponderType == 0x04)
            {
                tagName = "ISO 14443-2 Type A";
            }
            else if (tabItem.transponderType == 0x05)
            {
                tagName = "ISO 14443-2 Type B";
            }
        }
    }
}
