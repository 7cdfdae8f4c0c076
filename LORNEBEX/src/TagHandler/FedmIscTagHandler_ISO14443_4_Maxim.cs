/*
 * Extends the ISO 14443-4 handler with two tag-specific commands, each sent as a one-byte APDU
 * through Apdu. The first response byte is an indicator, and the remaining fields are parsed only
 * when it is 0; otherwise the out values stay at their defaults. The constructors run the base
 * constructor first, then overwrite the name set there with a fixed one. GetErrorText maps codes
 * to message text.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_4_Maxim : FedmIscTagHandler_ISO14443_4
    {
        public FedmIscTagHandler_ISO14443_4_Maxim(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4_MAXIM, tabItem)
        {
            // This runs after the base constructor, so this name replaces the Type A or Type B
            // name that SetTagName set.
            tagName = "ISO 14443 Type B : Maxim";
        }

        internal FedmIscTagHandler_ISO14443_4_Maxim(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 14443 Type B : Maxim";
        }

        /// <summary>
        /// Expects 15 bytes when Indicator is 0: flags at 1, an 8-byte UID at 2 to 9, then U1, AFI,
        /// block count, block size and IC reference at 10 to 14. A non-zero status returns with all
        /// outputs zeroed and UID null; for 0x96, the code is then in GetLastISOErrorCode.
        /// </summary>
        public int GetSystemInformation(out byte Indicator, out byte InfoFlags, out byte[] UID, out byte U1, out byte AFI, out byte NumberOfBlocks, out byte MemoryBlockSize, out byte IcReference)
        {
            Indicator = 0;
            InfoFlags = 0;
            UID = null;
            U1 = 0;
            AFI = 0;
            NumberOfBlocks = 0;
            MemoryBlockSize = 0;
            IcReference = 0;

            byte[] request = new byte[1];
            byte[] response;
            request[0] = 0x2B;

            int status = Apdu(request, out response);
            if (status != 0)
            {
                return status;
            }

            // Apdu returns 0 only with at least one response byte, so this test does not skip a
            // successful call.
            if (response.Length > 0)
            {
                Indicator = response[0];
                if (Indicator == 0)
                {
                    InfoFlags = response[1];
                    UID = new byte[8];
                    for (int i = 0; i < 8; i++)
                    {
                        UID[i] = response[2 + i];
                    }
                    U1 = response[10];
                    AFI = response[11];
                    NumberOfBlocks = response[12];
                    MemoryBlockSize = response[13];
                    IcReference = response[14];
                }
            }
            return status;
        }

        /// <summary>
        /// Returns 0 whenever Apdu succeeded, whatever the tag's indicator, so callers must check
        /// Indicator. With Indicator 0 the UID is bytes 1 to 8; otherwise UID stays null.
        /// </summary>
        public int GetUID(out byte Indicator, out byte[] UID)
        {
            Indicator = 0;
            UID = null;

            byte[] request = new byte[1];
            byte[] response;
            request[0] = 0x30;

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
                    UID = new byte[8];
                    for (int i = 0; i < 8; i++)
                    {
                        UID[i] = response[1 + i];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Unlisted codes, including 0, give an empty string; case order does not matter to the
        /// switch.
        /// </summary>
        private string GetErrorText(byte ErrorCode)
        {
            switch (ErrorCode)
            {
                case 0x01:
                    return "The memory block is write protected";
                case 0x02:
                    return "The memory block is read protected";
                case 0x03:
                    return "The memory block is read protected and write protected";
                case 0x50:
                    return "The memory page involved in the computation did not end with a correct 8-bit CRC";
                case 0x10:
                    return "Invalid block number";
                case 0x11:
                    return "Already locked";
                case 0x12:
                    return "Write access failed because block is locked";
                case 0x13:
                    return "Power failure during generate secret";
                case 0xA0:
                    return "Invalid generate secret control code";
                case 0xA1:
                    return "The computed secret was not locked because secret locking was not enabled";
                case 0xA2:
                    return "Invalid compute page MAC page number";
                case 0xA3:
                    return "No valid data in read/write buffer";
                case 0xA4:
                    return "Copy buffer block number mismatch";
                case 0xA6:
                    return "Copy buffer invalid MAC";
                case 0xA7:
                    return "Secret in memory corrupted";
                case 0xA8:
                    return "The computed secret was not locked because secret locking was not enabled in conjunction with 8-bit page CRC";
                default:
                    return "";
            }
        }
    }
}
