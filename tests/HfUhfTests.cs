using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using RFID_Demo;
using Symbol.ResourceCoordination;
using Xunit;

namespace Tests
{
    // The demo's HF and UHF jobs, run through its forms on the reader stand-ins (stubs/isoreader.h lines).
    [Collection("device")]
    public class HfUhfTests
    {
        const string HfReader = "iso-reader hf 31 com1 sw=020300 hw=8C tr=0009";
        const string UhfReader = "iso-reader uhf 50 com1 usb";
        // blocks 10-11 hold "TAG-0001"
        static readonly string Iso15693 = "iso-tag iso15693 E004015012345678 28x4 " + new string('0', 80) + " 5441472D30303031";
        const string Epc = "iso-tag epc 3005FB63AC1F3681EC880468 32x2 000000000000 4550432D30303031";
        // a Mifare card: block 2 holds "MIFARE-DEMO-0001" (the demo stores a block back to front)
        const string Mifare = "iso-tag iso14443a 04A2B3C4D5E6F7 64x16 key=FFFFFFFFFFFF 0000000000000000000000000000000000000000000000000000000000000000 313030302D4F4D45442D45524146494D";
        static readonly byte[] Bra = { 0x00, 0x10, 0x00, 0x04, 0x00, 0x00, 0x00, 0x00, 0x32, 0x1A, 0x00, 0x04, 0x4A, 0x7D };

        // ---- helpers: start the program on a described handheld, reach its members, answer its message boxes

        static object F(object o, string name) =>
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

        static void Click(object o, string handler) => Call(o, handler, null, EventArgs.Empty);

        static string Text(object o, string control) => ((Control)F(o, control)).Text;

        static List<string> Log(Form dlg) => ((ListBox)F(dlg, "ListBox1")).Items.Cast<object>().Select(i => i.ToString()).ToList();

