/*
 * Tag handler for MIFARE Plus in Security Level 2 that only sets its type code and display name on
 * top of its base class.
 */
using System;

namespace LORNEBEX.TagHandler
{
	public class FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL2 : FedmIscTagHandler_ISO14443_4_MIFARE_Plus
	{
		public FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL2(FedmIscReader iscReader, FedmIsoTableItem tabItem)
			: base(iscReader, TYPE_ISO14443_4_MIFARE_PLUS_SL2, tabItem)
		{
			tagName = "ISO 14443-4 Type A : MIFARE Plus in Security Level 2";
		}


		/// <summary>
		/// Lets a derived handler pass its own type code while keeping this name.
		/// </summary>
		internal FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL2(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
			: base(iscReader, tagHandlerType, tabItem)
		{
			tagName = "ISO 14443-4 Type A : MIFARE Plus in Security Level 2";
		}
	}
}
