/*
 * Tag handler for Infineon ISO 15693 transponders that adds block read, block write and a
 * byte-write command. Each method fills request fields on the shared reader by data ID, chooses
 * the addressing mode, sends protocol 0xB1 and returns the reader's status. Replies and outgoing
 * block data travel through the reader's ISO table row for this tag, tabItem.tabIndex.
 */
namespace LORNEBEX.TagHandler
{
	public class FedmIscTagHandler_ISO15693_Infineon : FedmIscTagHandler_ISO15693
	{
		public FedmIscTagHandler_ISO15693_Infineon(FedmIscReader iscReader, FedmIsoTableItem tabItem)
			: base(iscReader, TYPE_ISO15693_Infineon, tabItem)
		{
			tagName = "ISO 15693 : Infineon";
		}


		internal FedmIscTagHandler_ISO15693_Infineon(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
			: base(iscReader, tagHandlerType, tabItem)
		{
			tagName = "ISO 15693 : Infineon";
		}

		#region Read / Write

		public int Read(byte FirstDataBlock, byte NoOfDataBlock, out byte BlockSize, out byte[] SecurityStatus, out byte[] Data)
		{
			byte NoOfDataBlockData = 0;
			int ret = 0;

			// Outputs are set to defaults first so that every return, including a failed send,
			// leaves them defined.
			BlockSize = 0;
			SecurityStatus = null;
			Data = null;

			// Set Control Paramter
			iscReader.SetData("03 10 11 00 01 00 00", (byte)0x10);
			// Both control values are rewritten on each call because the reader object is shared
			// and would otherwise keep values from the previous command.
			iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00);

			// Transponder Mode
			if (nonAddressedMode == true)
			{
				// Mode byte is 0x00 when non-addressed and 0x02 when the table entry is selected.
				// Otherwise it is 0x01, and tabItem.uid is written so the command targets this
				// tag.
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

			iscReader.SetData("03 10 12 28 01 00 00", FirstDataBlock);
			iscReader.SetData("03 10 12 29 01 00 00", NoOfDataBlock);

			// Send Command
			iscReader.SetData("03 10 11 02 01 00 00", (byte)0x05);
			ret = iscReader.SendProtocol((byte)0xB1);

			// NoOfDataBlock & Status & Data
			if (ret == 0)
			{
				// Only on status 0: the block count comes from the reader's reply, not from
				// NoOfDataBlock, and that count sizes the security-status and data reads from the
				// table starting at FirstDataBlock. On any other status the outputs stay 0 and
				// null.
				iscReader.GetData("03 10 17 28 01 00 00", out NoOfDataBlockData);
				iscReader.GetData("03 10 17 29 01 00 00", out BlockSize);
				iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_SEC_STATUS, FirstDataBlock, NoOfDataBlockData, out SecurityStatus);
				iscReader.GetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, FirstDataBlock, NoOfDataBlockData, out Data);
			}
			return ret;
		}

		public int Write(byte FirstDataBlock, byte NoOfDataBlock, byte BlockSize, byte[] Data)
		{
			// Set Control Paramter
			iscReader.SetData("03 10 11 00 01 00 00", (byte)0x30);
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

			iscReader.SetData("03 10 12 28 01 00 00", FirstDataBlock);
			iscReader.SetData("03 10 12 29 01 00 00", NoOfDataBlock);

			// The block size goes into both the request and the table row before the block data is
			// stored in the table for sending.
			iscReader.SetData("03 10 13 00 01 00 00", BlockSize);
			iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_BLOCK_SIZE, BlockSize);
			iscReader.SetTableData((int)tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_TxDB, FirstDataBlock, NoOfDataBlock, BlockSize, Data);

			// Send Command
			iscReader.SetData("03 10 11 02 01 00 00", (byte)0x05);
			int ret = iscReader.SendProtocol((byte)0xB1);

			// For statuses 0x03 and 0x95 the reader also reports a block address, which is kept in
			// errorDBAddress for the caller.
			if (ret == 0x03 || ret == 0x95)
			{
				iscReader.GetData("03 10 17 27 01 00 00", out errorDBAddress);
			}
			return ret;
		}

		/// <summary>
		/// Follows the same sequence as Write but sets only the block range; it stores no block
		/// size or data before sending.
		/// </summary>
		public int WriteByte(byte FirstDataBlock, byte NoOfDataBlock)
		{
			// Set Control Paramter
			iscReader.SetData("03 10 11 00 01 00 00", (byte)0x90);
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

			iscReader.SetData("03 10 12 28 01 00 00", FirstDataBlock);
			iscReader.SetData("03 10 12 29 01 00 00", NoOfDataBlock);

			// Send Command
			iscReader.SetData("03 10 11 02 01 00 00", (byte)0x05);
			int ret = iscReader.SendProtocol((byte)0xB1);

			if (ret == 0x03 || ret == 0x95)
			{
				iscReader.GetData("03 10 17 27 01 00 00", out errorDBAddress);
			}
			return ret;
		}
		#endregion
	}
}
