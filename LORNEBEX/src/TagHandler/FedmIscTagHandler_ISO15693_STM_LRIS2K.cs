using System;

namespace LORNEBEX.TagHandler
{
    /// <summary>
    /// Contains all methods of ISO 15693 which are specific for tags of manufactory STMicroelectronics
    /// </summary>
    public class FedmIscTagHandler_ISO15693_STM_LRIS2K : FedmIscTagHandler_ISO15693_STM
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader">Instance of FEDM ISC Reader</param>
        /// <param name="tabItem">Selected table data item</param>
        /// <remarks>
        /// This constructor should be used by the ISO 15693 tag handler classes to ensure a correct allocation of the tag type.
        /// The constructor of ISO 15693 initializes the tag name only! The tag type must be initializated by the constructor of the subclass.
        /// This constructor can be used for all ISO 15693 tags because the specific functions are separated into diff. subclasses.
        /// </remarks>
        public FedmIscTagHandler_ISO15693_STM_LRIS2K(FedmIscReader iscReader, FedmIsoTableItem tabItem) : base(iscReader, TYPE_ISO15693_STM_LRIS2K, tabItem)
        {
            // Only the display name is set here. The tag type code is passed to the base
            // constructor, which assigns it.
            tagName = "ISO 15693 : STM LRIS2K";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iscReader">Instance of FEDM ISC Reader</param>
        /// <param name="tagHandlerType">Tag type</param>
        /// <param name="tabItem">Selected table data item</param>
        /// <remarks>
        /// This constructor should be used by the ISO 15693 tag handler classes to ensure a correct allocation of the tag type.
        /// The constructor of ISO 15693 initializes the tag name only! The tag type must be initializated by the constructor of the subclass.
        /// This constructor can be used for all ISO 15693 tags because the specific functions are separated into diff. subclasses.
        /// </remarks>
        internal FedmIscTagHandler_ISO15693_STM_LRIS2K(FedmIscReader iscReader, uint tagHandlerType, FedmIsoTableItem tabItem) : base(iscReader, tagHandlerType, tabItem)
        {
            // This is the same as the public constructor, except that a derived handler can pass
            // in its own tag type code instead of this one.
            tagName = "ISO 15693 : STM LRIS2K";
        }

        /// <summary>
        /// ISO15693 Custom Command Kill (Sleep) for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="KillCode">4 Byte Hex-String, enclosed in Hex-Brackets </param>
        /// <returns>Error</returns>
        public int Kill(string KillCode)
        {
            // Each SetData call only stores one field of the pending request in the reader object.
            // Nothing reaches the tag until SendProtocol runs, so every field has to be written
            // before the send.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xA6); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x01); // ... except bit 0 (resp Request Falg) ...
            iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.

            // The kill code is expected as a 4-byte hex string. It is stored as it is, with no
            // length or format check here.
            iscReader.SetData("03 10 12 15 04 00 00", KillCode); // Tell the password as "Kill Code":

            // Every custom command in this class sends manufacturer code 02h together with the
            // command byte written first.
            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // Tell ownCode and IC Mfg (02h = STMicroelectronics).

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

        /// <summary>
        /// ISO15693 Custom Command Write Kill (Sleep) for tags of manufactory STMicroelectroncis
        /// </summary>
        /// <param name="KillCode">4 Byte Hex-String, enclosed in Hex-Brackets</param>
        /// <returns>Error</returns>
        public int WriteKill(string KillCode)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB1); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            // The addressing mode is one field set to 00h, 01h or 02h. Only the addressed case,
            // which is neither non-addressed nor selected, also writes the UID, so the UID field
            // is left alone in the other two modes.
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            }
            else
            {
                if (tabItem.isSelected == true)
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                }
                else
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // This overload always writes password number 0, so callers cannot choose which
            // password slot is written.
            iscReader.SetData("03 10 12 14 01 00 00", (uint)0); // ... tell the Password Number (0 = Kill) ...

            iscReader.SetData("03 10 12 15 04 00 00", KillCode); // ... and KillCode ...

            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

