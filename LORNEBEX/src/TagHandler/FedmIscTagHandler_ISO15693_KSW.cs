using System;

namespace LORNEBEX.TagHandler
{
    //<summary>
    //This class simplifies the handling with ISO 15693 : KSW tags.
    //</summary>
    //<remarks>
    //Own functions of this tag handler are:
    //<ul>
    //<li>SetPassive()</li>
    //<li>SetLog()</li>
    //<li>GetLogStatus()</li>
    //<li>Built in Self Test</li>
    //<li>Lock() / Unlock() - Memory Access Control</li>
    //</ul>
    //All tag handler methods are to be seen separate from the communication history!
    //</remarks>
    public class FedmIscTagHandler_ISO15693_KSW : FedmIscTagHandler_ISO15693
    {
        /// <summary>
        /// The base receives this handler's type number; the internal constructor lets a subclass
        /// pass its own type instead.
        /// </summary>
        public FedmIscTagHandler_ISO15693_KSW(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO15693_KSW, tabItem)
        {
            this.tagName = "ISO 15693 : KSW";
        }

        internal FedmIscTagHandler_ISO15693_KSW(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem)
            : base(iscReader, tagHandlerType, tabItem)
        {
            this.tagName = "ISO 15693 : KSW";
        }

        //<summary>
        //Passivate Transponder.
        //</summary>
        public int SetPassive()
        {
            // Every method here stages its fields on the shared reader and then sends them, so
            // calls on one reader must not interleave between the first SetData and SendProtocol.
            int iRet;

            //Send command "SetPassive".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)160);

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
                // Selection is checked in order: non-addressed mode wins over a selected tag, and
                // only the addressed case writes the UID, so the UID field keeps whatever an
                // earlier call left there otherwise.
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

            //Set number of blocks to 23 (Log Memory and Log counters).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)23);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            // The reader's status code is returned unchanged; nothing here throws on a non-zero
            // status.
            return iRet;
        }

        //<summary>
        //Activate and set Log.
        //</summary>
        //<param name="LogFlags">Log Mode Control Flags (see LOG_CONTROL).</param>
        //<param name="LogPointer">Log Memory Pointer Value (0..2).</param>
        //<param name="LogPeriode">Log Time Period (5.. 86400).</param>
        //<param name="LogLimitLo">Lo-Limit of disable-range.</param>
        //<param name="LogLimitHi">Hi-Limit of disable-range.</param>
        public int SetLog(byte LogFlags, byte LogPointer, uint LogPeriode,
                          uint LogLimitLo, uint LogLimitHi)
        {
            // The five arguments are written as given; the ranges in the parameter notes are not
            // checked here, so out-of-range values reach the reader as they are.
            int iRet;

            //Send command "SetLog".
            iscReader.SetData("03 10 11 00 01 00 00", (byte)161);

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

            //Send Additional data to perform the SET_LOG command.
            iscReader.SetData("03 10 13 18 01 00 00", LogFlags);
            iscReader.SetData("03 10 13 19 01 00 00", LogPointer);
            // The period, low limit and high limit each go into a two-byte field, so a uint above
            // 65535 does not fit the field as declared.
            iscReader.SetData("03 10 13 24 02 00 00", LogPeriode);  //"03 10 13 24 02 00 00"
            iscReader.SetData("03 10 13 20 02 00 00", LogLimitLo);  //"03 10 13 20 02 00 00"
            iscReader.SetData("03 10 13 22 02 00 00", LogLimitHi);  //"03 10 13 22 02 00 00"

            //Set number of blocks to 23 (Log Memory and Log counters).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)23);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }

        //<summary>
        //Get the status of the log.
        //</summary>
        //<param name="LogFlags">Log Mode Control Flags (see LOG_CONTROL).</param>
        //<param name="LogPointer">Log Memory Pointer Value (0..2).</param>
        //<param name="LogPeriode">Log Time Period (5.. 86400).</param>
        //<param name="LogLimitLo">Lo-Limit of disable-range.</param>
        //<param name="LogLimitHi">Hi-Limit of disable-range.</param>
        //<param name="Timerticks">Timerticks are counting 5 ms..</param>
        public int GetLogStatus(out byte LogFlags, out byte LogPointer, out uint LogPeriode,
                                out uint LogLimitLo, out uint LogLimitHi, out uint Timerticks)
        {
            // The out values start at zero so a caller sees zeros whenever the reader status is
            // neither 0 nor 149.
            LogFlags = 0;
            LogPointer = 0;
            LogPeriode = 0;
            LogLimitLo = 0;
            LogLimitHi = 0;
            Timerticks = 0;

            // Status 149 is a tag error response, yet the additional data is still read back for
            // it as well as for success.
            int iRet;

            //Send command "GetLogStatus".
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

            //Set number of blocks to 23 (Log Memory and Log counters).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)23);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            //Get additional data if no error or a tag error response occurred.
            if ((iRet == 0) ||
                (iRet == 149))
            {
                //Get Additional data of sent command "GetLogstatus".
                iscReader.GetData("03 10 13 18 01 00 00", out LogFlags);
                iscReader.GetData("03 10 13 19 01 00 00", out LogPointer);
                iscReader.GetData("03 10 13 24 02 00 00", out LogPeriode);  //"03 10 13 24 02 00 00"
                iscReader.GetData("03 10 13 20 02 00 00", out LogLimitLo);  //"03 10 13 20 02 00 00"
                iscReader.GetData("03 10 13 22 02 00 00", out LogLimitHi);  //"03 10 13 22 02 00 00"
                // Timerticks is read from a field that SetLog never writes, so it only comes back
                // from the reader.
                iscReader.GetData("03 10 13 26 02 00 00", out Timerticks);  //"03 10 13 26 02 00 00"
            }

            return iRet;
        }

        //<summary>
        //Perfom Bist (Built in Self Test).
        //</summary>
        public int Bist()
        {
            // Bist sends no additional parameters; it differs from SetPassive only in the command
            // byte.
            int iRet;

            //Send command "BiST".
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

            //Set number of blocks to 23 (Log Memory and Log counters).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)23);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }

        //<summary>
        //Locks writing access to the memory.
        //</summary>
        public int Lock(string Password)
        {
            // The password string goes into a six-byte field; its expected format is left to the
            // reader's SetData conversion.
            int iRet;

            //Send command "Lock".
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

            //Send Additional data to perform the LOCK command.
            iscReader.SetData("03 10 13 12 06 00 00", Password);  //"03 10 13 12 06 00 00"

            //Set number of blocks to 23 (Log Memory and Log counters).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)23);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }

        //<summary>
        //Unlocks writing access to the memory.
        //</summary>
        public int Unlock(string Password)
        {
            // Unlock uses the same password field as Lock and differs only in the command byte.
            int iRet;

            //Send command "Unlock".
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

            //Send Additional data to perform the UNLOCK command.
            iscReader.SetData("03 10 13 12 06 00 00", Password);  //"03 10 13 12 06 00 00"

            //Set number of blocks to 23 (Log Memory and Log counters).
            iscReader.SetData("03 10 11 02 01 00 00", (byte)23);

            //Transmit protocol.
            iRet = iscReader.SendProtocol((byte)177);

            return iRet;
        }
    }
}
