namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// The class FedmIscTagHandler_ISO18000_3M3 stands for all classes of functionality for ISO 18000-3 Mode3
    /// </summary>
    public class FedmIscTagHandler_ISO18000_3M3 : FedmIscTagHandler_EPC_Class1_Gen2
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader"></param>
        /// <param name="tabItem"></param>
        public FedmIscTagHandler_ISO18000_3M3(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO18000_3M3, tabItem)
        {
            // Same command set as the Gen2 handler; only the handler type 100 and the name differ.
            // Its 8-byte UIDs skip the extended length setting in the base commands.
            this.tagName = "ISO 18000-3M3";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader"></param>
        /// <param name="tagHandlerType"></param>
        /// <param name="tabItem"></param>
        internal FedmIscTagHandler_ISO18000_3M3(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 18000-3M3";
        }
    }
}
