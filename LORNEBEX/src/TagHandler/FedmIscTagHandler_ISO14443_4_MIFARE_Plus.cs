using System;

namespace LORNEBEX.TagHandler
{
    //<summary>
    //Represents the tag handler for the ISO 14443-4 type A MIFARE Plus tag.
    //</summary>
    //<remarks>
    //Own functions of this tag handler are:
    //<ul>
    //<li>FirstAuthent()</li>
    //<li>FollowingAuthent()</li>
    //</ul>
    //All tag handler methods are to be seen separate from the communication history!
    //</remarks>
    public class FedmIscTagHandler_ISO14443_4_MIFARE_Plus : FedmIscTagHandler_ISO14443_4
    {
        //Variables.
        internal byte m_ucErrorSource;
        /// <summary>
        /// Both error fields keep the values from the last authentication that returned 0 or 151;
        /// any other status leaves them as they were.
        /// </summary>
        internal uint m_uiErrorCode;

        public FedmIscTagHandler_ISO14443_4_MIFARE_Plus(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_4, tabItem)
        {
            this.tagName = "ISO 14443-4 Type A : MIFARE Plus";
            // Init runs after the base constructor so the error fields start at zero for a new
            // handler.
            Init();
        }

        internal FedmIscTagHandler_ISO14443_4_MIFARE_Plus(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 14443-4 Type A : MIFARE Plus";
            Init();
        }

        //<summary>
        //Initialization of all variables.
        //</summary>
        public override void Init()
        {
            // The base state is reset first, then this class's own error fields.
            base.Init();

            m_ucErrorSource = 0;
            m_uiErrorCode = 0;
        }

        //<summary>
        //Error source reported by the reader after a failed authentication.
        //</summary>
        public byte GetErrorSource()
        {
            return m_ucErrorSource;
        }

        //<summary>
        //Error code reported by the reader after a failed authentication.
        //</summary>
        public uint GetErrorCode()
        {
            return m_uiErrorCode;
        }

        //<summary>
        //Starts the first authentication process with the tag.
        //</summary>
        //<param name="uiAesKeyBlockNumber">Block number of the AES key.</param>
        //<param name="pucPcdCap2">Reader capabilities.</param>
        //<param name="ucReaderKeyIndex">Reader key index.</param>
        public int FirstAuthent(uint uiAesKeyBlockNumber, byte[] pucPcdCap2, byte ucReaderKeyIndex)
        {
            //Set command and parameters.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)112);
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0); //"03 10 45 01 01 00 00".
            iscReader.SetData("03 10 45 03 02 00 00", uiAesKeyBlockNumber);
            // The length is written before the capability bytes; an empty array sends only a zero
            // length, and a null array throws here before anything is sent.
            iscReader.SetData("03 10 45 05 01 00 00", (long)pucPcdCap2.Length);
            if (pucPcdCap2.Length > 0)
                iscReader.SetData("03 10 45 06 06 00 00", pucPcdCap2);
            iscReader.SetData("03 10 45 02 01 00 00", ucReaderKeyIndex);

            //Perform the command and check the result.
            int iRet = iscReader.SendProtocol((byte)194);
            // Only success clears the error fields and only status 151 loads them, so after other
            // failures GetErrorSource and GetErrorCode still report an earlier result.
            if (iRet == 0)
            {
                //Return no error.
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (iRet == 151)
            {
                //Return current protocol stack error.
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return iRet;
        }

        //<summary>
        //Starts a following authentication process with the tag.
        //</summary>
        //<param name="uiAesKeyBlockNumber">Block number of the AES key.</param>
        //<param name="ucReaderKeyIndex">Reader key index.</param>
        public int FollowingAuthent(uint uiAesKeyBlockNumber, byte ucReaderKeyIndex)
        {
            //Set command and parameters.
            iscReader.SetData("03 10 45 00 01 00 00", (byte)118);
            // This follow-up authentication sends no reader capabilities, unlike FirstAuthent, and
            // otherwise fills the same fields.
            iscReader.SetData("03 10 45 01 01 00 00", (byte)0);    //"03 10 45 01 01 00 00".
            iscReader.SetData("03 10 45 03 02 00 00", uiAesKeyBlockNumber);
            iscReader.SetData("03 10 45 02 01 00 00", ucReaderKeyIndex);

            //Perform the command and check the result.
            int iRet = iscReader.SendProtocol((byte)194);
            if (iRet == 0)
            {
                //Return no error.
                m_ucErrorSource = 0;
                m_uiErrorCode = 0;
            }
            else if (iRet == 151)
            {
                //Return current protocol stack error.
                iscReader.GetData("03 10 47 00 01 00 00", out m_ucErrorSource);
                iscReader.GetData("03 10 47 01 02 00 00", out m_uiErrorCode);
            }

            return iRet;
        }
    }
}
