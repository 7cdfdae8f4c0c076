using System;

namespace LORNEBEX.TagHandler
{
    #region class FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1


    /// <summary>Implements functions for <c>FedmIscTagHandler_ISO14443_4_MIFARE_DESFire</c>. </summary>
    internal class FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1
    {
        #region Private Fields

        private FedmIscTagHandler_ISO14443_4_MIFARE_DESFire parent;

        /// <summary>DESFire error source.</summary>
        internal byte m_ucErrorSource;

        /// <summary>DESFire error code.</summary>
        internal uint m_uiErrorCode;

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1"/> class.
        /// </summary>
        /// <param name="parent">Instance of <c>FedmIscTagHandler_ISO14443_4_MIFARE_DESFire</c> </param>
        internal FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1(FedmIscTagHandler_ISO14443_4_MIFARE_DESFire parent)
        {
            // Every call goes through the parent's reader and tag item, so the parent must stay
            // set for the lifetime of this object.
            this.parent = parent;
            Init();
        }

        #endregion


        #region Methods

        #region Internal

        /// <summary> Initializes <c>FedmIscTagHandler_ISO14443_4_MIFARE_DESFire</c>. </summary>
        internal void Init()
        {
            // The error fields start cleared, and they change only when a reader-host command
            // returns 0 or 151.
            m_ucErrorSource = 0;	// Reader error !
            m_uiErrorCode = 0u;		// No error
        }

