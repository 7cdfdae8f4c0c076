using System;

namespace LORNEBEX.TagHandler {
    /// <summary>
    /// Contains all methods of ISO 14443-3 which are specific for MIFARE Ultralight
    /// </summary>
    public class FedmIscTagHandler_ISO14443_3_MIFARE_Ultralight : FedmIscTagHandler_ISO14443_3 {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader">Instance of FEDM ISC Reader</param>
        /// <param name="tabItem">Selected table data item</param>
        /// <remarks>
        /// This constructor should be used by the ISO 14443-3 tag handler classes to ensure a correct allocation of the tag type.
        /// The constructor of ISO 14443-3 initializes the tag name only! The tag type must be initializated by the constructor of the subclass.
        /// This constructor can be used for all ISO 14443-3 tags because the specific functions are separated into diff. subclasses.
        /// </remarks>
        public FedmIscTagHandler_ISO14443_3_MIFARE_Ultralight(FedmIscReader iscReader, FedmIsoTableItem tabItem) : base(iscReader, TYPE_ISO14443_3_MIFARE_ULTRALIGHT, tabItem) {
            // Only the name is set here. Type code 002Ch goes to the base constructor.
            tagName = "ISO 14443-3 Type A : MIFARE Ultralight";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader">Instance of FEDM ISC Reader</param>
        /// <param name="tagHandlerType">Tag type</param>
        /// <param name="tabItem">Selected table data item</param>
        /// <remarks>
        /// This constructor should be used by the ISO 14443-3 tag handler classes to ensure a correct allocation of the tag type.
        /// The constructor of ISO 14443-3 initializes the tag name only! The tag type must be initializated by the constructor of the subclass.
        /// This constructor can be used for all ISO 14443-3 tags because the specific functions are separated into diff. subclasses.
        /// </remarks>
        internal FedmIscTagHandler_ISO14443_3_MIFARE_Ultralight(FedmIscReader iscReader, UInt32 tagHandlerType, FedmIsoTableItem tabItem) : base(iscReader, tagHandlerType, tabItem) {
            // Derived handlers use this constructor to supply their own type code while keeping
            // this name.
            tagName = "ISO 14443-3 Type A : MIFARE Ultralight";
        }

        /// <summary>
        /// MIFARE Ultralight Authentifaction
        /// </summary>
        /// <param name="ReaderKeyIndex">Index to Key Table which should be used for authentification</param>
        /// <returns>Error</returns>
        public int Authent(Byte ReaderKeyIndex) {      
            // General Submit Command with Flagbyte and Tag Handler ID ...
            iscReader.SetData("03 10 14 00 01 00 00", (Byte)0xB2);				
            // ... Set flags ...
            iscReader.SetData("03 10 14 01 01 00 00", (Byte)0x02);				
            // Tell Key Table position (Index to list of NLPs) form which the key has to be taken				
            iscReader.SetData("03 10 15 19 01 00 00", ReaderKeyIndex );
            // Send frame to reader
            return iscReader.SendProtocol(0xB2);
        }
    }
}
