/*
 * Handler for TI tags under ISO 15693 that adds only a display name to the ISO 15693 base.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO15693_TI : FedmIscTagHandler_ISO15693
    {
        public FedmIscTagHandler_ISO15693_TI(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_TI, tabItem)
        {
            tagName = "ISO 15693 : TI";
        }

        /// <summary>
        /// The Tag-it HF-I Plus and Pro handlers call this to pass their own type codes; their
        /// constructors then replace this tagName.
        /// </summary>
        internal FedmIscTagHandler_ISO15693_TI(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 15693 : TI";
        }
    }
}
