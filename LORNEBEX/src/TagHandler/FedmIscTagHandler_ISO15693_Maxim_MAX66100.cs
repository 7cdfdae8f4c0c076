/*
 * Passes TYPE_ISO15693_MAXIM_MAX66100 to the Maxim base, then sets tagName to this model's display
 * name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_Maxim_MAX66100 : FedmIscTagHandler_ISO15693_Maxim
    {
        public FedmIscTagHandler_ISO15693_Maxim_MAX66100(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_MAXIM_MAX66100, tabItem)
        {
            tagName = "ISO 15693 : Maxim MAX66100";
        }
    }
}
