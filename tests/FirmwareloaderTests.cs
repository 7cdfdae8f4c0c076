/*
 * Drives the firmware loader's main form, frmMain, through reflection. Its non-public controls,
 * fields and click handlers are reached by name, and a WinForms timer answers the modal dialogs
 * those handlers open. Start launches the lfreader process and waits for it to report COM1, then
 * shows the form and pumps messages until the version answer appears in ListBox1, the log most
 * assertions compare. The reader's standard output arrives on another thread and collects in
 * readerLog under a lock. Dispose closes the port and the form, ends the process and deletes COM1,
 * so the next test of the collection begins without them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FirmwareloaderLF;
using Xunit;

namespace Tests
{
    /// <summary>The firmware loader's jobs, through its own form, against the LF reader stand-in (stubs/bin/lfreader) on ./COM1.</summary>
    [Collection("lfreader")]
    public class FirmwareloaderTests : IDisposable
    {
        /// <summary>
        /// Every reflective lookup here, on the form and on its message boxes, passes these flags
        /// because the members it reaches are non-public instance ones.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// The loader logs the reader's version answer with exactly this "rx:" text, and several
        /// tests wait for it to know the reader is on and answering.
        /// </summary>
        const string Version = "rx:LF btrw-hdx V1.00";
        /// <summary>
        /// Appended from the process's output event on another thread, so every read and write
        /// takes its lock; see ReaderLog.
        /// </summary>
        readonly StringBuilder readerLog = new StringBuilder();
        readonly string firmware;
        Process reader;
        frmMain form;

        public FirmwareloaderTests()
        {
            // a small firmware of three pages, at 0x0000, 0x0200 and 0x1000, behind a blank line; at 0x0220 sixteen 0x32 bytes, at 0x0240 an empty (0xFF) chunk
            var random = new Random(5);
            // One path in the temp directory serves every test. Each constructor rewrites it and
            // FirmwareFileErrors overwrites it with broken lines; the collection attribute keeps
            // these tests from running in parallel.
            firmware = Path.Combine(Path.GetTempPath(), "demo-btrw-hdx.frm");
            // Each page line is "@", the address as four hex digits, ":" and 512 bytes as 1,024
            // hex digits. After the comment and the blank line, page 0x0200 lands at index 3 of
            // the file. In that page, offsets 0x20 to 0x2F hold 0x32, 0x30 to 0x3F hold 0x00 and
            // 0x40 to 0x4F hold 0xFF; every other byte comes from the seeded generator, so every
            // run writes the same file.
            File.WriteAllLines(firmware, new[] { "; test firmware", "" }.Concat(new[] { 0x0000, 0x0200, 0x1000 }.Select(a =>
                "@" + a.ToString("X4") + ":" + string.Concat(Enumerable.Range(0, 512).Select(i =>
                    a == 0x0200 && i >= 0x20 && i < 0x50 ? (i < 0x30 ? "32" : i < 0x40 ? "00" : "FF") : random.Next(256).ToString("X2"))))));
        }

        /// <summary>
        /// The guards let Dispose run after a test that never called Start: FirmwareFileErrors
        /// creates a form without a reader, and a failed Start can leave the form or the process
        /// unset.
        /// </summary>
        public void Dispose()
        {
            if (form != null && !form.IsDisposed)
            {
                Get<SerialPort>("SerialPort1").Close();
                form.Dispose();
            }
            if (reader != null)
            {
                reader.Kill();
                reader.WaitForExit();
            }
            // COM1 is a file in the current directory, where Start runs the reader; File.Delete
            // does nothing if it is already gone.
            File.Delete("COM1");
        }

        [Fact]
        public void StartOpensPortPowersReaderOnAndAsksVersion()
        {
            Start();
            Assert.True(Get<SerialPort>("SerialPort1").IsOpen);
            Assert.True(Get<CheckBox>("cbCheckRFID").Checked);
            Assert.True(Get<CheckBox>("cbCTSInfo").Checked && Get<CheckBox>("cbDSRInfo").Checked);
            Assert.Equal(new[] { "Open Port 1", "Send Command Power ON", "tx:@btrw\r", "rx:+", "tx:@sv\r", Version }, Items);
        }

        [Fact]
        public void CheckVersionAndPowerOffOn()
        {
            Start();
            ListItems.Clear();
            Click("btSend_Click");
            Assert.True(Until(() => Items.Contains(Version)), Shown);
            Get<CheckBox>("cbCheckRFID").Checked = false;
            Click("cbCheckRFID_Click");
            // This is compared right after the click with no Until, so the power-off exchange and
            // its "+" are already logged when the handler returns, unlike the version answer
            // above.
            Assert.Equal(new[] { "tx:@sv\r", Version, "Send Command Power OFF", "tx:@soff\r", "rx:+" }, Items);
            // switched off, the reader answers nothing: the loader tells what to do
            Click("btSend_Click");
            Assert.True(Until(() => Items.Contains("Perform a Firmwareupload")), Shown);
            Get<CheckBox>("cbCheckRFID").Checked = true;
            ListItems.Clear();
            Click("cbCheckRFID_Click");
            Assert.True(Until(() => Items.Contains(Version)), Shown);
            Assert.Equal(new[] { "Send Command Power ON", "tx:@btrw\r", "rx:+", "tx:@sv\r", Version }, Items);
        }

        [Fact]
        public void LoadFirmwareReadsItsPages()
        {
            Start();
            var notice = LoadFirmware(firmware);
            Assert.StartsWith("Make sure that the MC9090 is not placed in craddle", notice);
            Assert.Equal("demo-btrw-hdx.frm", Get<Label>("lbFirmware").Text);
            Assert.Equal(new[] { "demo-btrw-hdx.frm load successful" }, Items);
            Assert.True(Get<Button>("btStartUpload").Enabled && Get<Button>("btTagInfo").Enabled);
            // One flag per 512-byte page, so 128 flags span 0x0000 to 0xFFFF. The three pages give
            // 0x0000 / 0x200 = 0, 0x0200 / 0x200 = 1 and 0x1000 / 0x200 = 8.
            var touched = (bool[])Field("touched");
            Assert.Equal(new[] { 0, 1, 8 }, Enumerable.Range(0, 128).Where(i => touched[i]));
            // the page's bytes are held as characters of the ANSI code page (Chr), as the upload turns them back (Asc)
            var data = (char[,])Field("data");
            string page1 = File.ReadAllLines(firmware)[3];
            // Offset 6 skips "@0200:" to the first byte's two digits; offset 1028 = 6 + 511 × 2 is
            // the page's last byte, data[1, 511].
            Assert.Equal(Convert.ToInt32(page1.Substring(6, 2), 16), Microsoft.VisualBasic.Strings.Asc(data[1, 0]));
            Assert.Equal(Convert.ToInt32(page1.Substring(1028, 2), 16), Microsoft.VisualBasic.Strings.Asc(data[1, 511]));
        }

        [Theory]
        [InlineData("@0000 00", ": missing")]
        [InlineData("@FF00:00", "bad address")]
        [InlineData("@0200:00|@0200:00", "same page more than one time")]
        [InlineData("@0000:", "bad data line")]      // a data line one byte short
        [InlineData("@0000:0G", "bad data line")]    // a digit that is no hex digit
        public void FirmwareFileErrors(string lines, string error)
        {
            form = new frmMain();
            // The "|" in the test data separates lines, and 1,022 zeros pad each line. So "@0000:"
            // gets 1,022 digits, one byte short of 512, while "@0000:0G" reaches 1,024 digits but
            // holds a G.
            File.WriteAllLines(firmware, lines.Split('|').Select(l => l + new string('0', 1022)));
            // Firmware_Open is called directly with the path, bypassing the file dialog and the
            // form's Load. It reports failure by returning false and logging the reason as the
            // last list entry.
            Assert.False((bool)typeof(frmMain).GetMethod("Firmware_Open", Private).Invoke(form, new object[] { firmware }));
            Assert.Equal(error, Items.Last());
        }

        [Fact]
        public void TagInfoListsTheFirmwaresTagTypes()
        {
            Start();
            LoadFirmware(firmware);
            string name = null;
            string[] types = null;
            // The handler shows frmTagInfo and waits in it. This step reads the dialog's only
            // label and only list box, then closes it, so name and types are set by the time the
            // click returns.
            Answer(d => d is frmTagInfo && Close(d, () =>
            {
                name = All(d).OfType<Label>().Single().Text;
                types = All(d).OfType<ListBox>().Single().Items.Cast<string>().ToArray();
            }));
            Click("btTagInfo_Click");
            Assert.Equal("demo-btrw-hdx.frm", name);
            Assert.Equal(new[] { "Typ 0 - EM 41xx (UNIQUE) - RO", "Typ 2 - FDX-B ISO 11784/5 - RO", "Typ 4 - HDX Transponder (TI) - RW" }, types);
        }

        [Theory]
        [InlineData("AESboot", 255, 3)]
        [InlineData("AESlite", 15, 3 * 32 - 1)]
        public void StartUploadSendsTheFirmware(string boot, int command, int packets)
        {
            Start(boot);
            LoadFirmware(firmware);
            Click("btStartUpload_Click");
            // done when the closing packet is answered
            Assert.True(Until(() => Items.Last() == "rx:+" && Items.Any(i => i.StartsWith("Totaltime Sec.:")), 60000), Shown);
            Assert.Equal(new[] { "Firmware Upload was started", "demo-btrw-hdx.frm", "Uploading...", "tx:upload\r", "rx:Are you sure?",
                "tx:definitely\r", "rx:Send the code.", "StartUpload", "Next:0", "rx:+" }, Items.Take(10));
            // The log ends with "Next:0", the completion line, the total time and the final "+",
            // so the completion pair sits fourth and third from the end.
            Assert.Equal(new[] { "Next:0", "Firmware Upload completed" }, Items.Skip(Items.Count - 4).Take(2));
            Assert.StartsWith("Totaltime Sec.:", Items[Items.Count - 2]);
            Assert.Equal(3, Get<ProgressBar>("PBar1").Value);
            Assert.Equal(3, Get<ProgressBar>("PBar1").Maximum);
            var sent = ReaderLog.Split('\n').Where(l => l.StartsWith("rx packet ")).ToArray();
            Assert.Equal(packets, sent.Length);
            Assert.All(sent, l => Assert.StartsWith("rx packet " + command + " ", l));
            // AESboot sends each 512-byte page as one command-255 packet: 3 packets. AESlite sends
            // 16-byte chunks as command 15: 3 × 32 = 96 chunks, less the all-0xFF chunk at 0x0240,
            // gives 95. Page 0x0000 fills packets 0 to 31, and 0x0200 and 0x0210 are 32 and 33.
            // Skipping 34 therefore starts at 0x0220; 0x0230, all zeros, is still sent, and 0x0250
            // follows it directly.
            if (command == 255)
                Assert.Equal(new[] { "rx packet 255 address 0000", "rx packet 255 address 0200", "rx packet 255 address 1000" }, sent);
            else   // the chunk of 0x32 bytes is sent, the empty one not
                Assert.Equal(new[] { "rx packet 15 address 0220", "rx packet 15 address 0230", "rx packet 15 address 0250" }, sent.Skip(34).Take(3));
        }

        [Fact]
        public void StartUploadWithReaderOffTellsWhatToDo()
        {
            Start();
            LoadFirmware(firmware);
            Get<CheckBox>("cbCheckRFID").Checked = false;
            Click("cbCheckRFID_Click");
            ListItems.Clear();
            Click("btStartUpload_Click");
            Assert.Equal(new[] { "tx:```", "no rx", "INFORMATION", "Firmwareupload failed!" }, Items.Take(4));
            Assert.Equal("At the first, please Check the Power ON", Items.Last());
        }

        [Fact]
        public void InfoAndExitWithConfirmation()
        {
            Start();
            var texts = new List<string>();
            Answer(d => Press(d, "OK", texts));
            Click("MenuItem4_Click");
            Assert.Equal("Firmwareloader LF V1.2\r\n04.08.2011", texts.Single());
            // answered No, the program goes on; answered Yes, it powers the reader off and closes the port
            Answer(d => Press(d, "No", texts));
            Click("ExitItem_Click");
            Assert.False(form.IsDisposed);
            Assert.True(Get<SerialPort>("SerialPort1").IsOpen);
            Answer(d => Press(d, "Yes", texts));
            Click("ExitItem_Click");
            Assert.Equal("Exit Program ?", texts.Last());
            Assert.False(Get<SerialPort>("SerialPort1").IsOpen);
            Assert.Contains("tx:@soff\r", Items);
            Assert.EndsWith("rx @soff\ntx +", ReaderLog.TrimEnd());
        }

        // starts the reader stand-in in the current directory, where the loader opens COM1, then the loader's form
        void Start(string boot = "AESboot")
        {
            // Four levels up from the test binaries lies the directory holding stubs/bin/lfreader.
            // The boot argument selects the upload style that StartUploadSendsTheFirmware checks.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin/lfreader"), boot)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Environment.CurrentDirectory,
            };
            reader = Process.Start(start);
            // Each output line arrives without its newline, so one is added. The stream's last
            // event carries null, and appending a null string adds nothing.
            reader.OutputDataReceived += (s, e) => { lock (readerLog) readerLog.Append(e.Data).Append('\n'); };
            reader.BeginOutputReadLine();
            Assert.True(Until(() => ReaderLog.StartsWith("COM1 ->")), "no reader");
            form = new frmMain();
            form.Show();
            Assert.True(Until(() => Items.Contains(Version)), Shown);
        }

        // Load Firmware: answers the notice and picks the file in the file dialog; returns the notice
        string LoadFirmware(string file)
        {
            var texts = new List<string>();
            Answer(d => Press(d, "OK", texts), d => d.Text == "Open" && Open(d, file));
            Click("btLoadFirmware_Click");
            return texts.Single();
        }

        // answers the dialogs that the form's code waits in, one step each, in turn
        void Answer(params Func<Form, bool>[] steps)
        {
            var done = new HashSet<Form> { form };
            int step = 0;
            // A WinForms timer ticks on the UI thread, so its ticks run inside the modal loop of a
            // dialog the handler waits in; that is how a step can answer it.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !done.Contains(f) && f.Visible);
                // A step that returns false leaves the dialog unmarked, and the same step tries
                // again on the next tick, 100 ms later.
                if (d != null && step < steps.Length && steps[step](d))
                {
                    done.Add(d);
                    if (++step == steps.Length)
                        timer.Dispose();
                }
            };
            timer.Start();
        }

        static bool Press(Form box, string button, List<string> texts)
        {
            texts.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
            All(box).OfType<Button>().First(b => b.Text == button).PerformClick();
            return true;
        }

        static bool Open(Form dialog, string file)
        {
            // Takes the first combo box of exactly type ComboBox whose text does not start with
            // "Firmware", and types the path into it; derived combo box types are passed over.
            All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.StartsWith("Firmware")).Text = file;
            All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            return true;
        }

        static bool Close(Form dialog, Action read)
        {
            read();
            dialog.Close();
            return true;
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        static bool Until(Func<bool> done, int ms = 10000)
        {
            int start = Environment.TickCount;
            while (!done())
            {
                if (Environment.TickCount - start > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        T Get<T>(string name) => (T)typeof(frmMain).GetProperty(name, Private).GetValue(form);

        object Field(string name) => typeof(frmMain).GetField(name, Private).GetValue(form);

        /// <summary>
        /// Handlers get a null sender and EventArgs.Empty and run on the test thread, which created
        /// the form. A handler that waits in a dialog returns only after Answer's timer has dealt
        /// with it.
        /// </summary>
        void Click(string handler) => typeof(frmMain).GetMethod(handler, Private).Invoke(form, new object[] { null, EventArgs.Empty });

        ListBox.ObjectCollection ListItems => Get<ListBox>("ListBox1").Items;

        List<string> Items => ListItems.Cast<object>().Select(o => o.ToString()).ToList();

        string Shown => string.Join(" | ", Items) + " || reader: " + ReaderLog;

        string ReaderLog
        {
            get { lock (readerLog) return readerLog.ToString(); }
        }
    }
}
