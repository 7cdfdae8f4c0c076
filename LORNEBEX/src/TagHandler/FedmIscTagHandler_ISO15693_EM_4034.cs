/*
 * Runs the EM constructor with TYPE_ISO15693_EM_4034, then replaces the EM display name with this
 * model's name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_EM_4034 : FedmIscTagHandler_ISO15693_EM
    {
        public FedmIscTagHandler_ISO15693_EM_4034(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_EM_4034, tabItem)
        {
            tagName = "ISO 15693 : EM 4034";
        }
    }
}
