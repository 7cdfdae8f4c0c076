/*
 * Runs the TI constructor with TYPE_ISO15693_TI_Tag_it_HFI_Plus, then replaces the TI display name
 * with this model's name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_TI_Tag_it_HFI_Plus : FedmIscTagHandler_ISO15693_TI
    {
        public FedmIscTagHandler_ISO15693_TI_Tag_it_HFI_Plus(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_TI_Tag_it_HFI_Plus, tabItem)
        {
            tagName = "ISO 15693 : TI Tag-it HF-I Plus";
        }
    }
}
