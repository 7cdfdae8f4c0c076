using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Handler for the MAX66140 transponder. It wraps the chip's custom commands and can compute on
    /// the host the same MACs and secrets the chip computes, so the two results can be compared.
    /// </summary>
    public class FedmIscTagHandler_ISO15693_Maxim_MAX66140 : FedmIscTagHandler_ISO15693_Maxim
    {
        // host challenge
        private byte[] ucChallenge;

        // 0xBF - ISO Transparent Command
        [DllImport("feiscce", EntryPoint = "FEISC_0xBF_ISOTranspCmd", CharSet = CharSet.Unicode)]
        private static extern int FEISC_0xBF_ISOTranspCmd(int iReaderHnd, Byte cBusAdr, int iMode, int iRspLength,
            Byte[] cReqData, int iReqLen, Byte[] cRspData, Int32[] iRspLen, int iDataFormat);

        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO15693_Maxim_MAX66140.
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        /// <exception cref="IOException">An communication error during command execution has occurred.</exception>
        public FedmIscTagHandler_ISO15693_Maxim_MAX66140(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_MAXIM_MAX66140, tabItem)
        {
            tagName = "ISO 15693 : Maxim MAX66140";

            // The five-byte challenge must exist before UpdateChallenge fills it. ComputePageMAC
            // sends all five bytes, and UserComputePageMAC places them in the message, so both
            // calls must use the same challenge.
            ucChallenge = new byte[5];
            // A fresh random challenge is drawn once per instance. Later calls reuse it until
            // UpdateChallenge is called again.
            UpdateChallenge();
        }

        /// <summary>
        ///  Creates an instance of type FedmIscTagHandler_ISO15693_Maxim_MAX66140 for derived transponder classes
        /// </summary>
        /// <param name="iscReader">
        ///  Specifies the owner of the commands (FEDM ISC reader instance).
        /// </param>
        /// <param name="tagHandlerType">
        ///  Specifies the type of instance to be created. It must contain at least the type ID as specified
        ///  by FEDM_ISC_TAG_ISO15693_MAXIM_MAX66140.
        /// </param>
        /// <param name="tabItem">
        ///  Specifies the transponder information as read during the reader device's inventory procedure.
        /// </param>
        internal FedmIscTagHandler_ISO15693_Maxim_MAX66140(FedmIscReader iscReader, UInt32 tagHandlerType,
            FedmIsoTableItem tabItem) : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 15693 : Maxim MAX66140";

            // The challenge is set up the same way as in the public constructor, so derived types
            // also start with a valid challenge.
            ucChallenge = new byte[5];
            UpdateChallenge();
        }

        #region Maxim 2 specific commands

        /// <summary>
        /// Sends the MAX66140 specific command 'Read Memory Page (0xB8)' to the transponder.<br/>
        /// Reads 4x8 bytes of data from the data memory.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="PageNumber">Specifies the number of the Memory page [0..x].</param>
        /// <param name="MemoryPageData">[out] Memory data as received from the transponder.</param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int GetMemoryPageData(byte RequestFlags, byte PageNumber, out byte[] MemoryPageData)
        {
            // Always 32 bytes, which is 4 blocks of 8. Blocks that are not read stay zero, so
            // callers always get a full page buffer.
            MemoryPageData = new byte[4 * 8];

            byte ucResflags = 0x00;
            byte ucSecurity = 0x00;
            byte[] cMemoryData = new byte[8];

            int ret = 0;
            uint blockCount = 0;

            // Pages 0 to 3 hold four blocks each. Page 4 holds only three, which gives blocks 16
            // to 18 and matches the block limit of 18 in ReadSingleBlock. Any page number above 4
            // reads nothing and still returns 0 with an all-zero buffer.
            if (PageNumber < 4)
                blockCount = 4;
            else if (PageNumber == 4)
                blockCount = 3;

            for (int i = 0; i < blockCount; i++)
            {
                // Block address is page times 4 plus the index. For example, page 2, index 3 gives
                // block 11.
                ret = ReadSingleBlock(RequestFlags, (byte)(PageNumber * 4 + i), out ucResflags, out ucSecurity,
                    out cMemoryData);

                // transponder error or any other nonzero result is passed to the caller
                if (ret != 0)
                    return ret;

                if (ret == 0)
                {
                    // A nonzero response flag ends the read early with a transponder error.
                    if (ucResflags != 0)
                        return 149;

                    for (int j = 0; j < 8; j++)
                        MemoryPageData[i * 8 + j] = cMemoryData[j];
                }
            }

            // Every requested block was read without error, so 0 is returned.
            return 0;
        }

        /// <summary>
        /// Emulates the MAC function provided by Maxim MAX66140
        /// </summary>
        /// <param name="Secret"> specifies the current secret</param>
        /// <param name="MemoryPageData">all memory page data without integrity bytes</param>
        /// <param name="PageNumber">number of page</param>
        /// <param name="UID">UID of the chip</param>
        /// <param name="MAC">resulting MAC of chip</param> 
        /// <returns> 0 = transponder message has no error otherwise it shws an transponder error code </returns>
        public int UserComputePageMAC(byte[] Secret, byte[] MemoryPageData, byte PageNumber, byte[] UID, out byte[] MAC)
        {
            // allocate MAC buffer    
            MAC = new byte[20];

            // allocate memory for extended authentication data.   
            byte[] extAuthData = new byte[64];

            // Layout of the 64-byte message: bytes 0-3 secret, 4-35 page data, 36-37 challenge,
            // 38-39 FF, 40 page byte, 41-47 UID, 48-51 secret, 52-54 challenge, 55 0x80, 56-61
            // zero, 62-63 length.
            int i = 0;

            // For a page outside 0 to 4 the message stays all zero, yet the MAC is still computed
            // and 0 is returned.
            if (PageNumber >= 0 && PageNumber <= 4)
            {
                // message build     
                //cMessage = (Secret | MemoryPageData | Chellange | pageAdress(r/w protected) | UID | Secret | RCChallenge(actually is identical to DSChallenge) | (0x80 + 0x00 + 1 bit) 
                //ExtAuthData = (0x80 + 0x00 + 1 bit), because legacy mode activated!


                // Secret | StaticParameters 

                // first 4 byte of secret are written to theytes 0 to 3 of the extAuthData array => Secret size is 8 (other 4 byte are done later)

                extAuthData[0] = Secret[0];
                // Secret must hold at least 8 bytes. Bytes 4 to 7 are placed later, at offset 48.
                extAuthData[1] = Secret[1];
                extAuthData[2] = Secret[2];
                extAuthData[3] = Secret[3];

                // write memory page data to the extAuthData array -> from byte 4 to 35
                for (i = 4; i < 36; i++)
                    extAuthData[i] = MemoryPageData[i - 4];

                // if the memory page is equal 4 remaining bytes are filled with '0xff'
                if (PageNumber == 4)
                {
                    // Page 4 has only three blocks. From offset 20 onward, page data bytes 16 to
                    // 31 are replaced by 0xFF.
                    for (i = 20; i < 36; i++)
                        extAuthData[i] = 0xff;
                }


                // ucChallenge | MemoryChallenge
                extAuthData[36] = this.ucChallenge[0]; // write challenge byte 1 
                // Only challenge bytes 0 and 1 go here. Bytes 2 to 4 go at offsets 52 to 54, so
                // all five bytes sent to the chip are covered.
                extAuthData[37] = this.ucChallenge[1]; // write challenge byte 2 

                extAuthData[38] = 0xff;
                extAuthData[39] = 0xff; // write FF & FF (because RC challenge is not supported)

                // The page byte carries 0x40 ORed with the page number. For example, page 3 gives
                // 0x43.
                extAuthData[40] = (byte)(0x40 | PageNumber); // write Page number and write value 64

                // UID
                for (i = 41; i < 48; i++)  // write UID back to the extiauthdata array
                    extAuthData[i] = UID[i - 41];


                //Secret | DynamicValues | JAMC bit
               
                // write missing 4 byte (first 4 byte are written before) to 48 to 51
                extAuthData[48] = Secret[4];
                // These are the second half of the secret, so the 8-byte secret is split around
                // the static data.
                extAuthData[49] = Secret[5];
                extAuthData[50] = Secret[6];
                extAuthData[51] = Secret[7];

                // challenge DS
                extAuthData[52] = this.ucChallenge[2]; // write 3rd byte of host challenge
                extAuthData[53] = this.ucChallenge[3]; // write 4th byte of host challenge
                // The last challenge byte ends the dynamic part just before the 0x80 marker at
                // offset 55.
                extAuthData[54] = this.ucChallenge[4]; // write 5th byte of host challenge

                // jump activation and padding
                extAuthData[55] = 0x80; // write 0x80 for JAMC activation
                // Offsets 56 to 61 must be zero so that the last two bytes alone hold the message
                // length.
                for (i = 56; i < 62; i++) // write 0x00 until 62 byte place
                    extAuthData[i] = 0x00;

                // padding
                extAuthData[62] = 0x01; // add one padding bit 
                // The final two bytes, 0x01 and 0xB8, form the bit count 0x01B8 = 440 bits, which
                // is 55 bytes. That matches the 0x80 marker at offset 55 in SHA-1 style padding.
                extAuthData[63] = 0xb8; // add last byte padding end
            }

            // This allocation is replaced by the out parameter of ComputeMAC.
            uint[] Mac = new uint[5];

            // ComputeMAC returns five 32-bit words, in the order e, d, c, b, a.
            ComputeMAC(extAuthData, out Mac);

            // result mac: output is (LSB -> MSB Order!):
            // 1. res = m_Mac[0]
            // 2. res = m_Mac[1]
            // 3. res = m_Mac[2]
            // 4. res = m_Mac[3]
            // 5. res = m_Mac[4]

            // write correct order to the result array MAC
            i = 0;
            // Each word is written least significant byte first. For example, 0x11223344 becomes
            // 44 33 22 11.
            for (i = 0; i < 4; i++)
                MAC[i] = (byte)((Mac[0] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 4 to 7 come from the second word. The same pattern continues for the remaining
            // words.
            for (i = 0; i < 4; i++)
                MAC[4 + i] = (byte)((Mac[1] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 8 to 11 come from the third word.
            for (i = 0; i < 4; i++)
                MAC[8 + i] = (byte)((Mac[2] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 12 to 15 come from the fourth word.
            for (i = 0; i < 4; i++)
                MAC[12 + i] = (byte)((Mac[3] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 16 to 19 come from the fifth word. The MAC is 20 bytes in total.
            for (i = 0; i < 4; i++)
                MAC[16 + i] = (byte)((Mac[4] >> (i * 8)) & 0xFF);

            // Always 0. There is no failure path.
            return 0;
        }

        /// <summary>
        /// Emulates the User Compute Secret function provided by Maxim MAX66140.
        /// </summary>
        /// <param name="Secret"> Specifies the current secret</param>
        /// <param name="MemoryPageData"> All memory page data without integrity bytes (are set to 0xff) </param>
        /// <param name="PartialSecret">Contains the PageNumber an the PageData (a total of 8 byte)</param>
        /// <param name="NewSecret">New secret as calculated by the transponder</param>
        /// <returns>0 = transponder message has no error otherwise it shws an transponder error code</returns>
        public int UserComputeSecret(
            byte[] Secret,
            byte[] MemoryPageData,
            byte[] PartialSecret,
            out byte[] NewSecret)
        {
            // allocate NewSecret buffer   
            NewSecret = new byte[8];

            // allocate memory for extended authentication data.   
            byte[] extAuthData = new byte[64];

            // Same 64-byte layout as the page MAC, but with FF in the challenge slots and the
            // partial secret in place of the UID.
            int i = 0;
            //cMessage = (Secret | MemoryPageData | Chellange | pageAdress(r/w protected) | UID | Secret | RCChallenge(actually is identical to DSChallenge) | (0x80 + 0x00 + 1 bit)     
            //ExtAuthData = (0x80 + 0x00 + 1 bit), because legacy mode activated!

            // Secret | MemoryPageData //    

            // write first 4 byte of secret into extAuthData array
            extAuthData[0] = Secret[0];
            extAuthData[1] = Secret[1];
            extAuthData[2] = Secret[2];
            extAuthData[3] = Secret[3];

            // write memory page data into extAuthData array
            for (i = 4; i < 36; i++)
                extAuthData[i] = MemoryPageData[i - 4];


            // Ext.Authdata unused | RC Challenge and PageNumber|//
            extAuthData[36] = 0xff;
            // All four bytes at offsets 36 to 39 are 0xFF here, because no challenge is used when
            // computing a secret.
            extAuthData[37] = 0xff; //write FF & FF (because RC challenge is not supported)
            extAuthData[38] = 0xff;
            extAuthData[39] = 0xff;

            // Only the low six bits of the first partial-secret byte are kept. For example, 0xC3
            // gives 0x03.
            extAuthData[40] = (byte)(PartialSecret[0] & 0x3F); // write Page number and write value & 0x3f 

            // partial secret data //
            for (i = 41; i < 48; i++)  // write partial secret data to the extiauthdata array            
                extAuthData[i] = PartialSecret[i - 40];

            // Secret | DynamicValues | JAMC bit //    

            // write missing 4 byte (first 4 byte are written before) to 48 to 51
            extAuthData[48] = Secret[4];
            // PartialSecret must hold at least 8 bytes: byte 0 goes at offset 40 and bytes 1 to 7
            // at offsets 41 to 47.
            extAuthData[49] = Secret[5];
            extAuthData[50] = Secret[6];
            extAuthData[51] = Secret[7];

            // The dynamic slot holds 0xFF instead of challenge bytes.
            extAuthData[52] = 0xff;
            extAuthData[53] = 0xff;
            extAuthData[54] = 0xff;

            // jump activation and padding

            extAuthData[55] = 0x80; // write 0x80 for JAMC activation
            // Padding and length bytes are the same as in the page MAC, so the 440-bit length
            // still holds.
            for (i = 56; i < 62; i++) // write 0x00 until 62 byte place
                extAuthData[i] = 0x00;

            //// padding ////
            extAuthData[62] = 0x01; // add one padding bit 
            // The length is 0x01B8 = 440 bits, the same as the page MAC message.
            extAuthData[63] = 0xb8; // add last byte padding end

            uint[] Mac = new uint[5];

            // Only the first two of the five returned words are used here.
            ComputeMAC(extAuthData, out Mac);

            // result mac: output is (LSB -> MSB Order!):
            // 1. res = m_Mac[0]
            // 2. res = m_Mac[1]
            // 3. res = m_Mac[2]
            // 4. res = m_Mac[3]
            // 5. res = m_Mac[4]             

            i = 0;
            // The new secret is word 0, least significant byte first, followed by word 1. That
            // gives 8 bytes.
            for (i = 0; i < 4; i++)
                NewSecret[i] = (byte)((Mac[0] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 4 to 7 of the new secret come from word 1.
            for (i = 0; i < 4; i++)
                NewSecret[4 + i] = (byte)((Mac[1] >> (i * 8)) & 0xFF);

            // Only 8 byte are needed for the secret (other 12 byte are not used)

            return 0;
        }

        /// <summary>
        /// Emulates the User Compute Copy Buffer MAC function provided by Maxim MAX66140.
        /// </summary>
        /// <param name="Secret"> Specifies the current secret</param>
        /// <param name="MemoryPageData">All memory page data without integrity bytes</param>
        /// <param name="ReadWriteBufferData"> Specifies the value in ReadWriteBuffer</param>
        /// <param name="IntegrityBytes">Contains the crc values for the corresponding Page from the TAG</param>
        /// <param name="PageNumber">Contains the PageNumber</param>
        /// <param name="UID"> Contains the 8 bytes of the unique card UID</param>
        /// <param name="MAC">New MAC (ReadWriteBuffer)</param>
        /// <returns>0 = transponder message has no error otherwise it shws an transponder error code</returns>
        public int UserComputeCopyBufferMAC(
            byte[] Secret,
            byte[] MemoryPageData,
            byte[] ReadWriteBufferData,
            byte[] IntegrityBytes,
            byte PageNumber,
            byte[] UID,
            out byte[] MAC)
        {
            // allocate MAC buffer    
            MAC = new byte[20];

            // allocate memory for extended authentication data.   
            byte[] extAuthData = new byte[64];

            // Layout: secret 0-3, page data 4-31 (28 bytes), buffer 32-39, page 40, UID 41-47,
            // secret 48-51, integrity bytes 52-53, FF, 0x80, then the length.
            int i = 0;

            // For a page outside 0 to 4 the message stays all zero, and 0 is still returned.
            if (PageNumber >= 0 && PageNumber <= 4)
            {
                // message build     
                //cMessage = (Secret | MemoryPageData | ReadWriteBufferData | pageAdress | UID | Secret | IntegratyBytes | (0xff & 0X80)
                //ExtAuthData = (0x80 + 0x00 + 1 bit), because legacy mode activated!


                // Secret | StaticParameters 
                // first 4 byte of secret are written to the bytes 0 to 3 of the extAuthData array => Secret size is 8 (other 4 byte are done later)

                extAuthData[0] = Secret[0];
                extAuthData[1] = Secret[1];
                extAuthData[2] = Secret[2];
                extAuthData[3] = Secret[3];

                // write memory page data to the extAuthData array -> from byte 4 to 31
                for (i = 4; i < 32; i++)
                    extAuthData[i] = MemoryPageData[i - 4];

                // if the memory page is equal 4 remaining bytes are filled with '0xff'
                if (PageNumber == 4)
                {
                    // For page 4, offsets 20 to 31 become 0xFF. Only 16 page bytes are kept.
                    for (i = 20; i < 32; i++)
                        extAuthData[i] = 0xff;
                }

                // write readWritebuffer data to the extAuthData array-> from byte 32 to 39
                for (i = 32; i < 40; i++)
                    extAuthData[i] = ReadWriteBufferData[i - 32];

                // Unlike the page MAC, the page number is written without the 0x40 flag.
                extAuthData[40] = PageNumber; //pageNumber

                // UID
                for (i = 41; i < 48; i++) // write UID back to the extiauthdata array
                    extAuthData[i] = UID[i - 41];


                //Lastsecret | page integrity bytes | jump activation | padding
                // write missing 4 byte (first 4 byte are written before) to 48 to 51
                extAuthData[48] = Secret[4];
                // Second half of the 8-byte secret.
                extAuthData[49] = Secret[5];
                extAuthData[50] = Secret[6];
                extAuthData[51] = Secret[7];

                extAuthData[52] = IntegrityBytes[0];
                // IntegrityBytes must hold at least two bytes, as returned by CustomReadBlock.
                extAuthData[53] = IntegrityBytes[1];

                extAuthData[54] = 0xff;
                // The marker sits at offset 55, so the same 440-bit length applies.
                extAuthData[55] = 0x80; // write 0x80 for JAMC activation
                for (i = 56; i < 62; i++) // write 0x00 until 62 byte place
                    extAuthData[i] = 0x00;

                // padding
                extAuthData[62] = 0x01; // add one padding bit 
                // The length is 0x01B8 = 440 bits.
                extAuthData[63] = 0xb8; // add last byte padding end
            }

            uint[] Mac = new uint[5];

            // The 20-byte result is expanded exactly as in UserComputePageMAC.
            ComputeMAC(extAuthData, out Mac);

            // result mac: output is (LSB -> MSB Order!):
            // 1. res = m_Mac[0]
            // 2. res = m_Mac[1]
            // 3. res = m_Mac[2]
            // 4. res = m_Mac[3]
            // 5. res = m_Mac[4]

            // write correct order to the result array MAC
            i = 0;
            // Each word is written least significant byte first.
            for (i = 0; i < 4; i++)
                MAC[i] = (byte)((Mac[0] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 4 to 7 come from the second word.
            for (i = 0; i < 4; i++)
                MAC[4 + i] = (byte)((Mac[1] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 8 to 11 come from the third word.
            for (i = 0; i < 4; i++)
                MAC[8 + i] = (byte)((Mac[2] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 12 to 15 come from the fourth word.
            for (i = 0; i < 4; i++)
                MAC[12 + i] = (byte)((Mac[3] >> (i * 8)) & 0xFF);

            i = 0;
            // Bytes 16 to 19 come from the fifth word.
            for (i = 0; i < 4; i++)
                MAC[16 + i] = (byte)((Mac[4] >> (i * 8)) & 0xFF);

            // Always 0.
            return 0;
        }

        /// <summary>
        /// Emulates the TPM function provided by Maxim MAX66140
        /// </summary>
        /// <param name="M">Extended authentication data to be computed</param>
        /// <param name="MAC">Message digest</param>
        /// <returns>0 = transponder message has no error otherwise it shws an transponder error code</returns>
        private int ComputeMAC(byte[] M, out uint[] MAC)
        {
            // Twenty words are allocated, but only indices 0 to 4 are filled.
            MAC = new uint[20];

            // The SHA-1 message schedule uses 80 words.
            uint[] W = new uint[80];

            // message digest round 
            // internal variables 
            uint a = 0x67452301;
            uint b = 0xEFCDAB89;
            uint c = 0x98BADCFE;
            uint d = 0x10325476;
            uint e = 0xC3D2E1F0;

            uint T = 0;

            // message digest functions
            uint f = 0;
            uint k = 0;

            int i = 0;

            // The loop runs exactly once, because M is a single 64-byte block. M must already hold
            // its padding and length.
            for (int idx = 0; idx * 64 < 64; idx++)
            {
                //AppendPadding Bits stehen gleich im Message M Arry
                //AppendLength steht auch schon in den letzten 8 Bytes von M 

                // Prozessing M in 512-bit blocks:

                for (i = 0; i < 16; i++)
                {
                    // Each word is built big-endian from four bytes.
                    W[i] = (((uint)M[i * 4 + idx * 64] << 24) |
                            ((uint)M[i * 4 + 1 + idx * 64] << 16) |
                            ((uint)M[i * 4 + 2 + idx * 64] << 8) |
                            (uint)M[i * 4 + 3 + idx * 64]);
                }

                for (i = 16; i < 80; i++)
                {
                    // Schedule expansion: the four taps are XORed together and then rotated left
                    // by one bit.
                    W[i] = (W[i - 3] ^ W[i - 8] ^ W[i - 14] ^ W[i - 16]) << 1 |
                           (W[i - 3] ^ W[i - 8] ^ W[i - 14] ^ W[i - 16]) >> (32 - 1);
                }

                for (i = 0; i < 80; i++)
                {
                    // Each group of 20 rounds has its own function and constant.
                    if (i >= 0 && i <= 19)
                    {
                        f = (b & c | ~b & d);
                        k = 0x5A827999;
                    }
                    else if (i >= 20 && i <= 39)
                    {
                        f = b ^ c ^ d;
                        k = 0x6ED9EBA1;
                    }
                    else if (i >= 40 && i <= 59)
                    {
                        f = (b & c | b & d | c & d);
                        k = 0x8F1BBCDC;
                    }
                    else if (i >= 60 && i <= 79)
                    {
                        f = b ^ c ^ d;
                        k = 0xCA62C1D6;
                    }

                    // The rotate left by 5 relies on uint arithmetic wrapping modulo 2^32.
                    T = (a << 5 | a >> (32 - 5)) + f + e + k + W[i];

                    e = d;
                    d = c;
                    // This is a rotate left by 30.
                    c = b << 30 | b >> 2;
                    b = a;
                    a = T;
                }
            }

            // output is (LSB -> MSB Order!):
            // 1. res = e
            // 2. res = d
            // 3. res = c
            // 4. res = b
            // 5. res = a

            MAC[0] = e;
            // The result is the raw register state after 80 rounds, returned in reverse order. The
            // initial values are not added back.
            MAC[1] = d;
            MAC[2] = c;
            MAC[3] = b;
            MAC[4] = a;

            return 0;
        }

        /// <summary>
        /// Updates the host challenge. After a tagHandler instance is created an initial challenge is created
        /// and saved. You can use this method to update this challenge
        /// </summary>
        /// <returns></returns>
        public int UpdateChallenge()
        {
            // A cryptographic RNG is used so that each challenge is unpredictable. It overwrites
            // all five bytes in place.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(ucChallenge);

            return 0;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Generate Secret (0xA0)' to the transponder.<br/>
        /// Generate Secret command performs the required previous-secret dependent transformation
        /// and loads the result into the Secret register.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="ControlByte">
        ///   The optionally controls byte as specified by the Maxim MAX66140 data specification.
        /// </param>
        /// <param name="PartialSecret">Contains the missing seven bytes of the new secret.</param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <param name="PageCRCStatus">
        ///  [out] Short error indication of a page CRC error during Verify Response processing.<br/>
        ///  This output byte will include page CRCs if page 4 has failed. see Maxim
        ///  MAX66140 datasheet for detailed informations.
        /// </param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int GenerateSecret(byte RequestFlags, byte ControlByte, byte[] PartialSecret,
            out byte ResponseFlags, out byte PageCRCStatus)
        {
            ResponseFlags = 0x00;
            PageCRCStatus = 0x00;

            // Flags 0x10 and 0x20 together are rejected. Either one alone is accepted.
            if ((RequestFlags & 0x30) == (0x10 | 0x20))
                return -106;

            // Only these control-byte patterns are accepted. Any value with bits 0x05 or 0x0A both
            // set passes the check.
            if (ControlByte != 0xf0 && ControlByte != 0x0f && (ControlByte & 0x05) != 0x05 &&
                (ControlByte & 0x0a) != 0x0a && ControlByte != 0xaa)
                return -106;

            // The base frame is 14 bytes. Addressed mode adds 8 UID bytes.
            int dataLength = 14;

            if ((RequestFlags & (0x20)) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new Byte[dataLength];
            Int32[] readCount = new Int32[1];
            Byte[] bufRes = new Byte[256];

            // The second header byte depends on the control byte. The 0xF0 test runs first, so
            // 0xF0 uses 0x12.
            if (ControlByte == 0xf0)
            {
                writeTmp[0] = 0x02;
                writeTmp[1] = 0x12;
            }
            else if ((ControlByte & 0x05) == 0x05)
            {
                writeTmp[0] = 0x02;
                writeTmp[1] = 0x24;
            }
            else
            {
                writeTmp[0] = 0x02;
                writeTmp[1] = 0x1f;
            }

            // Only flag bits 0x33 are forwarded to the transponder.
            writeTmp[2] = (byte)(RequestFlags & 0x33);
            writeTmp[3] = (byte)(0xa0);
            writeTmp[4] = 0x2b; // code 

            // write UID
            if ((RequestFlags & 0x20) == 0x20)
            {
                // The UID is written in reverse order into bytes 5 to 12.
                for (int i = 0; i < 8; i++)
                    writeTmp[12 - i] = tabItem.uid[i];
            }

            // The control byte sits just before the 8 partial-secret bytes. At length 14 it is at
            // offset 5; at length 22, offset 13.
            writeTmp[dataLength - 9] = ControlByte; // write control byte

            // write partial secret
            for (int i = 0; i < 8; i++)
                writeTmp[(dataLength - 8) + i] = PartialSecret[i];

            // Reset here so that a stale code cannot remain when the call does not end in a
            // transponder error.
            ISOErrorCode = 0;

            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x02, (32), writeTmp,
                dataLength, bufRes, readCount, 0);

            // On a transponder error the first response byte holds the chip's error code.
            if (n == 149)
            {
                // transponder error 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error     
                ResponseFlags = bufRes[0];

                // The CRC status is present only when the response flags are zero.
                if (ResponseFlags == 0)
                    PageCRCStatus = bufRes[1];
            }

            return n;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Write Buffer (0xA1)' to the transponder.<br/>
        /// Writes 8 bytes of data to the ReadWriteBuffer.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="BlockNumber">
        ///   The optionally block number. 
        /// </param>
        /// <param name="NewBlockData">
        ///   The new block data.
        /// </param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int WriteBuffer(byte RequestFlags, byte BlockNumber, byte[] NewBlockData, out byte ResponseFlags)
        {
            ResponseFlags = 0x00;

            // Addressed mode (0x20) together with flag 0x10 is rejected.
            if (((RequestFlags & 0x20) == 0x20) && ((RequestFlags & 0x10) == 0x10))
                return -106;

            int dataLength = 14;

            if ((RequestFlags & 0x20) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new Byte[dataLength];
            Byte[] bufRes = new Byte[256];
            Int32[] readCount = new Int32[1];

            writeTmp[0] = 0x02;
            writeTmp[1] = 0x1f;
            writeTmp[2] = (byte)(RequestFlags & 0x33);
            writeTmp[3] = (byte)(0xa1);
            writeTmp[4] = 0x2b; // Code 

            // A length of 22 means addressed mode. The block number then follows the reversed UID.
            if (dataLength == 22)
            {
                for (int i = 0; i < 8; i++)
                    writeTmp[12 - i] = tabItem.uid[i];

                // The block number is placed just before the 8 data bytes.
                writeTmp[13] = BlockNumber; // write block number
            }
            else
                writeTmp[5] = BlockNumber; // write block number

            // write new value
            for (int i = 0; i < 8; i++)
                writeTmp[(dataLength - 8) + i] = NewBlockData[i];

            ISOErrorCode = 0;

            // The expected response length passed here is 24.
            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x02, (16 + 8),
                writeTmp, dataLength, bufRes, readCount, 0);

            if (n == 149)
            {
                // transponder error 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error     
                ResponseFlags = bufRes[0];
            }

            // The raw driver result is returned. 149 means a transponder error was stored in
            // ISOErrorCode.
            return n;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Read Buffer (0xA2)' to the transponder.<br/>
        /// Reads 8 bytethe ReadWriteBuffer, and Block number for the standard read single block command.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <param name="BlockNumber">
        ///   [out] Receives the block number. 
        /// </param>
        /// <param name="ReadWriteBufferData">
        ///    [out] Receives the block data
        /// </param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int ReadBuffer(byte RequestFlags, out byte ResponseFlags, out byte BlockNumber,
            out byte[] ReadWriteBufferData)
        {
            ResponseFlags = 0x00;
            BlockNumber = 0x00;
            ReadWriteBufferData = new byte[8];

            if (((RequestFlags & 0x20) == 0x20) && ((RequestFlags & 0x10) == 0x10))
                return -106;

            // Five header bytes, plus 8 UID bytes in addressed mode.
            int dataLength = 5;

            if ((RequestFlags & 0x20) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new Byte[dataLength];
            Byte[] bufRes = new Byte[256];
            Int32[] readCount = new Int32[1];

            writeTmp[0] = 0x02;
            writeTmp[1] = 0x1f;
            writeTmp[2] = (byte)(RequestFlags & 0x33);
            writeTmp[3] = (byte)(0xa2);
            writeTmp[4] = 0x2b; // Code 

            // A length of 13 means addressed mode, with the UID at offsets 5 to 12.
            if (dataLength == 13)
            {
                for (int i = 0; i < 8; i++)
                    writeTmp[12 - i] = tabItem.uid[i];
            }

            ISOErrorCode = 0;

            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x02, (96), writeTmp,
                dataLength, bufRes, readCount, 0);

            if (n == 149)
            {
                // transponder error 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error
                ResponseFlags = bufRes[0];

                // transponder message has no error  
                if (ResponseFlags == 0x00)
                {
                    // The response holds a flags byte, then the block number, then 8 buffer bytes.
                    BlockNumber = bufRes[1];

                    for (int i = 0; i < 8; i++)
                        ReadWriteBufferData[i] = bufRes[2 + i];
                }
            }

            return n;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Copy Buffer (0xA3)' to the transponder.<br/>
        /// Is used to copy the buffer to the eeprom data specified by block number.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="BlockNumber">
        ///   The optionally block number. 
        /// </param>
        /// <param name="MAC">
        ///   The mac value that is calculated in the host before performing this cmd.
        /// </param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <param name="PageCRCStatus">
        ///  <para>
        ///   [out] Error bits (bit wise) for errors that occurred since the last page copy command.<br/>
        ///   If the CRC error status bit CRCE is set, the device generates a random page
        ///   because the integrity bytes and/or page data of the associated page could be modified. As a result, 
        ///   authentication succeeds but all protected read/write accesses fail for any further operation until next authentication.
        ///  </para>
        ///  <para>
        ///   Bit position / "bit flags":
        ///  </para>
        ///  <list type="table">
        ///   <item>
        ///    <term>Bit 7:</term>
        ///    <description>CRCE: CRC Error indicator flag</description>
        ///   </item>
        ///  </list>
        /// </param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int CopyBuffer(byte RequestFlags, byte BlockNumber, byte[] MAC, out byte ResponseFlags,
            out byte PageCRCStatus)
        {
            // init response parameter
            ResponseFlags = 0x00;
            PageCRCStatus = 0x00;

            // check request flags
            if ((RequestFlags & 0x30) == (0x10 | 0x20))
                return -106;

            // check block number
            if (BlockNumber < 0 || BlockNumber > 17)
                return -106;

            // allocate command buffer
            int dataLength = 26;

            if ((RequestFlags & 0x20) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new Byte[dataLength];
            Int32[] readCount = new Int32[1];
            Byte[] bufRes = new Byte[256];

            // build command buffer  
            writeTmp[0] = 0x02; // SOF
            writeTmp[1] = 0x1f; // LEN = format + Command Section
            writeTmp[2] = (byte)(RequestFlags & 0x33); // write flags
            writeTmp[3] = (byte)(0xa3); // write command code COPY_BUFFER
            writeTmp[4] = 0x2b; // Code 

            // write UID
            if ((RequestFlags & 0x20) == 0x20)
            {
                for (int i = 0; i < 8; i++)
                    writeTmp[12 - i] = tabItem.uid[i];
            }

            // write block number
            writeTmp[dataLength - 21] = BlockNumber;

            // write mac
            for (int i = 0; i < 20; i++)
                writeTmp[(dataLength - 20) + i] = MAC[i];

            ISOErrorCode = 0;

            // send command
            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x02, (32), writeTmp,
                dataLength, bufRes, readCount, 0);

            if (n == 149)
            {
                // transponder error 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error     
                ResponseFlags = bufRes[0];

                // The CRC status is read only when the response flags are zero.
                if (ResponseFlags == 0)
                    PageCRCStatus = bufRes[1];
            }

            return n;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Read Single Block (0x20)' to the transponder.<br/>
        /// Reads 8 bytes of data from the data memory.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="BlockNumber">
        ///   Specifies the number of the first block to be read [0..x].
        /// </param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <param name="SecurityStatus">
        ///  [out] Security status byte as received from the transponder.<br/>
        ///   This output byte will be present in the response only with option
        ///  flag is set.
        /// </param>
        /// <param name="MemoryData">
        ///  [out] Memory data as received from the transponder.<br/>
        /// </param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int ReadSingleBlock(byte RequestFlags, byte BlockNumber, out byte ResponseFlags,
           out byte SecurityStatus, out byte[] MemoryData)
        {
            ResponseFlags = 0x00;
            SecurityStatus = 0x00;
            MemoryData = new byte[8];

            // check request flags
            if ((RequestFlags & 0x30) == (0x10 | 0x20))
                return -106;

            // check block number
            if (BlockNumber < 0 || BlockNumber > 18)
                return -106;

            // allocate command buffer.
            int dataLength = 5;

            if ((RequestFlags & 0x20) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new byte[dataLength];
            Int32[] readCount = new Int32[1];
            Byte[] bufRes = new Byte[256];

            // setup temporary variables
            int p = 0;

            // build command buffer
            writeTmp[0] = 0x02;
            writeTmp[1] = 0x1f;
            // The mask 0x73 also forwards the option flag 0x40, which adds a security byte to the
            // response.
            writeTmp[2] = (byte)(RequestFlags & 0x73);
            writeTmp[3] = (byte)(0x20);

            // write UID
            if ((RequestFlags & 0x20) == 0x20)
            {
                // The UID goes at offsets 4 to 11, because this frame has no code byte at offset
                // 4.
                for (int i = 0; i < 8; i++)
                    writeTmp[11 - i] = tabItem.uid[i];
            }

            // write block number
            writeTmp[dataLength - 1] = BlockNumber;
            ISOErrorCode = 0;

            // send command
            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x02, (88), writeTmp,
                dataLength, bufRes, readCount, 0);

            if (n == 149)
            {
                // transponder error code 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error
                ResponseFlags = bufRes[0];

                if (ResponseFlags == 0)
                {
                    // this code is only executed wenn the option flag is set
                    // here the security status (lock bit)is read
                    if ((RequestFlags & 0x40) == 0x40)
                    {
                        // When the option flag is set, the security byte comes before the data and
                        // shifts the data by one.
                        SecurityStatus = bufRes[1];

                        // increment pointer so the read memory function knows that there is a lockbit 
                        p++;
                    }

                    // read only the memory value 
                    for (int i = 0; i < 8; i++)
                        MemoryData[i] = bufRes[1 + p + i];
                }
            }

            return n;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Custom Read Block (0xA4)' to the transponder.<br/>
        /// Reads 8 bytes of data from the data memory and their two crc bytes.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="BlockNumber">
        ///   Specifies the number of the first block to be read [0..x].
        /// </param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <param name="SecurityStatus">
        ///  [out] Security status byte as received from the transponder.<br/>
        /// </param>
        /// <param name="MemoryData">
        ///  [out] Memory data as received from the transponder.<br/>
        /// </param>
        /// <param name="IntegrityBytes">
        ///  [out] Generated crc value.<br/>
        /// </param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int CustomReadBlock(byte RequestFlags, byte BlockNumber, out byte ResponseFlags,
           out byte SecurityStatus, out byte[] MemoryData, out byte[] IntegrityBytes)
        {
            ResponseFlags = 0x00;
            SecurityStatus = 0x00;
            MemoryData = new byte[8];
            IntegrityBytes = new byte[2];

            // check request flags
            if ((RequestFlags & 0x30) == (0x10 | 0x20))
                return -106;

            // check block number
            if (BlockNumber < 0 || BlockNumber > 18)
                return -106;

            // allocate command buffer.
            int dataLength = 6;

            if ((RequestFlags & 0x20) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new byte[dataLength];
            Int32[] readCount = new Int32[1];
            Byte[] bufRes = new Byte[256];

            // setup temporary variables
            int p = 0;

            // build command buffer
            writeTmp[0] = 0x02;
            writeTmp[1] = 0x1f;
            writeTmp[2] = (byte)(RequestFlags & 0x73);
            writeTmp[3] = (byte)(0xa4);
            writeTmp[4] = 0x2b; // Code

            // write UID
            if ((RequestFlags & 0x20) == 0x20)
            {
                for (int i = 0; i < 8; i++)
                    writeTmp[12 - i] = tabItem.uid[i];
            }

            // write block number
            writeTmp[dataLength - 1] = BlockNumber;
            ISOErrorCode = 0;

            // send command
            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x01, (104), writeTmp,
                dataLength, bufRes, readCount, 0);

            if (n == 149)
            {
                // transponder error code 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error
                ResponseFlags = bufRes[0];

                if (ResponseFlags == 0)
                {
                    // this code is only executed wenn the option flag is set
                    // here the security status (lock bit)is read
                    if ((RequestFlags & 0x40) == 0x40)
                    {
                        SecurityStatus = bufRes[1];

                        // increment pointer so the read memory function knows that there is a lockbit 
                        p++;
                    }

                    // read only the memory value 
                    for (int i = 0; i < 8; i++)
                        MemoryData[i] = bufRes[1 + p + i];

                    // read integrity bytes
                    IntegrityBytes[0] = bufRes[9 + p];
                    // The two integrity bytes follow the 8 data bytes and are shifted by one when
                    // a security byte is present.
                    IntegrityBytes[1] = bufRes[10 + p];
                }
            }

            return n;
        }

        /// <summary>
        /// Sends the MAX66140 specific command 'Compute Page MAC (0xA5)' to the transponder.<br/>
        /// Computes the MAC of the specified Page, utilizing the chip internal secret.
        /// </summary>
        /// <param name="RequestFlags">
        ///   The request flags as described by Fedm_IscReader_SetRequestFlags().
        /// </param>
        /// <param name="PageNumber">Specifies the number of the Memory page [0..x]</param>
        /// <param name="ResponseFlags">[out] Response flags as received from the transponder.</param>
        /// <param name="PageCRCStatus">
        ///  <para>
        ///   [out] Error bits (bit wise) for errors that occurred since the last page copy command.<br/>
        ///   If the CRC error status bit CRCE is set, the device generates a random page
        ///   because the integrity bytes and/or page data of the associated page could be modified. As
        ///   a result, authentication succeeds but all protected read/write accesses fail for any further operation until
        ///   next authentication succeeds (SWAUTH) and page copy instruction receives a valid MAC.
        ///  </para>
        ///  <para>
        ///   Bit position / "bit flags":
        ///  </para>
        ///  <list type="table">
        ///   <item>
        ///    <term>Bit 7:</term>
        ///    <description>CRCE: CRC Error indicator flag</description>
        ///   </item>
        ///  </list>
        /// </param>
        /// <param name="MAC">[out] The mac value that the reader returns.</param>
        /// <returns>
        /// The method returns 0, if this function succeeds, otherwise a Fedm error code.
        /// </returns>
        public int ComputePageMAC(byte RequestFlags, byte PageNumber, out byte ResponseFlags, out byte PageCRCStatus,
            out byte[] MAC)
        {
            ResponseFlags = 0x00;
            PageCRCStatus = 0x00;
            MAC = new byte[20];

            // check request flags
            if ((RequestFlags & 0x30) == (0x10 | 0x20))
                return -106;

            // check memory page number
            if (PageNumber < 0 || PageNumber > 4)
                return -106;

            // allocate command buffer.
            int dataLength = 11;

            if ((RequestFlags & 0x20) == 0x20)
                dataLength += 8;

            Byte[] writeTmp = new byte[dataLength];
            Int32[] readCount = new Int32[1];
            Byte[] bufRes = new Byte[256];

            // build command buffer
            writeTmp[0] = 0x02;

            // The second header byte depends on whether the table entry is marked selected.
            if (tabItem.isSelected)
                writeTmp[1] = 0x41;
            else
                writeTmp[1] = 0x45;

            writeTmp[2] = (byte)(RequestFlags & 0x33);
            writeTmp[3] = (byte)(0xa5);
            writeTmp[4] = 0x2b; // Code

            // write UID
            if ((RequestFlags & 0x20) == 0x20)
            {
                for (int i = 0; i < 8; i++)
                    writeTmp[12 - i] = tabItem.uid[i];
            }

            // write page number
            writeTmp[dataLength - 6] = PageNumber;

            // write host challenge
            for (int i = 0; i < 5; i++)
                writeTmp[(dataLength - 5) + i] = ucChallenge[i];

            ISOErrorCode = 0;

            // send command
            int n = FEISC_0xBF_ISOTranspCmd(iscReader.GetReaderHandle(), iscReader.GetBusAddress(), 0x02, (128 + 64),
                writeTmp, dataLength, bufRes, readCount, 0);

            if (n == 149)
            {
                // transponder error code 
                ISOErrorCode = bufRes[0];
            }
            else if (n == 0)
            {
                // transponder message has no error
                ResponseFlags = bufRes[0];

                // this code is only executed if response flag field is set to zero
                if (ResponseFlags == 0)
                {
                    // read page crc status
                    PageCRCStatus = bufRes[1];

                    // read mac
                    for (int i = 0; i < 20; i++)
                        MAC[i] = bufRes[2 + i];
                }
            }

            return n;
        }

        #endregion
    }
}
