using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using RFID_Demo;
using Symbol.ResourceCoordination;
using Xunit;

namespace Tests
{
    /// <summary>The RFID Demo's jobs with the LF reader (stand-in BT_LF) attached.</summary>
    [Collection("device")]
    public class DemoLfTests
    {
        /// <summary>
        /// This reader's firmware reads types 0, 1, 2, 3, 5 and 7, so selecting type 4, 6 or 8 gets
        /// "Error: 54". The rest of the line is the version text that GetVersion returns.
        /// </summary>
        const string Reader = "lf-reader COM5 0,1,2,3,5,7 BT-LF V2.10 btrw";
        /// <summary>
        /// Together with PortName, this describes an active FTDI driver entry. The start-up search
        /// turns its name "COM5:" into LFComport 5.
        /// </summary>
        const string Port = @"reg HKLM\Drivers\Active\07 Key sz Drivers\USB\FTDI_DEVICE";
        const string PortName = @"reg HKLM\Drivers\Active\07 Name sz COM5:";
        /// <summary>
        /// A type 1 transponder without a password, so reads and writes of blocks 0 to 15 pass.
        /// Blocks 10 and 11 are preset; any other block reads as eight zeros until it is written.
        /// </summary>
        const string Hitag = "lf-tag 1 0A1B2C3D4E 10:48454C4C 11:4F202020";

        /// <summary>
        /// Opens the LF dialog and registers it in fc.frmLFDlg. The type list is filled before a
        /// type is picked, because filling it drops the current pick.
        /// </summary>
        static frmLF OpenLf(frmMain fc, int tagType)
        {
            var dlg = new frmLF(fc);
            fc.frmLFDlg = dlg;
            dlg.SetItemsToListView(fc.MyBTLF.GetVersion());
            dlg.TagView.SelectedIndex = dlg.GetTagTypeIndex(tagType);
            dlg.Show();
            return dlg;
        }

