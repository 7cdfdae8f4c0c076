/*
 * Handler for Infineon my-d Light ISO 15693 tags. It inherits Read, Write and WriteByte and adds a
 * command that sets the advanced quiet value, using the same request-field and addressing sequence
 * as the other protocol 0xB1 commands.
 */
namespace LORNEBEX.TagHandler
{
	public class FedmIscTagHandler_ISO15693_Infineon_my_d : FedmIscTagHandler_ISO15693_Infineon
	{
		public FedmIscTagHandler_ISO15693_Infineon_my_d(FedmIscReader iscReader, FedmIsoTableItem tabItem)
			: base(iscReader, TYPE_ISO15693_Infineon_my_d, tabItem)
		{
			tagName = "ISO 15693 : Infineon my-d Light";
		}


		internal FedmIscTagHandler_ISO15693_Infineon_my_d(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
			: base(iscReader, tagHandlerType, tabItem)
		{
			tagName = "ISO 15693 : Infineon my-d Light";
		}

		#region Read / Write

		public int SetAdvancedQuietBit(byte AQM)
		{
			// Set Control Paramter
			iscReader.SetData("03 10 11 00 01 00 00", (byte)0xAB);
			iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

			// Transponder Mode
			if (nonAddressedMode == true)
			{
				iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);
			}
			else if (tabItem.isSelected == true)
			{
				iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);
			}
			else
			{
				iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);
				iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid);
			}

			// set advanced quiet mode
			iscReader.SetData("03 10 13 01 01 00 00", AQM);

			// Send Command
			iscReader.SetData("03 10 11 02 01 00 00", (byte)0x05);
			int ret = iscReader.SendProtocol((byte)0xB1);

			// As in Write, statuses 0x03 and 0x95 make the reader's error block address available
			// in errorDBAddress.
			if (ret == 0x03 || ret == 0x95)
			{
				iscReader.GetData("03 10 17 27 01 00 00", out errorDBAddress);
			}

			return ret;
		}
		#endregion
	}
}
