/*
 * Handler for EM tags under ISO 15693 that adds only a display name to the ISO 15693 base.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_EM : FedmIscTagHandler_ISO15693
    {
        public FedmIscTagHandler_ISO15693_EM(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_EM, tabItem)
        {
            tagName = "ISO 15693 : EM";
        }

        /// <summary>
        /// Lets a subclass, such as the EM 4034 handler, pass its own type code; that subclass's
        /// constructor then overwrites this tagName.
        /// </summary>
        internal FedmIscTagHandler_ISO15693_EM(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 15693 : EM";
        }
    }
}
