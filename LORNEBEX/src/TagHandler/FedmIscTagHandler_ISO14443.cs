using System;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    ///  Provides access to ISO14443 tag methods/commands.
    /// </summary>
    public class FedmIscTagHandler_ISO14443 : FedmIscTagHandler
    {
        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO14443.
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        /// <exception cref="IOException">An communication error during command execution has occurred.</exception>
        public FedmIscTagHandler_ISO14443(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443, tabItem)
        {
            // Only transponder types 0x04 and 0x05 set a name here. For any other type tagName is
            // left as the base set it.
            if (tabItem.transponderType == 0x04)
            {
                tagName = "ISO 14443 Type A";
            }
            else if (tabItem.transponderType == 0x05)
            {
                tagName = "ISO 14443 Type B";
            }
        }

        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO14443 for derived transponder classes
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tagHandlerType">
        ///  Specifies the type of instance to be created. It must contain at least the type ID as specified
        ///  by FEDM_ISC_TAG_ISO14443.
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        internal FedmIscTagHandler_ISO14443(FedmIscReader iscReader, UInt32 tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            // Same naming rule as the public constructor.
            if (tabItem.transponderType == 0x04)
            {
                tagName = "ISO 14443 Type A";
            }
            else if (tabItem.transponderType == 0x05)
            {
                tagName = "ISO 14443 Type B";
            }
        }

        /// <summary>
        /// Determines the manufacturer name that is stored within the TagType property.
        /// </summary>
        /// <returns>Name of manufacturer for the current transponder</returns>
        public string GetManufacturerName()
        {
            // The name is taken from the Type A manufacturer lookup of the table item, whatever
            // the transponder type.
            return tabItem.GetISO14443AManufacturer();
        }
    }
}
