using System;
using System.Security.Cryptography;
using System.Text;

namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_4_Maxim_MAX66040 : FedmIscTagHandler_ISO14443_4_Maxim
    {
        private byte[] ucChallenge;

        public FedmIscTagHandler_ISO14443_4_Maxim_MAX66040(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4_MAXIM_MAX66040, tabItem)
        {
            this.tagName = "ISO 14443 Type B : Maxim MAX66040";
            //**************************************************
            // OEM_Section :
            // Add your specific variables here

            ucChallenge = new byte[5];

            UpdateChallenge();
            //**************************************************
        } // FedmIscTagHandler_ISO14443_4_Maxim_MAX66040

        internal FedmIscTagHandler_ISO14443_4_Maxim_MAX66040(FedmIscReader iscReader,
            uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 14443 Type B : Maxim MAX66040";
            //**************************************************
            // OEM_Section :
            // Add your specific variables here

            ucChallenge = new byte[5];

            UpdateChallenge();
            //**************************************************
        } // FedmIscTagHandler_ISO14443_4_Maxim_MAX66040

        public int UserComputePageMAC(byte[] Secret,
                                        byte[] MemoryPageData,
                                        byte PageNumber,
                                        byte[] UID,
                                        out byte[] MAC)
        {
            int index;

            //**************************************************
            // OEM_Section :
            // Computing page MAC

            // Declare the variables
            MAC = new byte[20];
            byte[] M = new byte[64];
            index = 0;

            // Check if the page number is valid
            if (PageNumber >= 0 && PageNumber <= 4)
            {
                // Fill the array with the suitable data to use the MAC computing methode

                // First add the secret
                M[0] = Secret[0];
                M[1] = Secret[1];
                M[2] = Secret[2];
                M[3] = Secret[3];
                index = 4;

                // Then the memeory content attached to the page, if page 4 is concerned
                // Only the first 4 blocks are settable
                for (; index < 36; index++)
                {
                    M[index] = MemoryPageData[index - 4];
                }

                // if page 4 is concerned
                if (PageNumber == 4)
                {
                    // then add the reserved area
                    index = 20;
                    for (; index < 36; index++)
                    {
                        M[index] = 0xFF;
                    }
                }

                // Secondly add the challenge
                M[36] = ucChallenge[0];
                M[37] = ucChallenge[1];
                // Challenge bytes are not
                // used in the secret generation
                M[38] = 0xFF;
                M[39] = 0xFF;

                // Then add the page number
                M[40] = (byte)(0x40 | PageNumber);

                // Then the unic ID
                index = 41;
                // UID must supply at least 7 bytes, and they occupy M[41..47].
                for (; index < (41 + 7); index++)
                {
                    M[index] = UID[index - 41];
                }

                // Then the secret again
                M[48] = Secret[4];
                M[49] = Secret[5];
                M[50] = Secret[6];
                M[51] = Secret[7];

                // and the challenge again
                M[52] = ucChallenge[2];
                M[53] = ucChallenge[3];
                M[54] = ucChallenge[4];

                // Add other bytes
                // Secret Page MAC computing mode
                M[55] = 0x80;

                // few 0
                for (index = 56; index < 62; index++)
                {
                    M[index] = 0x00;
                }

                // and finally the length of what we send each time we want to compute the secret or the page mac
                M[62] = 0x01;
                M[63] = 0xB8;
            }

            // declare internal variables
            uint[] uiMAC = new uint[5];

            // Compute the MAC
            ComputeMAC(M, out uiMAC);

            // Generate byte Array from integer Array
            index = 0;
            for (; index < 4; index++)
            {
                // Each word is serialised little-endian, low byte first, giving 20 bytes ordered
                // E, D, C, B, A. This order must match the bytes the tag returns from
                // ComputePageMAC for the two to be compared.
                MAC[index] = ((byte)( uiMAC[0] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 4] = ((byte)(uiMAC[1] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 8] = ((byte)(uiMAC[2] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 12] = ((byte)(uiMAC[3] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 16] = ((byte)(uiMAC[4] >> (index * 8) & 0xFF));
            }

            return 0x00;
            //**************************************************
        } // UserComputePageMAC

        public int UserComputeSecret(byte[] Secret,
                                    byte[] MemoryPageData,
                                    byte[] PartialSecret,
                                    out byte[] NewSecret)
        {
            int index;

            //**************************************************
            // OEM_Section :
            // Computing secret

            // Declare the variables
            NewSecret = new byte[8];
            byte[] M = new byte[64];

            M[0] = Secret[0];
            M[1] = Secret[1];
            M[2] = Secret[2];
            M[3] = Secret[3];
            index = 4;

            // Then the memeory content attached to the page
            // Only the first 4 blocks are settable
            for (; index < 36; index++)
            {
                M[index] = MemoryPageData[index - 4];
            }

            // 0xFF takes the place of the challenge, since secret generation uses no challenge.
            M[36] = 0xFF;
            M[37] = 0xFF;
            M[38] = 0xFF;
            M[39] = 0xFF;

            // Only the low 6 bits of the first partial-secret byte are kept, e.g. 0xC5 becomes
            // 0x05. The bytes at M[41..47] come from PartialSecret[1..7], so PartialSecret must be
            // at least 8 bytes long.
            M[40] = (byte)(PartialSecret[0] & 0x3F);
            index = 41;
            for (; index < 48; index++)
            {
                M[index] = PartialSecret[index - 40];
            }

            M[48] = Secret[4];
            M[49] = Secret[5];
            M[50] = Secret[6];
            M[51] = Secret[7];

            M[52] = 0xFF;
            M[53] = 0xFF;
            M[54] = 0xFF;

            M[55] = 0x80;

            for (index = 56; index < 62; index++)
            {
                M[index] = 0x00;
            }

            M[62] = 0x01;
            M[63] = 0xB8;


            // declare internal variables
            uint[] uiMAC = new uint[5];

            // Compute the MAC
            ComputeMAC(M, out uiMAC);

            // Generate byte Array from integer Array
            index = 0;
            // The new 8-byte secret is the first two MAC words, E and D, each stored low byte
            // first. The remaining three words are discarded.
            for (; index < 4; index++)
            {
                NewSecret[index] = (byte)(uiMAC[0] >> (index * 8) & 0xFF);
            }

            for (index = 0; index < 4; index++)
            {
                NewSecret[index + 4] = (byte)(uiMAC[1] >> (index * 8) & 0xFF);
            }
            
            return 0x00;
            //**************************************************
        } // UserComputeSecret

        public int UserComputeCopyBufferMAC(byte[] Secret,
                                        byte[] MemoryPageData,
                                        byte[] ReadWriteBufferData,
                                        byte[] IntegrityBytes,
                                        byte PageNumber,
                                        byte[] UID,
                                        out byte[] MAC)
        {
            int index;

            //**************************************************
            // OEM_Section :
            // Computing copy buffer MAC

            // Declare the variables
            MAC = new byte[20];
            byte[] M = new byte[64];
            index = 0;

            // Check if the page number is valid
            if (PageNumber >= 0 && PageNumber <= 4)
            {
                // Fill the array with the suitable data to use the MAC computing methode

                // First add the secret
                M[0] = Secret[0];
                M[1] = Secret[1];
                M[2] = Secret[2];
                M[3] = Secret[3];
                index = 4;

                // Then the memeory content attached to the page, if page 4 is concerned
                // Only the first 4 blocks are settable
                for (; index < 32; index++)
                {
                    M[index] = MemoryPageData[index - 4];
                }

                // if page 4 is concerned
                if (PageNumber == 4)
                {
                    // then add the reserved area
                    index = 20;
                    for (; index < 32; index++)
                    {
                        M[index] = 0xFF;
                    }
                }

                for (index = 32; index < 40; index++)
                {
                    M[index] = ReadWriteBufferData[index - 32];
                }

                // The page number goes in raw, without the 0x40 flag used for the page MAC. This
                // is what separates the two modes.
                M[40] = PageNumber;

                // Then the unic ID
                index = 41;
                for (; index < (41 + 7); index++)
                {
                    M[index] = UID[index - 41];
                }

                // Then the secret again
                M[48] = Secret[4];
                M[49] = Secret[5];
                M[50] = Secret[6];
                M[51] = Secret[7];

                // Copy page buffer integity bytes
                M[52] = IntegrityBytes[0];
                M[53] = IntegrityBytes[1];

                // Add other bytes
                // Copy page buffer MAC computing mode
                M[54] = 0xFF;
                M[55] = 0x80;

                // few 0
                for (index = 56; index < 62; index++)
                {
                    M[index] = 0x00;
                }

                // and finally the length of what we send each time we want to compute the secret or the page mac
                M[62] = 0x01;
                M[63] = 0xB8;
            }

            // declare internal variables
            uint[] uiMAC = new uint[5];

            // Compute the MAC
            ComputeMAC(M, out uiMAC);

            // Generate byte Array from integer Array
            index = 0;
            for (; index < 4; index++)
            {
                MAC[index] = ((byte)(uiMAC[0] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 4] = ((byte)(uiMAC[1] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 8] = ((byte)(uiMAC[2] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 12] = ((byte)(uiMAC[3] >> (index * 8) & 0xFF));
            }

            for (index = 0; index < 4; index++)
            {
                MAC[index + 16] = ((byte)(uiMAC[4] >> (index * 8) & 0xFF));
            }

            return 0x00;
            //**************************************************
        } // UserComputeCopyBufferMAC

        public int GetMemoryPageData(byte PageNumber,
                                out byte Indicator,
                                out byte[] MemoryPageData)
        {
            int iRet;
            MemoryPageData = new byte[32];
            Indicator = 0;
            byte[] Data = new byte[8];
            //**************************************************
            // OEM_Section :
            // Getting page data

            byte NbBlocks = 0;
            iRet = 0;
            // First check the page number
            if (PageNumber >= 0 && PageNumber < 4)
            {
                // for the first 4 memory pages, 4 blocks must be read
                // and the capacity is 32 bytes
                NbBlocks = 4;
            }
            else if(PageNumber == 4)
            {
                // For the last memory page, the capacity is 24
                NbBlocks = 3;
            }
            else
            {
                // A page above 4 returns 0 with the data all zero, indistinguishable from success.
                return iRet;
            }

            for (int i = 0; i < NbBlocks; i++)
            {
                // Read Single Block
                iRet = ReadSingleBlock((byte)((PageNumber*4)+i), out Indicator, out Data);
                if (iRet != 0)
                {
                    return iRet;
                }
                else
                {
                    // A nonzero tag indicator stops the read and returns 0, leaving a partially
                    // filled buffer. Callers must check Indicator as well as the return value.
                    if (Indicator != 0)
                    {
                        return iRet;
                    }
                    else
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            MemoryPageData[(i * 8) + j] = Data[j];
                        }

                    }
                }
            }


            //**************************************************
            return iRet;

        } // GetMemoryPageData


        public int ComputeMAC(byte[] M, out uint[] MAC)
        {
            //**************************************************
            // OEM_Section :
            // Computing 160 bit MAC

            // Declare variables
            MAC = new uint[20];
            uint[] uiWords = new uint[80];
            uint A = 0x67452301;
            uint B = 0xEFCDAB89;
            uint C = 0x98BADCFE;
            uint D = 0x10325476;
            uint E = 0xC3D2E1F0;
            uint F = 0;
            uint K = 0;
            uint Temp = 0;

            // Loop
            for (int iPadd = 0; (iPadd * 64) < 64; iPadd++)
            {
                for (int i = 0; i < 16; i++)
                {
                    // Big-endian packing: M[0] is the most significant byte of word 0, e.g. bytes
                    // 12 34 56 78 give 0x12345678.
                    uiWords[i] = (uint)M[i * 4 + iPadd * 64] << 24 | (uint)M[1 + i * 4 + iPadd * 64] << 16 | (uint)M[2 + i * 4 + iPadd * 64] << 8 | M[3 + i * 4 + iPadd * 64];
                }

                for (int i = 16; i < 80; i++)
                {
                    // Message schedule: XOR of words i-3, i-8, i-14 and i-16, rotated left by one
                    // bit.
                    uiWords[i] = ((uiWords[i - 3] ^ uiWords[i - 8] ^ uiWords[i - 14] ^ uiWords[i - 16]) << 1) | ((uiWords[i - 3] ^ uiWords[i - 8] ^ uiWords[i - 14] ^ uiWords[i - 16]) >> 31);
                }

                for (int i = 0; i < 80; i++)
                {
                    // For i = 0 to 79
                    if (i >= 0 && i <= 19)
                    {
                        // if 0≤i≤19 then
                        // f(i) = (B(i) AND C(i )) OR ((NOT B(i)) AND D(i)
                        // k(i) = 5A827999
                        F = ((B & C) | (~B & D));
                        K = 0x5A827999;
                    }
                    else if (i >= 20 && i <= 39)
                    {
                        // else if 20≤i≤39 then
                        // f(i) = B(i) XOR C(i) XOR D(i)
                        // k(i) = 6ED9EBA1
                        F = (B ^ C ^ D);
                        K = 0x6ED9EBA1;
                    }
                    else if (i >= 40 && i <= 59)
                    {
                        // else if 40≤i≤59 then
                        // f(i) = (B(i) AND C(i )) OR (B(i) AND D(i) OR (C(i) AND D(i)
                        // k(i) = 8F1BBCDC
                        F = ((B & C) | (B & D) | (C & D));
                        K = 0x8F1BBCDC;
                    }
                    else if (i >= 60 && i <= 79)
                    {
                        // else if 60≤i≤79 then
                        // f(i) = B(i) XOR C(i) XOR D(i)
                        // k(i) = ca62c1d6
                        F = (B ^ C ^ D);
                        K = 0xCA62C1D6;
                    }

                    // Unlike standard SHA-1, the five chaining values are never added back to A..E
                    // after the 80 rounds, so the result is the raw round state. Adding them would
                    // change every MAC and break agreement with the tag.
                    Temp = ((A << 5) | (A >> 27)) + F + E + K + uiWords[i];
                    E = D;
                    D = C;
                    C = (B << 30) | (B >> 2);
                    B = A;
                    A = Temp;
                } // End loop
            } // End loop

            // Get the results
            MAC[0] = E;
            MAC[1] = D;
            MAC[2] = C;
            MAC[3] = B;
            MAC[4] = A;

            //**************************************************
            return 0x00;
        } // ComputeMAC

        public int UpdateChallenge()
        {
            //**************************************************
            // OEM_Section :
            // Generate a new challenge

            RandomNumberGenerator randomNumber = new RNGCryptoServiceProvider();

            randomNumber.GetBytes(ucChallenge);

            //**************************************************
            return 0x00;
        } // UpdateChallenge

        public int GenerateSecret(byte ControlByte,
                                    byte[] PartialSecret,
                                    out byte Indicator,
                                    out byte PageCRCStatus)
        {
            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want
            

            byte[] tmpWR = new byte[10];
            byte[] tmpRD = new byte[256];
            Indicator = 0;
            PageCRCStatus = 0;
                        

            // Only 0xF0, 0x0F, 0xAA, or values with both bits of 0x05 or both bits of 0x0A set are
            // accepted; anything else returns -106 before sending. For example, 0x05 and 0x5A
            // pass, while 0x01 fails.
            if ((ControlByte != 0xF0) && (ControlByte != 0x0F) &&
                ((ControlByte & 0x05) != 0x05) &&
                ((ControlByte & 0x0A) != 0x0A) &&
                (ControlByte != 0xAA) )
            {
                return -106;
            }

            tmpWR[0] = 0xA0;
            tmpWR[1] = ControlByte;

            for (int i = 0; i < 8; i++)
            {
                tmpWR[2 + i] = PartialSecret[i];
            }

            // Execute APDU
            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if (Indicator == 0)
                {
                    // Reads a second byte whenever the indicator is 0, without checking that the
                    // response is long enough.
                    PageCRCStatus = tmpRD[1];

                } // End if (Indicator == 0)

            }

            return iRet;
            //**************************************************
        } // GenerateSecret

        public int WriteBuffer(byte BlockNumber, byte[] NewBlockData, out byte Indicator)
        {
            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[10];
            byte[] tmpRD = new byte[256];
            Indicator = 0;            

            tmpWR[0] = 0xA1;
            tmpWR[1] = BlockNumber;

            for (int i = 0; i < 8; i++)
            {
                tmpWR[2 + i] = NewBlockData[i];
            }

            // Execute APDU
            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];
            }

            return 0x00;
            //**************************************************
        } // WriteBuffer

        public int ReadBuffer(out byte Indicator,
                            out byte BlockNumber,
                            out byte[] ReadWriteBufferData)
        {
            // Set the parameters...
            Indicator = 0;
            BlockNumber = 0;
            ReadWriteBufferData = new byte[8];

            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[1];
            byte[] tmpRD = new byte[256];

            tmpWR[0] = 0xA2;

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if ((Indicator == 0) && (tmpRD.Length > 1))
                {
                    BlockNumber = tmpRD[1];

                    for (int i = 0; i < 8; i++)
                    { 
                        // Expects a 10-byte response: indicator, block number, then 8 data bytes.
                        // The length check covers only 2 of them.
                        ReadWriteBufferData[i] = tmpRD[2+i];
                    }

                } // End if (Indicator == 0)

            }


            return 0x00;
            //**************************************************
        } // ReadBuffer        

        public int CopyBuffer(byte BlockNumber, byte[] MAC, out byte Indicator, out byte PageCRCStatus)
        {
            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want
            
            byte[] tmpWR = new byte[22];
            byte[] tmpRD = new byte[256];
            Indicator = 0;
            PageCRCStatus = 0;

            tmpWR[0] = 0xA3;
            tmpWR[1] = BlockNumber;

            // The MAC must be at least 20 bytes, normally the output of UserComputeCopyBufferMAC.
            for (int i = 0; i < 20; i++)
            {
                tmpWR[2 + i] = MAC[i];
            }

            // Execute APDU
            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if ((Indicator == 0) && (tmpRD.Length > 1))
                {
                    PageCRCStatus = tmpRD[1];

                } // End if (Indicator == 0)

            }

            return 0x00;
            //**************************************************
        } // CopyBuffer

        public int ReadSingleBlock(byte BlockNumber,
            out byte Indicator,
            out byte[] MemoryData)
        {
            MemoryData = new byte[8];
            Indicator = 0;

            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[2];
            byte[] tmpRD = new byte[256];

            tmpWR[0] = 0x20;
            tmpWR[1] = BlockNumber;

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if (Indicator == 0)
                {
                    for (int i = 0; i < 8; i++)
                    { 
                        // The response layout is the indicator followed by 8 data bytes; the block
                        // security variant below inserts a status byte after the indicator.
                        MemoryData[i] = tmpRD[1+i];
                    }

                } // End if (Indicator == 0)

            }

            return 0x00;
            //**************************************************
        } // ReadSingleBlock

        public int ReadSingleBlockWithBlockSecurity(byte BlockNumber,
                                                out byte Indicator,
                                                out byte SecurityStatus,
                                                out byte[] MemoryData)
        {
            MemoryData = new byte[8];
            Indicator = 0;
            SecurityStatus = 0;

            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[2];
            byte[] tmpRD = new byte[256];

            tmpWR[0] = 0xB0;
            tmpWR[1] = BlockNumber;

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if (Indicator == 0)
                {
                    SecurityStatus = tmpRD[1];

                    for (int i = 0; i < 8; i++)
                    {
                        MemoryData[i] = tmpRD[2 + i];
                    }

                } // End if (Indicator == 0)

            }

            return 0x00;
            //**************************************************
        } // ReadSingleBlockWithBlockSecurity

        public int CustomReadBlock(byte BlockNumber,
                                out byte Indicator,
                                out byte[] MemoryData,
                                out byte[] IntegrityBytes)
        {
            MemoryData = new byte[8];
            IntegrityBytes = new byte[2];
            Indicator = 0;

            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[2];
            byte[] tmpRD = new byte[256];

            tmpWR[0] = 0xA4;
            tmpWR[1] = BlockNumber;

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if ((Indicator == 0) && (tmpRD.Length > 1))
                {
                    for (int i = 0; i < 8; i++)
                    {
                        MemoryData[i] = tmpRD[1 + i];
                    }

                    // The integrity bytes follow the 8 data bytes, at offsets 9 and 10. They feed
                    // UserComputeCopyBufferMAC.
                    IntegrityBytes[0] = tmpRD[9];
                    IntegrityBytes[1] = tmpRD[10];

                } // End if (Indicator == 0)

            }

            return 0x00;
            //**************************************************
        } // CustomReadBlock

        public int CustomReadBlockWithBlockSecurity(byte BlockNumber,
                                                out byte Indicator,
                                                out byte SecurityStatus,
                                                out byte[] MemoryData,
                                                out byte[] IntegrityBytes)
        {
            MemoryData = new byte[8];
            IntegrityBytes = new byte[2];
            Indicator = 0;
            SecurityStatus = 0;

            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[2];
            byte[] tmpRD = new byte[256];

            tmpWR[0] = 0xB4;
            tmpWR[1] = BlockNumber;

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if ((Indicator == 0))
                {
                    SecurityStatus = tmpRD[1];

                    for (int i = 0; i < 8; i++)
                    {
                        MemoryData[i] = tmpRD[2 + i];
                    }

                    // The security status byte shifts the integrity bytes to offsets 10 and 11.
                    IntegrityBytes[0] = tmpRD[10];
                    IntegrityBytes[1] = tmpRD[11];

                } // End if (Indicator == 0)

            }

            return 0x00;
            //**************************************************
        } // CustomReadBlockWithBlockSecurity

        public int ComputePageMAC(byte PageNumber,
                                out byte Indicator,
                                out byte PageCRCStatus,
                                out byte[] MAC)
        {
            //**************************************************
            // OEM_Section :
            // Compute the page mac

            Indicator = 0;
            PageCRCStatus = 0;
            MAC = new byte[20];

            byte[] tmpWR = new byte[7];
            byte[] tmpRD = new byte[256];
            tmpWR[0] = 0xA5;
            tmpWR[1] = PageNumber;

            // Sends the same challenge that UserComputePageMAC uses, so both sides must be
            // computed before UpdateChallenge is called again.
            for (int i = 0; i < 5; i++)
            {
                tmpWR[2+i] = ucChallenge[i];
            }

            // Execute APDU
            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];

                if (Indicator == 0)
                {
                    // A 22-byte response: indicator, page CRC status, then the 20-byte MAC to
                    // compare against UserComputePageMAC.
                    PageCRCStatus = tmpRD[1];

                    for (int i = 0; i < 20; i++)
                    {
                        MAC[i] = tmpRD[2+i];
                    }

                } // End if (Indicator == 0)

            }

            //**************************************************
            return 0x00;
        } // ComputePageMAC

        public int WriteAFI(byte AfiValue, out byte Indicator)
        {
            // Set the parameters...
            Indicator = 0;

            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            byte[] tmpWR = new byte[2];
            byte[] tmpRD = new byte[256];

            tmpWR[0] = 0x27; //Write AFI
            tmpWR[1] = AfiValue;

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];
            }

            return 0x00;
            //**************************************************
        } // WriteAFI

        public int LockAFI(out byte Indicator)
        {
            //**************************************************
            // OEM_Section :
            // For overriding methods, call the function you want

            Indicator = 0;

            byte[] tmpWR = new byte[1];
            byte[] tmpRD = new byte[256];

            // Locking the AFI on the tag is generally irreversible, so run WriteAFI first with the
            // final value.
            tmpWR[0] = 0x28; //Lock AFI

            int iRet = Apdu(tmpWR, out tmpRD);
            if (iRet != 0)
            {
                return iRet;
            }

            if ((tmpRD.Length > 0))
            {
                Indicator = tmpRD[0];
            }

            return 0x00;
            //**************************************************
        } // LockAFI
    }
}