        /// <summary>
        /// ISO15693 Custom Command Write Password for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="PasswordNumber">Number of password to write (1=Read, 2=Write, 3=Open Secure Session, 4=Kill)</param>
        /// <param name="Password">4 Byte Hex-String enclosed in Hex-Brackets </param>
        /// <returns>Error</returns>
        public int WritePassword(byte PasswordNumber, string Password)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB1); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            }
            else
            {
                if (tabItem.isSelected == true)
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                }
                else
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // PasswordNumber is passed through unchecked. The range 1 to 4 given in the doc
            // comment is not enforced here.
            iscReader.SetData("03 10 12 14 01 00 00", PasswordNumber); // ... tell the Password Number

            // The password is stored as the 4-byte hex string the caller supplies, with no
            // validation in this method.
            iscReader.SetData("03 10 12 15 04 00 00", Password); // ... and Password ...

            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

        /// <summary>
        /// ISO15693 Custom Command Lock Kill (Sleep) for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="ProtectStatus">New protection status</param>
        /// <returns>Error</returns>
        public int LockKill(byte ProtectStatus)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB2); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            }
            else
            {
                if (tabItem.isSelected == true)
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                }
                else
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // Lock type 81h combined with a block number of 0 selects the kill password as the
            // item to lock.
            iscReader.SetData("03 10 12 19 01 00 00", (byte)0x81); // ...  tell the Lock Type (81h = Kill) ...

            iscReader.SetData("03 10 12 20 01 00 00", (byte)0x00); // ... tell the dfBlockNumbers ...

            // ProtectStatus is written as it is. Whether a lock can be undone depends on the value
            // the caller chooses.
            iscReader.SetData("03 10 12 21 01 00 00", ProtectStatus); // ... and Protect Status ...

            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

        /// <summary>
        /// ISO15693 Custom Command Lock Password for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="PasswordNumber">Number of password to lock (1=Read, 2=Write, 3=Open Secure Session, 4=Kill)</param>
        /// <param name="ProtectStatus">New protection status</param>
        /// <remarks>
        /// Note: a password can only be permanently be locked by ist own password. For a correct behaviour, Present Password has to  be processed before.
        /// </remarks>
        /// <returns>Error</returns>
        public int LockPassword(byte PasswordNumber, byte ProtectStatus)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB2); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            }
            else
            {
                if (tabItem.isSelected == true)
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                }
                else
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // This uses the same lock type 81h as LockKill. The password being locked is chosen by
            // the number written into the block-number field on the next line.
            iscReader.SetData("03 10 12 19 01 00 00", (byte)0x81); // ...  tell the Lock Type (81h) ...

            // The password number reuses the dfBlockNumbers field. With lock type 81h, that field
            // names a password slot, not a memory block.
            iscReader.SetData("03 10 12 20 01 00 00", PasswordNumber); // ... tell the dfBlockNumbers ...

            iscReader.SetData("03 10 12 21 01 00 00", ProtectStatus); // ... and Protect Status ...

            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

        /// <summary>
        /// ISO15693 Custom Command Lock Memory Area for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="BlockNumber">Block number from which the string has to be looked</param>
        /// <param name="ProtectStatus">New protection status</param>
        /// <returns>Error</returns>
        public int LockMemoryArea(byte BlockNumber, byte ProtectStatus)
        {
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB2); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            }
            else
            {
                if (tabItem.isSelected == true)
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                }
                else
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // Lock type 01h changes the meaning of the next field: it becomes the memory block
            // number from which the area is locked.
            iscReader.SetData("03 10 12 19 01 00 00", (byte)0x01); // ...  tell the Lock Type (01h = Lock Memory Area) ...

            iscReader.SetData("03 10 12 20 01 00 00", BlockNumber); // ... tell the dfBlockNumber ...

            iscReader.SetData("03 10 12 21 01 00 00", ProtectStatus); // ... and Protect Status ...

            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

        /// <summary>
        /// ISO15693 Custom Command Present Password for tags of manufactory STMicroelectronics
        /// </summary>
        /// <param name="PasswordNumber">Password number (1=Read, 2=Write, 3=Open Secure Session,4=Kill)</param>
        /// <param name="Password">4 Byte Hex-String enclosed in Hex-Brackets </param>
        /// <returns>Error</returns>
        public int PresentPassword(byte PasswordNumber, string Password)
        {
            // Per the remarks on LockPassword, this command has to succeed first before a password
            // lock behaves correctly.
            iscReader.SetData("03 10 11 00 01 00 00", (byte)0xB3); // General Submit Command ...
            iscReader.SetData("03 10 11 01 01 00 00", (byte)0x00); // ... Set all flags to 0 ...
            if (nonAddressedMode)
            {
                iscReader.SetData("03 10 11 01 01 00 03", (byte)0x00);  // ... non addressed.
            }
            else
            {
                if (tabItem.isSelected == true)
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x02);  // ... selected.
                }
                else
                {
                    iscReader.SetData("03 10 11 01 01 00 03", (byte)0x01);  // ... addressed ...
                    iscReader.SetData("03 10 11 06 08 00 00", tabItem.uid); // ... and tell the TAG UID.
                }
            }
            // PasswordNumber selects which of the tag's passwords is checked. It is not
            // range-checked here.
            iscReader.SetData("03 10 12 14 01 00 00", PasswordNumber); // ... tell the Password Number ...

            iscReader.SetData("03 10 12 15 04 00 00", Password); // ... and Password ...

            iscReader.SetData("03 10 11 02 01 00 00", (byte)0x02); // ... tell own code and IC Mfg (02h = STMicroelectronics)

            // now, send the protocol ...
            return iscReader.SendProtocol(0xB1);
        }

    }
}
