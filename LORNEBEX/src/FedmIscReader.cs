using System;
using System.Collections.Generic;

namespace LORNEBEX
{
    /// <summary>
    /// The reader the tag handlers work on: the reader module, plus the call forms the handlers
    /// use, each handed on to the module, and the tag handler of a transponder found by an
    /// inventory.
    /// </summary>
    public class FedmIscReader : FedmIscReaderModule_PInvoke
    {
        /// <summary>
        /// One item per ISO table row, kept so that a row's tag handler is reused while the same
        /// kind of transponder stays in that row.
        /// </summary>
        private Dictionary<int, FedmIsoTableItem> isoItems = new Dictionary<int, FedmIsoTableItem>();

        /// <summary>
        /// The tag handler for the transponder in row idx of the ISO table, as filled by the last
        /// inventory. Null if the table has no such row.
        /// </summary>
        public TagHandler.FedmIscTagHandler GetTagHandler(int idx)
        {
            if (idx < 0 || idx >= GetTableLength(FedmIscReaderConst.ISO_TABLE))
                return null;

            FedmIsoTableItem item;
            if (!isoItems.TryGetValue(idx, out item))
            {
                item = new FedmIsoTableItem((uint)idx, this);
                isoItems[idx] = item;
            }

            const int tab = FedmIscReaderConst.ISO_TABLE;
            byte snrLen;
            byte[] uid, pc;
            GetTableData(idx, tab, FedmIscReaderConst.DATA_TRTYPE, out item.transponderType);
            GetTableData(idx, tab, FedmIscReaderConst.DATA_SNR_LEN, out snrLen);
            if (snrLen > 0 && GetTableData(idx, tab, FedmIscReaderConst.DATA_SNR, out uid, snrLen) == 0)
            {
                item.uid = uid;
                item.isUid = true;
            }
            GetTableData(idx, tab, FedmIscReaderConst.DATA_IS_SELECTED, out item.isSelected);
            GetTableData(idx, tab, FedmIscReaderConst.DATA_TRINFO, out item.trInfo);
            GetTableData(idx, tab, FedmIscReaderConst.DATA_OPTINFO, out item.optInfo);
            if (GetTableData(idx, tab, FedmIscReaderConst.DATA_EPC_CL1_GEN2_PC, out pc, 2) == 0)
                item.class1Gen2PC = pc;

            item.CreateTagHandler();
            return item.tagHandler;
        }

        internal int GetReaderHandle()
        {
            return GetReaderHnd();
        }

        internal int SetData(string id, byte[] data)
        {
            return SetData(id, ref data, data.Length);
        }

        /// <summary>
        /// Reads as many bytes as the ID names (its fifth field).
        /// </summary>
        internal int GetData(string id, out byte[] data)
        {
            return GetData(id, out data, FeHexConvert.GetByteCntOfID(id));
        }

        internal int GetData(int address, int length, int memID, out byte[] data)
        {
            return GetData(address, out data, length, memID);
        }

        /// <summary>
        /// Reads blockCount blocks from firstBlock on, one after the other into one array.
        /// </summary>
        internal int GetTableData(int idx, int tableID, long dataID, int firstBlock, int blockCount, out byte[] data)
        {
            List<byte> all = new List<byte>();
            data = null;
            for (int blockNr = firstBlock; blockNr < firstBlock + blockCount; blockNr++)
            {
                byte[] block;
                int error = GetTableData(idx, tableID, dataID, blockNr, out block);
                if (error != FEDM_ISC_ERRORCODE.RDR_OK)
                    return error;
                all.AddRange(block);
            }
            data = all.ToArray();
            return FEDM_ISC_ERRORCODE.RDR_OK;
        }

        /// <summary>
        /// Writes data, blockSize bytes per block, into blockCount blocks from firstBlock on; the
        /// table's block size is set to blockSize first.
        /// </summary>
        internal int SetTableData(int idx, int tableID, long dataID, int firstBlock, int blockCount, int blockSize, byte[] data)
        {
            int error = SetTableData(idx, tableID, FedmIscReaderConst.DATA_BLOCK_SIZE, (byte)blockSize);
            if (error != FEDM_ISC_ERRORCODE.RDR_OK)
                return error;
            for (int i = 0; i < blockCount; i++)
            {
                byte[] block = new byte[blockSize];
                Array.Copy(data, i * blockSize, block, 0, blockSize);
                error = SetTableData(idx, tableID, dataID, firstBlock + i, ref block);
                if (error != FEDM_ISC_ERRORCODE.RDR_OK)
                    return error;
            }
            return FEDM_ISC_ERRORCODE.RDR_OK;
        }

        internal int SetTableDataAddressed(int idx, int tableID, long dataID, int startAddress, int numberOfBytes, byte[] data)
        {
            return SetTableDataAddressed(idx, tableID, dataID, startAddress, numberOfBytes, ref data);
        }
    }
}
