/*
 * A handler for STM SRIxxx tags: it hands its type constant to the ISO 14443-2 base and sets the
 * display name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_2_STM_SRIxxx : FedmIscTagHandler_ISO14443_2
    {
        public FedmIscTagHandler_ISO14443_2_STM_SRIxxx(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_2_STM_SRIxxx, tabItem)
        {
            tagName = "ISO 14443-2 Type B : STM SRIxxx";
        }
    }
}
