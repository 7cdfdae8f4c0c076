/*
 * Passes the reader, table item and type code TYPE_ISO14443_INNOVATRON to the ISO 14443 base, then
 * sets this tag's display name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_Innovatron : FedmIscTagHandler_ISO14443
    {
        public FedmIscTagHandler_ISO14443_Innovatron(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_INNOVATRON, tabItem)
        {
            tagName = "ISO 14443 Type B : Innovatron";
        }
    }
}