        /// <summary>
        /// Mutual authentication between transponder and reader with application key.
        /// </summary>
        /// <param name="uiApplicationID">Application ID.</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module.</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder.</param>
        /// <returns>Error code.</returns>
        internal int Authenticate(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo)
        {
            uint temp = 0;

            // The 24-bit application ID is stored with its low and high bytes swapped and its
            // middle byte in place. For example, 0x123456 becomes 0x563412. Any bits above bit 23
            // are dropped.
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)250);//define FCMD_ISC_DESFIRE_AUTHENTICATE 250
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);

            // A result of 0 clears the stored error pair. A result of 151 loads the card's error
            // source and code from the reader. Any other nonzero result leaves both fields as they
            // were after the previous call.
            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Authentication failed
            {
                // This reads the error source as one byte and the error code as two bytes, and
                // keeps them for the caller to inspect after the return.
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }

        /// <summary> Change MIFARE® DESFire application key settings </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucNewKeySettings">New key settings in the specified DESFire application</param>
        /// <returns>Error code</returns>
        internal int ChangeKeySettings(uint uiApplicationID,
                                       byte ucReaderKeyIndex,
                                       byte ucDESFireKeyNo,
                                       byte ucNewKeySettings)
        {
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x54);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            // The new key settings byte goes into the second parameter block, after the
            // application ID and the key fields.
            parent.iscReader.SetData("03 10 42 02 01 00 00", ucNewKeySettings);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Get MIFARE® DESFire application key settings </summary>
        /// <param name="pucResponseData">(out) Encrypted key settings plus maximum key number in the currently selected DESFire application</param>
        /// <returns>Error code</returns>
        internal int GetKeySettings(out byte[] pucResponseData)
        {
            uint index = 0;

            //Input
            byte[] buffer = new byte[1];
            // This is a raw card command with no parameters. The reply carries the key settings
            // and the maximum key number.
            buffer[index++] = 0x45;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Change Key Set (AES) </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder, if ucChangeKeyMode is 0 the uiDESFireKeyNo must be the same as the original authenticate key</param>
        /// <param name="ucKeyNoToBeChanged">Key number should be changed</param>
        /// <param name="ucAESNewKeyVersion">key version of new AES key</param>
        /// <param name="sOldKey">(in) Old key</param>
        /// <param name="sNewKey">(in) New key</param>
        /// <returns>Error code</returns>
        internal int ChangeKey(uint uiApplicationID,
                               byte ucReaderKeyIndex,
                               byte ucDESFireKeyNo,
                               byte ucKeyNoToBeChanged,
                               byte ucAESNewKeyVersion,
                               string sOldKey,
                               string sNewKey)
        {
            // The old and new keys must be hex strings of equal length. Only 16, 32 or 48
            // characters are accepted, which is 8, 16 or 24 bytes.
            if (sOldKey.Length != sNewKey.Length)
            {
                throw new FedmException("Reader object is null!", -107);
            }
            // These checks run before anything is written to the reader, so a rejected key leaves
            // the reader's parameters untouched.
            if (sOldKey.Length != 16 && sOldKey.Length != 32 && sOldKey.Length != 48)
            {
                throw new FedmException("Reader object is null!", -107);
            }
            if (sNewKey.Length != 16 && sNewKey.Length != 32 && sNewKey.Length != 48)
            {
                throw new FedmException("Reader object is null!", -107);
            }

            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0xC4);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            // Per the parameter note, this must match the key used for the original authentication
            // when the change mode is 0.
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 42 03 01 00 00", ucKeyNoToBeChanged);
            // The key length is sent in bytes, so it is half the hex string length. For example,
            // 32 characters give 16.
            parent.iscReader.SetData("03 10 42 05 01 00 00", (byte)(sNewKey.Length / 2));
            parent.iscReader.SetData("03 10 42 06 24 00 00", sOldKey);
            parent.iscReader.SetData("03 10 43 00 24 00 00", sNewKey);
            // The new key version is written last, after both keys. It is still sent in the same
            // protocol exchange.
            parent.iscReader.SetData("03 10 42 04 01 00 00", ucAESNewKeyVersion);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Get MIFARE® DESFire key version </summary>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="pucResponseData">(out) Key version of specified key</param>
        /// <returns>Error code</returns>
        internal int GetKeyVersion(byte ucDESFireKeyNo, out byte[] pucResponseData)
        {
            uint index = 0;

            //Input
            byte[] buffer = new byte[2];
            // The second byte selects which key's version is returned.
            buffer[index++] = 0x64;
            buffer[index++] = ucDESFireKeyNo;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Create MIFARE® DESFire application </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucKeySetting1">Key settings 1 (see data sheet "MIFARE DESFire")</param>
        /// <param name="ucKeySetting2">Key settings 2 (see data sheet "MIFARE DESFire")</param>
        /// <param name="uiISOFileID">ISO file ID to access the application (used only if bit 0x20 of ucKeySetting2 is set)</param>
        /// <param name="sDFName">ISO file name to access the application as hex string (set NULL for no ISO file name)</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CreateApplication(uint uiApplicationID,
                                       byte ucKeySetting1,
                                       byte ucKeySetting2,
                                       uint uiISOFileID,
                                       string sDFName,
                                       out byte[] pucResponseData)
        {
            int index = 0;
            int sDFlen = 0;
            pucResponseData = null;

            if (sDFName != null)
            {
                sDFlen = sDFName.Length / 2;
            }

            byte[] buffer = null;
            // Bit 0x20 of key setting 2 decides whether two ISO file ID bytes follow the settings.
            // The buffer size and the layout below both depend on it.
            if ((ucKeySetting2 & 0x20) == 0)
            {
                // Six bytes hold the command, the 3-byte application ID and the two key settings.
                // Eight bytes add the 2-byte ISO file ID.
                buffer = new byte[6 + sDFlen];
            }
            else
            {
                buffer = new byte[8 + sDFlen];
            }
            buffer[index++] = 0xCA;
            // The application ID is sent least significant byte first. For example, 0x123456 is
            // sent as 56 34 12.
            buffer[index++] = (byte)(uiApplicationID & 0xff);
            buffer[index++] = (byte)((uiApplicationID & 0xff00) >> 8);
            buffer[index++] = (byte)((uiApplicationID & 0xff0000) >> 16);
            buffer[index++] = ucKeySetting1;
            buffer[index++] = ucKeySetting2;

            if ((ucKeySetting2 & 0x20) == 0x20)
            {
                // The ISO file ID is sent low byte first. Only its low 16 bits are used.
                buffer[index++] = (byte)(uiISOFileID & 0xff);
                buffer[index++] = (byte)((uiISOFileID & 0xff00) >> 8);
            }

            // A null or empty DF name adds nothing after the fixed fields.
            if ((sDFName != null) && (sDFName.Length > 0))
            {
                byte[] sdfbuffer = new byte[sDFName.Length];
                // The DF name is expected as hex digit pairs and is converted to bytes before
                // being copied in.
                GetByteArray(sDFName, ref sdfbuffer);
                System.Array.Copy(sdfbuffer, 0, buffer, index, sDFlen);
            }

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Delete MIFARE® DESFire application </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int DeleteApplication(uint uiApplicationID,
                                       out byte[] pucResponseData)
        {
            uint index = 0;
            pucResponseData = null;

            byte[] buffer = new byte[4];
            buffer[index++] = 0xDA;
            // The application ID is sent least significant byte first. Bits above 23 are dropped.
            buffer[index++] = (byte)(uiApplicationID & 0xff);
            buffer[index++] = (byte)((uiApplicationID & 0xff00) >> 8);
            buffer[index++] = (byte)((uiApplicationID & 0xff0000) >> 16);

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Get list of all active application IDs </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int GetApplicationIDs(out byte[] pucResponseData)
        {
            pucResponseData = null;
            // The card may return the ID list in several frames, so the multi-frame helper
            // collects it.
            return ExeApduResponseLoop(0x6A, out pucResponseData);
        }


        /// <summary> Get information on available free memory </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int FreeMemory(out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[1];
            buffer[0] = 0x6E;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Get list of all active application DF-Names </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int GetDFNames(out byte[] pucResponseData)
        {
            pucResponseData = null;
            // DF names may span several frames, so they are gathered by the same helper.
            return ExeApduResponseLoop(0x6D, out pucResponseData);
        }



        /// <summary> Select MIFARE® DESFire application </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int SelectApplication(uint uiApplicationID,
                                       out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[4];
            // The application ID follows the command byte, least significant byte first.
            buffer[0] = 0x5A;
            buffer[1] = (byte)(uiApplicationID & 0xff);
            buffer[2] = (byte)((uiApplicationID & 0xff00) >> 8);
            buffer[3] = (byte)((uiApplicationID & 0xff0000) >> 16);

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Erases the complete MIFARE® DESFire memory with all its applications </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int FormatPICC(out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[1];
            // This one-byte command erases all applications on the card.
            buffer[0] = 0xFC;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Get version info from transponder </summary>
        /// <param name="pucResponseData">(out) DESFire version details</param>
        /// <returns>Error code</returns>
        internal int GetVersion(out byte[] pucResponseData)
        {
            pucResponseData = null;
            // The version reply comes in several frames, and the helper concatenates them behind
            // the final status byte.
            return ExeApduResponseLoop(0x60, out pucResponseData);
        }


        /// <summary> Get card UID from transponder </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int GetCardUID(out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[1];
            buffer[0] = 0x51;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Gets or sets card configuration settings </summary>
        /// <param name="pucRequestData">(in) DES-Fire configuration settings. Must not be NULL</param>
        /// <param name="pucResponseData">(out) Actual DESFire configuration settings</param>
        /// <returns>Error code</returns>
        internal int SetConfiguration(byte[] pucRequestData,
                                      out byte[] pucResponseData)
        {
            // A null request throws before the out parameter is set, and no command is sent.
            if (pucRequestData == null)
            {
                throw new FedmException("RequestData object is null!", -121);
            }
            pucResponseData = null;

            // One byte of a 2048-byte frame is taken by the command byte, so at most 2047 request
            // bytes fit. A longer request returns -105 without contacting the card.
            if (pucRequestData.Length > 2047)
            {
                return -105;
            }

            // The request is copied in after the command byte.
            byte[] buffer = new byte[pucRequestData.Length + 1];
            buffer[0] = 0x5C;
            if (pucRequestData != null)
            {
                System.Array.Copy(pucRequestData, 0, buffer, 1, pucRequestData.Length);
            }
            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Change file communication parameters and access rights </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucNewFileCommSettings">New communication settings for the file</param>
        /// <param name="ucNewFileReadWriteAccessRights">New access right for the file</param>
        /// <param name="ucNewFileChangeAccessRights">New access right for the file</param>
        /// <param name="ucNewFileReadAccessRights">New access right for the file</param>
        /// <param name="ucNewFileWriteAccessRights">New access right for the file</param>
        /// <returns>Error code</returns>
        internal int ChangeFileSettings(uint uiApplicationID,
                                        byte ucReaderKeyIndex,
                                        byte ucDESFireKeyNo,
                                        byte ucFileNo,
                                        byte ucNewFileCommSettings,
                                        byte ucNewFileReadWriteAccessRights,
                                        byte ucNewFileChangeAccessRights,
                                        byte ucNewFileReadAccessRights,
                                        byte ucNewFileWriteAccessRights)
        {
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            byte[] NewFileAccessRights = new byte[2];
            // Each access-rights byte packs two 4-bit values, with the first one in the high
            // nibble. For example, a read/write right of 0x1 and a change right of 0x2 give 0x12.
            // Bits above the low nibble of each argument are dropped.
            NewFileAccessRights[0] = (byte)(((ucNewFileReadWriteAccessRights & 0x0f) << 4) + (ucNewFileChangeAccessRights & 0x0f));
            NewFileAccessRights[1] = (byte)(((ucNewFileReadAccessRights & 0x0f) << 4) + (ucNewFileWriteAccessRights & 0x0f));

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x5F);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            // The file number and the new comm setting are written right after the key fields,
            // ahead of the packed rights.
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucNewFileCommSettings);
            // Both packed access-rights bytes go out together as one 2-byte field.
            parent.iscReader.SetData("03 10 42 00 02 00 00", NewFileAccessRights);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Get list of all active file IDs in active application</summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int GetFileIDs(out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[1];
            buffer[0] = 0x6F;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Get information on type and specification of a file </summary>
        /// <param name="ucFileNo">File ID (range is 0x00 - 0x1F)</param>
        /// <param name="pucResponseData">(out) DESFire file settings</param>
        /// <returns>Error code</returns>
        internal int GetFileSettings(byte ucFileNo,
                                     out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[2];
            buffer[0] = 0xF5;
            // The file number follows the command byte. The stated range is 0x00 to 0x1F.
            buffer[1] = ucFileNo;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Create standard data file</summary>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="bWithISOFileID">Flag whether file is accessible via ISO-ID</param>
        /// <param name="uiISOFileID">ISO-ID of file (range is 0x00 - 0xFFFF)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="ucFileReadWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileChangeAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileReadAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="uiFileSize">Size of the file (3 bytes, LSB first)</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CreateStdDataFile(byte ucFileNo,
                                       bool bWithISOFileID,
                                       uint uiISOFileID,
                                       byte ucFileCommSettings,
                                       byte ucFileReadWriteAccessRights,
                                       byte ucFileChangeAccessRights,
                                       byte ucFileReadAccessRights,
                                       byte ucFileWriteAccessRights,
                                       uint uiFileSize,
                                       out byte[] pucResponseData)
        {
            uint index = 0;
            pucResponseData = null;

            byte[] buffer = null;
            if (bWithISOFileID)
            {
                // Ten bytes hold the command, file number, 2-byte ISO ID, comm setting, two access
                // bytes and 3-byte size. Without the ISO ID it is eight bytes.
                buffer = new byte[10];
            }
            else
            {
                buffer = new byte[8];
            }
            buffer[index++] = 0xCD;
            buffer[index++] = ucFileNo;
            if (bWithISOFileID)
            {
                buffer[index++] = (byte)(uiISOFileID & 0xff);
                buffer[index++] = (byte)((uiISOFileID & 0xff00) >> 8);
            }
            buffer[index++] = ucFileCommSettings;
            buffer[index++] = (byte)(((ucFileReadWriteAccessRights & 0x0f) << 4) + (ucFileChangeAccessRights & 0x0f));
            buffer[index++] = (byte)(((ucFileReadAccessRights & 0x0f) << 4) + (ucFileWriteAccessRights & 0x0f));
            // The file size is sent as three bytes, low byte first, so bits above 23 are dropped.
            // For example, 0x000100 is sent as 00 01 00.
            buffer[index++] = (byte)(uiFileSize & 0xff);
            buffer[index++] = (byte)((uiFileSize & 0xff00) >> 8);
            buffer[index++] = (byte)((uiFileSize & 0xff0000) >> 16);

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Create file for backup data </summary>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="bWithISOFileID">Flag whether file is accessible via ISO-ID</param>
        /// <param name="uiISOFileID">ISO-ID of file (range is 0x00 - 0xFFFF)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="ucFileReadWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileChangeAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileReadAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="uiFileSize">Size of the file (3 bytes, LSB first)</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CreateBackupDataFile(byte ucFileNo,
                                          bool bWithISOFileID,
                                          uint uiISOFileID,
                                          byte ucFileCommSettings,
                                          byte ucFileReadWriteAccessRights,
                                          byte ucFileChangeAccessRights,
                                          byte ucFileReadAccessRights,
                                          byte ucFileWriteAccessRights,
                                          uint uiFileSize,
                                          out byte[] pucResponseData)
        {
            uint index = 0;
            pucResponseData = null;

            byte[] buffer = null;
            if (bWithISOFileID)
            {
                // This uses the same layout and size rule as the standard data file. Only the
                // command byte differs.
                buffer = new byte[10];
            }
            else
            {
                buffer = new byte[8];
            }
            buffer[index++] = 0xCB;
            buffer[index++] = ucFileNo;
            if (bWithISOFileID)
            {
                buffer[index++] = (byte)(uiISOFileID & 0xff);
                buffer[index++] = (byte)((uiISOFileID & 0xff00) >> 8);
            }
            buffer[index++] = ucFileCommSettings;
            buffer[index++] = (byte)(((ucFileReadWriteAccessRights & 0x0f) << 4) + (ucFileChangeAccessRights & 0x0f));
            buffer[index++] = (byte)(((ucFileReadAccessRights & 0x0f) << 4) + (ucFileWriteAccessRights & 0x0f));
            buffer[index++] = (byte)(uiFileSize & 0xff);
            buffer[index++] = (byte)((uiFileSize & 0xff00) >> 8);
            buffer[index++] = (byte)((uiFileSize & 0xff0000) >> 16);

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Create value file </summary>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="ucFileReadWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileChangeAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileReadAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="uiLowerLimit">Lower limit for the increment/decrement operations</param>
        /// <param name="uiUpperLimit">Upper limit for the increment/decrement operations</param>
        /// <param name="uiValue">Value (default) of the value file</param>
        /// <param name="ucLimitedCreditEnabled">Enables the use of "DESFIRE_CMD_LIMITEDCREDIT" for the value file</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CreateValueFile(byte ucFileNo,
                                     byte ucFileCommSettings,
                                     byte ucFileReadWriteAccessRights,
                                     byte ucFileChangeAccessRights,
                                     byte ucFileReadAccessRights,
                                     byte ucFileWriteAccessRights,
                                     uint uiLowerLimit,
                                     uint uiUpperLimit,
                                     uint uiValue,
                                     byte ucLimitedCreditEnabled,
                                     out byte[] pucResponseData)
        {
            uint index = 0;
            pucResponseData = null;

            // Eighteen bytes hold the command, file number, comm setting, two access bytes, three
            // 4-byte values (lower limit, upper limit, initial value) and the limited-credit flag.
            byte[] buffer = new byte[18];
            buffer[index++] = 0xCC;
            buffer[index++] = ucFileNo;
            buffer[index++] = ucFileCommSettings;
            buffer[index++] = (byte)(((ucFileReadWriteAccessRights & 0x0f) << 4) + (ucFileChangeAccessRights & 0x0f));
            buffer[index++] = (byte)(((ucFileReadAccessRights & 0x0f) << 4) + (ucFileWriteAccessRights & 0x0f));
            // Each 32-bit value is sent low byte first. For example, 1000 (0x3E8) becomes E8 03 00
            // 00.
            buffer[index++] = (byte)(uiLowerLimit & 0xff);
            buffer[index++] = (byte)((uiLowerLimit & 0xff00) >> 8);
            buffer[index++] = (byte)((uiLowerLimit & 0xff0000) >> 16);
            buffer[index++] = (byte)((uiLowerLimit & 0xff000000) >> 24);
            buffer[index++] = (byte)(uiUpperLimit & 0xff);
            buffer[index++] = (byte)((uiUpperLimit & 0xff00) >> 8);
            buffer[index++] = (byte)((uiUpperLimit & 0xff0000) >> 16);
            buffer[index++] = (byte)((uiUpperLimit & 0xff000000) >> 24);
            buffer[index++] = (byte)(uiValue & 0xff);
            buffer[index++] = (byte)((uiValue & 0xff00) >> 8);
            buffer[index++] = (byte)((uiValue & 0xff0000) >> 16);
            buffer[index++] = (byte)((uiValue & 0xff000000) >> 24);
            buffer[index++] = ucLimitedCreditEnabled;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Create record file for linear records </summary>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="bWithISOFileID">Flag whether file is accessible via ISO-ID</param>
        /// <param name="uiISOFileID">ISO-ID of file (range is 0x00 - 0xFFFF)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="ucFileReadWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileChangeAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileReadAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="uiRecordSize">Must be set to the size of one record (3 bytes, LSB first)</param>
        /// <param name="uiMaxNoOfRecords">Number of records for the new file (3 bytes, LSB first, min. value is 0x000001)</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CreateLinearRecordFile(byte ucFileNo,
                                            bool bWithISOFileID,
                                            uint uiISOFileID,
                                            byte ucFileCommSettings,
                                            byte ucFileReadWriteAccessRights,
                                            byte ucFileChangeAccessRights,
                                            byte ucFileReadAccessRights,
                                            byte ucFileWriteAccessRights,
                                            uint uiRecordSize,
                                            uint uiMaxNoOfRecords,
                                            out byte[] pucResponseData)
        {
            uint index = 0;
            pucResponseData = null;

            byte[] buffer = null;
            if (bWithISOFileID)
            {
                // Thirteen bytes with the ISO ID, eleven without. The size is a record size of 3
                // bytes plus a maximum record count of 3 bytes, both low byte first.
                buffer = new byte[13];
            }
            else
            {
                buffer = new byte[11];
            }
            buffer[index++] = 0xC1;
            buffer[index++] = ucFileNo;
            if (bWithISOFileID)
            {
                buffer[index++] = (byte)(uiISOFileID & 0xff);
                buffer[index++] = (byte)((uiISOFileID & 0xff00) >> 8);
            }
            buffer[index++] = ucFileCommSettings;
            buffer[index++] = (byte)(((ucFileReadWriteAccessRights & 0x0f) << 4) + (ucFileChangeAccessRights & 0x0f));
            buffer[index++] = (byte)(((ucFileReadAccessRights & 0x0f) << 4) + (ucFileWriteAccessRights & 0x0f));
            // Record size and record count are each cut to 24 bits.
            buffer[index++] = (byte)(uiRecordSize & 0xff);
            buffer[index++] = (byte)((uiRecordSize & 0xff00) >> 8);
            buffer[index++] = (byte)((uiRecordSize & 0xff0000) >> 16);
            buffer[index++] = (byte)(uiMaxNoOfRecords & 0xff);
            buffer[index++] = (byte)((uiMaxNoOfRecords & 0xff00) >> 8);
            buffer[index++] = (byte)((uiMaxNoOfRecords & 0xff0000) >> 16);

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Create record file for cyclic records </summary>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="bWithISOFileID">Flag whether file is accessible via ISO-ID</param>
        /// <param name="uiISOFileID">ISO-ID of file (range is 0x00 - 0xFFFF)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="ucFileReadWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileChangeAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileReadAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="ucFileWriteAccessRights">Access rights for the file (set FDESF_ACCESS_RIGHTS_FREE for free access)</param>
        /// <param name="uiRecordSize">Must be set to the size of one record (3 bytes, LSB first)</param>
        /// <param name="uiMaxNoOfRecords">Number of records for the new file (3 bytes, LSB first, min. value is 0x000001)</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CreateCyclicRecordFile(byte ucFileNo,
                                            bool bWithISOFileID,
                                            uint uiISOFileID,
                                            byte ucFileCommSettings,
                                            byte ucFileReadWriteAccessRights,
                                            byte ucFileChangeAccessRights,
                                            byte ucFileReadAccessRights,
                                            byte ucFileWriteAccessRights,
                                            uint uiRecordSize,
                                            uint uiMaxNoOfRecords,
                                            out byte[] pucResponseData)
        {
            uint index = 0;
            pucResponseData = null;

            byte[] buffer = null;
            if (bWithISOFileID)
            {
                // This uses the same layout as the linear record file. Only the command byte
                // differs.
                buffer = new byte[13];
            }
            else
            {
                buffer = new byte[11];
            }
            buffer[index++] = 0xC0;
            buffer[index++] = ucFileNo;
            if (bWithISOFileID)
            {
                buffer[index++] = (byte)(uiISOFileID & 0xff);
                buffer[index++] = (byte)((uiISOFileID & 0xff00) >> 8);
            }
            buffer[index++] = ucFileCommSettings;
            buffer[index++] = (byte)(((ucFileReadWriteAccessRights & 0x0f) << 4) + (ucFileChangeAccessRights & 0x0f));
            buffer[index++] = (byte)(((ucFileReadAccessRights & 0x0f) << 4) + (ucFileWriteAccessRights & 0x0f));
            buffer[index++] = (byte)(uiRecordSize & 0xff);
            buffer[index++] = (byte)((uiRecordSize & 0xff00) >> 8);
            buffer[index++] = (byte)((uiRecordSize & 0xff0000) >> 16);
            buffer[index++] = (byte)(uiMaxNoOfRecords & 0xff);
            buffer[index++] = (byte)((uiMaxNoOfRecords & 0xff00) >> 8);
            buffer[index++] = (byte)((uiMaxNoOfRecords & 0xff0000) >> 16);

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Deletes a file defined in an application (by file number) </summary>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int DeleteFile(byte ucFileNo,
                                out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[2];
            buffer[0] = 0xDF;
            buffer[1] = ucFileNo;

            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Get list of currently active file IDs </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int GetISOFileIDs(out byte[] pucResponseData)
        {
            pucResponseData = null;
            // ISO file IDs are collected across frames by the same helper.
            return ExeApduResponseLoop(0x61, out pucResponseData);
        }


        /// <summary> Read data from a standard or backup file </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Must be set to the same communication settings as used for file create command</param>
        /// <param name="uiFileOffset">Read offset</param>
        /// <param name="uiFileLen">Number of bytes to read</param>
        /// <param name="pucFileData">(out) Data to be read</param>
        /// <returns>Error code</returns>
        internal int ReadStandardData(uint uiApplicationID,
                                      byte ucReaderKeyIndex,
                                      byte ucDESFireKeyNo,
                                      byte ucFileNo,
                                      byte ucFileCommSettings,
                                      uint uiFileOffset,
                                      uint uiFileLen,
                                      out byte[] pucFileData)
        {
            pucFileData = null;

            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0xBD);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            parent.iscReader.SetData("03 10 41 09 03 00 00", uiFileOffset);
            parent.iscReader.SetData("03 10 41 12 03 00 00", uiFileLen);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                // Allocate memory for read data
                pucFileData = new byte[uiFileLen];
                // Read data
                parent.iscReader.GetTableDataAddressed((int)parent.tabItem.tabIndex,
                                                       FedmIscReaderConst.ISO_TABLE,
                                                       FedmIscReaderConst.DATA_RxDB, 0, (int)uiFileLen, out pucFileData);
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Write data to a standard or backup file </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Must be set to the same communication settings as used for file create command</param>
        /// <param name="uiFileOffset">Write file offset</param>
        /// <param name="uiFileLen">Number of bytes to write</param>
        /// <param name="pucFileData">(in) Data to be written</param>
        /// <returns>Error code</returns>
        internal int WriteStandardData(uint uiApplicationID,
                                       byte ucReaderKeyIndex,
                                       byte ucDESFireKeyNo,
                                       byte ucFileNo,
                                       byte ucFileCommSettings,
                                       uint uiFileOffset,
                                       uint uiFileLen,
                                       byte[] pucFileData)
        {
            // The offset plus the length must fit into the transmit data buffer of the tag item.
            // Otherwise -104 is returned before any parameter is written.
            if (uiFileOffset + uiFileLen > (uint)parent.tabItem.txPubData.Length)
            {
                return -104;
            }
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x3D);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            parent.iscReader.SetData("03 10 41 09 03 00 00", uiFileOffset);
            parent.iscReader.SetData("03 10 41 12 03 00 00", uiFileLen);
            // The write data goes into the tag table's transmit area before the protocol is sent,
            // so the card receives it in the same exchange.
            parent.iscReader.SetTableDataAddressed((int)parent.tabItem.tabIndex,
                                                   FedmIscReaderConst.ISO_TABLE,
                                                   FedmIscReaderConst.DATA_TxDB, 0, (int)uiFileLen, pucFileData);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Get value from a value file </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Must be set to the same communication settings as used for file create command</param>
        /// <param name="uiValue">(out) Value from the file</param>
        /// <returns>Error code</returns>
        internal int GetValue(uint uiApplicationID,
                              byte ucReaderKeyIndex,
                              byte ucDESFireKeyNo,
                              byte ucFileNo,
                              byte ucFileCommSettings,
                              out uint uiValue)
        {
            uiValue = 0;

            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x6C);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                // The value (low byte first) is read from the tag's receive data into the tag item
                // after a successful exchange. On error the out value stays 0.
                parent.iscReader.GetTableDataAddressed((int)parent.tabItem.tabIndex, FedmIscReaderConst.ISO_TABLE, FedmIscReaderConst.DATA_RxDB, 0, 4, out byte[] value);
                uiValue = parent.tabItem.DESFire_Value = (uint)(value[0] | value[1] << 8 | value[2] << 16 | value[3] << 24);
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Credit a value in a value file. Wherether the value is first stored in the transaction buffer or directly to the value file depends on the parameter ucFileCommSettings. </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="uiCreditValue">Value to be credited to the value file</param>
        /// <returns>Error code</returns>
        internal int Credit(uint uiApplicationID,
                            byte ucReaderKeyIndex,
                            byte ucDESFireKeyNo,
                            byte ucFileNo,
                            byte ucFileCommSettings,
                            uint uiCreditValue)
        {
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x0C);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            // The amount goes out as a 4-byte field. Whether it is staged in a transaction depends
            // on the comm setting passed in.
            parent.iscReader.SetData("03 10 41 24 04 00 00", uiCreditValue);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Debit a value from a value file. Wherether the value is first stored in the transaction buffer or directly to the value file depends on the parameter ucFileCommSettings. </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="uiDebitValue">Value to be debited from the value file</param>
        /// <returns>Error code</returns>
        internal int Debit(uint uiApplicationID,
                           byte ucReaderKeyIndex,
                           byte ucDESFireKeyNo,
                           byte ucFileNo,
                           byte ucFileCommSettings,
                           uint uiDebitValue)
        {
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0xDC);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            // Debit uses the same field layout as credit. Only the command byte differs.
            parent.iscReader.SetData("03 10 41 24 04 00 00", uiDebitValue);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Limited credit to a value file </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <param name="uiCreditValue">Value to be credited to the value file with limited credit</param>
        /// <returns>Error code</returns>
        internal int LimitedCredit(uint uiApplicationID,
                                   byte ucReaderKeyIndex,
                                   byte ucDESFireKeyNo,
                                   byte ucFileNo,
                                   byte ucFileCommSettings,
                                   uint uiCreditValue)
        {
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x1C);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            // Limited credit uses the same layout as credit. Only the command byte differs.
            parent.iscReader.SetData("03 10 41 24 04 00 00", uiCreditValue);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Write one record to a record file </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Must be set to the same communication settings as used for file create command</param>
        /// <param name="uiFileOffset">Write file offset</param>
        /// <param name="uiRecordLen">Length of the record to be written</param>
        /// <param name="pucRecordData">(in) Record data to be sent to the tag</param>
        /// <returns>Error code</returns>
        internal int WriteRecord(uint uiApplicationID,
                                 byte ucReaderKeyIndex,
                                 byte ucDESFireKeyNo,
                                 byte ucFileNo,
                                 byte ucFileCommSettings,
                                 uint uiFileOffset,
                                 uint uiRecordLen,
                                 byte[] pucRecordData)
        {
            // The same bound as in WriteStandardData applies to offset plus record length against
            // the transmit buffer.
            if (uiFileOffset + uiRecordLen > (uint)parent.tabItem.txPubData.Length)
            {
                return -104;
            }
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0x3B);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            parent.iscReader.SetData("03 10 41 09 03 00 00", uiFileOffset);
            parent.iscReader.SetData("03 10 41 12 03 00 00", uiRecordLen);
            // The record bytes are staged in the transmit area before sending, just as for
            // standard data.
            parent.iscReader.SetTableDataAddressed((int)parent.tabItem.tabIndex,
                                                   FedmIscReaderConst.ISO_TABLE,
                                                   FedmIscReaderConst.DATA_TxDB, 0, (int)uiRecordLen, pucRecordData);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Read one or more records from a record file</summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Must be set to the same communication settings as used for file create command</param>
        /// <param name="uiRecordOffset">Offset to the first record to be read; this differs depending on file type as follows: [Cyclic record file] 0 = latest written record, 1 = previous record, 2 = next older record... [Linear record file] Record index value, starting from 0.</param>
        /// <param name="uiNoOfRecords">Number of records to be read</param>
        /// <param name="uiRecordSize">Size of one record to be read</param>
        /// <param name="pucRecordData">(out) Record data</param>
        /// <returns>Error code</returns>
        internal int ReadRecords(uint uiApplicationID,
                                 byte ucReaderKeyIndex,
                                 byte ucDESFireKeyNo,
                                 byte ucFileNo,
                                 byte ucFileCommSettings,
                                 uint uiRecordOffset,
                                 uint uiNoOfRecords,
                                 uint uiRecordSize,
                                 out byte[] pucRecordData)
        {
            pucRecordData = null;
            // The total read length is the record count times the record size. For example, 4
            // records of 16 bytes need 64 bytes of receive buffer. A larger total returns -104.
            if (uiNoOfRecords * uiRecordSize > (uint)parent.tabItem.rxPubData.Length)
            {
                return -104;
            }
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0xBB);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);
            // The record offset, count and size are each written as 3-byte fields.
            parent.iscReader.SetData("03 10 41 15 03 00 00", uiRecordOffset);
            parent.iscReader.SetData("03 10 41 18 03 00 00", uiNoOfRecords);
            parent.iscReader.SetData("03 10 41 21 03 00 00", uiRecordSize);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                // Allocate memory for read data
                pucRecordData = new byte[uiNoOfRecords * uiRecordSize];
                // Read data
                parent.iscReader.GetTableDataAddressed((int)parent.tabItem.tabIndex,
                                                       FedmIscReaderConst.ISO_TABLE,
                                                       FedmIscReaderConst.DATA_RxDB,
                                                       0,
                                                       (int)(uiNoOfRecords * uiRecordSize),
                                                       out pucRecordData);

                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Clear all records in a record file </summary>
        /// <param name="uiApplicationID">Application ID</param>
        /// <param name="ucReaderKeyIndex">Index of key in authenticate module</param>
        /// <param name="ucDESFireKeyNo">Number of key in transponder</param>
        /// <param name="ucFileNo">File number (range is 0x00 - 0x1F)</param>
        /// <param name="ucFileCommSettings">Communication settings for the file</param>
        /// <returns>Error code</returns>
        internal int ClearRecordFile(uint uiApplicationID,
                                     byte ucReaderKeyIndex,
                                     byte ucDESFireKeyNo,
                                     byte ucFileNo,
                                     byte ucFileCommSettings)
        {
            uint temp = 0;
            temp |= (((uiApplicationID) & 0xFF) << 16);
            temp |= ((uiApplicationID) & 0xFF00);
            temp |= (((uiApplicationID) & 0xFF0000) >> 16);

            //Input
            parent.iscReader.SetData("03 10 41 00 01 00 00", (byte)0xEB);
            parent.iscReader.SetData("03 10 41 01 01 00 00", (byte)0); // #define FOPT_NEW_DEF_TEMP_TAB 0 /* New Table definition, Delete all existing tables */
            parent.iscReader.SetData("03 10 41 02 03 00 00", temp);	// Application ID
            parent.iscReader.SetData("03 10 41 05 01 00 00", ucReaderKeyIndex);
            parent.iscReader.SetData("03 10 41 06 01 00 00", ucDESFireKeyNo);
            parent.iscReader.SetData("03 10 41 07 01 00 00", ucFileNo);
            parent.iscReader.SetData("03 10 41 08 01 00 00", ucFileCommSettings);

            int err = parent.iscReader.SendProtocol((byte)0xC1);	// ISC.ISO14443-4-A
            if (err == 0)
            {
                m_ucErrorSource = 0;	// Reader error !
                m_uiErrorCode = 0u;		// No error
            }
            else if (err == 151)	// Transponder error
            {
                parent.iscReader.GetData("03 10 44 00 01 00 00", out this.m_ucErrorSource);
                parent.iscReader.GetData("03 10 44 01 02 00 00", out this.m_uiErrorCode);
            }
            return err;
        }


        /// <summary> Commit transaction started with credit, debit, limitedcredit or writerecords </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int CommitTransaction(out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[1];
            // This finalizes changes that credit, debit, limited credit or record writes have
            // staged.
            buffer[0] = 0xC7;

            // Single-byte raw card commands are sent through Apdu, and the card's reply is passed
            // back unchanged.
            return parent.Apdu(buffer, out pucResponseData);
        }


        /// <summary> Abort transaction started with credit, debit, limitedcredit or writerecords </summary>
        /// <param name="pucResponseData">(out) Response data according to data sheet</param>
        /// <returns>Error code</returns>
        internal int AbortTransaction(out byte[] pucResponseData)
        {
            pucResponseData = null;

            byte[] buffer = new byte[1];
            // This discards the staged changes instead of committing them.
            buffer[0] = 0xA7;

            return parent.Apdu(buffer, out pucResponseData);
        }

        #endregion


        #region Private
        /// <summary>
        /// Sends a one-byte card command and gathers a reply that may come in several frames. The
        /// result holds the final status byte at index 0, followed by the data bytes of all frames
        /// in order.
        /// </summary>
        private int ExeApduResponseLoop(byte CommandByte, out byte[] pucResponseData)
        {
            #region Variables
            int err = 0;
            // Index 0 of the result is kept for the final status byte, so gathered data starts at
            // 1.
            int startIndex = 1;
            // This buffer is replaced by the reply from the first Apdu call. The preallocation
            // only sets its starting value.
            byte[] basisData = new byte[2048];
            // The gathered data of all frames must fit in 2047 bytes after the reserved status
            // slot.
            byte[] response = new byte[2048];
            pucResponseData = null;
            #endregion


            byte[] buffer = new byte[1];
            buffer[0] = CommandByte;
            // If the first exchange fails, the method returns its error at once and leaves the out
            // array null.
            err = parent.Apdu(buffer, out basisData);
            if (err != 0)
            {
                return err;
            }
            int len = basisData.Length;

            // A first byte of 0xAF means the card has more data. The loop strips that status byte,
            // appends the rest and asks for the next frame with a bare 0xAF command.
            while ((len > 0) && (basisData[0] == 0xAF))
            {
                // Each frame contributes len - 1 bytes. For example, frames of 8, 8 and 5 bytes
                // add 7, 7 and 4 bytes, so startIndex goes from 1 to 8, then 15, then 19.
                Array.Copy(basisData, 1, response, startIndex, len - 1);
                startIndex += len - 1;
                buffer[0] = 0xAF;
                // An error on any follow-up frame aborts the loop. Data already gathered is
                // discarded, and the out array stays null.
                err = parent.Apdu(buffer, out basisData);
                if (err != 0)
                {
                    return err;
                }
                len = basisData.Length;
            }
            // The last frame, whose status is not 0xAF, also carries data after its status byte,
            // so it is appended the same way.
            if (len > 0)
            {
                Array.Copy(basisData, 1, response, startIndex, len - 1);
                startIndex += len - 1;
            }

            // The length is one status byte plus all data bytes. With the example frames above,
            // the result is 19 bytes long.
            pucResponseData = new byte[startIndex];
            // The status of the last frame is kept, not 0xAF, so the caller sees how the exchange
            // ended.
            pucResponseData[0] = basisData[0];
            Array.Copy(response, 1, pucResponseData, 1, startIndex - 1);
            return err;
        }


        /// <summary>
        /// Converts a string of hex digit pairs into bytes, two characters per byte, and writes
        /// from index 0 of the given array. For example, "0A1B" gives 0x0A and 0x1B. A string with
        /// an odd length makes Substring throw on the last pair.
        /// </summary>
        private void GetByteArray(string strHexValue, ref byte[] ByteArray)
        {
            int index = 0;
            for (int i = 0; i < strHexValue.Length; i += 2)
            {
                string s = strHexValue.Substring(i, 2);
                // Convert.ToByte with base 16 throws on any character that is not a hex digit.
                ByteArray[index] = Convert.ToByte(s, 16);
                index++;
            }
        }
        #endregion

        #endregion
    }

    #endregion
}
