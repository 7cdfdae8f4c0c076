using System;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    ///  Provides access to ISO 15693 : Fujitsu tag methods/commands.
    /// </summary>
    public class FedmIscTagHandler_ISO15693_Fujitsu : FedmIscTagHandler_ISO15693
    {
        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO15693_Fujitsu.
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        /// <exception cref="IOException">An communication error during command execution has occurred.</exception>
        public FedmIscTagHandler_ISO15693_Fujitsu(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_Fujitsu, tabItem)
        {
            // Only sets the display name. Everything else is inherited.
            tagName = "ISO 15693 : Fujitsu";
        }

        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO15693_Fujitsu for derived transponder classes
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tagHandlerType">
        ///  Specifies the type of instance to be created. It must contain at least the type ID as specified
        ///  by FEDM_ISC_TAG_ISO15693_FUJITSU.
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        internal FedmIscTagHandler_ISO15693_Fujitsu(FedmIscReader iscReader, UInt32 tagHandlerType,
            FedmIsoTableItem tabItem) : base(iscReader, tagHandlerType, tabItem)
        {
            // Same name as the public constructor, so derived types report it until they set their
            // own.
            tagName = "ISO 15693 : Fujitsu";
        }
    }
}