        [Fact]
        public void StartFindsTheLfReaderOnTheFtdiPortFromTheRegistry()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader);
            Assert.Equal(1, fc.Reader_Typ);
            Assert.Equal(5, fc.LFComport);
            Assert.Equal("LF-Reader", fc.lbReaderTyp.Text);
            Assert.Equal("BT-LF V2.10 btrw", fc.lbReaderInfo.Text);
            Assert.True(fc.IsDBActive);
            Demo.Exit(fc);
        }

        [Fact]
        public void ReaderMenuChecksLfAgainAfterTheReaderWasSwapped()
        {
            // No reader is described at start, so the first search finds none. The reader is added
            // afterwards, and the Reader menu must search again to reach Reader_Typ 1.
            frmMain fc = Demo.Start(Port, PortName);
            Device.Describe(Port, PortName, Reader);
            Ui.Click(fc, "menuItem2_Click");
            Assert.Equal(1, fc.Reader_Typ);
            Assert.Equal("LF Reader Config.", fc.btReader.Text);
            Demo.Exit(fc);
        }

        [Fact]
        public void LfDialogReadsTheTransponderAndTellsWhyNot()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            frmLF dlg = OpenLf(fc, 1);
            fc.frmLFDlg.ReadTransponder();
            Assert.Equal("TAG-Nr. :0A1B2C3D4E", Ui.Log(dlg).Last());
            // Type 3 is in the firmware, but no type 3 transponder is present, so the stub answers
            // "- 1".
            dlg.TagView.SelectedIndex = dlg.GetTagTypeIndex(3);
            dlg.ReadTransponder();
            Assert.Equal("[- 1 ] No Transponder selected", Ui.Log(dlg).Last());
            // The new version text refills the list and clears the pick, so type 8 can then be
            // picked. The stub's firmware still lacks type 8, so the select answers "Error: 54".
            dlg.SetItemsToListView("BT-LF V2.10 all");
            int lines = Ui.Log(dlg).Count;
            dlg.ReadTransponder();                          // no type picked yet: nothing is read
            Assert.Equal(lines, Ui.Log(dlg).Count);
            dlg.TagView.SelectedIndex = dlg.GetTagTypeIndex(8);
            dlg.ReadTransponder();
            Assert.Equal("[54] Not available in this firmware", Ui.Log(dlg).Last());
            Ui.Click(dlg, "btGetVersion_Click");
            Assert.Equal("BT-LF V2.10 btrw", Ui.Log(dlg).Last());
            Demo.Exit(fc);
        }

        [Fact]
        public void LfDialogWritesABlockAndReadsItBack()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            frmLF dlg = OpenLf(fc, 1);
            var rw = Ui.Field<ComboBox>(dlg, "cbReadWriteBox");
            // Block 3 is not preset. Eight hex characters fit a type 1 block, so the write answers
            // "+".
            Ui.Field<NumericUpDown>(dlg, "NumBlock").Value = 3;
            rw.SelectedIndex = 1;
            Ui.Field<TextBox>(dlg, "txtData").Text = "11223344";
            Ui.Click(dlg, "btReadWriteData_Click");
            Assert.Equal("Write OK", Ui.Log(dlg).Last());
            rw.SelectedIndex = 0;
            Ui.Click(dlg, "btReadWriteData_Click");
            Assert.Equal("Tag-Data: 11223344", Ui.Log(dlg).Last());
            rw.SelectedIndex = 1;
            Ui.Field<TextBox>(dlg, "txtData").Text = "1122";
            Ui.Click(dlg, "btReadWriteData_Click");
            Assert.Equal("Block length Error", Ui.Log(dlg).Last());
            // Blocks run from 0 to 15, so block 40 gives "- 2", which is shown as Read Error.
            Ui.Field<NumericUpDown>(dlg, "NumBlock").Value = 40;
            rw.SelectedIndex = 0;
            Ui.Click(dlg, "btReadWriteData_Click");
            Assert.Equal("Read Error", Ui.Log(dlg).Last());
            Demo.Exit(fc);
        }

        [Fact]
        public void Hitag2PasswordFromTheDialogOpensTheLockedTransponder()
        {
            // The tag is locked with CAFE0001 while the driver still holds its default Hitag2
            // password. So the first read fails with "- 2".
            frmMain fc = Demo.Start(Port, PortName, Reader, "lf-tag 5 00C0FFEE01 pw:CAFE0001");
            frmLF dlg = OpenLf(fc, 5);
            var rw = Ui.Field<ComboBox>(dlg, "cbReadWriteBox");
            rw.SelectedIndex = 0;
            Ui.Click(dlg, "btReadWriteData_Click");
            Assert.Equal("Read Error", Ui.Log(dlg).Last());
            // This answer is set up before the menu opens the password dialog. Both boxes match
            // and hold 8 hex characters, so the dialog closes with OK.
            Ui.OnDialog(d =>
            {
                Ui.Field<TextBox>(d, "txtPassword1").Text = "CAFE0001";
                Ui.Field<TextBox>(d, "txtPassword2").Text = "CAFE0001";
                Ui.Press(d, "OK");
            });
            Ui.Click(dlg, "Hitag2Item_Click");
            Assert.Equal("CAFE0001", fc.MyBTLF.Hitag2Password);
            Ui.Click(dlg, "btReadWriteData_Click");
            // The block read was never set on this tag, so the stub returns eight zeros.
            Assert.Equal("Tag-Data: 00000000", Ui.Log(dlg).Last());
            Demo.Exit(fc);
        }

        [Fact]
        public void ShowEventsLogsTheDriversExchanges()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            frmLF dlg = OpenLf(fc, 1);
            // Turns on logging of the driver's exchanges: "->" marks each command and "<-" each
            // answer.
            Ui.Click(dlg, "EventItem_Click");
            dlg.ReadTransponder();
            Assert.Contains("-> select 1", Ui.Log(dlg));
            Assert.Contains("<- 0A1B2C3D4E", Ui.Log(dlg));
            Ui.Click(dlg, "ClearItem_Click");
            Assert.Empty(Ui.Log(dlg));
            Demo.Exit(fc);
        }

        [Fact]
        public void ReaderShuttingDownClosesTheDialogsAndTheProgram()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            frmLF dlg = OpenLf(fc, 1);
            // With ShutDownActive set, closing the port also raises ReadyToShutDown. The program
            // asks, and Yes ends it. No Demo.Exit follows, since both forms are already disposed.
            fc.MyBTLF.ShutDownActive = true;
            Ui.OnDialog(d => Ui.Press(d, "Yes"));
            fc.MyBTLF.Active = false;
            Assert.True(dlg.IsDisposed);
            Assert.True(fc.IsDisposed);
        }

        [Fact]
        public void ReadWriteDataStoresTheTagInTheDatabaseAndUpdatesIt()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            var data = new frmRFIDData(fc);
            // Before TagType is set to 1, this read finds no transponder.
            Ui.Click(data, "btReadTag_Click");
            Assert.Equal("No Tag found", data.txtBox1.Text);
            fc.TagType = 1;
            Ui.Click(data, "btReadTag_Click");
            Assert.Equal("0A1B2C3D4E", data.txtBox1.Text);
            Assert.Equal("HELLO   ", data.txtBox2.Text);
            data.txtBox2.Text = "WORLD";
            data.txtBox3.Text = "Room 7";
            Ui.Click(data, "btWrite_Click");
            Ui.Click(data, "btReadTag_Click");
            // txtBox2 comes back padded with spaces to eight characters, so the written "WORLD"
            // reads back as "WORLD   ".
            Assert.Equal("WORLD   ", data.txtBox2.Text);
            Assert.Equal("Room 7", data.txtBox3.Text);
            data.txtBox4.Text = "shelf";
            // A second write of the same tag number updates its row instead of adding one. So the
            // table ends with a single row holding all four fields.
            Ui.Click(data, "btWrite_Click");
            using (var db = new SqliteConnection("Data Source=" + fc.InGarvetroDB))
            {
                db.Open();
                var rows = new SqliteCommand("SELECT VarField1, VarField2, VarField3, VarField4 FROM tblDaten", db).ExecuteReader();
                Assert.True(rows.Read());
                Assert.Equal(new object[] { "0A1B2C3D4E", "WORLD   ", "Room 7", "shelf" }, new[] { rows[0], rows[1], rows[2], rows[3] });
                Assert.False(rows.Read());
            }
            Demo.Exit(fc);
        }

        [Fact]
        public void DataGridCountsTheRowsAndDeletesThem()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            fc.TagType = 1;
            var data = new frmRFIDData(fc);
            Ui.Click(data, "btReadTag_Click");
            Ui.Click(data, "btWrite_Click");
            string before = null, after = null;
            // This handler is set up before DataItem opens the grid. Inside it, the Yes for the
            // delete confirmation is set up before the delete. Closing the grid lets the click
            // return to the asserts.
            Ui.OnDialog(grid =>
            {
                before = Demo.Label(grid, "CountLabel1");
                Ui.OnDialog(ask => Ui.Press(ask, "Yes"));
                Ui.Click(grid, "btDelete_Click");
                after = Demo.Label(grid, "CountLabel1");
                grid.Close();
            });
            Ui.Click(data, "DataItem_Click");
            Assert.Equal("1", before);
            Assert.Equal("0", after);
            Demo.Exit(fc);
        }

        [Fact]
        public void DialogHidesToTheTrayReadsOnTheTriggerShowsAgainAndTheTrayExits()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            fc.TagType = 1;
            var key = Message.Create(IntPtr.Zero, 0x100, (IntPtr)Keys.F2, IntPtr.Zero);
            Func<Form> tray = () => Application.OpenForms.Cast<Form>().First(f => f.Text == "Notification");
            // Runs two openings of the dialog, with two hide-and-show rounds each. The first
            // opening is closed through Exit before the second.
            for (int opened = 1; opened <= 2; opened++)
            {
                Ui.OnDialog(d => Ui.Click(d, "menuItem1_Click"));   // Auto (Hide) in the dialog the button opens
                Ui.Click(fc, "btReaderLF_Click");
                frmLF dlg = fc.frmLFDlg;
                for (int round = 1; round <= 2; round++)
                {
                    Assert.False(fc.Visible || dlg.Visible);
                    Assert.True(fc.Tray1.Visible && fc.Enabled);
                    Assert.True(fc.KeyTrigger.PreFilterMessage(ref key));
                    // Each trigger press adds exactly one TAG-Nr. line to the same dialog's log,
                    // so the count equals the round.
                    Assert.Equal(round, Ui.Log(dlg).Count(l => l == "TAG-Nr. :0A1B2C3D4E"));
                    Ui.Press(tray(), "Show Program");
                    Application.DoEvents();
                    Assert.True(fc.Visible && dlg.Visible);
                    Assert.Same(dlg, fc.frmLFDlg);
                    if (round == 1) Ui.Click(dlg, "menuItem1_Click");
                }
                if (opened == 2) break;
                Ui.OnDialog(d => Ui.Press(d, "Yes"));
                // fc.frmLFDlg can still be set right after this click, so the loop below pumps
                // events until it is cleared.
                Ui.Click(dlg, "ExitItem_Click");   // Close, Yes
                while (fc.frmLFDlg != null) Application.DoEvents();
            }
            // No keeps the program running. Yes then closes it, and the close writes Reader_Typ to
            // the settings file.
            Ui.OnDialog(d => Ui.Press(d, "No"));
            Ui.Press(tray(), "Exit Program");
            Assert.False(fc.IsDisposed);
            Ui.OnDialog(d => Ui.Press(d, "Yes"));
            Ui.Press(tray(), "Exit Program");
            Assert.True(fc.IsDisposed);
            Assert.Contains("Reader_Typ=1", File.ReadAllLines(Demo.Settings));
            Demo.Exit(fc);
        }

        [Fact]
        public void FirstStartWithoutTheIntervalSettingClampsItAndSearches()
        {
            // This test skips Demo.Start, so the settings lack RW_TimeInterval and GetInt gives 0.
            // The form clamps that to 2000 and saves it on exit.
            Device.Describe(Port, PortName, Reader);
            File.WriteAllLines(Demo.Settings, new[] { "Sound=True" });
            var fc = new frmMain();
            fc.Show();
            Assert.Equal(2000, fc.RFIDSelretec.RW_TimeInterval);
            Ui.Click(fc, "InitTimer_Tick");
            Assert.Equal(1, fc.Reader_Typ);
            Demo.Exit(fc);
            Assert.Contains("RW_TimeInterval=2000", File.ReadAllLines(Demo.Settings));
        }

        [Fact]
        public void ConfigMenuShowsTheInfoAndSwitchesTheSound()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader);
            string info = null;
            Ui.OnDialog(d => { info = Ui.Field<string>(d, "msgbox_text"); Ui.Press(d, "OK"); });
            Ui.Click(fc, "InfoItem_Click");
            Assert.EndsWith("12.06.2014 (Brazil)", info);
            Assert.True(Ui.Field<MenuItem>(fc, "SoundItem").Checked);
            Ui.Click(fc, "SoundItem_Click");
            Assert.False(Ui.Field<MenuItem>(fc, "SoundItem").Checked);
            Demo.Exit(fc);
        }

        [Fact]
        public void ExitSavesTheSettingsAndTheNextStartReadsThemBack()
        {
            frmMain fc = Demo.Start(Port, PortName, Reader, Hitag);
            // These changed values must survive the exit. A new frmMain reads them back while it
            // shows, before any reader search.
            fc.MyBTLF.WriteTimeOut = 3000;
            fc.RFIDSelretec.RW_TimeInterval = 2500;
            Ui.Click(fc, "SoundItem_Click");
            // No cancels the first close, so the form stays open. Demo.Exit then closes it with
            // Yes.
            Ui.OnDialog(d => Ui.Press(d, "No"));
            fc.Close();
            Assert.False(fc.IsDisposed);
            Demo.Exit(fc);
            string[] saved = File.ReadAllLines(Demo.Settings);
            Assert.Contains("Reader_Typ=1", saved);
            Assert.Contains("Sound=False", saved);
            var next = new frmMain();
            next.Show();
            Assert.Equal(3000, next.MyBTLF.WriteTimeOut);
            Assert.Equal(2500, next.RFIDSelretec.RW_TimeInterval);
            Assert.False(Ui.Field<MenuItem>(next, "SoundItem").Checked);
            Ui.Click(next, "InitTimer_Tick");
            Assert.Equal("LF-Reader", next.lbReaderTyp.Text);
            Demo.Exit(next);
        }
    }
}
