/*
 * Adds block, AFI and lock commands on top of the parent handler. Each method builds a request of
 * one command byte followed by a block number, AFI value or block data, then sends it through
 * Apdu. A non-zero status is returned at once; otherwise the method reports the tag's answer
 * through Indicator and returns 0. Read methods allocate their output arrays before sending, so
 * callers get zero-filled arrays of fixed size even when the command fails. WriteSingleBlock and
 * LockBlock are private.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_4_Maxim_MAX66020 : FedmIscTagHandler_ISO14443_4_Maxim
    {
        public FedmIscTagHandler_ISO14443_4_Maxim_MAX66020(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4_MAXIM_MAX66020, tabItem)
        {
            tagName = "ISO 14443 Type B : Maxim MAX66020";
        }

        internal FedmIscTagHandler_ISO14443_4_Maxim_MAX66020(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 14443 Type B : Maxim MAX66020";
        }

        /// <summary>
        /// On success the response holds the indicator at 0, then 8 data bytes at 1 to 8, so
        /// Indicator 0 needs at least 9 bytes.
        /// </summary>
        public int ReadSingleBlock(byte BlockNumber, out byte Indicator, out byte[] MemoryData)
        {
            Indicator = 0;
            MemoryData = new byte[8];

            byte[] request = new byte[2];
            byte[] response;
            request[0] = 0x20;
            request[1] = BlockNumber;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
                // As in the other reads, the block bytes follow only when the indicator is 0.
                if (Indicator == 0)
                for (int i = 0; i < 8; i++)
                {
                    MemoryData[i] = response[1 + i];
                }
            }
            return 0;
        }

        /// <summary>
        /// On success the response holds the indicator at 0, the security status at 1 and 8 data
        /// bytes at 2 to 9; with a non-zero indicator, both SecurityStatus and MemoryData stay
        /// zero.
        /// </summary>
        public int ReadSingleBlockWithBlockSecurity(byte BlockNumber, out byte Indicator, out byte SecurityStatus, out byte[] MemoryData)
        {
            Indicator = 0;
            SecurityStatus = 0;
            MemoryData = new byte[8];

            byte[] request = new byte[2];
            byte[] response;
            request[0] = 0xB0;
            request[1] = BlockNumber;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
                if (Indicator == 0)
                {
                    SecurityStatus = response[1];
                    for (int i = 0; i < 8; i++)
                    {
                        MemoryData[i] = response[2 + i];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// On success the response holds the indicator at 0, 8 data bytes at 1 to 8 and two
        /// integrity bytes at 9 and 10, 11 bytes in all.
        /// </summary>
        public int CustomReadBlock(byte BlockNumber, out byte Indicator, out byte[] MemoryData, out byte[] IntegrityBytes)
        {
            Indicator = 0;
            MemoryData = new byte[8];
            IntegrityBytes = new byte[2];

            byte[] request = new byte[2];
            byte[] response;
            request[0] = 0xA4;
            request[1] = BlockNumber;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
                if (Indicator == 0)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        MemoryData[i] = response[1 + i];
                    }
                    IntegrityBytes[0] = response[9];
                    IntegrityBytes[1] = response[10];
                }
            }
            return 0;
        }

        /// <summary>
        /// The tag's answer to the write is only the indicator byte; a return value of 0 says the
        /// exchange worked, not that the AFI was written.
        /// </summary>
        public int WriteAFI(byte AfiValue, out byte Indicator)
        {
            Indicator = 0;

            byte[] request = new byte[2];
            byte[] response;
            request[0] = 0x27;
            request[1] = AfiValue;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
            }
            return 0;
        }

        /// <summary>
        /// Sends a one-byte request with no argument; as with WriteAFI, check Indicator for the
        /// tag's result.
        /// </summary>
        public int LockAFI(out byte Indicator)
        {
            Indicator = 0;

            byte[] request = new byte[1];
            byte[] response;
            request[0] = 0x28;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
            }
            return 0;
        }

        /// <summary>
        /// Copies exactly the first 8 bytes of NewBlockData into the 10-byte request; a shorter
        /// array throws IndexOutOfRangeException, and any extra bytes are ignored.
        /// </summary>
        private int WriteSingleBlock(byte BlockNumber, byte[] NewBlockData, out byte Indicator)
        {
            Indicator = 0;

            byte[] request = new byte[10];
            byte[] response;
            request[0] = 0x21;
            request[1] = BlockNumber;
            for (int i = 0; i < 8; i++)
            {
                request[2 + i] = NewBlockData[i];
            }

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
            }
            // status is 0 here, so this matches the other methods' return of 0.
            return status;
        }

        /// <summary>
        /// Sends a two-byte request of command and block number and leaves the tag's answer in
        /// Indicator.
        /// </summary>
        private int LockBlock(byte BlockNumber, out byte Indicator)
        {
            Indicator = 0;

            byte[] request = new byte[2];
            byte[] response;
            request[0] = 0x22;
            request[1] = BlockNumber;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            if (response.Length > 0)
            {
                Indicator = response[0];
            }
            return status;
        }
    }
}
