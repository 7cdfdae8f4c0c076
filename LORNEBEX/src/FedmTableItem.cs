/*
 * An abstract contract for one table row. Each data accessor comes in two forms, keyed by a string
 * data ID or by a numeric one, and hands its value out through an out parameter while the int
 * carries the result. Block forms take a start block and optionally a block count, and the counted
 * SetData forms also take a block size. The string forms of GetData and SetData exchange text
 * where the other forms exchange bytes or numbers.
 */
using System.Collections.Generic;

namespace LORNEBEX
{
    /// <summary>
    /// Common base of the table items (FedmIsoTableItem, FedmBrmTableItem): the accessors that
    /// both of them implement. All int results are 0 for success or a negative error code.
    /// </summary>
    public abstract class FedmTableItem
    {
        public abstract string GetUid();
        public abstract string GetIdentifier();
        public abstract bool IsDataValid(string dataID);
        public abstract bool IsDataValid(long dataID);
        /// <summary>
        /// Keyed by a byte; each value also carries its own antennaNumber and antennaStatus.
        /// </summary>
        public abstract Dictionary<byte, FedmIscRssiItem> GetRSSI();
        public abstract int VerifyDataBlocks(int blockNr, int blockCnt);

        public abstract int GetData(string dataID, out bool data);
        public abstract int GetData(long dataID, out bool data);
        public abstract int GetData(string dataID, out byte data);
        public abstract int GetData(long dataID, out byte data);
        public abstract int GetData(string dataID, out byte[] data);
        public abstract int GetData(long dataID, out byte[] data);
        public abstract int GetData(string dataID, out uint data);
        public abstract int GetData(long dataID, out uint data);
        public abstract int GetData(string dataID, out long data);
        public abstract int GetData(long dataID, out long data);
        public abstract int GetData(string dataID, out string data);
        public abstract int GetData(long dataID, out string data);
        /// <summary>
        /// Single-block reads: blockNr picks the block, and the result is bytes or text depending
        /// on the overload.
        /// </summary>
        public abstract int GetData(string dataID, int blockNr, out byte[] data);
        public abstract int GetData(long dataID, int blockNr, out byte[] data);
        public abstract int GetData(string dataID, int blockNr, out string data);
        public abstract int GetData(long dataID, int blockNr, out string data);
        /// <summary>
        /// Multi-block reads return blockCnt blocks from blockNr on in one array or string.
        /// </summary>
        public abstract int GetData(string dataID, int blockNr, int blockCnt, out byte[] data);
        public abstract int GetData(long dataID, int blockNr, int blockCnt, out byte[] data);
        public abstract int GetData(string dataID, int blockNr, int blockCnt, out string data);
        public abstract int GetData(long dataID, int blockNr, int blockCnt, out string data);

        public abstract int SetData(string dataID, bool data);
        public abstract int SetData(long dataID, bool data);
        public abstract int SetData(string dataID, byte data);
        public abstract int SetData(long dataID, byte data);
        public abstract int SetData(string dataID, byte[] data);
        /// <summary>
        /// This overload takes int, not long, and there is no (long, byte[]) form. A call with a
        /// long ID and a byte array therefore fails to compile until the ID is cast to int.
        /// </summary>
        public abstract int SetData(int dataID, byte[] data);
        public abstract int SetData(string dataID, uint data);
        public abstract int SetData(long dataID, uint data);
        public abstract int SetData(string dataID, long data);
        public abstract int SetData(long dataID, long data);
        public abstract int SetData(string dataID, string data);
        public abstract int SetData(long dataID, string data);
        public abstract int SetData(string dataID, int blockNr, byte[] data);
        public abstract int SetData(long dataID, int blockNr, byte[] data);
        public abstract int SetData(string dataID, int blockNr, string data);
        public abstract int SetData(long dataID, int blockNr, string data);
        /// <summary>
        /// blockSize says how many bytes of data go into each of the blockCnt blocks starting at
        /// blockNr.
        /// </summary>
        public abstract int SetData(string dataID, int blockNr, int blockCnt, int blockSize, byte[] data);
        public abstract int SetData(long dataID, int blockNr, int blockCnt, int blockSize, byte[] data);
        public abstract int SetData(string dataID, int blockNr, int blockCnt, int blockSize, string data);
        public abstract int SetData(long dataID, int blockNr, int blockCnt, int blockSize, string data);
    }
}
