/*
 * A handler for ASK CTx tags: it hands its type constant to the ISO 14443-3 base and sets the
 * display name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_3_ASK_CTx : FedmIscTagHandler_ISO14443_3
    {
        public FedmIscTagHandler_ISO14443_3_ASK_CTx(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_3_ASK_CTX, tabItem)
        {
            tagName = "ISO 14443-3 Type B : ASK CTx";
        }
    }
}
