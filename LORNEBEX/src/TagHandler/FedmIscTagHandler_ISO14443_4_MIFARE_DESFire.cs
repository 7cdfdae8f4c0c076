/*
 * Each public DESFire command is a one-line call on a private impl object, built in both
 * constructors with this handler passed in. Return codes and out buffers come back from impl
 * unchanged, so error handling and data formats are decided there, not here. This class keeps no
 * command state of its own; the error source and code are read straight from impl's fields. Init
 * reaches impl as well, but only once impl exists.
 */
namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Handler for ISO 14443-4 MIFARE DESFire tags. Every tag command is carried out by
    /// FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1; this class hands the public calls on to it.
    /// </summary>
    public class FedmIscTagHandler_ISO14443_4_MIFARE_DESFire : FedmIscTagHandler_ISO14443_4
    {
        /// <summary>
        /// Assigned only in the two constructors and shared by every method. Because of this, the
        /// error getters read from the same object that ran the last command.
        /// </summary>
        private FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1 impl;

        /// <summary>
        /// Fixes the handler type to TYPE_ISO14443_4_MIFARE_DESFIRE. impl is created only after the
        /// base constructor has returned.
        /// </summary>
        public FedmIscTagHandler_ISO14443_4_MIFARE_DESFire(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4_MIFARE_DESFIRE, tabItem)
        {
            tagName = "ISO 14443-4 Type A : MIFARE DESFire";
            impl = new FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1(this);
        }

        /// <summary>
        /// The caller chooses the handler type, so code in this assembly can build a DESFire
        /// handler under another type value and still get the same name and impl. Any change to the
        /// setup must be made in both constructors.
        /// </summary>
        internal FedmIscTagHandler_ISO14443_4_MIFARE_DESFire(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            tagName = "ISO 14443-4 Type A : MIFARE DESFire";
            impl = new FedmIscTagHandler_ISO14443_4_MIFARE_DESFire_Impl_C1(this);
        }

        /// <summary>
        /// The base constructor calls Init before impl exists; impl clears its own state when it is made.
        /// </summary>
        public override void Init()
        {
            // The base state is reset first, then impl's own state.
            base.Init();
            // While the base constructor runs, this override is reached with impl still null;
            // without the check, construction would throw NullReferenceException.
            if (impl != null)
                impl.Init();
        }

        /// <summary>
        /// Error source of the last DESFire command, as reported by the reader.
        /// </summary>
        public byte GetErrorSource()
        {
            // Read live from impl, not saved per command. Any later call overwrites it, so read
            // the source and code right after the command being examined.
            return impl.m_ucErrorSource;
        }

        /// <summary>
        /// Error code of the last DESFire command, as reported by the reader.
        /// </summary>
        public uint GetErrorCode()
        {
            return impl.m_uiErrorCode;
        }

        /// <summary>
        /// The application ID, ucReaderKeyIndex and ucDESFireKeyNo are passed on as given; this
        /// class checks none of them.
        /// </summary>
        public int Authenticate(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo)
        {
            return impl.Authenticate(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo);
        }

        /// <summary>
        /// ucNewKeySettings goes on as one raw byte; no bits are checked or combined here.
        /// </summary>
        public int ChangeKeySettings(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucNewKeySettings)
        {
            return impl.ChangeKeySettings(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucNewKeySettings);
        }

        public int GetKeySettings(out byte[] pucResponseData)
        {
            return impl.GetKeySettings(out pucResponseData);
        }

        /// <summary>
        /// ucDESFireKeyNo and ucKeyNoToBeChanged are both bytes, so swapping them still compiles.
        /// sOldKey and sNewKey are passed as strings with no conversion here.
        /// </summary>
        public int ChangeKey(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucKeyNoToBeChanged, byte ucAESNewKeyVersion, string sOldKey, string sNewKey)
        {
            return impl.ChangeKey(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucKeyNoToBeChanged, ucAESNewKeyVersion, sOldKey, sNewKey);
        }

        public int GetKeyVersion(byte ucDESFireKeyNo, out byte[] pucResponseData)
        {
            return impl.GetKeyVersion(ucDESFireKeyNo, out pucResponseData);
        }

        /// <summary>
        /// The two key setting bytes, uiISOFileID and sDFName travel unchecked; the reply comes
        /// back in pucResponseData.
        /// </summary>
        public int CreateApplication(uint uiApplicationID, byte ucKeySetting1, byte ucKeySetting2, uint uiISOFileID, string sDFName, out byte[] pucResponseData)
        {
            return impl.CreateApplication(uiApplicationID, ucKeySetting1, ucKeySetting2, uiISOFileID, sDFName, out pucResponseData);
        }

        public int DeleteApplication(uint uiApplicationID, out byte[] pucResponseData)
        {
            return impl.DeleteApplication(uiApplicationID, out pucResponseData);
        }

        public int GetApplicationIDs(out byte[] pucResponseData)
        {
            return impl.GetApplicationIDs(out pucResponseData);
        }

        public int FreeMemory(out byte[] pucResponseData)
        {
            return impl.FreeMemory(out pucResponseData);
        }

        public int GetDFNames(out byte[] pucResponseData)
        {
            return impl.GetDFNames(out pucResponseData);
        }

        public int SelectApplication(uint uiApplicationID, out byte[] pucResponseData)
        {
            return impl.SelectApplication(uiApplicationID, out pucResponseData);
        }

        public int FormatPICC(out byte[] pucResponseData)
        {
            return impl.FormatPICC(out pucResponseData);
        }

        public int GetVersion(out byte[] pucResponseData)
        {
            return impl.GetVersion(out pucResponseData);
        }

        public int GetCardUID(out byte[] pucResponseData)
        {
            return impl.GetCardUID(out pucResponseData);
        }

        /// <summary>
        /// This is the one command that takes a caller-built request buffer; its contents are
        /// neither built nor checked in this class.
        /// </summary>
        public int SetConfiguration(byte[] pucRequestData, out byte[] pucResponseData)
        {
            return impl.SetConfiguration(pucRequestData, out pucResponseData);
        }

        /// <summary>
        /// After ucFileNo come five bytes in the order comm settings, read-write, change, read and
        /// write rights. Since all are bytes, a wrong order compiles and silently sets other
        /// rights.
        /// </summary>
        public int ChangeFileSettings(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucNewFileCommSettings, byte ucNewFileReadWriteAccessRights, byte ucNewFileChangeAccessRights, byte ucNewFileReadAccessRights, byte ucNewFileWriteAccessRights)
        {
            return impl.ChangeFileSettings(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucNewFileCommSettings, ucNewFileReadWriteAccessRights, ucNewFileChangeAccessRights, ucNewFileReadAccessRights, ucNewFileWriteAccessRights);
        }

        public int GetFileIDs(out byte[] pucResponseData)
        {
            return impl.GetFileIDs(out pucResponseData);
        }

        public int GetFileSettings(byte ucFileNo, out byte[] pucResponseData)
        {
            return impl.GetFileSettings(ucFileNo, out pucResponseData);
        }

        /// <summary>
        /// This has the same parameter list as CreateBackupDataFile, so calling the wrong one
        /// compiles and creates the other file kind. bWithISOFileID is passed next to uiISOFileID.
        /// </summary>
        public int CreateStdDataFile(byte ucFileNo, bool bWithISOFileID, uint uiISOFileID, byte ucFileCommSettings, byte ucFileReadWriteAccessRights, byte ucFileChangeAccessRights, byte ucFileReadAccessRights, byte ucFileWriteAccessRights, uint uiFileSize, out byte[] pucResponseData)
        {
            return impl.CreateStdDataFile(ucFileNo, bWithISOFileID, uiISOFileID, ucFileCommSettings, ucFileReadWriteAccessRights, ucFileChangeAccessRights, ucFileReadAccessRights, ucFileWriteAccessRights, uiFileSize, out pucResponseData);
        }

        public int CreateBackupDataFile(byte ucFileNo, bool bWithISOFileID, uint uiISOFileID, byte ucFileCommSettings, byte ucFileReadWriteAccessRights, byte ucFileChangeAccessRights, byte ucFileReadAccessRights, byte ucFileWriteAccessRights, uint uiFileSize, out byte[] pucResponseData)
        {
            return impl.CreateBackupDataFile(ucFileNo, bWithISOFileID, uiISOFileID, ucFileCommSettings, ucFileReadWriteAccessRights, ucFileChangeAccessRights, ucFileReadAccessRights, ucFileWriteAccessRights, uiFileSize, out pucResponseData);
        }

        /// <summary>
        /// Unlike the other create calls, this one has no ISO file ID pair. The limits and the
        /// starting value are uint, and ucLimitedCreditEnabled is a byte, not a bool.
        /// </summary>
        public int CreateValueFile(byte ucFileNo, byte ucFileCommSettings, byte ucFileReadWriteAccessRights, byte ucFileChangeAccessRights, byte ucFileReadAccessRights, byte ucFileWriteAccessRights, uint uiLowerLimit, uint uiUpperLimit, uint uiValue, byte ucLimitedCreditEnabled, out byte[] pucResponseData)
        {
            return impl.CreateValueFile(ucFileNo, ucFileCommSettings, ucFileReadWriteAccessRights, ucFileChangeAccessRights, ucFileReadAccessRights, ucFileWriteAccessRights, uiLowerLimit, uiUpperLimit, uiValue, ucLimitedCreditEnabled, out pucResponseData);
        }

        /// <summary>
        /// This shares its parameter list with CreateCyclicRecordFile, so the wrong choice is not
        /// caught at compile time. The file is sized by uiRecordSize and uiMaxNoOfRecords.
        /// </summary>
        public int CreateLinearRecordFile(byte ucFileNo, bool bWithISOFileID, uint uiISOFileID, byte ucFileCommSettings, byte ucFileReadWriteAccessRights, byte ucFileChangeAccessRights, byte ucFileReadAccessRights, byte ucFileWriteAccessRights, uint uiRecordSize, uint uiMaxNoOfRecords, out byte[] pucResponseData)
        {
            return impl.CreateLinearRecordFile(ucFileNo, bWithISOFileID, uiISOFileID, ucFileCommSettings, ucFileReadWriteAccessRights, ucFileChangeAccessRights, ucFileReadAccessRights, ucFileWriteAccessRights, uiRecordSize, uiMaxNoOfRecords, out pucResponseData);
        }

        public int CreateCyclicRecordFile(byte ucFileNo, bool bWithISOFileID, uint uiISOFileID, byte ucFileCommSettings, byte ucFileReadWriteAccessRights, byte ucFileChangeAccessRights, byte ucFileReadAccessRights, byte ucFileWriteAccessRights, uint uiRecordSize, uint uiMaxNoOfRecords, out byte[] pucResponseData)
        {
            return impl.CreateCyclicRecordFile(ucFileNo, bWithISOFileID, uiISOFileID, ucFileCommSettings, ucFileReadWriteAccessRights, ucFileChangeAccessRights, ucFileReadAccessRights, ucFileWriteAccessRights, uiRecordSize, uiMaxNoOfRecords, out pucResponseData);
        }

        public int DeleteFile(byte ucFileNo, out byte[] pucResponseData)
        {
            return impl.DeleteFile(ucFileNo, out pucResponseData);
        }

        public int GetISOFileIDs(out byte[] pucResponseData)
        {
            return impl.GetISOFileIDs(out pucResponseData);
        }

        /// <summary>
        /// The offset and length are uint; pucFileData is whatever array impl hands back.
        /// </summary>
        public int ReadStandardData(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiFileOffset, uint uiFileLen, out byte[] pucFileData)
        {
            return impl.ReadStandardData(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiFileOffset, uiFileLen, out pucFileData);
        }

        /// <summary>
        /// uiFileLen is passed separately from pucFileData, and this class does not compare it with
        /// the array's length.
        /// </summary>
        public int WriteStandardData(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiFileOffset, uint uiFileLen, byte[] pucFileData)
        {
            return impl.WriteStandardData(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiFileOffset, uiFileLen, pucFileData);
        }

        /// <summary>
        /// The value comes back through the out uint; the int is only the result code.
        /// </summary>
        public int GetValue(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, out uint uiValue)
        {
            return impl.GetValue(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, out uiValue);
        }

        /// <summary>
        /// Credit, Debit and LimitedCredit share one parameter list with a uint amount, so a call
        /// to the wrong one compiles just as well.
        /// </summary>
        public int Credit(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiCreditValue)
        {
            return impl.Credit(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiCreditValue);
        }

        public int Debit(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiDebitValue)
        {
            return impl.Debit(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiDebitValue);
        }

        public int LimitedCredit(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiCreditValue)
        {
            return impl.LimitedCredit(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiCreditValue);
        }

        /// <summary>
        /// uiRecordLen is passed beside pucRecordData and is not compared with its length here.
        /// </summary>
        public int WriteRecord(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiFileOffset, uint uiRecordLen, byte[] pucRecordData)
        {
            return impl.WriteRecord(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiFileOffset, uiRecordLen, pucRecordData);
        }

        /// <summary>
        /// uiRecordOffset, uiNoOfRecords and uiRecordSize go on unchecked; the size of the returned
        /// buffer is decided by impl.
        /// </summary>
        public int ReadRecords(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings, uint uiRecordOffset, uint uiNoOfRecords, uint uiRecordSize, out byte[] pucRecordData)
        {
            return impl.ReadRecords(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings, uiRecordOffset, uiNoOfRecords, uiRecordSize, out pucRecordData);
        }

        /// <summary>
        /// This returns only a result code, with no response buffer.
        /// </summary>
        public int ClearRecordFile(uint uiApplicationID, byte ucReaderKeyIndex, byte ucDESFireKeyNo, byte ucFileNo, byte ucFileCommSettings)
        {
            return impl.ClearRecordFile(uiApplicationID, ucReaderKeyIndex, ucDESFireKeyNo, ucFileNo, ucFileCommSettings);
        }

        /// <summary>
        /// Commit and abort take no input; the reader's reply comes back in pucResponseData.
        /// </summary>
        public int CommitTransaction(out byte[] pucResponseData)
        {
            return impl.CommitTransaction(out pucResponseData);
        }

        public int AbortTransaction(out byte[] pucResponseData)
        {
            return impl.AbortTransaction(out pucResponseData);
        }
    }
}
