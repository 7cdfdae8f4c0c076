/*
 * Exercises the LORNEBEX reader library. Each test first has Device.Describe set up a reader and
 * its transponders, then drives them through FedmIscReader, its tables and its tag handlers.
 * Reader joins a reader line of the given kind with one line per transponder, connects on COM1 and
 * runs Inventory. Inventory refills the ISO table, so GetTagHandler(i) returns the i-th
 * transponder's handler, which tests cast to the class they expect. ISO 14443 handlers are built
 * from Item after Select. Results are 0 on success, negative for library errors and positive for
 * reader statuses; after 149 or 151 the handler holds the transponder's own error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using LORNEBEX;
using LORNEBEX.ReaderConfig;
using LORNEBEX.TagHandler;
using Xunit;

namespace Tests
{
    // The library's jobs through FedmIscReader and the native stand-ins (stubs/), with the reader and
    // transponders each test describes.
    public class LornebexReaderTests
    {
        /// <summary>
        /// Table ids passed to every table call: Iso holds the inventory's results, Brm the data
        /// sets of the buffered read mode.
        /// </summary>
        const int Iso = FedmIscReaderConst.ISO_TABLE, Brm = FedmIscReaderConst.BRM_TABLE;

        // A reader on COM1 with these transponders, connected, after an inventory.
        static FedmIscReader Reader(string kind, params string[] tags)
        {
            var lines = new string[tags.Length + 1];
            lines[0] = "iso-reader " + kind + " com1 usb";
            tags.CopyTo(lines, 1);
            Device.Describe(lines);
            var reader = new FedmIscReader();
            Assert.Equal(0, reader.ConnectCOMM(1));
            // The inventory's result is not checked here, so a reader without transponders still
            // comes back connected, with an empty table.
            Inventory(reader);
            return reader;
        }

        static int Inventory(FedmIscReader reader)
        {
            // Clearing first means the table holds only the transponders that answer this round;
            // this is how quiet, killed and private transponders drop out of it.
            reader.ResetTable(Iso);
            // Select and ReadFrame write other values to these same ids, so each 0xB0 inventory
            // sets both again before sending.
            reader.SetData("03 10 08 01 01 00 00", (byte)0);
            reader.SetData("03 10 08 00 01 00 00", (byte)1);
            // 0 when transponders answered, 1 when none did.
            return reader.SendProtocol(0xB0);
        }

        [Fact]
        public void ReaderModuleConnectsAndKeepsItsData()
        {
            Device.Describe("iso-reader hf 31 com1");
            var reader = new FedmIscReader();
            // Only COM1 is described, so port 2 finds no reader and the module stays disconnected.
            Assert.Equal(-1030, reader.ConnectCOMM(2));           // no reader there
            Assert.False(reader.IsConnected());
            // A command before any connection fails with -111, and that becomes the last error.
            Assert.Equal(-111, reader.SendProtocol(0xB0));
            Assert.Equal(-111, reader.GetLastError());
            Assert.NotEmpty(reader.GetErrorText(-111));
            Assert.Equal(0, reader.ConnectCOMM(1));
            Assert.True(reader.IsConnected());
            Assert.Equal(31, reader.GetReaderType());
            Assert.NotEmpty(reader.GetReaderName());
            Assert.NotEqual(0, reader.GetReaderHnd());
            Assert.NotEmpty(reader.GetTransponderName(3));
            Assert.Equal(0, reader.SetPortPara("Baud", "38400"));
            Assert.Equal("38400", reader.GetPortPara("Baud"));
            Assert.Equal(0, reader.SetLogPara("Level", "3"));
            Assert.NotEmpty(reader.GetDependentLibVersions());
            Assert.Equal(0, reader.EvalLibDependencies(out string eval));
            Assert.NotEmpty(eval);
            reader.SetLastError(-4004);
            Assert.Equal(-4004, reader.GetLastError());
            reader.SetBusAddress(5);
            Assert.Equal(5, reader.GetBusAddress());

            // Four bytes at one id, written from a long.
            Assert.Equal(0, reader.SetData("03 10 12 10 04 00 00", 0x01020304L));
            Assert.Equal(0, reader.GetData("03 10 12 10 04 00 00", out uint u));
            Assert.Equal(0x01020304u, u);
            Assert.Equal(0, reader.SetData("03 10 12 10 01 03 01", true));      // bit 3 of the first byte
            Assert.Equal(0, reader.GetData("03 10 12 10 01 00 00", out byte b));
            // The first byte was 0x01 from the long above; with bit 3 set it reads 0x01 | 0x08 =
            // 0x09. So 0x01020304 is stored most significant byte first.
            Assert.Equal(0x09, b);
            // The same four bytes written and read back as eight hex digits.
            Assert.Equal(0, reader.SetData("03 10 12 10 04 00 00", "A1B2C3D4"));
            Assert.Equal(0, reader.GetData("03 10 12 10 04 00 00", out string s));
            Assert.Equal("A1B2C3D4", s);
            Assert.Equal(-118, reader.SetData("no id", (byte)1));

            // The described reader has no transponders. The inventory returns status 1, which
            // GetLastStatus repeats, and GetTagHandler(0) has nothing to return.
            Assert.Equal(1, Inventory(reader));                         // no transponder
            Assert.Equal(1, reader.GetLastStatus());
            Assert.NotEmpty(reader.GetStatusText(1));
            Assert.Equal(0, reader.GetTableLength(Iso));
            Assert.Null(reader.GetTagHandler(0));
            Assert.Equal(0, reader.DisConnect());
            Assert.False(reader.IsConnected());
        }

        [Fact]
        public void Iso15693StandardCommands()
        {
            // A transponder line gives the UID, blocks x block size, optional settings, and memory
            // as hex from block 0. Here sixteen zeros fill blocks 0 and 1, and the next eight
            // bytes fill blocks 2 and 3. The second transponder has block 7 locked.
            var reader = Reader("hf 31", "iso-tag iso15693 E004015012345678 8x4 0000000000000000 5441472D30303031",
                                "iso-tag iso15693 E0070000AABBCCDD 8x4 locked=7");
            Assert.Equal(2, reader.GetTableLength(Iso));
            var tag = (FedmIscTagHandler_ISO15693)reader.GetTagHandler(0);
            Assert.Equal("E004015012345678", tag.GetUid());

            // First block, then count: blocks 2 and 3 come back as eight bytes with a block size
            // of 4.
            Assert.Equal(0, tag.ReadMultipleBlocks(2, 2, out uint size, out byte[] data));
            Assert.Equal(4u, size);
            Assert.Equal("TAG-0001", Encoding.ASCII.GetString(data));
            // Starts at block 0: two blocks of 4 bytes each, eight bytes of data.
            Assert.Equal(0, tag.WriteMultipleBlocks(0, 2, 4, Encoding.ASCII.GetBytes("NEW-DATA")));
            Assert.Equal(0, tag.LockMultipleBlocks(1, 1));
            // This overload also returns one security byte per block; block 1, locked above,
            // reports 1.
            Assert.Equal(0, tag.ReadMultipleBlocks(0, 2, out size, out byte[] sec, out data));
            Assert.Equal("NEW-DATA", Encoding.ASCII.GetString(data));
            Assert.Equal(new byte[] { 0, 1 }, sec);
            Assert.Equal(0, tag.GetMultipleBlockSecurityStatus(0, 3, out sec));
            Assert.Equal(new byte[] { 0, 1, 0 }, sec);

            // The AFI is written before it is locked; that lock is what makes the later LockAFI
            // fail.
            Assert.Equal(0, tag.WriteAFI(0x07));
            Assert.Equal(0, tag.WriteDSFID(0x42));
            Assert.Equal(0, tag.LockAFI());
            Assert.Equal(0, tag.GetSystemInformation(out string uid, out byte afi, out uint mem, out byte icRef));
            Assert.Equal("E004015012345678", uid);
            Assert.Equal(0x07, afi);
            // 0x0307 is block size 4 - 1 = 3 in the high byte and 8 blocks - 1 = 7 in the low
            // byte.
            Assert.Equal(0x0307u, mem);                                 // block size - 1, blocks - 1

            // a locked block or AFI: the transponder's ISO error
            Assert.Equal(149, tag.WriteMultipleBlocks(1, 1, 4, new byte[8]));
            // The write to block 1, locked above, is refused, and the handler keeps the
            // transponder's code; locking the already locked AFI gives another code.
            Assert.Equal(0x12, tag.GetLastISOErrorCode());
            Assert.Equal(149, tag.LockAFI());
            Assert.Equal(0x11, tag.GetLastISOErrorCode());
            // Blocks 7 and 8 of an eight-block transponder: block 8 does not exist, and the reader
            // returns its own status 4 instead of 149 with an ISO code.
            Assert.Equal(4, tag.ReadMultipleBlocks(7, 2, out size, out data));   // past the end: the reader's status

            // quiet transponders leave the inventory until reset to ready
            Assert.Equal(0, tag.StayQuiet());
            // The quiet transponder ignores the inventory, so only the second answers and the
            // table holds one entry.
            Assert.Equal(0, Inventory(reader));
            Assert.Equal(1, reader.GetTableLength(Iso));
            // The handler from before still reaches the quiet transponder; after ResetToReady the
            // next inventory finds both again.
            Assert.Equal(0, tag.ResetToReady());
            Assert.Equal(0, Inventory(reader));
            Assert.Equal(2, reader.GetTableLength(Iso));
            // After the new inventory, index 1 is again the second transponder, whose block 7 is
            // locked in its description, so blocks 6 and 7 report 0 and 1.
            Assert.Equal(0, ((FedmIscTagHandler_ISO15693)reader.GetTagHandler(1)).GetMultipleBlockSecurityStatus(6, 2, out sec));
            Assert.Equal(new byte[] { 0, 1 }, sec);
        }

        [Fact]
        public void M24lr64rBlocksPast255()
        {
            // 300 blocks, so block numbers past 255 exist.
            var reader = Reader("hf 31", "iso-tag iso15693 E0022C0000000009 300x4");
            var tag = (FedmIscTagHandler_ISO15693_STM_M24LR64R)reader.GetTagHandler(0);
            Assert.Equal(0, tag.WriteMultipleBlocks(280, 2, 4, Encoding.ASCII.GetBytes("BLOCK280")));
            Assert.Equal(0, tag.ReadMultipleBlocks(280, 2, out uint size, out byte[] sec, out byte[] data));
            Assert.Equal("BLOCK280", Encoding.ASCII.GetString(data));
            Assert.Equal(0, tag.ReadMultipleBlocks(24, 1, out size, out sec, out data));
            // 280 - 256 = 24: had the address lost its high byte, the write to block 280 would
            // have reached block 24, which still reads as four zero bytes.
            Assert.Equal(new byte[4], data);                                 // not where the 2-byte address wrapped to
        }

        [Fact]
        public void EpcClass1Gen2Commands()
        {
            // pwd gives the kill password, then the access password, eight hex digits each, as
            // Kill and Lock use them below. The memory hex fills bank 3, so after its six zero
            // bytes the next eight bytes are words 3 to 6.
            var reader = Reader("uhf 50", "iso-tag epc 3005FB63AC1F3681EC880468 32x2 tid=E2801130200020AB pwd=1111111122222222 000000000000 4550432D30303031");
            var tag = (FedmIscTagHandler_EPC_Class1_Gen2)reader.GetTagHandler(0);
            Assert.Equal("3005FB63AC1F3681EC880468", tag.GetEpcOfUid());

            // Bank 2 holds the tid value: 4 words of 2 bytes, eight bytes in all.
            Assert.Equal(0, tag.ReadCompleteBank(2, "", out byte[] data, out uint words));
            Assert.Equal(4u, words);
            Assert.Equal("E2801130200020AB", FeHexConvert.ByteArrayToHexString(data));
            // Bank 3, from word 3, four words: the eight bytes after the six zero bytes of the
            // description.
            Assert.Equal(0, tag.ReadMultipleBlocks(3, 3, 4, "", out data));
            Assert.Equal("EPC-0001", Encoding.ASCII.GetString(data));
            // Words 0 and 1 of bank 3 are overwritten with four bytes and read back.
            Assert.Equal(0, tag.WriteMultipleBlocks(3, 0, 2, "", new byte[] { 1, 2, 3, 4 }));
            Assert.Equal(0, tag.ReadMultipleBlocks(3, 0, 2, "", out data));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, data);

            // locking needs the access password; then the user bank refuses writes
            Assert.Equal(149, tag.Lock("", 0, 0, 0, 0, 0, 0, 0, 0, 2, 2));
            // Without the access password the lock is refused with 0x0F. The last two arguments
            // are the ones that lock the user bank, so the write right after is refused.
            Assert.Equal(0x0F, tag.GetLastISOErrorCode());
            Assert.Equal(0, tag.Lock("22222222", 0, 0, 0, 0, 0, 0, 0, 0, 2, 2));
            Assert.Equal(149, tag.WriteMultipleBlocks(3, 0, 1, "", new byte[2]));
            Assert.Equal(0x04, tag.GetLastISOErrorCode());
            Assert.Equal(0, tag.BlockPermalock(3, 0, 1, "22222222", new byte[] { 0x00, 0x01 }));
            Assert.Equal(0, tag.GetLastISOErrorCode());                      // the earlier error is gone
            // The permalock mask reads back exactly as written.
            Assert.Equal(0, tag.ReadPermalockStatus(3, 0, 1, "22222222", out byte[] mask));
            Assert.Equal(new byte[] { 0x00, 0x01 }, mask);

            // A new inventory and a new handler are taken to see the written EPC.
            Assert.Equal(0, tag.WriteEPC("112233445566778899AABBCC", ""));
            Assert.Equal(0, Inventory(reader));
            tag = (FedmIscTagHandler_EPC_Class1_Gen2)reader.GetTagHandler(0);
            Assert.Equal("112233445566778899AABBCC", tag.GetEpcOfUid());
            // The kill password is the first half of pwd. A wrong one is refused; the right one
            // silences the transponder, so the last inventory finds none and returns 1.
            Assert.Equal(149, tag.Kill("12345678"));
            Assert.Equal(0, tag.Kill("11111111"));
            Assert.Equal(1, Inventory(reader));
        }

        [Fact]
        public void Iso15693CustomCommandsOfEachChipFamily()
        {
            // Seven transponders, table indices 0 to 6 in this order. Each handler below is cast
            // to the class the test expects for that UID.
            var reader = Reader("hf 31", "iso-tag iso15693 E004010000000001 8x4", "iso-tag iso15693 E004060000000002 8x4",
                                "iso-tag iso15693 E004020000000003 16x4 tid=000102030405060708090A0B",
                                "iso-tag iso15693 E005020000000004 8x4 00000000 494E4649 locked=3",
                                "iso-tag iso15693 E002280000000005 8x4", "iso-tag iso15693 E017000000000006 8x4",
                                "iso-tag iso15693 E0022C0000000007 64x4");
            Assert.Equal(7, reader.GetTableLength(Iso));

            var sli = (FedmIscTagHandler_ISO15693_NXP_ICODE_SLI)reader.GetTagHandler(0);
            Assert.Equal(0, sli.SetEAS());
            Assert.Equal(0, sli.EASAlarm());
            Assert.Equal(0, sli.ResetEAS());
            Assert.Equal(1, sli.EASAlarm());                                 // no EAS: no answer
            Assert.Equal(0, sli.LockEAS());
            // After LockEAS the EAS state cannot change, so SetEAS is refused.
            Assert.Equal(149, sli.SetEAS());

            var sliL = (FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_L)reader.GetTagHandler(1);
            Assert.Equal(0, sliL.GetRandomNumber(out byte[] random));
            Assert.Equal(2, random.Length);
            Assert.Equal(149, sliL.WritePassword(1, "11223344"));               // not given yet
            // WritePassword works only after SetPassword has presented the current password. Once
            // changed, the old value is refused and the new one accepted, and LockPassword stops
            // any further change.
            Assert.Equal(0, sliL.SetPassword(1, "00000000"));
            Assert.Equal(0, sliL.WritePassword(1, "11223344"));
            Assert.Equal(149, sliL.SetPassword(1, "00000000"));
            Assert.Equal(0, sliL.SetPassword(1, "11223344"));
            Assert.Equal(0, sliL.LockPassword(1));
            Assert.Equal(149, sliL.WritePassword(1, "55667788"));               // locked
            // Protecting the AFI needs password 0x10 presented first, which the next SetPassword
            // does.
            Assert.Equal(149, sliL.PasswordProtectAFI());                       // EAS/AFI password not given
            Assert.Equal(0, sliL.SetPassword(0x10, "00000000"));
            Assert.Equal(0, sliL.PasswordProtectAFI());

            var sliS = (FedmIscTagHandler_ISO15693_NXP_ICODE_SLI_S)reader.GetTagHandler(2);
            Assert.Equal(0, sliS.ReadEPC(out byte[] epc));
            Assert.Equal("000102030405060708090A0B", FeHexConvert.ByteArrayToHexString(epc));
            Assert.Equal(0, sliS.ProtectPage(1, 0x11));
            // For blocks 3 and 4, block 3 reports 0 and block 4 reports the 0x11 set on page 1, so
            // page 1 begins at block 4.
            Assert.Equal(0, sliS.GetMultipleBlockProtectionStatus(3, 2, out byte[] prot));
            Assert.Equal(new byte[] { 0x00, 0x11 }, prot);
            Assert.Equal(0, sliS.LockPageProtectionCondition(1));
            // Once the page's protection condition is locked, changing it is refused.
            Assert.Equal(149, sliS.ProtectPage(1, 0x00));

            var infineon = (FedmIscTagHandler_ISO15693_Infineon)reader.GetTagHandler(3);
            // The handler at index 3 reads block 1 as its description gives it. The description
            // locks block 3, as the security bytes of the four-block read show.
            Assert.Equal(0, infineon.Read(1, 1, out byte size, out byte[] sec, out byte[] data));
            Assert.Equal("INFI", Encoding.ASCII.GetString(data));
            Assert.Equal(0, infineon.Write(0, 1, 4, Encoding.ASCII.GetBytes("NEON")));
            Assert.Equal(0, infineon.Read(0, 4, out size, out sec, out data));
            // Only the first eight bytes, blocks 0 and 1, are compared.
            Assert.Equal("NEONINFI", Encoding.ASCII.GetString(data, 0, 8));
            Assert.Equal(new byte[] { 0, 0, 0, 1 }, sec);
            Assert.Equal(149, infineon.Write(3, 1, 4, new byte[4]));
            // The refused write reports the block it failed at, 3.
            Assert.Equal(3u, infineon.GetLastErrorDBAddress());
            var bytes = Encoding.ASCII.GetBytes("BYTE");
            // WriteByte takes its data from the table item's TxDB block, so block 2 is set with
            // SetTableData first.
            Assert.Equal(0, reader.SetTableData(3, Iso, FedmIscReaderConst.DATA_TxDB, 2, ref bytes));
            Assert.Equal(0, infineon.WriteByte(2, 1));
            Assert.Equal(0, infineon.Read(2, 1, out size, out sec, out data));
            Assert.Equal("BYTE", Encoding.ASCII.GetString(data));

            var stm = (FedmIscTagHandler_ISO15693_STM_LRIS2K)reader.GetTagHandler(4);
            // Password 1 is written, then presenting it succeeds and a different value is refused.
            // LockMemoryArea then makes block 2 refuse writes.
            Assert.Equal(0, stm.WritePassword(1, "01020304"));
            Assert.Equal(0, stm.PresentPassword(1, "01020304"));
            Assert.Equal(149, stm.PresentPassword(1, "00000000"));
            Assert.Equal(0, stm.LockMemoryArea(2, 0x01));
            Assert.Equal(149, stm.WriteMultipleBlocks(2, 1, 4, new byte[4]));      // write-locked block
            // Locking password 1 refuses any later change of it; the kill password behaves the
            // same with WriteKill and LockKill.
            Assert.Equal(0, stm.LockPassword(1, 0x01));
            Assert.Equal(149, stm.WritePassword(1, "05060708"));
            Assert.Equal(0, stm.WriteKill("00000000"));
            Assert.Equal(0, stm.LockKill(0x01));
            Assert.Equal(149, stm.WriteKill("05060708"));
            var m24 = (FedmIscTagHandler_ISO15693_STM_M24LR64R)reader.GetTagHandler(6);
            // Sector 1 includes block 32: with 0x01 it refuses the write, and with 0xFF the same
            // write succeeds.
            Assert.Equal(0, m24.LockSectorPassword(1, 0x01));
            Assert.Equal(149, m24.WriteMultipleBlocks(32, 1, 4, new byte[4]));     // sector 1 write-locked
            Assert.Equal(0, m24.LockSectorPassword(1, 0xFF));
            Assert.Equal(0, m24.WriteMultipleBlocks(32, 1, 4, new byte[4]));

            var ksw = (FedmIscTagHandler_ISO15693_KSW)reader.GetTagHandler(5);
            // Unlock wants the key given to Lock and refuses a different one.
            Assert.Equal(0, ksw.Lock("A1A2A3A4A5A6"));
            Assert.Equal(149, ksw.Unlock("000000000000"));
            Assert.Equal(0, ksw.Unlock("A1A2A3A4A5A6"));
            Assert.Equal(0, ksw.SetLog(0x01, 0x02, 60, 100, 200));
            Assert.Equal(0, ksw.GetLogStatus(out byte logFlags, out byte logPointer, out uint period, out uint lo, out uint hi, out uint ticks));
            // The log settings come back as set: flags 1, pointer 2, period 60, limits 100 and
            // 200.
            Assert.Equal(new uint[] { 1, 2, 60, 100, 200 }, new uint[] { logFlags, logPointer, period, lo, hi });
            Assert.Equal(0, ksw.Bist());
            Assert.Equal(0, ksw.Lock("A1A2A3A4A5A6"));
            Assert.Equal(149, ksw.SetLog(0, 0, 0, 0, 0));                       // locked

            // Killing the transponder at index 4 and putting the one at index 1 into privacy
            // leaves 7 - 2 = 5 answering the inventory.
            Assert.Equal(0, stm.Kill("00000000"));
            Assert.Equal(0, sliL.EnablePrivacy());
            Assert.Equal(0, Inventory(reader));
            Assert.Equal(5, reader.GetTableLength(Iso));                    // killed and private ones keep silent
        }

        [Fact]
        public void Max66140TransparentCommands()
        {
            // 18 blocks of 8 bytes. pwd equals the secret passed to the host calculations below,
            // and block 1 holds the second memory value.
            var reader = Reader("hf 31", "iso-tag iso15693 E02B003000000007 18x8 pwd=0102030405060708 0000000000000000 4D4158494D2D3031");
            var tag = (FedmIscTagHandler_ISO15693_Maxim_MAX66140)reader.GetTagHandler(0);
            Assert.Equal(0, tag.ReadSingleBlock(0x60, 1, out byte flags, out byte sec, out byte[] data));   // addressed, with security
            Assert.Equal("MAXIM-01", Encoding.ASCII.GetString(data));
            // CustomReadBlock returns the block's data plus its CRC, which the copy-buffer MAC
            // uses later.
            Assert.Equal(0, tag.CustomReadBlock(0x20, 1, out flags, out sec, out data, out byte[] crc));
            Assert.Equal("MAXIM-01", Encoding.ASCII.GetString(data));

            // Before any WriteBuffer the buffer holds no valid data, so ReadBuffer is refused.
            Assert.Equal(149, tag.ReadBuffer(0x20, out flags, out byte block, out data));
            Assert.Equal(0xA3, tag.GetLastISOErrorCode());                  // no valid data in the buffer
            Assert.Equal(0, tag.WriteBuffer(0x20, 2, Encoding.ASCII.GetBytes("BUFFERED"), out flags));
            // The buffer remembers the block it was written for, 2, and its eight bytes.
            Assert.Equal(0, tag.ReadBuffer(0x00, out flags, out block, out data));
            Assert.Equal(2, block);
            Assert.Equal("BUFFERED", Encoding.ASCII.GetString(data));
            // Blocks run from 0 to 17, so block 18 is past the end.
            Assert.Equal(149, tag.ReadSingleBlock(0x20, 18, out flags, out sec, out data));
            Assert.Equal(0x10, tag.GetLastISOErrorCode());                  // invalid block number

            // the transponder's page MAC is the one the host computes with the same secret
            Assert.Equal(0, tag.UpdateChallenge());
            // UpdateChallenge comes first, then the page data and the transponder's MAC. The host
            // calculation gets the same secret, page number 0, and the same seven bytes passed to
            // every host calculation here.
            Assert.Equal(0, tag.GetMemoryPageData(0x20, 0, out byte[] page));
            Assert.Equal(0, tag.ComputePageMAC(0x20, 0, out flags, out byte crcStatus, out byte[] mac));
            Assert.Equal(0, tag.UserComputePageMAC(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, page, 0,
                                                   new byte[] { 0x07, 0, 0, 0, 0x30, 0, 0x2B }, out byte[] expected));
            Assert.Equal(expected, mac);

            // the buffer (block 2) is copied only with the MAC over secret, page, buffer and the block's CRC
            Assert.Equal(0, tag.CustomReadBlock(0x20, 2, out flags, out sec, out data, out crc));
            Assert.Equal(0, tag.UserComputeCopyBufferMAC(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, page, Encoding.ASCII.GetBytes("BUFFERED"),
                                                         crc, 0, new byte[] { 0x07, 0, 0, 0, 0x30, 0, 0x2B }, out mac));
            // A MAC other than the host's is refused. With the host's MAC, the buffered bytes land
            // in block 2.
            Assert.Equal(149, tag.CopyBuffer(0x20, 2, new byte[20], out flags, out crcStatus));
            Assert.Equal(0xA6, tag.GetLastISOErrorCode());                  // invalid MAC
            Assert.Equal(0, tag.CopyBuffer(0x20, 2, mac, out flags, out crcStatus));
            Assert.Equal(0, tag.ReadSingleBlock(0x20, 2, out flags, out sec, out data));
            Assert.Equal("BUFFERED", Encoding.ASCII.GetString(data));

            // the secret the transponder generates is the one the host computes; page MACs then use it
            var partial = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7 };
            // After GenerateSecret the page data is read again before the host computes the secret
            // from it and the same partial value. The transponder's page MAC then matches the
            // host's only with that new secret.
            Assert.Equal(0, tag.GenerateSecret(0x20, 0xAA, partial, out flags, out crcStatus));
            Assert.Equal(0, tag.GetMemoryPageData(0x20, 0, out page));
            Assert.Equal(0, tag.UserComputeSecret(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, page, partial, out byte[] secret));
            Assert.Equal(0, tag.ComputePageMAC(0x20, 0, out flags, out crcStatus, out mac));
            Assert.Equal(0, tag.UserComputePageMAC(secret, page, 0, new byte[] { 0x07, 0, 0, 0, 0x30, 0, 0x2B }, out expected));
            Assert.Equal(expected, mac);

            // Describing the reader again without the transponder removes it, so the handler kept
            // from before gets an error.
            Device.Describe("iso-reader hf 31 com1");                   // the transponder has left the field
            Assert.NotEqual(0, tag.GetMemoryPageData(0x20, 0, out page));
        }

        [Fact]
        public void MaximCryptoRfApdus()
        {
            // A 14443 type B transponder of 16 blocks of 8 bytes. It is selected, then its handler
            // is built from table item 0 with type 5.
            var reader = Reader("hf 31", "iso-tag iso14443b D000000012345678 16x8 0000000000000000 43525950544F5246");
            Assert.Equal(0, Select(reader, "D000000012345678"));
            var tag = new FedmIscTagHandler_ISO14443_4_Maxim_MAX66020(reader, Item(reader, 0, 5));
            Assert.Equal(0, tag.GetUID(out byte indicator, out byte[] uid));
            Assert.Equal("D000000012345678", FeHexConvert.ByteArrayToHexString(uid));
            Assert.Equal(0, tag.ReadSingleBlock(1, out indicator, out byte[] data));
            Assert.Equal(0, indicator);
            Assert.Equal("CRYPTORF", Encoding.ASCII.GetString(data));
            // Block 16 is past blocks 0 to 15. The call still returns 0, and the failure shows
            // only in the indicator, 1.
            Assert.Equal(0, tag.ReadSingleBlock(16, out indicator, out data));     // the error answer is short
            Assert.Equal(1, indicator);
            Assert.Equal(0, tag.WriteAFI(0x33, out indicator));
            Assert.Equal(0, tag.LockAFI(out indicator));
            // With the AFI locked the write comes back with indicator 1, and GetSystemInformation
            // still reports 0x33.
            Assert.Equal(0, tag.WriteAFI(0x44, out indicator));
            Assert.Equal(1, indicator);
            Assert.Equal(0, tag.GetSystemInformation(out indicator, out byte flags, out uid, out byte u1, out byte afi,
                                                     out byte blocks, out byte size, out byte icRef));
            Assert.Equal(new byte[] { 0x33, 16, 8 }, new[] { afi, blocks, size });

            // A second handler on the same table item; before any write, ReadBuffer reports
            // indicator 1.
            var max66040 = new FedmIscTagHandler_ISO14443_4_Maxim_MAX66040(reader, Item(reader, 0, 5));
            Assert.Equal(0, max66040.ReadBuffer(out indicator, out byte block, out data));
            Assert.Equal(1, indicator);                                           // no valid data yet
            Assert.Equal(0, max66040.WriteBuffer(3, Encoding.ASCII.GetBytes("BUFFER-3"), out indicator));
            Assert.Equal(0, max66040.ReadBuffer(out indicator, out block, out data));
            Assert.Equal(3, block);
            Assert.Equal("BUFFER-3", Encoding.ASCII.GetString(data));

            // copy buffer with the host's MAC, a new secret, and the page MAC with it
            var uid7 = new byte[] { 0x78, 0x56, 0x34, 0x12, 0, 0, 0 };
            // The host's copy-buffer MAC needs the page data and the block's CRC from
            // CustomReadBlock, both taken before CopyBuffer.
            Assert.Equal(0, max66040.GetMemoryPageData(0, out indicator, out byte[] page));
            Assert.Equal(0, max66040.CustomReadBlock(3, out indicator, out data, out byte[] crc));
            Assert.Equal(0, max66040.UserComputeCopyBufferMAC(new byte[8], page, Encoding.ASCII.GetBytes("BUFFER-3"), crc, 0, uid7, out byte[] mac));
            Assert.Equal(0, max66040.CopyBuffer(3, mac, out indicator, out byte crcStatus));
            Assert.Equal(0, indicator);
            Assert.Equal(0, max66040.ReadSingleBlock(3, out indicator, out data));
            Assert.Equal("BUFFER-3", Encoding.ASCII.GetString(data));
            // After GenerateSecret the page data is read again and the host's secret computed from
            // it. The transponder's page MAC then matches the host's MAC made with that secret.
            Assert.Equal(0, max66040.GenerateSecret(0xAA, new byte[8], out indicator, out crcStatus));
            Assert.Equal(0, max66040.GetMemoryPageData(0, out indicator, out page));
            Assert.Equal(0, max66040.UserComputeSecret(new byte[8], page, new byte[8], out byte[] secret));
            Assert.Equal(0, max66040.ComputePageMAC(0, out indicator, out crcStatus, out mac));
            Assert.Equal(0, max66040.UserComputePageMAC(secret, page, 0, uid7, out byte[] expected));
            Assert.Equal(expected, mac);
        }

        [Fact]
        public void MifarePlusSl3Commands()
        {
            // The reader's key 1 and the transponder's key are this same value; the reader's key 0
            // is not.
            const string aes = "000102030405060708090A0B0C0D0E0F";
            // Five 16-byte values fill blocks 0 to 4: block 1 holds the text read below, and block
            // 4 the value 100 the increment starts from.
            var reader = Reader("hf 31 key1=" + aes, "iso-tag iso14443a 00F7E6D5C4B3A204 16x16 ats=0578807002 key=" + aes
                                + " 00000000000000000000000000000000 504C55532D4D454D4F52592D424C4B31 00000000000000000000000000000000"
                                + " 00000000000000000000000000000000 640000009BFFFFFF6400000004FB04FB");
            Assert.Equal(0, Select(reader, "00F7E6D5C4B3A204"));
            var tag = new FedmIscTagHandler_ISO14443_4_MIFARE_Plus_SL3(reader, Item(reader, 0, 4));
            // Nothing can be read before authentication: status 151.
            Assert.Equal(151, tag.Read_Plain(1, 1, out byte[] data));        // not authenticated
            // The reader's key 0 does not match, giving 151 with error source 1 and code 6;
            // FirstAuthent with key 1 succeeds.
            Assert.Equal(151, tag.FirstAuthent(0x4002, new byte[0], 0));      // the reader's key 0 is another
            Assert.Equal(1, tag.GetErrorSource());
            Assert.Equal(6u, tag.GetErrorCode());
            Assert.Equal(0, tag.FirstAuthent(0x4002, new byte[0], 1));
            Assert.Equal(0, tag.FollowingAuthent(0x4003, 1));

            Assert.Equal(0, tag.Read_Plain(1, 1, out data));
            Assert.Equal("PLUS-MEMORY-BLK1", Encoding.ASCII.GetString(data));
            Assert.Equal(0, tag.Write_Encrypted(2, 1, Encoding.ASCII.GetBytes("WRITTEN-BLOCK-02")));
            // Blocks 1 and 2 come back as 32 bytes: block 1's text, then the block just written.
            Assert.Equal(0, tag.Read_EncryptedMaced(1, 2, out data));
            Assert.Equal("PLUS-MEMORY-BLK1WRITTEN-BLOCK-02", Encoding.ASCII.GetString(data));

            // Block 4's 100 plus 10 goes to block 5, and block 5 less 30 goes to block 6: 110 - 30
            // = 80. Each value sits at the start of its 16-byte block, hence offsets 0 and 16 in
            // the plain read.
            Assert.Equal(0, tag.Increment_Transfer_Encrypted(4, 5, 10));      // 100 + 10
            Assert.Equal(0, tag.Decrement_Encrypted(5, 30));
            Assert.Equal(0, tag.Transfer(6));                                 // 110 - 30
            Assert.Equal(0, tag.Read_Plain(5, 2, out data));
            Assert.Equal(110, System.BitConverter.ToInt32(data, 0));
            Assert.Equal(80, System.BitConverter.ToInt32(data, 16));
            // Block 16 is past blocks 0 to 15: error code 9.
            Assert.Equal(151, tag.Read_Plain(16, 1, out data));
            Assert.Equal(9u, tag.GetErrorCode());                             // block number

            // After ResetAuthentication, reads are refused again.
            Assert.Equal(0, tag.ResetAuthentication());
            Assert.Equal(151, tag.Read_Plain(1, 1, out data));
        }

        [Fact]
        public void MifareDesfireApplicationsAndFiles()
        {
            const string key = "00112233445566778899AABBCCDDEEFF";
            // Reader keys 1 and 2 hold two values. The transponder's key equals key 1, so key 2
            // works only after ChangeKey below.
            var reader = Reader("hf 31 key1=" + key + " key2=FFEEDDCCBBAA99887766554433221100",
                                "iso-tag iso14443a 00F7E6D5C4B3A204 64x16 ats=0578807002 key=" + key + " desfire");
            Assert.Equal(0, Select(reader, "00F7E6D5C4B3A204"));
            var tag = new FedmIscTagHandler_ISO14443_4_MIFARE_DESFire(reader, Item(reader, 0, 4));
            // The status byte is 0, and the UID begins at byte 1 + 7 + 7 = 15, hex offset 30,
            // after the status byte and two 7-byte frames.
            Assert.Equal(0, tag.GetVersion(out byte[] rsp));                         // three frames: hardware, software, production
            Assert.Equal(29, rsp.Length);
            Assert.Equal(new byte[] { 0, 0x14 }, new[] { rsp[0], rsp[6] });          // 1024 bytes
            Assert.Equal("F7E6D5C4B3A204", FeHexConvert.ByteArrayToHexString(rsp).Substring(30, 14));
            // These calls return 0 whenever the exchange worked. The transponder's status is rsp's
            // first byte: 0 on success, 0xDE for the duplicate.
            Assert.Equal(0, tag.CreateApplication(0x123456, 0x0F, 0x01, 0, "", out rsp));
            Assert.Equal(new byte[] { 0 }, rsp);
            Assert.Equal(0, tag.CreateApplication(0x123456, 0x0F, 0x01, 0, "", out rsp));
            Assert.Equal(new byte[] { 0xDE }, rsp);                                 // duplicate
            Assert.Equal(0, tag.GetApplicationIDs(out rsp));
            // Status 0, then the application id 0x123456 low byte first: 56 34 12.
            Assert.Equal(new byte[] { 0, 0x56, 0x34, 0x12 }, rsp);
            Assert.Equal(0, tag.SelectApplication(0x999999, out rsp));
            Assert.Equal(new byte[] { 0xA0 }, rsp);                                 // no such application
            Assert.Equal(0, tag.SelectApplication(0x123456, out rsp));
            // Creates a 32-byte data file 1, a value file 2 with limits 0 to 100 and value 10, and
            // a record file 3; GetFileIDs lists them after the status byte.
            Assert.Equal(0, tag.CreateStdDataFile(1, false, 0, 0, 0, 0, 0, 0, 32, out rsp));
            Assert.Equal(new byte[] { 0 }, rsp);
            Assert.Equal(0, tag.CreateValueFile(2, 0, 0, 0, 0, 0, 0, 100, 10, 0, out rsp));
            Assert.Equal(0, tag.CreateLinearRecordFile(3, false, 0, 0, 0, 0, 0, 0, 4, 2, out rsp));
            Assert.Equal(new byte[] { 0 }, rsp);
            Assert.Equal(0, tag.GetFileIDs(out rsp));
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, rsp);
            Assert.Equal(0, tag.GetFileSettings(3, out rsp));                       // linear records of 4 bytes, 2 at most, none yet
            Assert.Equal(new byte[] { 0, 3, 0, 0, 0, 4, 0, 0, 2, 0, 0, 0, 0, 0 }, rsp);

            // Authenticates with the reader's key 1 against the transponder's key 0 of the
            // application.
            Assert.Equal(0, tag.Authenticate(0x123456, 1, 0));
            // Writes five bytes at offset 3, within the file's 32 bytes.
            Assert.Equal(0, tag.WriteStandardData(0x123456, 1, 0, 1, 0, 3, 5, Encoding.ASCII.GetBytes("HELLO")));
            Assert.Equal(0, tag.ReadStandardData(0x123456, 1, 0, 1, 0, 3, 5, out byte[] data));
            Assert.Equal("HELLO", Encoding.ASCII.GetString(data));
            // With the reader's key 0, the transponder answers 0xAE, reported with source 1.
            Assert.Equal(151, tag.ReadStandardData(0x123456, 0, 0, 1, 0, 0, 5, out data));   // the reader's key 0 is another
            Assert.Equal(1, tag.GetErrorSource());
            Assert.Equal(0xAEu, tag.GetErrorCode());
            // Offset 30 plus 5 bytes is 35, past the file's 32 bytes: 0xBE.
            Assert.Equal(151, tag.ReadStandardData(0x123456, 1, 0, 1, 0, 30, 5, out data));
            Assert.Equal(0xBEu, tag.GetErrorCode());                                // past the file's end

            // values and records change at commit; abort drops the changes
            Assert.Equal(0, tag.Credit(0x123456, 1, 0, 2, 0, 50));
            // Credit and debit stay pending: GetValue still shows 10 until CommitTransaction, then
            // 10 + 50 - 5 = 55.
            Assert.Equal(0, tag.Debit(0x123456, 1, 0, 2, 0, 5));
            Assert.Equal(0, tag.WriteRecord(0x123456, 1, 0, 3, 0, 0, 4, Encoding.ASCII.GetBytes("REC1")));
            Assert.Equal(0, tag.GetValue(0x123456, 1, 0, 2, 0, out uint value));
            Assert.Equal(10u, value);
            Assert.Equal(0, tag.CommitTransaction(out rsp));
            Assert.Equal(0, tag.GetValue(0x123456, 1, 0, 2, 0, out value));
            Assert.Equal(55u, value);
            // Debiting 56 from 55 would go below the lower limit 0.
            Assert.Equal(151, tag.Debit(0x123456, 1, 0, 2, 0, 56));
            Assert.Equal(0xBEu, tag.GetErrorCode());                                // below the lower limit
            Assert.Equal(151, tag.LimitedCredit(0x123456, 1, 0, 2, 0, 1));
            Assert.Equal(0x9Du, tag.GetErrorCode());                                // not enabled
            // AbortTransaction drops REC2, so only REC1 is read. ClearRecordFile followed by a
            // commit leaves no record.
            Assert.Equal(0, tag.WriteRecord(0x123456, 1, 0, 3, 0, 0, 4, Encoding.ASCII.GetBytes("REC2")));
            Assert.Equal(0, tag.AbortTransaction(out rsp));
            Assert.Equal(0, tag.ReadRecords(0x123456, 1, 0, 3, 0, 0, 1, 4, out data));
            Assert.Equal("REC1", Encoding.ASCII.GetString(data));
            Assert.Equal(0, tag.ClearRecordFile(0x123456, 1, 0, 3, 0));
            Assert.Equal(0, tag.CommitTransaction(out rsp));
            Assert.Equal(151, tag.ReadRecords(0x123456, 1, 0, 3, 0, 0, 1, 4, out data));   // no records

            Assert.Equal(0, tag.ChangeKeySettings(0x123456, 1, 0, 0x09));
            Assert.Equal(0, tag.GetKeySettings(out rsp));
            Assert.Equal(new byte[] { 0, 0x09, 0x01 }, rsp);
            // ChangeKey needs the current key. With the right one, key 0 gets the new value and
            // version 5.
            Assert.Equal(151, tag.ChangeKey(0x123456, 1, 0, 0, 5, new string('0', 32), "FFEEDDCCBBAA99887766554433221100"));
            Assert.Equal(0xAEu, tag.GetErrorCode());                                // wrong old key
            Assert.Equal(0, tag.ChangeKey(0x123456, 1, 0, 0, 5, key, "FFEEDDCCBBAA99887766554433221100"));
            Assert.Equal(0, tag.GetKeyVersion(0, out rsp));
            Assert.Equal(new byte[] { 0, 5 }, rsp);
            // The transponder's key 0 now equals the reader's key 2, so the reader's key 1 fails
            // and key 2 works. Card key 1 still holds the old value, so reader key 2 fails against
            // it.
            Assert.Equal(151, tag.Authenticate(0x123456, 1, 0));                    // the reader's key 1 is the old one
            Assert.Equal(0, tag.Authenticate(0x123456, 2, 0));
            Assert.Equal(151, tag.Authenticate(0x123456, 2, 1));
            Assert.Equal(0, tag.ChangeKeySettings(0x123456, 2, 0, 0x0B));           // key 0, not the last command's key 1

            // Deleting file 1 leaves files 2 and 3.
            Assert.Equal(0, tag.DeleteFile(1, out rsp));
            Assert.Equal(0, tag.GetFileIDs(out rsp));
            Assert.Equal(new byte[] { 0, 2, 3 }, rsp);
            // With application 0 selected, FormatPICC removes every application, leaving only the
            // status byte.
            Assert.Equal(0, tag.SelectApplication(0, out rsp));
            Assert.Equal(0, tag.FormatPICC(out rsp));
            Assert.Equal(0, tag.GetApplicationIDs(out rsp));
            Assert.Equal(new byte[] { 0 }, rsp);
            // After SetConfiguration disables formatting, FormatPICC is answered with 0x9D.
            Assert.Equal(0, tag.SetConfiguration(new byte[] { 0, 0x01 }, out rsp));  // format disabled
            Assert.Equal(new byte[] { 0 }, rsp);
            Assert.Equal(0, tag.FormatPICC(out rsp));
            Assert.Equal(new byte[] { 0x9D }, rsp);
        }

        // Selects the transponder with this UID (8 bytes, else with its length).
        static int Select(FedmIscReader reader, string uid)
        {
            // A UID of 16 hex digits clears the flag and sends length 8. Any other length sets the
            // flag and sends the digit count halved, for example 14 digits give 7.
            reader.SetData("03 10 08 01 01 00 00", (byte)0);
            reader.SetData("03 10 08 01 01 00 03", (byte)1);
            reader.SetData("03 10 08 01 01 04 01", uid.Length != 16);
            reader.SetData("03 10 09 00 01 00 00", (byte)(uid.Length / 2));
            reader.SetData("03 10 110 00 96 00 00", uid);
            // The last value written before the 0xB0 request; Inventory writes 1 here and
            // ReadFrame 0x23.
            reader.SetData("03 10 08 00 01 00 00", (byte)0x25);
            return reader.SendProtocol(0xB0);
        }

        // The table item a host builds for a handler of a more specific kind than the inventory's.
        static FedmIsoTableItem Item(FedmIscReader reader, int idx, byte type)
        {
            // transponderType is set by hand, 4 or 5 in these tests. The UID is copied from the
            // reader's table, so the handler works on the inventory's transponder at that index.
            var item = new FedmIsoTableItem((uint)idx, reader) { transponderType = type };
            reader.GetTableData(idx, Iso, FedmIscReaderConst.DATA_SNR, out string uid);
            item.SetData("DATA_SNR", uid);
            return item;
        }

        [Fact]
        public void Iso14443CardInfoHaltAndUltralight()
        {
            // The reader holds only key 2, which equals the transponder's key.
            var reader = Reader("hf 31 key2=00112233445566778899AABBCCDDEEFF",
                                "iso-tag iso14443a 00F7E6D5C4B3A204 16x4 key=00112233445566778899AABBCCDDEEFF");
            var tag = (FedmIscTagHandler_ISO14443)reader.GetTagHandler(0);
            Assert.Equal("ISO 14443 Type A", tag.GetTagName());
            Assert.Equal("NXP Semiconductors", tag.GetManufacturerName());     // UID in the reader's order, low byte first

            var ul = new FedmIscTagHandler_ISO14443_3_MIFARE_Ultralight(reader, Item(reader, 0, 4));
            // Before Select, GetCardInfo fails with -109; after it, the card info reports format
            // 3.
            Assert.Equal(-109, ul.GetCardInfo(out byte format, out byte[] info));   // nothing selected yet
            Assert.Equal(0, Select(reader, "00F7E6D5C4B3A204"));
            Assert.Equal(0, ul.GetCardInfo(out format, out info));
            Assert.Equal(3, format);
            // Reader key 1 is not the transponder's key, so there is no valid answer, 2; key 2
            // gives 0.
            Assert.Equal(2, ul.Authent(1));                                 // another key: no valid answer
            Assert.Equal(0, ul.Authent(2));
            Assert.Equal(0, ul.Halt());
            // After Halt nothing is selected, so a second Halt and Authent both return 1.
            Assert.Equal(1, ul.Halt());                                     // none selected now
            Assert.Equal(1, ul.Authent(2));
        }

        [Fact]
        public void Iso14443_4TclApdus()
        {
            var reader = Reader("hf 31", "iso-tag iso14443a 00F7E6D5C4B3A204 8x16 ats=0578807002 48454C4C4F",
                                "iso-tag iso14443a 00000000A1A2A3A4 4x16");
            // The second transponder has no ats= setting, so its T=CL exchange fails with status
            // 5.
            Assert.Equal(0, Select(reader, "00000000A1A2A3A4"));        // no ATS: not a T=CL transponder
            var plain = new FedmIscTagHandler_ISO14443_4(reader, Item(reader, 1, 4));
            Assert.Equal(5, plain.Apdu(new byte[] { 0x00, 0xB0, 0x00, 0x00, 0x02 }, out byte[] rsp));

            Assert.Equal(0, Select(reader, "00F7E6D5C4B3A204"));
            var tcl = new FedmIscTagHandler_ISO14443_4(reader, Item(reader, 0, 4));
            Assert.Equal(0, tcl.GetTransponderInfo(out byte fsci, out byte fwi, out byte dsi, out byte dri, out byte nad, out byte cid));
            // FSCI, FWI, DSI, DRI, NAD and CID come from the first transponder's ATS.
            Assert.Equal(new byte[] { 8, 7, 0, 0, 0, 1 }, new[] { fsci, fwi, dsi, dri, nad, cid });

            Assert.Equal(0, tcl.Apdu(new byte[] { 0x00, 0xB0, 0x00, 0x00, 0x05 }, out rsp));
            Assert.Equal("HELLO\u0090\0", Encoding.GetEncoding(28591).GetString(rsp));
            // Writes 0x41 0x4C at offset 1; reading three bytes from 0 then gives HELLO's 0x48
            // followed by the two written bytes.
            Assert.Equal(0, tcl.Apdu(new byte[] { 0x00, 0xD6, 0x00, 0x01, 0x02, 0x41, 0x4C }, out rsp));
            Assert.Equal(new byte[] { 0x90, 0x00 }, rsp);
            Assert.Equal(0, tcl.Apdu(new byte[] { 0x00, 0xB0, 0x00, 0x00, 0x03 }, out rsp));
            Assert.Equal(new byte[] { 0x48, 0x41, 0x4C, 0x90, 0x00 }, rsp);
            Assert.Equal(0, tcl.Apdu(new byte[] { 0x00, 0xCA, 0x00, 0x00, 0x00 }, out rsp));
            Assert.Equal(new byte[] { 0x6D, 0x00 }, rsp);                     // unsupported instruction

            // With CID 1 enabled, Ping is answered; after Deselect it is not.
            tcl.SetCID(1);
            Assert.Equal(0, tcl.EnableCID(true));
            Assert.Equal(0, tcl.Ping());
            Assert.Equal(0, tcl.Deselect());
            Assert.Equal(1, tcl.Ping());                                      // deselected: no transponder
        }

        [Fact]
        public void ReaderConfigurationByParameterName()
        {
            Device.Describe("iso-reader uhf 50 com1");
            var reader = new FedmIscReader();
            // Before a connection the write fails with -111.
            Assert.Equal(-111, reader.WriteCompleteConfiguration(true));
            Assert.Equal(0, reader.ConnectCOMM(1));
            byte[] key = { 0x12, 0x34, 0x56, 0x78 };
            // The last argument picks one of two configuration copies. Mode, port and password go
            // to the true copy and Enable_LAN only to the false one, and then both copies are
            // written.
            Assert.Equal(0, reader.SetConfigPara(OperatingMode.Mode, (byte)0x80, true));
            Assert.Equal(0, reader.SetConfigPara(HostInterface.LAN.IPv4.PortNumber, 10001, true));
            Assert.Equal(0, reader.SetConfigPara(AccessProtection.Password, ref key, 4, true));
            Assert.Equal(0, reader.SetConfigPara(HostInterface.Enable_LAN, true, false));
            Assert.Equal(0, reader.WriteCompleteConfiguration(true));
            Assert.Equal(0, reader.WriteCompleteConfiguration(false));

            // a second module's copy is empty until it reads the reader's
            var other = new FedmIscReader();
            // A new module reads 0 until ReadCompleteConfiguration copies the reader's stored
            // values into it.
            Assert.Equal(0, other.ConnectCOMM(1));
            Assert.Equal(0, other.GetConfigPara(OperatingMode.Mode, out byte mode, true));
            Assert.Equal(0, mode);
            Assert.Equal(0, other.ReadCompleteConfiguration(true));
            Assert.Equal(0, other.ReadCompleteConfiguration(false));
            Assert.Equal(0, other.GetConfigPara(OperatingMode.Mode, out mode, true));
            Assert.Equal(0x80, mode);
            Assert.Equal(0, other.GetConfigPara(HostInterface.LAN.IPv4.PortNumber, out uint port, true));
            Assert.Equal(10001u, port);
            Assert.Equal(0, other.GetConfigPara(AccessProtection.Password, out byte[] password, true));
            Assert.Equal(key, password);
            // The same password, read either as bytes or as hex digits.
            Assert.Equal(0, other.GetConfigPara(AccessProtection.Password, out string hex, true));
            Assert.Equal("12345678", hex);
            Assert.Equal(0, other.GetConfigPara(HostInterface.Enable_LAN, out bool lan, false));
            Assert.True(lan);

            // applied, the stored configuration runs; reset, the reader's defaults are back
            Assert.Equal(0, other.ApplyConfiguration(true));
            // ApplyConfiguration(true) puts the true copy into effect. Re-reading the false copy
            // then shows Mode 0x80 and Enable_LAN false, since Enable_LAN was only ever set in the
            // false copy.
            Assert.Equal(0, other.ReadCompleteConfiguration(false));
            Assert.Equal(0, other.GetConfigPara(OperatingMode.Mode, out mode, false));
            Assert.Equal(0x80, mode);
            Assert.Equal(0, other.GetConfigPara(HostInterface.Enable_LAN, out lan, false));
            Assert.False(lan);
            // After the reset, the true copy's Mode is 0 again.
            Assert.Equal(0, other.ResetCompleteConfiguration(true));
            Assert.Equal(0, other.GetConfigPara(OperatingMode.Mode, out mode, true));
            Assert.Equal(0, mode);

            // saved to a file and loaded
            string file = Path.GetTempFileName();
            // The reader's copy goes to XML and other loads it, giving port 10001. other then sets
            // 10002 and Serialize(false) writes the file; reader.Serialize(true) reads it back, so
            // reader now reports 10002, here read as a long.
            Assert.Equal(0, reader.TransferReaderCfgToXmlFile(file));
            Assert.Equal(0, other.TransferXmlFileToReaderCfg(file));
            Assert.Equal(0, other.GetConfigPara(HostInterface.LAN.IPv4.PortNumber, out port, true));
            Assert.Equal(10001u, port);
            Assert.Equal(0, other.SetConfigPara(HostInterface.LAN.IPv4.PortNumber, 10002L, true));
            Assert.Equal(0, other.Serialize(false, file));
            Assert.Equal(0, reader.Serialize(true, file));
            Assert.Equal(0, reader.GetConfigPara(HostInterface.LAN.IPv4.PortNumber, out long wide, true));
            Assert.Equal(10002L, wide);

            // A full parameter path passes the test; a group name alone or an unknown name gives
            // -125.
            Assert.Equal(0, reader.TestConfigPara(OperatingMode.AccessMode.Mode));
            Assert.Equal(-125, reader.TestConfigPara("OperatingMode"));
            Assert.Equal(-125, reader.SetConfigPara("Unknown.Mode", (byte)1, true));
            Assert.Equal(-125, reader.GetConfigPara("no name", out password, true));
            Assert.Equal("unknown configuration parameter", reader.GetErrorText(-125));
            reader.DisConnect();
            other.DisConnect();
        }

        [Fact]
        public void ReaderInfoFromTheReader()
        {
            // sw, hw and tr set the software revision, hardware type and transponder types that
            // ReadReaderInfo later reports.
            Device.Describe("iso-reader hf 31 com1 sw=020300 hw=8C tr=0009");
            var reader = new FedmIscReader();
            Assert.Equal(-111, reader.ReadReaderInfo());
            Assert.Equal(0, reader.ConnectCOMM(1));
            Assert.Equal(0, reader.ReadReaderInfo());
            Assert.Equal("Software revision: 020300\nHardware type: 8C\nReader type: 31\nTransponder types: 0009\n", reader.GetReaderInfoReport());
            // Mode 0 was read by ReadReaderInfo; mode 1 was not.
            Assert.Equal(0, reader.GetReaderInfo(0, out bool read));
            Assert.True(read);
            Assert.Equal(0, reader.GetReaderInfo(1, out read));
            Assert.False(read);
            // Mode 0 holds seven bytes, 02 03 00 8C 1F 00 09: byte 3 is 0x8C, and 0x1F is reader
            // type 31. Index 7 is past the end and gives -118.
            Assert.Equal(0, reader.GetReaderInfo(0, 3, out byte hw));
            Assert.Equal(0x8C, hw);
            Assert.Equal(-118, reader.GetReaderInfo(0, 7, out hw));
            Assert.Equal(0, reader.GetReaderInfo(0, 0, out byte[] info));
            Assert.Equal(new byte[] { 0x02, 0x03, 0x00, 0x8C, 31, 0x00, 0x09 }, info);
            // The family code follows the reader type: 31 gives ISC, 84 gives CPR.
            Assert.Equal("ISC", reader.GetFamilyCode());
            Assert.Equal(0, reader.SetReaderType(84));
            Assert.Equal("CPR", reader.GetFamilyCode());
            Assert.Equal(1, reader.GetProtocolFrameSupport());
            // Frame support accepts 1 and 2 and refuses 3 with -118.
            Assert.Equal(0, reader.SetProtocolFrameSupport(2));
            Assert.Equal(2, reader.GetProtocolFrameSupport());
            Assert.Equal(-118, reader.SetProtocolFrameSupport(3));
            Assert.Equal(0, reader.FindBaudRate());
            // With the reader moved to COM2, FindBaudRate on COM1 finds nothing: -1030.
            Device.Describe("iso-reader hf 31 com2");                 // the reader is gone from COM1
            Assert.Equal(-1030, reader.FindBaudRate());
            reader.DisConnect();
        }

        [Fact]
        public void ReaderOverTcp()
        {
            Device.Describe("iso-reader uhf 50 tcp:10001", "iso-tag epc 3005FB63AC1F3681EC880468 32x2");
            var reader = new FedmIscReader();
            // No reader listens on port 10002, giving -1030 and state 0. The described port
            // connects with state 1, which is back to 0 after DisConnect.
            Assert.Equal(-1030, reader.ConnectTCP("localhost", 10002));
            Assert.Equal(0, reader.GetTcpConnectionState());
            Assert.Equal(0, reader.ConnectTCP("localhost", 10001));
            Assert.Equal(1, reader.GetTcpConnectionState());
            Assert.Equal(0, Inventory(reader));
            Assert.Equal("3005FB63AC1F3681EC880468", reader.GetTagHandler(0).GetUid());
            Assert.Equal(0, reader.DisConnect());
            Assert.Equal(0, reader.GetTcpConnectionState());
        }

        static string Hex(byte[] data)
        {
            // BitConverter writes bytes as "12-34-AB"; dropping the dashes gives plain hex,
            // "1234AB".
            return BitConverter.ToString(data).Replace("-", "");
        }

        [Fact]
        public void TablesInEveryDataForm()
        {
            var reader = Reader("hf 31", "iso-tag iso15693 E004015012345678 8x4 5441472D30303031 ant=2",
                                "iso-tag iso15693 E0070000AABBCCDD 8x4");
            // The UID's top bit is set, so 0xE004015012345678 fits a long only through unchecked,
            // as a negative number.
            Assert.Equal(0, reader.GetTableData(0, Iso, FedmIscReaderConst.DATA_SNR, out long snr));
            Assert.Equal(unchecked((long)0xE004015012345678), snr);
            Assert.Equal(0, reader.GetTableData(1, Iso, "DATA_SNR", out byte[] uid, 8));
            Assert.Equal("E0070000AABBCCDD", Hex(uid));
            // Type 3 for these ISO 15693 transponders.
            Assert.Equal(0, reader.GetTableData(1, Iso, "DATA_TRTYPE", out byte type));
            Assert.Equal(3, type);
            Assert.Equal(0, reader.SetTableData(1, Iso, FedmIscReaderConst.DATA_IS_SELECTED, true));
            Assert.Equal(0, reader.GetTableData(1, Iso, "DATA_IS_SELECTED", out bool selected));
            Assert.True(selected);
            // The AFI is written as a long and read as a byte, then written as the hex string
            // "08", which FindTableIndex finds at index 0.
            Assert.Equal(0, reader.SetTableData(0, Iso, FedmIscReaderConst.DATA_AFI, 7L));
            Assert.Equal(0, reader.GetTableData(0, Iso, FedmIscReaderConst.DATA_AFI, out byte afi));
            Assert.Equal(7, afi);
            Assert.Equal(0, reader.SetTableData(0, Iso, FedmIscReaderConst.DATA_AFI, "08"));
            byte[] epc = { 1, 2, 3, 4 };
            Assert.Equal(0, reader.SetTableData(1, Iso, FedmIscReaderConst.DATA_EPC, ref epc, 4));
            // FindTableIndex searches from the given start index. From 0, each value is found at
            // its entry; from 2, the two-entry table has nothing left, so -107.
            Assert.Equal(1, reader.FindTableIndex(0, Iso, FedmIscReaderConst.DATA_SNR, "E0070000AABBCCDD"));
            Assert.Equal(1, reader.FindTableIndex(0, Iso, FedmIscReaderConst.DATA_EPC, 0x01020304));
            Assert.Equal(0, reader.FindTableIndex(0, Iso, FedmIscReaderConst.DATA_AFI, (byte)8));
            Assert.Equal(1, reader.FindTableIndex(0, Iso, FedmIscReaderConst.DATA_SNR, unchecked((long)0xE0070000AABBCCDD)));
            Assert.Equal(-107, reader.FindTableIndex(2, Iso, FedmIscReaderConst.DATA_TRTYPE, (byte)3));
            Assert.Equal(-107, reader.GetTableData(2, Iso, FedmIscReaderConst.DATA_SNR, out snr));   // past the table

            // blocks read and written, verified
            var tag = reader.GetTagHandler(0);
            Assert.Equal(0, tag.ReadMultipleBlocks(0, 2, out uint size, out byte[] data));
            // ReadMultipleBlocks stores the blocks in the table's RxDB, so block 1 is available
            // there afterwards as hex.
            Assert.Equal(0, reader.GetTableData(0, Iso, FedmIscReaderConst.DATA_RxDB, 1, out string block));
            Assert.Equal("30303031", block);
            Assert.Equal(0, reader.SetTableData(0, Iso, FedmIscReaderConst.DATA_TxDB, 1, "30303031"));
            // TxDB block 1 now equals RxDB block 1, so verifying that block passes. Block 0 was
            // never written to TxDB, so verifying blocks 0 and 1 fails with -128.
            Assert.Equal(0, reader.VerifyTableData(0, Iso, 1, 1));
            Assert.Equal(-128, reader.VerifyTableData(0, Iso, 0, 2));

            // sizes and lengths
            Assert.Equal(0, reader.SetTableSize(Iso, 1));
            // A table of one entry keeps one of the two transponders, and a length of 2 is past
            // its size.
            Assert.Equal(0, Inventory(reader));
            Assert.Equal(1, reader.GetTableLength(Iso));
            Assert.Equal(-107, reader.SetTableLength(Iso, 2));
            // The call with 1024 is refused with -124; the one with 8 is accepted.
            Assert.Equal(-124, reader.SetTableSize(Iso, 16, 1024, 4, 1, 4));
            Assert.Equal(0, reader.SetTableSize(Iso, 16, 8, 4, 8, 4));

            // the buffered read mode: a data set of each transponder in the field, as many as the table holds
            Assert.Equal(0, reader.SetTableSize(Brm, 1));
            // With room for one data set, the 0x22 request keeps only the first transponder's,
            // with its antenna 2.
            Assert.Equal(0, reader.SendProtocol(0x22));
            DateTime now = DateTime.Now;
            Assert.Equal(1, reader.GetTableLength(Brm));
            Assert.Equal(0, reader.GetTableData(0, Brm, FedmIscReaderConst.DATA_SNR, out string brmUid));
            Assert.Equal("E004015012345678", brmUid);
            Assert.Equal(0, reader.GetTableData(0, Brm, "DATA_ANT_NR", out byte antenna));
            Assert.Equal(2, antenna);
            Assert.Equal(0, reader.GetTableData(0, Brm, "DATA_DATE", out byte[] date, 4));
            // date[0] holds the century and date[1] the year within it, followed by month and day.
            Assert.Equal(now.Date, new DateTime(date[0] * 100 + date[1], date[2], date[3]));
            Assert.Equal(0, reader.GetTableData(0, Brm, FedmIscReaderConst.DATA_TIMER, out uint time));
            // The timer packs hours in the top byte, minutes in the next and milliseconds in the
            // low 16 bits. For example, 0x0A1E7530 is 10 h, 30 min and 30000 ms, or 630.5 minutes.
            // The read must come within a minute before now.
            Assert.InRange(now.TimeOfDay.TotalMinutes - ((time >> 24) * 60 + (time >> 16 & 0xFF) + (time & 0xFFFF) / 60000.0), -0.1, 1.0);
            Assert.Equal(0, reader.GetTableData(0, Brm, "DATA_IS_TIMER", out bool isTimer));
            Assert.True(isTimer);
            // Reconnected to a reader with no transponders, the 0x22 request returns 0x92 and the
            // BRM table is emptied.
            Device.Describe("iso-reader hf 31 com1");
            Assert.Equal(0, reader.ConnectCOMM(1));
            Assert.Equal(0x92, reader.SendProtocol(0x22));                // no transponder: no valid data
            Assert.Equal(0, reader.GetTableLength(Brm));
        }

        [Fact]
        public void ByteContainers()
        {
            Device.Describe("iso-reader hf 31 com1");
            var reader = new FedmIscReader();
            var data = new byte[1024];
            data[0] = 0x12;
            data[1023] = 0x34;
            // Containers 3 and 4 hold 1024 bytes each. Container 4 returns what was set, container
            // 3 was never set and returns zeros, and container 5 is refused with -113.
            Assert.Equal(0, reader.SetByteContainer(4, ref data));
            Assert.Equal(0, reader.GetByteContainer(4, out byte[] back));
            Assert.Equal(data, back);
            Assert.Equal(0, reader.GetByteContainer(3, out back));
            Assert.Equal(new byte[1024], back);
            Assert.Equal(-113, reader.SetByteContainer(5, ref data));
        }

        // The frame SendProtocol would send to read two blocks of the transponder.
        static byte[] ReadFrame(FedmIscReader reader, string uid)
        {
            // BuildProtocol only builds the frame, so it can be sent raw with SendTransparent or
            // queued with SendQueueCommand.
            reader.SetData("03 10 08 00 01 00 00", (byte)0x23);
            reader.SetData("03 10 08 01 01 00 00", (byte)1);
            reader.SetData("03 10 110 00 96 00 00", uid);
            reader.SetData("03 10 09 03 01 00 00", (byte)0);
            reader.SetData("03 10 09 04 01 00 00", (byte)2);
            Assert.Equal(0, reader.BuildProtocol(0xB0, out byte[] frame));
            return frame;
        }

        [Fact]
        public void ProtocolsAsStringsFramesAndAuthentication()
        {
            var reader = Reader("hf 31 sw=020300 hw=8C tr=0009 auth=00112233445566778899AABBCCDDEEFF",
                                "iso-tag iso15693 E004015012345678 8x4 5441472D30303031");
            // The 0x66 answer is the reader info as hex: 020300 software, 8C hardware, 1F reader
            // type 31 and 0009 transponder types.
            Assert.Equal(0, reader.SendProtocol(0x66, "00", out string info));
            Assert.Equal("0203008C1F0009", info);

            string frame = Hex(ReadFrame(reader, "E004015012345678"));
            // With false the frame is sent as it is. The answer holds B0 00 and 02 04, then each
            // block's four bytes after a 00 byte.
            Assert.Equal(0, reader.SendTransparent(frame, false, out string answer));
            Assert.Contains("B000" + "0204" + "00" + "5441472D" + "00" + "30303031", answer);
            // With true, the frame is sent without its last four hex digits, and the answer is the
            // same. A frame whose last byte is changed is refused with -4031.
            Assert.Equal(0, reader.SendTransparent(frame.Substring(0, frame.Length - 4), true, out string again));
            Assert.Equal(answer, again);
            Assert.Equal(-4031, reader.SendTransparent(frame.Substring(0, frame.Length - 2) + "00", false, out again));

            // The key from the auth= setting passes; one differing digit gives -4092.
            Assert.Equal(0, reader.ReaderAuthentication(0, "00112233445566778899AABBCCDDEEFF"));
            Assert.Equal(-4092, reader.ReaderAuthentication(0, "00112233445566778899AABBCCDDEEF0"));
            Assert.Equal("authentication failed", reader.GetErrorText(-4092));
        }

        [Fact]
        public void SamAndQueueCommands()
        {
            var reader = Reader("hf 31 sam=1", "iso-tag iso15693 E004015012345678 8x4 5441472D30303031");
            var answers = new List<string>();
            FedmSAMResponseDelegate sam = (error, data) => answers.Add(error + " " + Hex(data));
            byte[] write = { 0x00, 0xD6, 0x00, 0x00, 0x02, 0xCA, 0xFE }, read = { 0x00, 0xB0, 0x00, 0x00, 0x02 };
            // Answers come through the delegate as error and data: 90 00 for the write, the two
            // written bytes plus 90 00 for the read, and error 1 with no data from slot 2.
            Assert.Equal(0, reader.SendSAMCommand(1, ref write, write.Length, 1000, sam));
            Assert.Equal(0, reader.SendSAMCommand(1, ref read, read.Length, 1000, sam));
            Assert.Equal(0, reader.SendSAMCommand(2, ref read, read.Length, 1000, sam));       // no SAM there
            Assert.Equal(new[] { "0 9000", "0 CAFE9000", "1 " }, answers);

            // an inventory, then a read of the transponder it found
            answers.Clear();
            reader.SetData("03 10 08 01 01 00 00", (byte)0);
            reader.SetData("03 10 08 00 01 00 00", (byte)1);
            Assert.Equal(0, reader.BuildProtocol(0xB0, out byte[] inventory));
            byte[] read2 = ReadFrame(reader, "E004015012345678"), queue = new byte[inventory.Length + read2.Length];
            inventory.CopyTo(queue, 0);
            read2.CopyTo(queue, inventory.Length);
            FedmQueueResponseDelegate each = (error, data) => answers.Add(error + " " + Hex(data));
            // Both frames go in one buffer with a count of 2, and the delegate runs once per
            // frame: the inventory with the UID, then the read with both blocks. A count of 3 for
            // two frames is refused with -4030.
            Assert.Equal(0, reader.SendQueueCommand(0, 2, ref queue, queue.Length, 1000, each));
            Assert.Equal(2, answers.Count);
            Assert.Contains("0 ", answers[0]);
            Assert.Contains("E004015012345678", answers[0]);
            Assert.Contains("5441472D0030303031", answers[1]);
            Assert.Equal(-4030, reader.SendQueueCommand(0, 3, ref queue, queue.Length, 1000, each));
        }

        [Fact]
        public void TclApduThroughTheModule()
        {
            var reader = Reader("hf 31", "iso-tag iso14443a 00F7E6D5C4B3A204 8x16 ats=0578807002 48454C4C4F");
            Assert.Equal(0, Select(reader, "00F7E6D5C4B3A204"));
            var answers = new List<string>();
            FedmTclApduResponseDelegate cb = (error, data) => answers.Add(error + " " + (data == null ? "-" : Hex(data)));
            byte[] apdu = { 0x00, 0xB0, 0x00, 0x00, 0x05 };
            // The delegate gets the answer followed by 90 00; after SendTclDeselect it gets error
            // 1 and null data.
            Assert.Equal(0, reader.SendTclApduCommand(ref apdu, apdu.Length, 0, 0, false, false, cb));
            Assert.Equal(0, reader.SendTclDeselect(false, 0));
            Assert.Equal(0, reader.SendTclApduCommand(ref apdu, apdu.Length, 0, 0, false, false, cb));
            Assert.Equal(new[] { "0 48454C4C4F9000", "1 -" }, answers);                  // deselected: no transponder
        }

        [Fact]
        public void AsyncTasksCallTheDelegateUntilCancelled()
        {
            var reader = Reader("hf 31 tcp:10005", "iso-tag iso15693 E004015012345678 8x4");
            var calls = new List<string>();
            var called = new AutoResetEvent(false);
            FedmNewTagDelegate newTag = (error, cmd) =>
            {
                lock (calls) calls.Add(error + " " + cmd.ToString("X2") + " " + reader.GetTableLength(Iso));
                called.Set();
            };
            // Cancelling without a running task gives -4081; starting a second task while one runs
            // gives -4080.
            Assert.Equal(-4081, reader.CancelAsyncTask());
            Assert.Equal(0, reader.StartAsyncTask(2, 0, "", 0, 0, 0, false, "", newTag));
            Assert.Equal(-4080, reader.StartAsyncTask(2, 0, "", 0, 0, 0, false, "", newTag));
            // Cleared before the trigger, so the table length seen inside the delegate, 1, counts
            // only this trigger's inventory.
            reader.ResetTable(Iso);
            reader.TriggerAsyncTask();
            Assert.True(called.WaitOne(5000));
            Assert.Equal(0, reader.CancelAsyncTask());
            // After cancelling, a trigger calls nothing; the pause gives a stray call time to show
            // up before calls is checked.
            reader.TriggerAsyncTask();
            Thread.Sleep(100);
            Assert.Equal(new[] { "0 B0 1" }, calls);

            // notifications of the reader at the TCP port, into the BRM table
            reader.SetTableSize(Brm, 4);
            FedmNewNotificationDelegate notified = (error, cmd) =>
            {
                reader.GetTableData(0, Brm, FedmIscReaderConst.DATA_SNR, out string uid);
                lock (calls) calls.Add(error + " " + cmd.ToString("X2") + " " + uid);
                called.Set();
            };
            // A connection to the given remote address fails with -1030. Listening at the
            // described TCP port 10005 works, and the first notification reads the UID from BRM
            // entry 0 into calls[1].
            Assert.Equal(-1030, reader.StartAsyncTask(3, 1, "192.0.2.1", 10005, 0, 0, false, "", false, 0, 0, notified));
            Assert.Equal(0, reader.StartAsyncTask(3, 0, "", 10005, 0, 0, false, "", false, 0, 0, notified));
            Assert.True(called.WaitOne(5000));
            Assert.Equal(0, reader.CancelAsyncTask());
            // The count taken under the lock must stay the same for 300 ms, showing that
            // cancelling stopped the notifications.
            int count;
            lock (calls) count = calls.Count;
            Thread.Sleep(300);
            Assert.Equal(count, calls.Count);
            Assert.Equal("0 22 E004015012345678", calls[1]);
            // Keeps both delegates reachable to the end of the test, while the library could still
            // call them.
            GC.KeepAlive(newTag);
            GC.KeepAlive(notified);
        }

        /// <summary>
        /// Records each connect and disconnect with the device id in hex.
        /// </summary>
        class Listener : FeUsbListener
        {
            public List<string> Events = new List<string>();
            public void OnConnectReader(int hnd, long id) { Events.Add("connect " + id.ToString("X")); }
            public void OnDisConnectReader(int hnd, long id) { Events.Add("disconnect " + id.ToString("X")); }
        }

        [Fact]
        public void UsbScanOpenAndClose()
        {
            Device.Describe("iso-reader uhf 50 usb id=0000ABCD");
            var usb = new FeUsb();
            var listener = new Listener();
            // Registered for events 1 and 2; opening and closing the device then add one connect
            // and one disconnect entry.
            usb.AddEventListener(0, listener, 1);
            usb.AddEventListener(0, listener, 2);
            // Scan finds the one described device, and its Device-ID is the id= value. Product is
            // not known, so asking for it throws with -1151.
            Assert.Equal(1, usb.Scan(0x0F, null));
            Assert.Equal(1, usb.ScanListSize);
            Assert.Equal("0000ABCD", usb.GetScanListPara(0, "Device-ID"));
            var e = Assert.Throws<FePortDriverException>(() => usb.GetScanListPara(0, "Product"));
            Assert.Equal(-1151, e.ErrorCode);
            int hnd = usb.OpenDevice(0xABCD);
            Assert.Equal(hnd, usb.GetDeviceList(0));
            Assert.Equal(0, usb.CloseDevice(hnd));
            Assert.Equal(new[] { "connect ABCD", "disconnect ABCD" }, listener.Events);
            usb.RemoveEventListener(0, listener, 1);
            usb.RemoveEventListener(0, listener, 2);

            // Opening an id that no device has throws, and the driver keeps -1112 as its last
            // error.
            e = Assert.Throws<FePortDriverException>(() => usb.OpenDevice(0x1234));
            Assert.Equal("no device found", e.Message);
            Assert.Equal(-1112, usb.GetLastError(0));

            var reader = new FedmIscReader();
            Assert.Equal(0, reader.ConnectUSB(0xABCD));
            Assert.Equal(50, reader.GetReaderType());
            // With the USB device gone from the description, a new scan throws.
            Device.Describe("iso-reader uhf 50 com1");
            Assert.Throws<FePortDriverException>(() => usb.Scan(1, null));
        }
    }
}
