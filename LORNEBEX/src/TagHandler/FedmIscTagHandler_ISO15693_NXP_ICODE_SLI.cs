namespace LORNEBEX.TagHandler
{
    //<summary>
    //Represents the tag handler for the ISO 15693 : NXP : I-Code SLI tag.
    //</summary>
    //<remarks>
    //Own functions of this tag handler are:
    //<ul>
    //<li>SetEAS()</li>
    //<li>ResetEAS()</li>
    //<li>LockEAS()</li>
    //<li>EASAlarm()</li>
    //</ul>
    //All tag handler methods are to be seen seperate from the communication history!
    //</remarks>
    public class FedmIscTagHandler_ISO15693_NXP_ICODE_SLI : FedmIscTagHandler_ISO15693_NXP
    {
        /// <summary>
        /// Default handler type for this tag; a subclass passes its own through the internal
        /// constructor.
        /// </summary>
        public FedmIscTagHandler_ISO15693_NXP_ICODE_SLI(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_NXP_ICODE_SLI, tabItem)
        {
            this.tagName = "ISO 15693 : NXP I-Code SLI";
        }

        internal FedmIscTagHandler_ISO15693_NXP_ICODE_SLI(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 15693 : NXP I-Code SLI";
        }

        //<summary>
        //This command switches the EAS-feature to the state ON.
        //</summary>
        public int SetEAS()
        {
            // The command byte is written at the start and again after selection; both writes set
            // the same value, so the final state of the field does not depend on the selection
            // branch.
            int iRet;

            //Send command "ISO 15693 : NXP : I-Code SLI : SetEAS".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)162);

            //Additional data.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0); //"03 10 11 01 01 00 00"

            //Transponder selection.
            if (nonAddressedMode)
            {
                //Non addressed mode.
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            }
            else
            {
                // In addressed mode the UID of this table item is sent; selected and non-addressed
                // modes leave the UID field untouched.
                if (tabItem.isSelected)
                {
                    //Selected mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
                }
                else
                {
                    //Addressed mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)1);

                    //Define UID.
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid);
                }
            }

            //Send command "SetEAS".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)162);

            //Set Length (DataField).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)4);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            // The status from SendProtocol is passed straight back to the caller.
            return iRet;
        }

        //<summary>
        //This command switches the EAS to the state OFF.
        //</summary>
        public int ResetEAS()
        {
            // ResetEAS follows the same steps as SetEAS, with a different command byte.
            int iRet;

            //Send command "ISO 15693 : NXP : I-Code SLI : ResetEAS".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)163);

            //Additional data.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0); //"03 10 11 01 01 00 00"

            //Transponder selection.
            if (nonAddressedMode)
            {
                //Non addressed mode.
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            }
            else
            {
                if (tabItem.isSelected)
                {
                    //Selected mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
                }
                else
                {
                    //Addressed mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)1);

                    //Define UID.
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid);
                }
            }

            //Send command "ResetEAS".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)163);

            //Set Length (DataField).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)4);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }

        //<summary>
        //This command locks the EAS to the current state and forbits all futher switching.
        //</summary>
        public int LockEAS()
        {
            // Once this succeeds the tag refuses further EAS switching, so the call cannot be
            // undone from this handler.
            int iRet;

            //Send command "ISO 15693 : NXP : I-Code SLI : LockEAS".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)164);

            //Additional data.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0); //"03 10 11 01 01 00 00"

            //Transponder selection.
            if (nonAddressedMode)
            {
                //Non addressed mode.
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            }
            else
            {
                if (tabItem.isSelected)
                {
                    //Selected mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
                }
                else
                {
                    //Addressed mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)1);

                    //Define UID.
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid);
                }
            }

            //Send command "LockEAS".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)164);

            //Set Length (DataField).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)4);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }

        //<summary>
        //This command switches the EAS according to the EASCfg in memory block EF_0.
        //</summary>
        public int EASAlarm()
        {
            // EASAlarm sends no switching state of its own; the tag uses the EAS configuration
            // stored in its memory.
            int iRet;

            //Send command "ISO 15693 : NXP : I-Code SLI : EASAlarm".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)165);

            //Additional data.
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0); //"03 10 11 01 01 00 00"

            //Transponder selection.
            if (nonAddressedMode)
            {
                //Non addressed mode.
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0);
            }
            else
            {
                if (tabItem.isSelected)
                {
                    //Selected mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)2);
                }
                else
                {
                    //Addressed mode.
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)1);

                    //Define UID.
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid);
                }
            }

            //Send command "EASAlarm".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)165);

            //Set Length (DataField).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)4);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }
    }
}
