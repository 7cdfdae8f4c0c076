/*
 * Passes TYPE_ISO15693_Fujitsu_MB89R1xx to the Fujitsu base, then sets tagName to this model's
 * display name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_Fujitsu_MB89R1xx : FedmIscTagHandler_ISO15693_Fujitsu
    {
        public FedmIscTagHandler_ISO15693_Fujitsu_MB89R1xx(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_Fujitsu_MB89R1xx, tabItem)
        {
            tagName = "ISO 15693 : Fujitsu MB89R1xx";
        }
    }
}
