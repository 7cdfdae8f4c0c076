namespace LORNEBEX.TagHandler
{
    //<summary>
    //Represents the tag handler for the ISO 15693 : NXP tag.
    //</summary>
    //<remarks>
    //This tag handler does not have own commands.
    //All tag handler methods are to be seen seperate from the communication history!
    //</remarks>
    public class FedmIscTagHandler_ISO15693_NXP : FedmIscTagHandler_ISO15693
    {
        /// <summary>
        /// Default handler type for plain NXP tags; the I-Code SLI subclass supplies a different
        /// one through the internal constructor.
        /// </summary>
        public FedmIscTagHandler_ISO15693_NXP(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_NXP, tabItem)
        {
            this.tagName = "ISO 15693 : NXP";
        }

        /// <summary>
        /// Lets a subclass keep this base chain while reporting its own handler type.
        /// </summary>
        internal FedmIscTagHandler_ISO15693_NXP(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 15693 : NXP";
        }
    }
}
