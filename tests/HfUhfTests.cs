/*
 * Drives the demo's main form and its HF, UHF, Mifare-key and data dialogs against a simulated
 * handheld, described as text lines of readers and tags. Each test starts the demo with those
 * lines, clicks handlers by name through Ui, and checks reader fields, label texts, message box
 * texts or the dialog's log before calling Demo.Exit. Several tests call Device.Describe partway
 * through to remove or change the reader or tags, so that later clicks meet the new device.
 * Device.Describe sets a process-wide environment variable, and the class is in the "device"
 * collection, so xUnit does not run it in parallel with other classes in that collection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RFID_Demo;
using Symbol.ResourceCoordination;
using Xunit;

namespace Tests
{
    // The demo's HF and UHF jobs, run through its forms on the reader stand-ins (stubs/isoreader.h lines).
    [Collection("device")]
    public class HfUhfTests
    {
        /// <summary>
        /// The 31 and 50 in these lines come back as the "Reader Type:" number that the main form
        /// shows, and the sw= value is the Software Revision that the HF dialog logs.
        /// </summary>
        const string HfReader = "iso-reader hf 31 com1 sw=020300 hw=8C tr=0009";
        /// <summary>
        /// This reader lists both com1 and usb, and the USB recovery test later drops com1 from the
        /// description.
        /// </summary>
        const string UhfReader = "iso-reader uhf 50 com1 usb";
        // blocks 10-11 hold "TAG-0001"
        static readonly string Iso15693 = "iso-tag iso15693 E004015012345678 28x4 " + new string('0', 80) + " 5441472D30303031";
        /// <summary>
        /// The UHF dialog reads block 3 of this tag as "EPC-0001", as
        /// UhfDialogReadsVersionAndWritesUserBank asserts.
        /// </summary>
        const string Epc = "iso-tag epc 3005FB63AC1F3681EC880468 32x2 000000000000 4550432D30303031";
        // a Mifare card: block 2 holds "MIFARE-DEMO-0001" (the demo stores a block back to front)
        const string Mifare = "iso-tag iso14443a 04A2B3C4D5E6F7 64x16 key=FFFFFFFFFFFF 0000000000000000000000000000000000000000000000000000000000000000 313030302D4F4D45442D45524146494D";
        /// <summary>
        /// The exact 14 bytes that ReadUHF_RFInterface must return after a UHF search. They are
        /// compared byte for byte, so any change to what the search sets makes that test fail.
        /// </summary>
        static readonly byte[] Bra = { 0x00, 0x10, 0x00, 0x04, 0x00, 0x00, 0x00, 0x00, 0x32, 0x1A, 0x00, 0x04, 0x4A, 0x7D };

        // The text of the message box that the handler shows, answered with OK.
        static string Message(object form, string handler)
        {
            // Stays null if the handler shows no box, and the caller's Assert.Equal then fails
            // with a null.
            string text = null;
            // The callback is registered before the click because the box appears while the
            // handler runs. It reads the box text and then presses OK so the click can finish.
            Ui.OnDialog(d => { text = Ui.Field<string>(d, "msgbox_text"); Ui.Press(d, "OK"); });
            Ui.Click(form, handler);
            return text;
        }

        static T Dialog<T>(frmMain fc) where T : Form
        {
            // Activator picks the constructor that takes the main form; a dialog type without one
            // throws MissingMethodException.
            var dlg = (T)Activator.CreateInstance(typeof(T), fc);
            // Show is modeless, so the test continues and can click the dialog's handlers
            // directly.
            dlg.Show();
            return dlg;
        }

        // ---- reader search

        [Fact]
        public void SearchFindsTheHfReader()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            // Across these tests Reader_Typ is 2 after the HF reader is found, 3 after the UHF
            // reader and 0 when no reader is found.
            Assert.Equal(2, fc.Reader_Typ);
            Assert.Equal("HF-Reader", fc.lbReaderTyp.Text);
            Assert.Equal("Reader Type:31 / " + RFIDSelretec.FEDM_ISC_NAME_ISCM02, fc.lbReaderInfo.Text);
            Assert.True(Ui.Field<MenuItem>(fc, "HFConfigItem").Enabled);
            Assert.False(Ui.Field<MenuItem>(fc, "UHFConfigItem").Enabled);
            Demo.Exit(fc);
        }

        [Fact]
        public void SearchFindsTheUhfReaderAndSetsItsRfInterface()
        {
            var fc = Demo.Start(UhfReader, Epc);
            Assert.Equal(3, fc.Reader_Typ);
            Assert.Equal("Reader Type:50 / " + RFIDSelretec.FEDM_ISC_NAME_ISCMU02, fc.lbReaderInfo.Text);
            Assert.True(Ui.Field<MenuItem>(fc, "UHFConfigItem").Enabled);
            var block = new byte[14];
            // A return of 0 means the call succeeded, and the buffer passed by ref is filled in.
            Assert.Equal(0, fc.RFIDSelretec.ReadUHF_RFInterface(ref block));
            Assert.Equal(Bra, block);
            Demo.Exit(fc);
        }

        [Fact]
        public void CheckHfOnTheUhfHandheldFallsBackToTheSearch()
        {
            var fc = Demo.Start(UhfReader, Epc);
            // The HF check, run on a handheld that has only the UHF reader, has to leave the UHF
            // state found by the search, which the next two asserts check.
            Ui.Click(fc, "menuItem4_Click");
            Assert.Equal(3, fc.Reader_Typ);
            Assert.Equal("UHF-Reader", fc.lbReaderTyp.Text);
            Demo.Exit(fc);
        }

        [Fact]
        public void SearchWithNoReaderAttachedFindsNone()
        {
            // A description that holds only a comment line has no reader and no tag.
            var fc = Demo.Start("# no reader");
            Assert.Equal(0, fc.Reader_Typ);
            Assert.Equal("No Reader found", fc.lbReaderInfo.Text);
            Assert.False(Ui.Field<MenuItem>(fc, "HFConfigItem").Enabled);
            Demo.Exit(fc);
        }

        // ---- reader configuration

        [Fact]
        public void UhfConfigSetsAndChecksRfPower()
        {
            var fc = Demo.Start(UhfReader, Epc);
            // A newly started UHF reader reports Full Power before anything is set. The loop ends
            // on High, so the reader ends as it began.
            Assert.Equal("Full Power", Message(fc, "CheckRFItem_Click"));
            // Each tuple pairs a set handler with the text that CheckRFItem_Click must then show.
            foreach (var (set, shown) in new[] { ("LowPowerItem_Click", "Low Power"), ("MediumPowerItem_Click", "Medium Power"), ("HighPowerItem_Click", "Full Power") })
            {
                Assert.Equal("Set RFPower = OK", Message(fc, set));
                Assert.Equal(shown, Message(fc, "CheckRFItem_Click"));
            }
            Demo.Exit(fc);
        }

        [Fact]
        public void HfConfigSetsAndChecksReaderMode()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            Assert.Equal("SCAN Mode = OK", Message(fc, "ScanModeItem_Click"));
            Assert.Equal("SCAN", Message(fc, "CheckModeItem_Click"));
            Assert.Equal("HOST Mode = OK", Message(fc, "HostModeItem_Click"));
            Assert.Equal("HOST", Message(fc, "CheckModeItem_Click"));
            Demo.Exit(fc);
        }

        // ---- the HF and UHF dialogs

        static void ReadWrite(Form dlg, int block, string write = null)
        {
            // Index 0 selects read and index 1 selects write. On a read the text box is cleared,
            // so any text shown afterwards must come from the tag.
            Ui.Field<ComboBox>(dlg, "cbReadWriteBox").SelectedIndex = write == null ? 0 : 1;
            // A value outside the control's Minimum and Maximum throws
            // ArgumentOutOfRangeException.
            Ui.Field<NumericUpDown>(dlg, "NumBlock").Value = block;
            Ui.Field<TextBox>(dlg, "txtData").Text = write ?? "";
            Ui.Click(dlg, "btReadWriteData_Click");
        }

        [Fact]
        public void HfDialogReadsVersionAndWritesIso15693Blocks()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            Ui.Click(dlg, "btReadTransponder_Click");
            Assert.Contains("TAG-Nr. :E004015012345678", Ui.Log(dlg));
            Ui.Click(dlg, "btGetVersion_Click");
            Assert.Contains("Software Revision:020300", Ui.Log(dlg));
            // The test reads, writes and reads again, so the second read proves that the write
            // reached the tag and not only the text box.
            ReadWrite(dlg, 10);
            Assert.Equal("TAG-0001", dlg.txtData.Text);
            ReadWrite(dlg, 10, "HELLO-01");
            Assert.Equal("Write = OK", Ui.Log(dlg).Last());
            ReadWrite(dlg, 10);
            Assert.Equal("HELLO-01", dlg.txtData.Text);
            Demo.Exit(fc);
        }

        [Fact]
        public void HfDialogReadsContinuouslyUntilUnchecked()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            var conti = dlg.cbConti;
            conti.Checked = true;
            // The click below returns only after cbConti is unchecked. This WinForms Timer ticks
            // on the UI thread and unchecks it once three TAG-Nr. lines are logged, so the test
            // relies on the read loop letting Tick events through.
            var stop = new Timer { Interval = 20 };
            stop.Tick += delegate { if (Ui.Log(dlg).Count(l => l.StartsWith("TAG-Nr.")) >= 3) conti.Checked = false; };
            stop.Start();
            Ui.Click(dlg, "btReadTransponder_Click");
            stop.Dispose();
            Assert.True(Ui.Log(dlg).Count(l => l == "TAG-Nr. :E004015012345678") >= 3);
            // Index 0 holds the start notice, which shows that the log was empty before the click.
            Assert.Equal("Start Continues Read", Ui.Log(dlg)[0]);
            Demo.Exit(fc);
        }

        [Fact]
        public void HfDialogMifareNeedsTheKeyFromTheKeyDialog()
        {
            var fc = Demo.Start(HfReader, Mifare);
            var dlg = Dialog<frmHF>(fc);
            // Selecting entry 1 switches the main form to Mifare mode (HF_Reader_Typ 1), as the
            // next line checks.
            dlg.TagView.SelectedIndex = 1;
            Assert.Equal(1, fc.HF_Reader_Typ);
            // A wrong key is set first, so reading block 2 must fail with a CRC error and no data.
            fc.RFIDSelretec.MifareKey = "000000000000";
            ReadWrite(dlg, 2);
            Assert.Equal(new[] { "2/Transponder: CRC Error", "No Data found" }, Ui.Log(dlg).Skip(Ui.Log(dlg).Count - 2));

            // The key dialog is answered with the right key in lower case; the read that follows
            // shows it was accepted.
            Ui.OnDialog(key => { ((frmMifareKey)key).txtKey.Text = "ffffffffffff"; Ui.Press(key, "OK"); });
            Ui.Click(dlg, "MifareItem_Click");
            ReadWrite(dlg, 2);
            Assert.Equal("MIFARE-DEMO-0001", dlg.txtData.Text);
            // The text written has the same sixteen-character length as the stored text.
            ReadWrite(dlg, 2, "WRITTEN-BY-TEST!");
            Assert.Equal("Write = OK", Ui.Log(dlg).Last());
            ReadWrite(dlg, 2);
            Assert.Equal("WRITTEN-BY-TEST!", dlg.txtData.Text);
            Demo.Exit(fc);
        }

        [Fact]
        public void UhfDialogReadsVersionAndWritesUserBank()
        {
            var fc = Demo.Start(UhfReader, Epc);
            var dlg = Dialog<frmUHF>(fc);
            Ui.Click(dlg, "btReadTransponder_Click");
            Assert.Contains("TAG-Nr. :3005FB63AC1F3681EC880468", Ui.Log(dlg));
            Ui.Click(dlg, "btGetVersion_Click");
            // On the UHF dialog, Get Version shows its result in lbReaderInfo rather than in the
            // log.
            Assert.Equal("Reader Type:50 / " + RFIDSelretec.FEDM_ISC_NAME_ISCMU02, dlg.lbReaderInfo.Text);
            ReadWrite(dlg, 3);
            Assert.Equal("EPC-0001", dlg.txtData.Text);
            ReadWrite(dlg, 3, "UHFDAT-2");
            Assert.Equal("Write = OK", Ui.Log(dlg).Last());
            ReadWrite(dlg, 3);
            Assert.Equal("UHFDAT-2", dlg.txtData.Text);
            Demo.Exit(fc);
        }

        [Fact]
        public void UhfDialogWritesTextToAnEightByteEpc()
        {
            // This tag line gives only an eight-byte EPC and no data fields, and writing block 3
            // must still succeed.
            var fc = Demo.Start(UhfReader, "iso-tag epc 3005FB63AC1F3681 16x4");
            var dlg = Dialog<frmUHF>(fc);
            ReadWrite(dlg, 3, "UHFWR-19");
            Assert.Equal("Write = OK", Ui.Log(dlg).Last());
            ReadWrite(dlg, 3);
            Assert.Equal("UHFWR-19", dlg.txtData.Text);
            Demo.Exit(fc);
        }

        [Fact]
        public void HfDialogReportsNoTransponder()
        {
            var fc = Demo.Start(HfReader);
            var dlg = Dialog<frmHF>(fc);
            Ui.Click(dlg, "btReadTransponder_Click");
            // With no tag, the log ends with these two lines in this order.
            Assert.Equal(new[] { "No UID found", "1/Reader: No Transponder selected" }, Ui.Log(dlg).Skip(Ui.Log(dlg).Count - 2));
            Demo.Exit(fc);
        }

        [Fact]
        public void HfDialogGivesNoTagNumberWhenSeveralTranspondersAnswer()
        {
            // Two ISO 15693 tags answer together, so the dialog finds no single UID and logs no
            // TAG-Nr. line.
            var fc = Demo.Start(HfReader, Iso15693, "iso-tag iso15693 E004015087654321 28x4");
            var dlg = Dialog<frmHF>(fc);
            Ui.Click(dlg, "btReadTransponder_Click");
            Assert.Contains("No UID found", Ui.Log(dlg));
            Assert.DoesNotContain(Ui.Log(dlg), l => l.StartsWith("TAG-Nr."));
            // Range(10, 10) yields 10 to 19, so the description now holds ten tags whose UIDs
            // differ only in their last two digits.
            Device.Describe(new[] { "iso-reader hf 31 com1" }.Concat(Enumerable.Range(10, 10).Select(n => "iso-tag iso15693 E0040150876543" + n + " 28x4")).ToArray());
            // Only lines added after this count are checked, so the first click's "No UID found"
            // cannot satisfy the next assert.
            int lines = Ui.Log(dlg).Count;
            Ui.Click(dlg, "btReadTransponder_Click");       // ten answer: the count byte is 0A
            Assert.Contains("No UID found", Ui.Log(dlg).Skip(lines));
            Demo.Exit(fc);
        }

        // ---- recovery after a lost connection (-1030)

        [Fact]
        public void HfDialogReopensTheReaderAfterATimeout()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            // The reader line is dropped, so the read times out with -1030. The dialog then
            // reopens the reader, its log ends with InitReaderHF, and IsActive stays true.
            Device.Describe(Iso15693);                      // the reader is gone
            Ui.Click(dlg, "btReadTransponder_Click");
            Assert.Contains("-1030/FECOM: Timeout beim Lesen vom Port", Ui.Log(dlg));
            Assert.Equal("InitReaderHF", Ui.Log(dlg).Last());
            Assert.True(fc.RFIDSelretec.IsActive);
            Device.Describe(HfReader, Iso15693);            // and back
            Ui.Click(dlg, "btReadTransponder_Click");
            // The UID line is second to last because the read logs one more line after it.
            Assert.Equal("TAG-Nr. :E004015012345678", Ui.Log(dlg)[Ui.Log(dlg).Count - 2]);
            Demo.Exit(fc);
        }

        [Fact]
        public void UhfDialogReopensTheReaderOnUsbAfterATimeout()
        {
            var fc = Demo.Start(UhfReader, Epc);
            var dlg = Dialog<frmUHF>(fc);
            // Without com1 the reopen must fall back to USB, which the log and IsUSB confirm.
            Device.Describe("iso-reader uhf 50 usb", Epc);  // only the USB link is left
            Ui.Click(dlg, "btReadTransponder_Click");
            Assert.Equal("InitReaderUHF_USB", Ui.Log(dlg).Last());
            Assert.True(fc.RFIDSelretec.IsUSB);
            Ui.Click(dlg, "btReadTransponder_Click");
            Assert.Equal("TAG-Nr. :3005FB63AC1F3681EC880468", Ui.Log(dlg)[Ui.Log(dlg).Count - 2]);
            Demo.Exit(fc);
        }

        // ---- Read/Write Data with the database

        // Read TAG, then Write with new user data and a note: the tag holds the data, the database the note.
        static void ReadAndWriteData(frmMain fc, string tag, string data, Func<string> readTag)
        {
            // Reading the tag fills txtBox1 with its UID. Writing then stores txtBox2 on the tag
            // and txtBox3 in the database and clears txtBox1, and a second read fetches the note
            // back.
            var dlg = Dialog<frmRFIDData>(fc);
            Ui.Click(dlg, "btReadTag_Click");
            Assert.Equal(tag, dlg.txtBox1.Text);
            dlg.txtBox2.Text = data;
            dlg.txtBox3.Text = "note " + data;
            Ui.Click(dlg, "btWrite_Click");
            Assert.Equal("", dlg.txtBox1.Text);
            Ui.Click(dlg, "btReadTag_Click");
            Assert.Equal("note " + data, dlg.txtBox3.Text);
            // The dialog is disposed before the reader is used directly. GetUID must succeed
            // before readTag reads the blocks.
            dlg.Dispose();
            Assert.True(fc.RFIDSelretec.GetUID());
            // TrimEnd removes the padding that follows the data in the tag's blocks.
            Assert.Equal(data, readTag().TrimEnd());
        }

        [Fact]
        public void DataFormWritesIso15693AndMifareTagsAndTheDatabase()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            var r = fc.RFIDSelretec;
            // Each lambda returns "" when a reader call fails, so Assert.Equal then fails on a
            // mismatch.
            ReadAndWriteData(fc, "E004015012345678", "HF-DATA1", () => r.ReadTagBlock(10, 2, 0) ? r.BlockDataAScII : "");
            Device.Describe(HfReader, Mifare);             // a Mifare card instead
            // Switching to the Mifare card needs Mifare mode, the card's key and a fresh
            // InitReaderHF, all set before the data dialog is opened again.
            fc.HF_Reader_Typ = 1;
            r.MifareKey = "FFFFFFFFFFFF";
            Assert.True(fc.InitReaderHF());
            ReadAndWriteData(fc, "04A2B3C4D5E6F7", "MF-DATA1", () => r.SelectMifare() && r.SetKeyMifare(2) && r.ReadMifare(2, 1, 0) ? r.BlockDataAScII : "");
            Demo.Exit(fc);
        }

        [Fact]
        public void DataFormWritesUhfTagsAndTheDatabase()
        {
            var fc = Demo.Start(UhfReader, Epc);
            var r = fc.RFIDSelretec;
            ReadAndWriteData(fc, "3005FB63AC1F3681EC880468", "UHF-DAT1", () => r.ReadTagBlock24_UHF(3, 4, 0) ? r.BlockDataAScII : "");
            Demo.Exit(fc);
        }

        // ---- scan trigger

        [Fact]
        public void ScanTriggerReadsInTheOpenHfDialog()
        {
            var fc = Demo.Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            // The trigger handler reads on the dialog stored in frmHFDlg, so the open dialog is
            // assigned there first.
            fc.frmHFDlg = dlg;
            // The private handler is invoked by name with a null sender and second-stage trigger
            // arguments.
            Ui.Call(fc, "trigger_Stage2Notify", null, new TriggerEventArgs(TriggerID.TRIGGER2, TriggerState.STAGE2));
            Assert.Contains("TAG-Nr. :E004015012345678", Ui.Log(dlg));
            // IsKeyAction is back to false once the triggered read has finished.
            Assert.False(dlg.IsKeyAction);
            Demo.Exit(fc);
        }
    }
}