        static void Pump(Func<bool> until, int ms = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        // Runs an action that may show message boxes or a modal dialog; boxes are answered Yes/OK and their
        // texts returned, other modal forms go to onDialog.
        static List<string> Answer(Action action, Action<Form> onDialog = null)
        {
            var texts = new List<string>();
            var done = new HashSet<Form>();
            var box = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !done.Contains(f)).ToList())
                {
                    done.Add(f);
                    if (f.GetType() != box) { onDialog?.Invoke(f); continue; }
                    texts.Add((string)F(f, "msgbox_text"));
                    f.DialogResult = (MessageBoxButtons)F(f, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
            return texts;
        }

        // The program started on the handheld described; its reader search (started by a timer at load) has run.
        static frmMain Start(params string[] device)
        {
            Device.Describe(device);
            var fc = new frmMain();
            fc.Show();
            Pump(() => !((Timer)F(fc, "InitTimer")).Enabled);
            Application.DoEvents();
            return fc;
        }

        static void Stop(frmMain fc, params Form[] dialogs)
        {
            foreach (var d in dialogs) d.Dispose();
            fc.RFIDSelretec.ReaderUnload();
            fc.Tray1.Dispose();
            fc.Dispose();
        }

        static T Dialog<T>(frmMain fc) where T : Form
        {
            var dlg = (T)Activator.CreateInstance(typeof(T), fc);
            dlg.Show();
            return dlg;
        }

        // ---- J1, J2: reader search

        [Fact]
        public void SearchFindsTheHfReader()
        {
            var fc = Start(HfReader, Iso15693);
            Assert.Equal(2, fc.Reader_Typ);
            Assert.Equal("HF-Reader", Text(fc, "lbReaderTyp"));
            Assert.Equal("Reader Type:31 / ID ISC.M02", Text(fc, "lbReaderInfo"));
            Assert.True(((MenuItem)F(fc, "HFConfigItem")).Enabled);
            Assert.False(((MenuItem)F(fc, "UHFConfigItem")).Enabled);
            Stop(fc);
        }

        [Fact]
        public void SearchFindsTheUhfReaderAndSetsItsRfInterface()
        {
            var fc = Start(UhfReader, Epc);
            Assert.Equal(3, fc.Reader_Typ);
            Assert.Equal("Reader Type:50 / ID ISC.MU02", Text(fc, "lbReaderInfo"));
            Assert.True(((MenuItem)F(fc, "UHFConfigItem")).Enabled);
            var block = new byte[14];
            Assert.Equal(0, fc.RFIDSelretec.ReadUHF_RFInterface(ref block));
            Assert.Equal(Bra, block);
            Stop(fc);
        }

        [Fact]
        public void CheckHfOnTheUhfHandheldFallsBackToTheSearch()
        {
            var fc = Start(UhfReader, Epc);
            Click(fc, "menuItem4_Click");
            Assert.Equal(3, fc.Reader_Typ);
            Assert.Equal("UHF-Reader", Text(fc, "lbReaderTyp"));
            Stop(fc);
        }

        [Fact]
        public void SearchWithNoReaderAttachedFindsNone()
        {
            var fc = Start("# no reader");
            Assert.Equal(0, fc.Reader_Typ);
            Assert.Equal("No Reader found", Text(fc, "lbReaderInfo"));
            Assert.False(((MenuItem)F(fc, "HFConfigItem")).Enabled);
            Stop(fc);
        }

        // ---- J3, J4: reader configuration

        [Fact]
        public void UhfConfigSetsAndChecksRfPower()
        {
            var fc = Start(UhfReader, Epc);
            Assert.Equal(new[] { "Full Power" }, Answer(() => Click(fc, "CheckRFItem_Click")));
            foreach (var (set, shown) in new[] { ("LowPowerItem_Click", "Low Power"), ("MediumPowerItem_Click", "Medium Power"), ("HighPowerItem_Click", "Full Power") })
            {
                Assert.Equal(new[] { "Set RFPower = OK" }, Answer(() => Click(fc, set)));
                Assert.Equal(new[] { shown }, Answer(() => Click(fc, "CheckRFItem_Click")));
            }
            Stop(fc);
        }

        [Fact]
        public void HfConfigSetsAndChecksReaderMode()
        {
            var fc = Start(HfReader, Iso15693);
            Assert.Equal(new[] { "SCAN Mode = OK", "SCAN" }, Answer(() => { Click(fc, "ScanModeItem_Click"); Click(fc, "CheckModeItem_Click"); }));
            Assert.Equal(new[] { "HOST Mode = OK", "HOST" }, Answer(() => { Click(fc, "HostModeItem_Click"); Click(fc, "CheckModeItem_Click"); }));
            Stop(fc);
        }

        // ---- J6: the HF and UHF dialogs

        static void ReadWrite(Form dlg, int block, string write = null)
        {
            ((ComboBox)F(dlg, "cbReadWriteBox")).SelectedIndex = write == null ? 0 : 1;
            ((NumericUpDown)F(dlg, "NumBlock")).Value = block;
            ((TextBox)F(dlg, "txtData")).Text = write ?? "";
            Click(dlg, "btReadWriteData_Click");
        }

        [Fact]
        public void HfDialogReadsVersionAndWritesIso15693Blocks()
        {
            var fc = Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            Click(dlg, "btReadTransponder_Click");
            Assert.Contains("TAG-Nr. :E004015012345678", Log(dlg));
            Click(dlg, "btGetVersion_Click");
            Assert.Contains("Software Revision:020300", Log(dlg));
            ReadWrite(dlg, 10);
            Assert.Equal("TAG-0001", Text(dlg, "txtData"));
            ReadWrite(dlg, 10, "HELLO-01");
            Assert.Equal("Write = OK", Log(dlg).Last());
            ReadWrite(dlg, 10);
            Assert.Equal("HELLO-01", Text(dlg, "txtData"));
            Stop(fc, dlg);
        }

        [Fact]
        public void HfDialogReadsContinuouslyUntilUnchecked()
        {
            var fc = Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            var conti = (CheckBox)F(dlg, "cbConti");
            conti.Checked = true;
            var stop = new Timer { Interval = 20 };
            stop.Tick += delegate { if (Log(dlg).Count(l => l.StartsWith("TAG-Nr.")) >= 3) conti.Checked = false; };
            stop.Start();
            Click(dlg, "btReadTransponder_Click");
            stop.Dispose();
            Assert.True(Log(dlg).Count(l => l == "TAG-Nr. :E004015012345678") >= 3);
            Assert.Equal("Start Continues Read", Log(dlg)[0]);
            Stop(fc, dlg);
        }

        [Fact]
        public void HfDialogMifareNeedsTheKeyFromTheKeyDialog()
        {
            var fc = Start(HfReader, Mifare);
            var dlg = Dialog<frmHF>(fc);
            ((ListBox)F(dlg, "TagView")).SelectedIndex = 1;
            Assert.Equal(1, fc.HF_Reader_Typ);
            fc.RFIDSelretec.MifareKey = "000000000000";
            ReadWrite(dlg, 2);
            Assert.Equal(new[] { "2/Transponder: CRC Error", "No Data found" }, Log(dlg).Skip(Log(dlg).Count - 2));

            Answer(() => Click(dlg, "MifareItem_Click"), key => { ((TextBox)F(key, "txtKey")).Text = "ffffffffffff"; Click(key, "btOK_Click"); });
            ReadWrite(dlg, 2);
            Assert.Equal("MIFARE-DEMO-0001", Text(dlg, "txtData"));
            ReadWrite(dlg, 2, "WRITTEN-BY-TEST!");
            Assert.Equal("Write = OK", Log(dlg).Last());
            ReadWrite(dlg, 2);
            Assert.Equal("WRITTEN-BY-TEST!", Text(dlg, "txtData"));
            Stop(fc, dlg);
        }

        [Fact]
        public void UhfDialogReadsVersionAndWritesUserBank()
        {
            var fc = Start(UhfReader, Epc);
            var dlg = Dialog<frmUHF>(fc);
            Click(dlg, "btReadTransponder_Click");
            Assert.Contains("TAG-Nr. :3005FB63AC1F3681EC880468", Log(dlg));
            Click(dlg, "btGetVersion_Click");
            Assert.Equal("Reader Type:50 / ID ISC.MU02", Text(dlg, "lbReaderInfo"));
            ReadWrite(dlg, 3);
            Assert.Equal("EPC-0001", Text(dlg, "txtData"));
            ReadWrite(dlg, 3, "UHFDAT-2");
            Assert.Equal("Write = OK", Log(dlg).Last());
            ReadWrite(dlg, 3);
            Assert.Equal("UHFDAT-2", Text(dlg, "txtData"));
            Stop(fc, dlg);
        }

        [Fact]
        public void HfDialogReportsNoTransponder()
        {
            var fc = Start(HfReader);
            var dlg = Dialog<frmHF>(fc);
            Click(dlg, "btReadTransponder_Click");
            Assert.Equal(new[] { "No UID found", "1/Reader: No Transponder selected" }, Log(dlg).Skip(Log(dlg).Count - 2));
            Stop(fc, dlg);
        }

        [Fact]
        public void HfDialogGivesNoTagNumberWhenTwoTranspondersAnswer()
        {
            var fc = Start(HfReader, Iso15693, "iso-tag iso15693 E004015087654321 28x4");
            var dlg = Dialog<frmHF>(fc);
            Click(dlg, "btReadTransponder_Click");
            Assert.Contains("No UID found", Log(dlg));
            Assert.DoesNotContain(Log(dlg), l => l.StartsWith("TAG-Nr."));
            Stop(fc, dlg);
        }

        // ---- recovery after a lost connection (-1030)

        [Fact]
        public void HfDialogReopensTheReaderAfterATimeout()
        {
            var fc = Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            Device.Describe(Iso15693);                      // the reader is gone
            Click(dlg, "btReadTransponder_Click");
            Assert.Contains("-1030/FECOM: Timeout beim Lesen vom Port", Log(dlg));
            Assert.Equal("InitReaderHF", Log(dlg).Last());
            Assert.True(fc.RFIDSelretec.IsActive);
            Device.Describe(HfReader, Iso15693);            // and back
            Click(dlg, "btReadTransponder_Click");
            Assert.Equal("TAG-Nr. :E004015012345678", Log(dlg)[Log(dlg).Count - 2]);
            Stop(fc, dlg);
        }

        [Fact]
        public void UhfDialogReopensTheReaderOnUsbAfterATimeout()
        {
            var fc = Start(UhfReader, Epc);
            var dlg = Dialog<frmUHF>(fc);
            Device.Describe("iso-reader uhf 50 usb", Epc);  // only the USB link is left
            Click(dlg, "btReadTransponder_Click");
            Assert.Equal("InitReaderUHF_USB", Log(dlg).Last());
            Assert.True(fc.RFIDSelretec.IsUSB);
            Click(dlg, "btReadTransponder_Click");
            Assert.Equal("TAG-Nr. :3005FB63AC1F3681EC880468", Log(dlg)[Log(dlg).Count - 2]);
            Stop(fc, dlg);
        }

        // ---- J7: Read/Write Data with the database

        // Read TAG, then Write with new user data and a note: the tag holds the data, the database the note.
        static void ReadAndWriteData(frmMain fc, string tag, string data, Func<string> readTag)
        {
            var dlg = Dialog<frmRFIDData>(fc);
            Click(dlg, "btReadTag_Click");
            Assert.Equal(tag, Text(dlg, "txtBox1"));
            ((TextBox)F(dlg, "txtBox2")).Text = data;
            ((TextBox)F(dlg, "txtBox3")).Text = "note " + data;
            Click(dlg, "btWrite_Click");
            Assert.Equal("", Text(dlg, "txtBox1"));
            Click(dlg, "btReadTag_Click");
            Assert.Equal("note " + data, Text(dlg, "txtBox3"));
            dlg.Dispose();
            Assert.True(fc.RFIDSelretec.GetUID());
            Assert.Equal(data, readTag().TrimEnd());
        }

        static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        [Fact]
        public void DataFormWritesIso15693AndMifareTagsAndTheDatabase()
        {
            string uid = "E0040150" + Unique(), mifare = "04" + Unique() + "CCDD";
            var fc = Start(HfReader, $"iso-tag iso15693 {uid} 28x4");
            var r = fc.RFIDSelretec;
            ReadAndWriteData(fc, uid, "HF-" + uid.Substring(8, 5), () => r.ReadTagBlock(10, 2, 0) ? r.BlockDataAScII : "");
            Device.Describe(HfReader, $"iso-tag iso14443a {mifare} 64x16 key=A0A1A2A3A4A5");
            fc.HF_Reader_Typ = 1;
            fc.RFIDSelretec.MifareKey = "A0A1A2A3A4A5";
            Assert.True(fc.InitReaderHF());
            ReadAndWriteData(fc, mifare, "MF-" + mifare.Substring(2, 5),
                () => r.SelectMifare() && r.SetKeyMifare(2) && r.ReadMifare(2, 1, 0) ? r.BlockDataAScII : "");
            Stop(fc);
        }

        [Fact]
        public void DataFormWritesUhfTagsAndTheDatabase()
        {
            string epc = "3005FB63AC1F3681" + Unique();
            var fc = Start(UhfReader, $"iso-tag epc {epc} 32x2");
            var r = fc.RFIDSelretec;
            ReadAndWriteData(fc, epc, "U-" + epc.Substring(16, 6), () => r.ReadTagBlock24_UHF(3, 4, 0) ? r.BlockDataAScII : "");
            Stop(fc);
        }

        // ---- J8, J9: scan trigger and tray mode

        [Fact]
        public void ScanTriggerReadsInTheOpenHfDialog()
        {
            var fc = Start(HfReader, Iso15693);
            var dlg = Dialog<frmHF>(fc);
            fc.frmHFDlg = dlg;
            Call(fc, "trigger_Stage2Notify", null, new TriggerEventArgs(TriggerID.TRIGGER2, TriggerState.STAGE2));
            Assert.Contains("TAG-Nr. :E004015012345678", Log(dlg));
            Assert.False(dlg.IsKeyAction);
            Stop(fc, dlg);
        }

        [Fact]
        public void UhfDialogHidesToTheTrayAndShowsAgain()
        {
            var fc = Start(UhfReader, Epc);
            var dlg = Dialog<frmUHF>(fc);
            fc.frmUHFDlg = dlg;
            Click(dlg, "menuItem4_Click");
            Assert.False(dlg.Visible);
            Assert.False(fc.Visible);
            Assert.True(fc.Tray1.Visible);
            Assert.True(dlg.ReadTransponder());             // a trigger press while hidden
            Assert.Contains("TAG-Nr. :3005FB63AC1F3681EC880468", Log(dlg));
            Call(fc, "Tray1_ResponseSubmitted", null, new ResponseSubmittedEventArgs("btShow"));
            Assert.True(dlg.Visible);
            Assert.True(fc.Visible);
            Stop(fc, dlg);
        }
    }
}
