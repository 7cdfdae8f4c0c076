/*
 * Runs the TI constructor with TYPE_ISO15693_TI_Tag_it_HFI_Pro, then replaces the TI display name
 * with this model's name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_TI_Tag_it_HFI_Pro : FedmIscTagHandler_ISO15693_TI
    {
        public FedmIscTagHandler_ISO15693_TI_Tag_it_HFI_Pro(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_TI_Tag_it_HFI_Pro, tabItem)
        {
            tagName = "ISO 15693 : TI Tag-it HF-I Pro";
        }
    }
}
