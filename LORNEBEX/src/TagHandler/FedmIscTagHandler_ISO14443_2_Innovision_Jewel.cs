/*
 * A handler for Innovision Jewel tags: it passes its fixed type constant and table item to the ISO
 * 14443-2 base and sets its display name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_2_Innovision_Jewel : FedmIscTagHandler_ISO14443_2
    {
        public FedmIscTagHandler_ISO14443_2_Innovision_Jewel(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_2_INNOVISION_JEWEL, tabItem)
        {
            tagName = "ISO 14443-2 Type A : Innovision Jewel";
        }
    }
}
