/*
 * Passes TYPE_ISO15693_STM_LRI2K to the STM base, then sets tagName to this model's name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_STM_LRI2K : FedmIscTagHandler_ISO15693_STM
    {
        public FedmIscTagHandler_ISO15693_STM_LRI2K(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_STM_LRI2K, tabItem)
        {
            tagName = "ISO 15693 : STM LRI2K";
        }
    }
}
