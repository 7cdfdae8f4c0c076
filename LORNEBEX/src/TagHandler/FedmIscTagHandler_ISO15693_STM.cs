/*
 * Handler for STM ISO 15693 tags that only sets its type code and display name, leaving all
 * commands to FedmIscTagHandler_ISO15693.
 */
namespace LORNEBEX.TagHandler
{
	public class FedmIscTagHandler_ISO15693_STM : FedmIscTagHandler_ISO15693
	{
		public FedmIscTagHandler_ISO15693_STM(FedmIscReader iscReader, FedmIsoTableItem tabItem)
			: base(iscReader, TYPE_ISO15693_STM, tabItem)
		{
			tagName = "ISO 15693 : STM";
		}

		internal FedmIscTagHandler_ISO15693_STM(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
			: base(iscReader, tagHandlerType, tabItem)
		{
			tagName = "ISO 15693 : STM";
		}
	}
}
