/*
 * Main form of a handheld RFID demo. On load it reads settings from Ini.Settings, checks that the
 * database file exists, hooks the hardware trigger and the reader events, and starts a timer that
 * probes for an LF, HF or UHF reader. The detected type is kept in Reader_Typ, and that value
 * decides the labels, which config submenu is enabled, which dialog the two buttons open, and
 * where trigger presses and tray responses go. LF work goes through MyBTLF. HF and UHF both go
 * through the one RFIDSelretec object, so checking either type first closes both readers. Open
 * dialogs are kept in public fields so the trigger, tray and shutdown handlers can reach them, and
 * on close the settings are written back and the readers and database are closed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Symbol.ResourceCoordination;
using ALRALIO;

namespace RFID_Demo
{
    public class frmMain : System.Windows.Forms.Form
    {
        #region Defines /  const
        /// <summary>
        /// Win32 MessageBeep from coredll; PlaySound uses it instead of the wave file when the
        /// Sound Wave menu item is unchecked.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        static extern int MessageBeep(int wType);
        /// <summary>
        /// Connection, adapter, command and data set are shared with other forms. OpenConnection
        /// creates all four together and CloseConnection disposes and nulls them, so code that uses
        /// them must run between those two calls.
        /// </summary>
        public SqlCeConnection conn_bar = null;
        public SqlCeCommand cmd_bar = null;
        public SqlCeDataAdapter rs_bar = null;
        public System.Data.DataSet ds_bar = null;
        private const string UpdateSql = "UPDATE [tblDaten] SET [VarField1] = @p1, [VarField2] = @p2, "
                                       + "[VarField3] = @p3, [VarField4] = @p4, [VarField5] = @p5 ";
        private const string InsertSql = "INSERT INTO [tblDaten] ([VarField1], [VarField2], [VarField3], [VarField4], "
                                       + "[VarField5]) VALUES (@p1, @p2, @p3, @p4, @p5)";
        #endregion
        #region Variables
        /// <summary>
        /// Starts with a backslash because it is appended directly to Root, the executable's
        /// folder: Root "\App" gives "\App\TIDGarvetro.sdf". InitDB also shows it on its own as the
        /// database name.
        /// </summary>
        public string DBName = "\\TIDGarvetro.sdf";
        public int Reader_Typ = 0;                        // "0":kein Reader "1":LF "2":HF / RW 
        public int HF_Reader_Typ = 0;                     // "0":ISO RW  "1":Mifare RW
        public int TagType = 0;                           // DefaultTag: 0 - EM 41xx (UNIQUE)
        public string TagName = "0 - EM 41xx (UNIQUE)";   // Name vom Transponder  
        public System.Windows.Forms.DataGridTableStyle myGridStyle;
        /// <summary>
        /// Full path of the database file. ReadIni reads it from the settings or builds it from
        /// Root and DBName, and both InitDB and OpenConnection test it with File.Exists.
        /// </summary>
        public string InGarvetroDB;
        /// <summary>
        /// This form sets it only in frmMain_Load, from InitDB, so it records whether the file
        /// existed at start.
        /// </summary>
        public bool IsDBActive = false;
        /// <summary>
        /// Result of the last InitReaderLF, InitReaderHF or InitReaderUHF call made by a
        /// CheckReader method. CheckVersionHF and CheckVersionUHF do nothing while it is false.
        /// </summary>
        public bool IsReaderActive = false;
        public string Root;
        /// <summary>
        /// COM port number of the LF reader. InitReaderLF builds "COM" + this value, and a full
        /// probe in CheckReaderOnBoard first replaces it with the number from GetFTDIComport.
        /// </summary>
        public int LFComport = 0;
        public string RFIDData = "";                      // ist eingelesenen Tag-Daten vom Reader
        /// <summary>
        /// One object serves both HF and UHF readers. That is why InitReaderHF and InitReaderUHF
        /// unload it before initializing, and why CloseReader unloads it for type 2 and type 3
        /// alike.
        /// </summary>
        public RFIDSelretec RFIDSelretec = new RFIDSelretec();
        /// <summary>
        /// LF reader driver. Setting its Active property opens or closes the reader, and its events
        /// are hooked in AddEvents.
        /// </summary>
        public BT_LF.BT_LF MyBTLF = new BT_LF.BT_LF();
        /// <summary>
        /// Each dialog field is non-null only while that dialog is open. The trigger, tray and
        /// shutdown handlers test it before use, and btReaderLF_Click, btData_Click and
        /// CloseAllForms dispose it and set it back to null.
        /// </summary>
        public frmLF frmLFDlg = null;
        public frmHF frmHFDlg = null;
        public frmUHF frmUHFDlg = null;
        public frmRFIDData frmRFIDDataDlg = null;
        public TIDSendKey TIDSend = new TIDSendKey();
        public string errortext;                          //Fehlertext von BTLib3.dll
        /// <summary>
        /// Created in InitTrigger; its Stage2Notify event calls trigger_Stage2Notify.
        /// </summary>
        public Trigger KeyTrigger = null;
        #endregion
        #region Controls (Designer)
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem ExitItem;
        private System.Windows.Forms.MenuItem ReaderOtem;
        private System.Windows.Forms.MenuItem InitItem;
        private System.Windows.Forms.MenuItem ConfigItem;
        private System.Windows.Forms.MenuItem SoundItem;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem InfoItem;
        /// <summary>
        /// One-shot timer: frmMain_Load enables it and its own Tick handler disables it before
        /// starting reader detection.
        /// </summary>
        private System.Windows.Forms.Timer InitTimer;
        internal System.Windows.Forms.Label lbReaderTyp;
        internal System.Windows.Forms.Label lbReaderInfo;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.Button btData;
        internal System.Windows.Forms.Label lbDBInfo;
        internal System.Windows.Forms.Button btReader;
        /// <summary>
        /// Notification shown in the tray; its HTML and the two buttons in it come from
        /// ConfigNotification.
        /// </summary>
        public Microsoft.WindowsCE.Forms.Notification Tray1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem UHFConfigItem;
        private System.Windows.Forms.MenuItem HFConfigItem;
        private System.Windows.Forms.MenuItem CheckModeItem;
        private System.Windows.Forms.MenuItem HostModeItem;
        private System.Windows.Forms.MenuItem ScanModeItem;
        private System.Windows.Forms.MenuItem CheckRFItem;
        private System.Windows.Forms.MenuItem LowPowerItem;
        private System.Windows.Forms.MenuItem MediumPowerItem;
        private System.Windows.Forms.MenuItem HighPowerItem;
        #endregion
        #region Konstruktor

        /// <summary>
        /// Only builds the controls. Settings, the database check and reader detection wait for the
        /// Load event.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
        }
        #endregion
        #region Methoden

        /// <summary>
        /// Gives acoustic feedback before a reader check. It plays Laser.wav from the program
        /// folder when Sound Wave is checked, and otherwise uses the system beep.
        /// </summary>
        public void PlaySound()
        {
            // The Sound object is built on every call, even when the beep is used, and its path
            // depends on Root, which frmMain_Load sets before anything can call this.
            Sound MySound = new Sound(Root + "\\Laser.wav");
            if (SoundItem.Checked)
            {
                MySound.Play();
            }
            else
            {
                MessageBeep(Convert.ToInt32("0x00000040", 16));
            }
        }
        #endregion
        #region Ini_File

        /// <summary>
        /// Loads all settings into this form, MyBTLF and RFIDSelretec. Empty or out-of-range values
        /// are replaced with defaults, and most of these defaults are written straight back so the
        /// next start finds a value.
        /// </summary>
        private void ReadIni()
        {
            int TempInd = 0;
            Reader_Typ = Ini.Settings.GetInt("Reader_Typ");
            InGarvetroDB = Ini.Settings.GetString("GarvetroDB");
            LFComport = Ini.Settings.GetInt("LFComport");
            TagName = Ini.Settings.GetString("TagName");
            TagType = Ini.Settings.GetInt("TagType");

            MyBTLF.TitanPassword = Ini.Settings.GetString("TitanPassword");
            // An empty password is replaced with a default and saved. The Hitag2 password and the
            // Mifare key below follow the same pattern.
            if (String.IsNullOrEmpty(MyBTLF.TitanPassword))
            {
                MyBTLF.TitanPassword = "00000000";
                Ini.Settings.SetValue("TitanPassword", MyBTLF.TitanPassword);
            }
            MyBTLF.Hitag2Password = Ini.Settings.GetString("Hitag2Password");
            if (String.IsNullOrEmpty(MyBTLF.Hitag2Password))
            {
                MyBTLF.Hitag2Password = "4D494B52";
                Ini.Settings.SetValue("Hitag2Password", MyBTLF.Hitag2Password);
            }
            TempInd = Ini.Settings.GetInt("ReadTimeOut");
            // A timeout of zero or below becomes 2000 and is saved; a positive value such as 500
            // is used as stored. WriteTimeOut below works the same way.
            if (TempInd <= 0)
            {
                TempInd = 2000;
                MyBTLF.ReadTimeOut = TempInd;
                Ini.Settings.SetValue("ReadTimeOut", MyBTLF.ReadTimeOut);
            }
            else
            {
                MyBTLF.ReadTimeOut = TempInd;
            }
            TempInd = Ini.Settings.GetInt("WriteTimeOut");
            if (TempInd <= 0)
            {
                TempInd = 2000;
                MyBTLF.WriteTimeOut = TempInd;
                Ini.Settings.SetValue("WriteTimeOut", MyBTLF.WriteTimeOut);
            }
            else
            {
                MyBTLF.WriteTimeOut = TempInd;
            }

            RFIDSelretec.MifareKey = Ini.Settings.GetString("MifareKey");
            if (String.IsNullOrEmpty(RFIDSelretec.MifareKey))
            {
                RFIDSelretec.MifareKey = "000000000000";
                Ini.Settings.SetValue("MifareKey", RFIDSelretec.MifareKey);
            }
            HF_Reader_Typ = Ini.Settings.GetInt("HF_Reader_Typ");
            // A negative HF type is treated as 0 for this run only; unlike the other defaults it
            // is not written back.
            if (HF_Reader_Typ < 0) HF_Reader_Typ = 0;

            if (String.IsNullOrEmpty(TagName))
            {
                TagName = "1 - HITAG S";
                Ini.Settings.SetValue("TagName", TagName);
            }
            // A negative tag type becomes 1 and is saved, which matches the default TagName set
            // just above.
            if (TagType < 0)
            {
                TagType = 1;
                Ini.Settings.SetValue("TagType", TagType);
            }
            // A port number of zero or below becomes 1 and is saved, giving "COM1" in
            // InitReaderLF.
            if (LFComport <= 0)
            {
                LFComport = 1;
                Ini.Settings.SetValue("LFComport", LFComport);
            }
            // With no stored path, the database is expected next to the executable, as Root +
            // "\TIDGarvetro.sdf".
            if (String.IsNullOrEmpty(InGarvetroDB))
            {
                Ini.Settings.SetValue("GarvetroDB", Root + DBName);
                InGarvetroDB = Root + DBName;
                Ini.Settings.SetValue("GarvetroDB", InGarvetroDB);
            }
            // SoundItem must already exist, so this depends on InitializeComponent having run; its
            // check mark is the stored sound setting.
            SoundItem.Checked = Ini.Settings.GetBool("Sound");

            // The interval has a floor of 2000: a stored 500 becomes 2000 and is saved, while 3000
            // is kept unchanged. The result goes to RFIDSelretec.RW_TimeInterval.
            TempInd = Ini.Settings.GetInt("RW_TimeInterval");
            if (TempInd < 2000)
            {
                TempInd = 2000;
                Ini.Settings.SetValue("RW_TimeInterval", TempInd);
            }
            RFIDSelretec.RW_TimeInterval = TempInd;
        }

        /// <summary>
        /// Saves the current value of every setting ReadIni loads. This includes Reader_Typ, so the
        /// next start tests the last found reader type first; CloseAll calls it on exit.
        /// </summary>
        public void WriteIni()
        {
            Ini.Settings.SetValue("Reader_Typ", Reader_Typ);
            Ini.Settings.SetValue("HF_Reader_Typ", HF_Reader_Typ);
            Ini.Settings.SetValue("GarvetroDB", InGarvetroDB);
            Ini.Settings.SetValue("LFComport", LFComport);
            Ini.Settings.SetValue("TagName", TagName);
            Ini.Settings.SetValue("TagType", TagType);
            Ini.Settings.SetValue("TitanPassword", MyBTLF.TitanPassword);
            Ini.Settings.SetValue("Hitag2Password", MyBTLF.Hitag2Password);
            Ini.Settings.SetValue("MifareKey", RFIDSelretec.MifareKey);
            Ini.Settings.SetValue("Sound", SoundItem.Checked);
            Ini.Settings.SetValue("WriteTimeOut", MyBTLF.WriteTimeOut);
            Ini.Settings.SetValue("ReadTimeOut", MyBTLF.ReadTimeOut);
            Ini.Settings.SetValue("RW_TimeInterval", RFIDSelretec.RW_TimeInterval);
        }
        #endregion
        #region Database

        /// <summary>
        /// Only checks that the database file exists and does not open it. The label shows DBName
        /// rather than the full path, and the designer keeps lbDBInfo hidden.
        /// </summary>
        private bool InitDB()
        {
            bool ret = false;

            if (File.Exists(InGarvetroDB))
            {
                lbDBInfo.Text = "Database: " + DBName;
                ret = true;
            }
            else
            {
                lbDBInfo.Text = "Database not found";
            }
            lbDBInfo.Refresh();
            return ret;
        }

        /// <summary>
        /// Opens the database at InGarvetroDB and creates the shared adapter, command and data set
        /// on that connection. It returns false and shows a message box when the file is missing.
        /// </summary>
        public bool OpenConnection()
        {
            bool ret = false;

            if (File.Exists(InGarvetroDB))
            {
                conn_bar = new SqlCeConnection();
                conn_bar.ConnectionString = "Data Source = " + InGarvetroDB + "; Password = YOUR_DB_PASSWORD";
                // Exceptions from Open are not caught here and reach the caller.
                conn_bar.Open();
                // The adapter and command are created with empty command text; callers set the
                // text they need before running them.
                rs_bar = new SqlCeDataAdapter("", conn_bar);
                cmd_bar = new SqlCeCommand("", conn_bar);
                ds_bar = new System.Data.DataSet();
                ret = true;
            }
            else
            {
                ret = false;
                MessageBox.Show("DB NOT FOUND: " + InGarvetroDB);
            }
            return ret;
        }

        /// <summary>
        /// Releases adapter, command and data set before the connection. Each field is nulled, so a
        /// second call, or a call made without OpenConnection, finds nothing to do.
        /// </summary>
        public void CloseConnection()
        {
            if (rs_bar != null)
            {
                rs_bar.Dispose();
                rs_bar = null;
            }
            if (cmd_bar != null)
            {
                cmd_bar.Dispose();
                cmd_bar = null;
            }
            if (ds_bar != null)
            {
                ds_bar.Dispose();
                ds_bar = null;
            }
            if (conn_bar != null)
            {
                if (conn_bar.State == System.Data.ConnectionState.Open) conn_bar.Close();
                conn_bar = null;
            }
        }
        #endregion
        #region Trigger

        private void InitTimer_Tick(object sender, EventArgs e)
        {
            // Turning the timer off first makes detection run once, one interval (1000 ms) after
            // Load. Without it, Delay's message pumping during a slow probe could let the next
            // tick start the probe again.
            InitTimer.Enabled = false;
            try
            {
                CheckReaderOnBoard();
            }
            finally
            {
                // Re-enables the Init Reader menu item even when detection throws.
                InitItem.Enabled = true;
            }
        }

        /// <summary>
        /// Listens to all barcode trigger keys. The press itself is routed in trigger_Stage2Notify.
        /// </summary>
        private void InitTrigger()
        {
            KeyTrigger = new Trigger(new TriggerDevice(TriggerID.TRIGGER_BARCODE_ALL, new System.Collections.ArrayList()));
            KeyTrigger.Stage2Notify += new Trigger.TriggerEventHandler(trigger_Stage2Notify);
        }

        private void trigger_Stage2Notify(object sender, TriggerEventArgs e)
        {
            if (e.NewState.ToString() == "STAGE2")	// we only want PRESSED events
            {
                // The press goes to the dialog that matches Reader_Typ. With no dialog open, or
                // while that dialog's IsKeyAction is set, the press is ignored, so a read already
                // in progress is not started again.
                if (e.TriggerID.ToString() == "TRIGGER1" | e.TriggerID.ToString() == "TRIGGER2" | e.TriggerID.ToString() == "TRIGGER3")
                {
                    if (Reader_Typ == 1)
                    {
                        if (frmLFDlg != null)
                        {
                            if (!frmLFDlg.IsKeyAction)
                            {
                                frmLFDlg.ReadTransponder();
                            }
                        }
                    }
                    if (Reader_Typ == 2)
                    {
                        if (frmHFDlg != null)
                        {
                            if (!frmHFDlg.IsKeyAction)
                            {
                                frmHFDlg.ReadTransponder();
                            }
                        }
                    }
                    if (Reader_Typ == 3)
                    {
                        if (frmUHFDlg != null)
                        {
                            if (!frmUHFDlg.IsKeyAction)
                            {
                                frmUHFDlg.ReadTransponder();
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Events

        /// <summary>
        /// Connects driver events to this form. PortDown has an empty handler.
        /// </summary>
        private void AddEvents()
        {
            RFIDSelretec.GetReaderText += new RFIDSelretec.GetReaderTextEventHandler(RFID_GetReaderText);
            MyBTLF.TLMData +=new BT_LF.BT_LF.GetTLMDataEventHandler(MyBTLF_TLMData);
            MyBTLF.PortDown += new BT_LF.BT_LF.GetPortDown(MyBTLF_PortDown);
            MyBTLF.ReadyToShutDown += new BT_LF.BT_LF.GetReadyToShutDownHandler(MyBTLF_ReadyToShutDown);
        }

        /// <summary>
        /// The button names btShow and btExit in this HTML are the response strings that
        /// Tray1_ResponseSubmitted compares, so renaming one needs the same change there.
        /// </summary>
        private void ConfigNotification()
        {
            StringBuilder TextMsg = new StringBuilder();
            TextMsg.Append("<font color=\"#0000FF\"><b>RFID Demo V1.2.3 - automatic</b></font>");
            TextMsg.Append("<br><br>");
            TextMsg.Append("<input type=button name='btShow' value='Show Program'>");
            TextMsg.Append("<input type=button name='btExit' value='Exit Program'>");
            Tray1.Text = TextMsg.ToString();
        }

        private void MyBTLF_PortDown(object sender, bool IsDown)
        {
        }

        /// <summary>
        /// When the LF driver reports the reader down, closes every dialog and then this form. Each
        /// step has its own try, so a failure while closing dialogs still lets the form close.
        /// </summary>
        private void MyBTLF_ReadyToShutDown(object sender, bool ReaderDown)
        {
            if (ReaderDown)
            {
                try
                {
                    CloseAllForms();
                }
                catch (Exception)
                {
                }
                // Close raises Closing, so the "Exit program ?" prompt still appears and the user
                // can answer No.
                try { this.Close(); }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Keeps only the latest text, overwriting the previous one.
        /// </summary>
        private void RFID_GetReaderText(string Info_Text)
        {
            //BTLib3.dll - ErrorText
            errortext = Info_Text;
        }

        private void RFID_HF_HFData(object Sender, string Direction, string Data)
        {
            if (frmHFDlg != null)
            {
                if (frmHFDlg.EventItem.Checked) { frmHFDlg.InfoAdd(Direction + " " + Data); }
            }
        }

        /// <summary>
        /// Adds each LF driver message to the LF dialog's log, but only while that dialog is open
        /// and its EventItem is checked.
        /// </summary>
        private void MyBTLF_TLMData(object Sender, string Direction, string Data)
        {
            if (frmLFDlg != null)
            {
                if (frmLFDlg.EventItem.Checked) { frmLFDlg.InfoAdd(Direction + " " + Data); }
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Root must be set before ReadIni, because the default database path and PlaySound's
            // wave file both build on it.
            Root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            ReadIni();

            lbDBInfo.Text = "Search database...";
            lbDBInfo.Refresh();
            // Reader detection is not done here. It waits for the timer's first tick, so the form
            // can be shown before the probe runs.
            IsDBActive = InitDB();

            lbReaderInfo.Text = "Search Reader...";
            lbReaderInfo.Refresh();

            InitTrigger();

            AddEvents();
            ConfigNotification();

            InitTimer.Enabled = true;      // Timer für Reader-Erkennung startet
        }

        /// <summary>
        /// Passes the tag text and a carriage return to TIDSend.SendCEKeys, but only while this
        /// form is hidden; when the form is visible, nothing is sent.
        /// </summary>
        public void SendUIDNr(string TAG)
        {
            if (!this.Visible)
            {
                TIDSend.SendCEKeys(TAG, Convert.ToString(ControlChars.Cr), "");
            }
        }

        /// <summary>
        /// Upper-cases the character and returns it if it is in the listed set (digits, A to H, and
        /// backspace), otherwise '\0'. For example, 'b' gives 'B', 'z' gives '\0', and backspace
        /// passes unchanged.
        /// </summary>
        public char CheckHexDigits(char value)
        {
            char IsHexNr = Convert.ToChar(value.ToString().ToUpper());
            if (("1234567890ABCDEFGH" + ControlChars.Back).IndexOf(IsHexNr) < 0) IsHexNr = '\0';
            return IsHexNr;
        }
        #endregion

        #region Controls

        private void ExitItem_Click(object sender, EventArgs e)
        {
            // Goes through frmMain_Closing, so the exit prompt is shown.
            this.Close();
        }

        /// <summary>
        /// Opens the config dialog for the detected reader type; with Reader_Typ 0 nothing happens.
        /// The dialog is filled from the live reader only if the driver is active, and is then
        /// shown through ShowDialogCE.
        /// </summary>
        private async void btReaderLF_Click(object sender, EventArgs e)
        {
            string INVersion = string.Empty;
            if (Reader_Typ == 0)
            {
            }
            else
            {
                if (Reader_Typ == 1)
                {
                    frmLFDlg = new frmLF(this);
                    if (MyBTLF.Active)   //Check each time called because of frmLFData
                    {
                        // The version string fills the label and the dialog's tag list, and
                        // GetTagTypeIndex turns the stored TagType into a list position.
                        INVersion = MyBTLF.GetVersion();
                        frmLFDlg.lbReaderInfo.Text = INVersion;
                        frmLFDlg.lbReaderInfo.Refresh();
                        frmLFDlg.SetItemsToListView(INVersion);
                        frmLFDlg.IsFirst = true;
                        // IsFirst is set around the selection change; the dialog does not read it,
                        // so the change runs TagView_SelectedIndexChanged like a user's pick.
                        frmLFDlg.TagView.SelectedIndex = frmLFDlg.GetTagTypeIndex(TagType);
                        frmLFDlg.IsFirst = false;
                        frmLFDlg.SetActiveButton();
                    }
                    // During this wait CloseAllForms may already have disposed the dialog and
                    // nulled the field, hence the null check before disposing.
                    await ShowDialogCE(frmLFDlg);
                    if (frmLFDlg != null)
                    {
                        frmLFDlg.Dispose();
                        frmLFDlg = null;
                    }
                }
                if (Reader_Typ == 2)
                {
                    frmHFDlg = new frmHF(this);
                    if (RFIDSelretec.IsActive)
                    {
                        // The CTS check runs before the query. On success InfoReader[2] supplies
                        // the text shown; otherwise the label says "No Reader".
                        RFIDSelretec.CheckReaderCTS();
                        if (RFIDSelretec.GetReaderInfo(0))      //Check each time called
                        {
                            frmHFDlg.lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                            frmHFDlg.TagView.SelectedIndex = 0;
                            frmHFDlg.lbReaderInfo.Refresh();
                        }
                        else
                        {
                            frmHFDlg.lbReaderInfo.Text = "No Reader";
                            frmHFDlg.lbReaderInfo.Refresh();
                        }
                    }
                    await ShowDialogCE(frmHFDlg);
                    if (frmHFDlg != null)
                    {
                        frmHFDlg.Dispose();
                        frmHFDlg = null;
                    }
                }
                if (Reader_Typ == 3)
                {
                    frmUHFDlg = new frmUHF(this);
                    if (RFIDSelretec.IsActive)
                    {
                        RFIDSelretec.CheckReaderCTS();
                        // UHF queries the reader twice with 100 ms pauses and uses only the second
                        // answer, as CheckReaderUHF does. Delay pumps messages, so other events
                        // can run during these pauses.
                        Delay(100);
                        RFIDSelretec.GetReaderInfo(0);      //Check each time called
                        Delay(100);

                        if (RFIDSelretec.GetReaderInfo(0))      //Check each time called
                        {
                            frmUHFDlg.lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                            frmUHFDlg.TagView.SelectedIndex = 0;
                            frmUHFDlg.lbReaderInfo.Refresh();
                        }
                        else
                        {
                            frmUHFDlg.lbReaderInfo.Text = "No Reader";
                            frmUHFDlg.lbReaderInfo.Refresh();
                        }
                    }

                    await ShowDialogCE(frmUHFDlg);
                    if (frmUHFDlg != null)
                    {
                        frmUHFDlg.Dispose();
                        frmUHFDlg = null;
                    }
                }
            }
        }

        private void CloseReaderAll()
        {
            try
            {
                MyBTLF.Active = false;
                RFIDSelretec.ReaderUnload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Index 0 closes only the reader of the current Reader_Typ, Index 1 closes both drivers,
        /// and any other value does nothing. Errors are swallowed so callers can always go on to
        /// open a reader.
        /// </summary>
        private void CloseReader(int Index)
        {
            try
            {
                //Index=0 -> close only the current reader type
                if (Index == 0)
                {
                    if (Reader_Typ == 1)
                    {
                        MyBTLF.Active = false;
                    }
                    if (Reader_Typ == 2)
                    {
                        RFIDSelretec.ReaderUnload();
                    }
                    if (Reader_Typ == 3)
                    {
                        RFIDSelretec.ReaderUnload();
                    }
                }
                if (Index == 1)
                {
                    MyBTLF.Active = false;
                    RFIDSelretec.ReaderUnload();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shutdown sequence run from frmMain_Closed: removes the tray icon, closes both readers,
        /// stops the timer, saves the settings and closes the database. All steps share one try, so
        /// a throw in any step skips the steps after it.
        /// </summary>
        private void CloseAll()
        {
            try
            {
                Tray1.Visible = false;
                if (Tray1 != null) Tray1.Dispose();
                CloseReader(1);
                InitTimer.Enabled = false;
                WriteIni();
                CloseConnection();
            }
            catch (Exception)
            {
            }
        }

        private void frmMain_Closed(object sender, EventArgs e)
        {
            CloseAll();
        }

        /// <summary>
        /// Answering No cancels the close. This also applies to closes started by the tray's Exit
        /// and by MyBTLF_ReadyToShutDown.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (MessageBox.Show("Exit program ?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) e.Cancel = true;
        }


        /// <summary>
        /// Second attempt used by CheckReaderHF when the first query fails. It asks the
        /// already-initialized reader again and, if that reader is HF, restores the labels and
        /// buttons. It returns false without touching the labels when no reader is active.
        /// </summary>
        private bool CheckVersionHF()
        {
            bool ret = false;
            if(IsReaderActive)
            {
                RFIDSelretec.CheckReaderCTS();
                // `&` does not short-circuit, so GetReaderInfo runs and IsHF is read in every
                // case. A reader that answers but is not HF counts as not found.
                if (RFIDSelretec.GetReaderInfo(0) & RFIDSelretec.IsHF)
                {
                    lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                    lbReaderInfo.Refresh();
                    btReader.Text = "HF Reader Config.";
                    btReader.Refresh();
                    btData.Text = "HF Read/Write Data";
                    btData.Refresh();
                    ret = true;
                }
                else
                {
                    lbReaderInfo.Text = "No Reader found";
                    lbReaderInfo.Refresh();
                    lbReaderTyp.Text = "Reader-Typ:";
                    lbReaderTyp.Refresh();
                }
            }
            return ret;
        }

        /// <summary>
        /// Same retry as CheckVersionHF, but the reader must report IsUHF.
        /// </summary>
        private bool CheckVersionUHF()
        {
            bool ret = false;
            if(IsReaderActive)
            {
                RFIDSelretec.CheckReaderCTS();
                if (RFIDSelretec.GetReaderInfo(0) & RFIDSelretec.IsUHF)
                {
                    lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                    lbReaderInfo.Refresh();
                    btReader.Text = "UHF Reader Config.";
                    btReader.Refresh();
                    btData.Text = "UHF Read/Write Data";
                    btData.Refresh();
                    ret = true;
                }
                else
                {
                    lbReaderInfo.Text = "No Reader found";
                    lbReaderInfo.Refresh();
                    lbReaderTyp.Text = "Reader-Typ:";
                    lbReaderTyp.Refresh();
                }
            }
            return ret;
        }

        /// <summary>
        /// Opens the LF reader on the configured port and accepts it only if GetVersion returns
        /// non-empty text. On success the buttons are labelled for LF; an empty version closes the
        /// reader again.
        /// </summary>
        private bool CheckReaderLF()
        {
            bool ret = false;
            CloseReader(1);	//schließe zuvor den Reader falls er vorher geöffnet war
            IsReaderActive = false;

            lbReaderTyp.Text = "LF-Reader";
            lbReaderTyp.Refresh();
            // IsReaderActive is reset just above, so it reflects this attempt even if InitReaderLF
            // throws internally and returns false.
            IsReaderActive = InitReaderLF();
            if (IsReaderActive)
            {
                lbReaderInfo.Text = MyBTLF.GetVersion().Trim();   //Reader Version
                lbReaderInfo.Refresh();
                // The version is trimmed first, so a reply of only spaces also counts as no
                // reader.
                if (String.IsNullOrEmpty(lbReaderInfo.Text))
                {
                    lbReaderInfo.Text = "No Reader found";
                    lbReaderInfo.Refresh();
                    lbReaderTyp.Text = "Reader-Typ:";
                    lbReaderTyp.Refresh();
                    CloseReader(0);
                }
                else
                {
                    btReader.Text = "LF Reader Config.";
                    btReader.Refresh();
                    btData.Text = "LF Read/Write Data";
                    btData.Refresh();
                    ret = true;
                }
            }
            else
            {
                lbReaderInfo.Text = "No Reader found";
                lbReaderInfo.Refresh();
                lbReaderTyp.Text = "Reader-Typ:";
                lbReaderTyp.Refresh();
            }

            // Runs after either branch and can overwrite the label, but it does not change the
            // return value.
            if (!MyBTLF.CTSInfo)
            {
                lbReaderInfo.Text = "No Signal found";
                lbReaderInfo.Refresh();
            }
            return ret;
        }

        /// <summary>
        /// Opens RFIDSelretec and accepts the reader only if it answers and reports IsHF. If the
        /// first query fails, CheckVersionHF gets one more try.
        /// </summary>
        private bool CheckReaderHF()
        {
            bool ret = false;
            CloseReader(1);
            lbReaderTyp.Text = "HF-Reader";
            lbReaderTyp.Refresh();
            IsReaderActive = InitReaderHF();
            if (IsReaderActive)
            {
                RFIDSelretec.CheckReaderCTS();
                if (RFIDSelretec.GetReaderInfo(0) & RFIDSelretec.IsHF)
                {
                    lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                    lbReaderInfo.Refresh();
                    btReader.Text = "HF Reader Config.";
                    btReader.Refresh();
                    btData.Text = "HF Read/Write Data";
                    btData.Refresh();

                    // On success the reader is put into host mode, as the Set Host-Mode item does;
                    // the result of that call is not checked.
                    RFIDSelretec.SetISOMode(0);
                    ret = true;
                }
                else
                {
                    lbReaderInfo.Text = "No Reader found";
                    lbReaderInfo.Refresh();
                    lbReaderTyp.Text = "Reader-Typ:";
                    lbReaderTyp.Refresh();
                    ret = CheckVersionHF();
                }
            }
            else
            {
                lbReaderInfo.Text = "No Reader found";
                lbReaderInfo.Refresh();
                lbReaderTyp.Text = "Reader-Typ:";
                lbReaderTyp.Refresh();
            }
            return ret;
        }


        /// <summary>
        /// Like CheckReaderHF, but it queries twice with 100 ms pauses and requires IsUHF.
        /// </summary>
        private bool CheckReaderUHF()
        {
            bool ret = false;
            CloseReader(1);
            lbReaderTyp.Text = "UHF-Reader";
            lbReaderTyp.Refresh();
            IsReaderActive = InitReaderUHF();
            if (IsReaderActive)
            {
                RFIDSelretec.CheckReaderCTS();
                Delay(100);
                RFIDSelretec.GetReaderInfo(0);      //Check each time called
                Delay(100);
                if (RFIDSelretec.GetReaderInfo(0) & RFIDSelretec.IsUHF)
                {
                    lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                    lbReaderInfo.Refresh();
                    btReader.Text = "UHF Reader Config.";
                    btReader.Refresh();
                    btData.Text = "UHF Read/Write Data";
                    btData.Refresh();

                    // Writes the fixed RF interface block from SetUHFConfig. Its result is
                    // ignored, so detection succeeds even if that write fails.
                    SetUHFConfig("BRA");
                    ret = true;
                }
                else
                {
                    lbReaderInfo.Text = "No Reader found";
                    lbReaderInfo.Refresh();
                    lbReaderTyp.Text = "Reader-Typ:";
                    lbReaderTyp.Refresh();
                    ret = CheckVersionUHF();
                }
            }
            else
            {
                lbReaderInfo.Text = "No Reader found";
                lbReaderInfo.Refresh();
                lbReaderTyp.Text = "Reader-Typ:";
                lbReaderTyp.Refresh();
            }
            return ret;
        }

        /// <summary>
        /// Entry point of reader detection, used by the timer and the Reader menu. With Reader_Typ
        /// 1, 2 or 3 it tries that type first; with 0 it probes LF, HF and UHF in turn and leaves
        /// Reader_Typ at the first type found, or at 0.
        /// </summary>
        private void CheckReaderOnBoard()
        {
            //Reader-Test /wenn Reader_Typ schon gespeichert ist
            lbReaderInfo.Text = "Search Reader...";
            lbReaderInfo.Refresh();
            btReader.Text = "Reader Config.";
            btReader.Refresh();
            btData.Text = "Read/Write Data";
            btData.Refresh();
            try
            {
                if (Reader_Typ == 1)
                {
                    if (CheckReaderLF()) 
                        return;
                    // A failed stored type resets Reader_Typ to 0, and the nested call runs the
                    // full probe. When it returns, this call continues with the checks below,
                    // using whatever type the nested call left.
                    Reader_Typ = 0;
                    CheckReaderOnBoard();
                }
                if (Reader_Typ == 2)
                {
                    if (CheckReaderHF()) 
                        return;
                    Reader_Typ = 0;
                    CheckReaderOnBoard();
                }
                if (Reader_Typ == 3)
                {
                    if (CheckReaderUHF()) 
                        return;
                    Reader_Typ = 0;
                    CheckReaderOnBoard();
                }
                if (Reader_Typ == 0)
                {
                    // Before the full probe, the LF port comes from the registry search; "1" is
                    // the fallback when no matching driver is listed.
                    LFComport = Convert.ToInt32(GetFTDIComport());
                    MyBTLF.Comport = "COM" + LFComport.ToString();
                    Reader_Typ = 1;
                    if (CheckReaderLF()) 
                        return;
                    Reader_Typ = 2;
                    if (CheckReaderHF()) 
                        return;
                    Reader_Typ = 3;
                    if (CheckReaderUHF()) 
                        return;
                    Reader_Typ = 0;
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the config submenus
                // always match the final Reader_Typ.
                CheckReaderItems();
            }
        }

        /// <summary>
        /// Types 0 and 1 disable both config submenus, 2 enables only HF-Config, and 3 enables only
        /// UHF-Config. Any other value leaves them as they were.
        /// </summary>
        private void CheckReaderItems()
        {
            if (Reader_Typ == 0)
            {
                UHFConfigItem.Enabled = false;
                HFConfigItem.Enabled = false;
            }
            else
            if (Reader_Typ == 1)
            {
                UHFConfigItem.Enabled = false;
                HFConfigItem.Enabled = false;
            }
            else
            if (Reader_Typ == 2)
            {
                UHFConfigItem.Enabled = false;
                HFConfigItem.Enabled = true;
            }
            else
            if (Reader_Typ == 3)
            {
                UHFConfigItem.Enabled = true;
                HFConfigItem.Enabled = false;
            }
        }

        /// <summary>
        /// Waits by spinning while pumping messages, so clicks, timer ticks and trigger events can
        /// run re-entrantly inside it. Delay(100) returns once TickCount has moved 100 ms past the
        /// start.
        /// </summary>
        public void Delay(int MS)
        {
            int EndTime = Environment.TickCount + MS;
            while (Environment.TickCount < EndTime) Application.DoEvents();
        }

        /// <summary>
        /// Searches the active driver entries "Drivers\Active\00" to "Drivers\Active\255" for a COM
        /// port whose Key contains FTDI_DEVICE, and returns the port number as text.
        /// </summary>
        private string GetFTDIComport()
        {
            string ret = string.Empty;
            string index = string.Empty;
            string m_PortString = string.Empty;
            string str_Key = string.Empty;
            int startpos_COM = -1;
            int startpos_Colon = -1;

            for (int i = 0; i <= 255; i++)
            {
                // "D2" pads to at least two digits: 0 gives "00", 7 gives "07", and 100 or more
                // keeps three digits.
                index = i.ToString("D2");
                m_PortString = Registry.GetString(Registry.RootKey.LocalMachine,@"Drivers\Active\"+index,"Name");
                str_Key = Registry.GetString(Registry.RootKey.LocalMachine,@"Drivers\Active\" + index, "Key");
                startpos_COM = m_PortString.IndexOf("COM");
                startpos_Colon = m_PortString.IndexOf(":");

                if (startpos_COM >= 0 && startpos_Colon >= 0)
                {
                    // The loop does not stop at a match, so when several FTDI ports are listed,
                    // the last one in index order wins.
                    if (!(str_Key.IndexOf("FTDI_DEVICE") < 0))
                    {
                        // The number lies between "COM" and the colon: for Name "COM5:",
                        // startpos_COM is 0 and startpos_Colon is 4, so Substring(3, 1) gives "5".
                        ret = m_PortString.Substring(startpos_COM + 3, startpos_Colon - (startpos_COM + 3));
                    }
                }
            }

            // With no match the result is "1", which Convert.ToInt32 in CheckReaderOnBoard turns
            // into port 1.
            if (String.IsNullOrEmpty(ret)) ret = "1";
            return ret;
        }

        private bool InitReaderLF()
        {
            bool ret = false;
            try
            {
                MyBTLF.BaudRate = 9600;
                MyBTLF.Comport = "COM" + LFComport.ToString();
                MyBTLF.ShutDownActive = false;
                MyBTLF.PowerOnTime = 10000;
                MyBTLF.PowerCheck = true;
                // The result is read back from Active, so a port that did not open gives false
                // without an exception. Thrown errors are shown in the label instead.
                MyBTLF.Active = true;
                ret = MyBTLF.Active;
            }
            catch (Exception ex)
            {
                lbReaderInfo.Text = ex.Message;
                lbReaderInfo.Refresh();
            }
            return ret;
        }

        /// <summary>
        /// Unloads RFIDSelretec first so that any reader left open, HF or UHF, is released, then
        /// initializes it and uses IsActive as the result. Errors go to the label and give false.
        /// </summary>
        public bool InitReaderHF()
        {
            bool ret = false;
            try
            {
                RFIDSelretec.ReaderUnload();
                RFIDSelretec.Initialize("1");
                
                ret = RFIDSelretec.IsActive;
            }
            catch (Exception ex)
            {
                lbReaderInfo.Text = ex.Message;
                lbReaderInfo.Refresh();
            }
            return ret;
        }

        /// <summary>
        /// Same steps as InitReaderHF. Whether the reader is HF or UHF is decided later from IsHF
        /// or IsUHF in the CheckReader methods.
        /// </summary>
        public bool InitReaderUHF()
        {
            bool ret = false;
            try
            {
                RFIDSelretec.ReaderUnload();
                RFIDSelretec.Initialize("1");

                ret = RFIDSelretec.IsActive;
            }
            catch (Exception ex)
            {
                lbReaderInfo.Text = ex.Message;
                lbReaderInfo.Refresh();
            }
            return ret;
        }

        public bool InitReaderUHF_USB()
        {
            bool ret = false;
            try
            {
                RFIDSelretec.ReaderUnload();
                RFIDSelretec.InitializeUSB();

                ret = RFIDSelretec.IsActive;
            }
            catch (Exception ex)
            {
                lbReaderInfo.Text = ex.Message;
                lbReaderInfo.Refresh();
            }
            return ret;
        }

        /// <summary>
        /// Closes and disposes every open dialog and nulls its field, so a pending btReaderLF_Click
        /// sees null after its wait and does not dispose the dialog a second time.
        /// </summary>
        private void CloseAllForms()
        {
            if (frmLFDlg != null)
            {
                frmLFDlg.Close();
                frmLFDlg.Dispose();
                frmLFDlg = null;
            }
            if (frmRFIDDataDlg != null)
            {
                // The nested data dialog is closed before the form that owns it.
                if(frmRFIDDataDlg.frmDataDlg != null)
                {
                    frmRFIDDataDlg.frmDataDlg.Close();
                    frmRFIDDataDlg.frmDataDlg.Dispose();
                    frmRFIDDataDlg.frmDataDlg = null;
                }
                frmRFIDDataDlg.Close();
                frmRFIDDataDlg.Dispose();
                frmRFIDDataDlg = null;
            }
            if (frmHFDlg != null)
            {
                frmHFDlg.Close();
                frmHFDlg.Dispose();
                frmHFDlg = null;
            }
            if (frmUHFDlg != null)
            {
                frmUHFDlg.Close();
                frmUHFDlg.Dispose();
                frmUHFDlg = null;
            }
        }


        /// <summary>
        /// Opens the read/write dialog for the detected type and fills its tag label and reader
        /// info; with Reader_Typ 0 nothing happens.
        /// </summary>
        private void btData_Click(object sender, EventArgs e)
        {
            if (Reader_Typ == 0)
            {
            }
            else
            {
                frmRFIDDataDlg = new frmRFIDData(this);
                if (Reader_Typ == 1)
                {
                    frmRFIDDataDlg.lbInfo1.Text = TagName;
                    frmRFIDDataDlg.TagInfo = TagName;

                    if (MyBTLF.Active)
                    {
                        frmRFIDDataDlg.lbReaderInfo.Text = MyBTLF.GetVersion().Trim();
                        frmRFIDDataDlg.lbReaderInfo.Refresh();
                    }
                }
                if (Reader_Typ == 2)
                {
                    // Only HF types 0 and 1 set a tag label; any other value leaves it at the
                    // dialog's default.
                    if (HF_Reader_Typ == 0)
                    {
                        frmRFIDDataDlg.lbInfo1.Text = "ISO 15693 - RW";
                        frmRFIDDataDlg.TagInfo = "ISO 15693 - RW";
                    }
                    if (HF_Reader_Typ == 1)
                    {
                        frmRFIDDataDlg.lbInfo1.Text = "ISO 14443 (Mifare) - RW";
                        frmRFIDDataDlg.TagInfo = "ISO 14443 (Mifare) - RW";
                    }
                    if (RFIDSelretec.IsActive)
                    {
                        RFIDSelretec.CheckReaderCTS();
                        if (RFIDSelretec.GetReaderInfo(0))
                        {
                            frmRFIDDataDlg.lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                            frmRFIDDataDlg.lbReaderInfo.Refresh();
                        }
                    }
                }
                if (Reader_Typ == 3)
                {
                    frmRFIDDataDlg.lbInfo1.Text = "EPC Gen 2";
                    frmRFIDDataDlg.TagInfo = "EPC Gen 2";
                    if (RFIDSelretec.IsActive)
                    {
                        RFIDSelretec.CheckReaderCTS();
                        if (RFIDSelretec.GetReaderInfo(0))
                        {
                            frmRFIDDataDlg.lbReaderInfo.Text = RFIDSelretec.InfoReader[2];
                            frmRFIDDataDlg.lbReaderInfo.Refresh();
                        }
                    }
                }
                // Unlike btReaderLF_Click, this uses a plain ShowDialog, so this handler stays
                // blocked until the dialog closes.
                frmRFIDDataDlg.ShowDialog();
                if (frmRFIDDataDlg != null)
                {
                    frmRFIDDataDlg.Dispose();
                    frmRFIDDataDlg = null;
                }
            }
        }

        /// <summary>
        /// On the handheld a dialog hidden by its Auto (Hide) item stays open behind the tray icon;
        /// on the desktop hiding ends ShowDialog and leaves this form disabled. So this form is
        /// enabled again, for the tray's Exit, and the dialog is kept while the program is hidden,
        /// and while the tray's Show has brought it back, until it is closed. The wait returns to
        /// the program's message loop, which must end the program when the tray's Exit closes it.
        /// </summary>
        private async System.Threading.Tasks.Task ShowDialogCE(Form Dlg)
        {
            Dlg.ShowDialog();
            this.Enabled = true;
            while (!this.IsDisposed && !Dlg.IsDisposed && (!this.Visible || Dlg.Visible))
            {
                // Polls every 20 ms. For example, with the program hidden, this.Visible is false
                // and the wait goes on; after Show both forms are visible and it still waits; once
                // the dialog closes with this form visible, the condition fails and the method
                // returns.
                await System.Threading.Tasks.Task.Delay(20);
            }
        }

        /// <summary>
        /// 0 sets the normal cursor and 1 the wait cursor; other values change nothing.
        /// </summary>
        public void SC(int Index)
        {
            if (Index == 0) Cursor.Current = Cursors.Default;
            if (Index == 1) Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Needs OpenConnection to have set conn_bar first. The temporary command and reader are
        /// closed and disposed before returning.
        /// </summary>
        public int GetRecordCount()
        {
            int ret = 0;
            SqlCeCommand cmd = null;
            SqlCeDataReader rsR = null;
            ret = 0;
            cmd = new SqlCeCommand();
            cmd.Connection = conn_bar;
            // COUNT of a column counts only rows whose VarField1 is not null; the query returns a
            // single row, so one Read is enough.
            cmd.CommandText = "SELECT COUNT(VarField1) FROM tblDaten";
            rsR = cmd.ExecuteReader();
            rsR.Read();
            ret = rsR.GetInt32(0);
            rsR.Close();
            rsR.Dispose();
            rsR = null;
            cmd.Dispose();
            cmd = null;
            return ret;
        }

        private void InfoItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this.Text + "\r\n" + "12.06.2014 (Brazil)");
        }

        private void HideItem_Click(object sender, EventArgs e)
        {
            this.Hide();
            Tray1.InitialDuration = 0;
            Tray1.Visible = true;
        }

        /// <summary>
        /// Handles the two buttons from ConfigNotification. Exit goes through the close prompt.
        /// </summary>
        private void Tray1_ResponseSubmitted(object sender, ResponseSubmittedEventArgs e)
        {
            if (e.Response == "btExit")
            {
                this.Close();
            }
            else if (e.Response == "btShow")
            {
                // Show brings the program back only when the dialog for the current type is open;
                // with no dialog open, nothing visible happens and the form stays hidden.
                if (Reader_Typ == 3)
                {
                    if (frmUHFDlg != null)
                    {
                        this.Show();
                        frmUHFDlg.Show();
                    }
                }
                if (Reader_Typ == 1)
                {
                    if (frmLFDlg != null) 
                    {
                        this.Show();
                        frmLFDlg.Show();
                    }
                }
                if (Reader_Typ == 2)
                {
                    if (frmHFDlg != null) 
                    {
                        this.Show();
                        frmHFDlg.Show();
                    }
                }
            }
        }

        private void SoundItem_Click(object sender, EventArgs e)
        {
            // The new state is saved by WriteIni on exit.
            SoundItem.Checked = !SoundItem.Checked;
        }

        private void InitItem_Click(object sender, EventArgs e)
        {
            PlaySound();
            // Type 0 forces the full LF, HF and UHF probe.
            Reader_Typ = 0;
            CheckReaderOnBoard();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            PlaySound();
            // Tries LF first; if that fails, CheckReaderOnBoard falls back to the full probe. The
            // HF and UHF items below work the same way.
            Reader_Typ = 1;
            CheckReaderOnBoard();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            PlaySound();
            Reader_Typ = 2;
            CheckReaderOnBoard();
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            PlaySound();
            Reader_Typ = 3;
            CheckReaderOnBoard();
        }

        private void menuItem7_Click(object sender, EventArgs e)
        {
            // Both readers are released before the message, so the device can be swapped while it
            // is shown; a full probe follows.
            CloseReader(1);
            MessageBox.Show("Please change the Reader." + ControlChars.Cr + "Then they press OK.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            PlaySound();
            Reader_Typ = 0;
            CheckReaderOnBoard();
        }

        /// <summary>
        /// Switches the HF reader to host mode, where SetISOMode returning 0 means success. A CTS
        /// check and a 100 ms pause come first, as in the other HF and UHF config handlers.
        /// </summary>
        private void HostModeItem_Click(object sender, EventArgs e)
        {
            string INFO = string.Empty;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            if(RFIDSelretec.SetISOMode(0) == 0)
            {
                INFO = "HOST Mode = OK";
            }
            else
            {
                INFO = "HOST Mode = Error";
            }
            MessageBox.Show(INFO);
        }

        private void ScanModeItem_Click(object sender, EventArgs e)
        {
            string INFO = string.Empty;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            // Mode 1 is scan mode; a return of 0 means success.
            if (RFIDSelretec.SetISOMode(1) == 0)
            {
                INFO = "SCAN Mode = OK";
            }
            else
            {
                INFO = "SCAN Mode = Error";
            }
            MessageBox.Show(INFO);
        }

        /// <summary>
        /// GetISOMode returns the reader's status; on success ISOMode holds 0 for host and 1 for
        /// scan. An error, or any other mode, shows "Error" or an empty message.
        /// </summary>
        private void CheckModeItem_Click(object sender, EventArgs e)
        {
            int Ret = -1;
            string INFO = string.Empty;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            Ret = RFIDSelretec.GetISOMode() == 0 ? RFIDSelretec.ISOMode : -1;
            if(Ret == -1)
            {
                INFO = "Error";
            }
            if (Ret == 0)
            {
                INFO = "HOST";
            }
            if (Ret == 1)
            {
                INFO = "SCAN";
            }

            MessageBox.Show(INFO);
        }

        private void CheckRFItem_Click(object sender, EventArgs e)
        {
            string INFO = string.Empty;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            // On success RFPower 0 means full, 1 medium and 2 low power; any other value gives an
            // empty message.
            if (RFIDSelretec.GetConfig_RFPower() == 0)
            {
                if (RFIDSelretec.RFPower == 0) INFO = "Full Power";
                if (RFIDSelretec.RFPower == 1) INFO = "Medium Power";
                if (RFIDSelretec.RFPower == 2) INFO = "Low Power";
            }
            else
            {
                INFO = "RFPower = Error";
            }

            MessageBox.Show(INFO);
        }

        private void LowPowerItem_Click(object sender, EventArgs e)
        {
            string INFO = string.Empty;
            // RFPower must be set before SetConfig_RFPower, which sends the value held in this
            // property. The medium (1) and high (0) items below differ only in that value.
            RFIDSelretec.RFPower = 2;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            if (RFIDSelretec.SetConfig_RFPower() == 0)
            {
                INFO = "Set RFPower = OK";
            }
            else
            {
                INFO = "Set RFPower = Error";
            }
            MessageBox.Show(INFO);
        }

        private void MediumPowerItem_Click(object sender, EventArgs e)
        {
            string INFO = string.Empty;
            RFIDSelretec.RFPower = 1;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            if (RFIDSelretec.SetConfig_RFPower() == 0)
            {
                INFO = "Set RFPower = OK";
            }
            else
            {
                INFO = "Set RFPower = Error";
            }
            MessageBox.Show(INFO);
        }

        private void HighPowerItem_Click(object sender, EventArgs e)
        {
            string INFO = string.Empty;
            RFIDSelretec.RFPower = 0;
            RFIDSelretec.CheckReaderCTS();
            Delay(100);
            if (RFIDSelretec.SetConfig_RFPower() == 0)
            {
                INFO = "Set RFPower = OK";
            }
            else
            {
                INFO = "Set RFPower = Error";
            }
            MessageBox.Show(INFO);
        }
        /// <summary>
        /// Writes a fixed 14-byte block through WriteUHF_RFInterface and returns true only when
        /// that call returns 0. Any other language writes nothing and returns false, and exceptions
        /// also give false.
        /// </summary>
        private bool SetUHFConfig(string language)
        {
            bool ret = false;
            byte[] WriteBytes = new byte[14];
            try
            {
                if (language == "BRA")
                {
                    WriteBytes[0] = Convert.ToByte("00", 16);
                    WriteBytes[1] = Convert.ToByte("10", 16);
                    WriteBytes[2] = Convert.ToByte("00", 16);
                    WriteBytes[3] = Convert.ToByte("04", 16);
                    WriteBytes[4] = Convert.ToByte("00", 16);
                    WriteBytes[5] = Convert.ToByte("00", 16);
                    WriteBytes[6] = Convert.ToByte("00", 16);
                    WriteBytes[7] = Convert.ToByte("00", 16);
                    WriteBytes[8] = Convert.ToByte("32", 16);
                    WriteBytes[9] = Convert.ToByte("1A", 16);
                    WriteBytes[10] = Convert.ToByte("00", 16);
                    WriteBytes[11] = Convert.ToByte("04", 16);
                    WriteBytes[12] = Convert.ToByte("4A", 16);
                    WriteBytes[13] = Convert.ToByte("7D", 16);
                    ret = (RFIDSelretec.WriteUHF_RFInterface(WriteBytes) == 0);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        #endregion
        #region Windows Form Designer

        /// <summary>
        /// Disposes the designer's component container and then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, labels and buttons and wires their handlers. btReader's Click goes to
        /// btReaderLF_Click, InitTimer gets a 1000 ms interval but is left disabled until Load, and
        /// lbDBInfo starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.ExitItem = new System.Windows.Forms.MenuItem();
            this.ReaderOtem = new System.Windows.Forms.MenuItem();
            this.InitItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.UHFConfigItem = new System.Windows.Forms.MenuItem();
            this.CheckRFItem = new System.Windows.Forms.MenuItem();
            this.LowPowerItem = new System.Windows.Forms.MenuItem();
            this.MediumPowerItem = new System.Windows.Forms.MenuItem();
            this.HighPowerItem = new System.Windows.Forms.MenuItem();
            this.HFConfigItem = new System.Windows.Forms.MenuItem();
            this.CheckModeItem = new System.Windows.Forms.MenuItem();
            this.HostModeItem = new System.Windows.Forms.MenuItem();
            this.ScanModeItem = new System.Windows.Forms.MenuItem();
            this.ConfigItem = new System.Windows.Forms.MenuItem();
            this.SoundItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.InfoItem = new System.Windows.Forms.MenuItem();
            this.InitTimer = new System.Windows.Forms.Timer();
            this.lbReaderTyp = new System.Windows.Forms.Label();
            this.lbReaderInfo = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.btData = new System.Windows.Forms.Button();
            this.lbDBInfo = new System.Windows.Forms.Label();
            this.btReader = new System.Windows.Forms.Button();
            this.Tray1 = new Microsoft.WindowsCE.Forms.Notification();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.ExitItem);
            this.mainMenu1.MenuItems.Add(this.ReaderOtem);
            this.mainMenu1.MenuItems.Add(this.ConfigItem);
            // 
            // ExitItem
            // 
            this.ExitItem.Text = "Exit";
            this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
            // 
            // ReaderOtem
            // 
            this.ReaderOtem.MenuItems.Add(this.InitItem);
            this.ReaderOtem.MenuItems.Add(this.menuItem1);
            this.ReaderOtem.MenuItems.Add(this.menuItem2);
            this.ReaderOtem.MenuItems.Add(this.menuItem4);
            this.ReaderOtem.MenuItems.Add(this.menuItem5);
            this.ReaderOtem.MenuItems.Add(this.menuItem6);
            this.ReaderOtem.MenuItems.Add(this.menuItem7);
            this.ReaderOtem.MenuItems.Add(this.menuItem8);
            this.ReaderOtem.MenuItems.Add(this.UHFConfigItem);
            this.ReaderOtem.MenuItems.Add(this.HFConfigItem);
            this.ReaderOtem.Text = "Reader";
            // 
            // InitItem
            // 
            this.InitItem.Text = "Init Reader";
            this.InitItem.Click += new System.EventHandler(this.InitItem_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Check LF";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Check HF";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Check UHF";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "-";
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Change Reader";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "-";
            // 
            // UHFConfigItem
            // 
            this.UHFConfigItem.MenuItems.Add(this.CheckRFItem);
            this.UHFConfigItem.MenuItems.Add(this.LowPowerItem);
            this.UHFConfigItem.MenuItems.Add(this.MediumPowerItem);
            this.UHFConfigItem.MenuItems.Add(this.HighPowerItem);
            this.UHFConfigItem.Text = "UHF-Config";
            // 
            // CheckRFItem
            // 
            this.CheckRFItem.Text = "Check RF Power";
            this.CheckRFItem.Click += new System.EventHandler(this.CheckRFItem_Click);
            // 
            // LowPowerItem
            // 
            this.LowPowerItem.Text = "Set Low Power";
            this.LowPowerItem.Click += new System.EventHandler(this.LowPowerItem_Click);
            // 
            // MediumPowerItem
            // 
            this.MediumPowerItem.Text = "Set Medium Power";
            this.MediumPowerItem.Click += new System.EventHandler(this.MediumPowerItem_Click);
            // 
            // HighPowerItem
            // 
            this.HighPowerItem.Text = "Set High Power";
            this.HighPowerItem.Click += new System.EventHandler(this.HighPowerItem_Click);
            // 
            // HFConfigItem
            // 
            this.HFConfigItem.MenuItems.Add(this.CheckModeItem);
            this.HFConfigItem.MenuItems.Add(this.HostModeItem);
            this.HFConfigItem.MenuItems.Add(this.ScanModeItem);
            this.HFConfigItem.Text = "HF-Config";
            // 
            // CheckModeItem
            // 
            this.CheckModeItem.Text = "Check Reader-Mode";
            this.CheckModeItem.Click += new System.EventHandler(this.CheckModeItem_Click);
            // 
            // HostModeItem
            // 
            this.HostModeItem.Text = "Set Host-Mode";
            this.HostModeItem.Click += new System.EventHandler(this.HostModeItem_Click);
            // 
            // ScanModeItem
            // 
            this.ScanModeItem.Text = "Set Scan-Mode";
            this.ScanModeItem.Click += new System.EventHandler(this.ScanModeItem_Click);
            // 
            // ConfigItem
            // 
            this.ConfigItem.MenuItems.Add(this.SoundItem);
            this.ConfigItem.MenuItems.Add(this.menuItem3);
            this.ConfigItem.MenuItems.Add(this.InfoItem);
            this.ConfigItem.Text = "Config";
            // 
            // SoundItem
            // 
            this.SoundItem.Text = "Sound Wave";
            this.SoundItem.Click += new System.EventHandler(this.SoundItem_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // InfoItem
            // 
            this.InfoItem.Text = "Info";
            this.InfoItem.Click += new System.EventHandler(this.InfoItem_Click);
            // 
            // InitTimer
            // 
            this.InitTimer.Interval = 1000;
            this.InitTimer.Tick += new System.EventHandler(this.InitTimer_Tick);
            // 
            // lbReaderTyp
            // 
            this.lbReaderTyp.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbReaderTyp.Location = new System.Drawing.Point(3, 197);
            this.lbReaderTyp.Name = "lbReaderTyp";
            this.lbReaderTyp.Size = new System.Drawing.Size(235, 20);
            this.lbReaderTyp.Text = "Reader-Typ:";
            // 
            // lbReaderInfo
            // 
            this.lbReaderInfo.Location = new System.Drawing.Point(3, 217);
            this.lbReaderInfo.Name = "lbReaderInfo";
            this.lbReaderInfo.Size = new System.Drawing.Size(235, 20);
            this.lbReaderInfo.Text = "No Reader";
            // 
            // PictureBox1
            // 
            this.PictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
            this.PictureBox1.Location = new System.Drawing.Point(12, 29);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(216, 67);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btData
            // 
            this.btData.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btData.Location = new System.Drawing.Point(12, 159);
            this.btData.Name = "btData";
            this.btData.Size = new System.Drawing.Size(216, 35);
            this.btData.TabIndex = 10;
            this.btData.Text = "Read/Write Data";
            this.btData.Click += new System.EventHandler(this.btData_Click);
            // 
            // lbDBInfo
            // 
            this.lbDBInfo.Location = new System.Drawing.Point(3, 237);
            this.lbDBInfo.Name = "lbDBInfo";
            this.lbDBInfo.Size = new System.Drawing.Size(235, 20);
            this.lbDBInfo.Text = "No database";
            this.lbDBInfo.Visible = false;
            // 
            // btReader
            // 
            this.btReader.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btReader.Location = new System.Drawing.Point(12, 112);
            this.btReader.Name = "btReader";
            this.btReader.Size = new System.Drawing.Size(216, 35);
            this.btReader.TabIndex = 8;
            this.btReader.Text = "Reader Config.";
            this.btReader.Click += new System.EventHandler(this.btReaderLF_Click);
            // 
            // Tray1
            // 
            this.Tray1.Icon = ((System.Drawing.Icon)(resources.GetObject("Tray1.Icon")));
            this.Tray1.ResponseSubmitted += new Microsoft.WindowsCE.Forms.ResponseSubmittedEventHandler(this.Tray1_ResponseSubmitted);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lbReaderTyp);
            this.Controls.Add(this.lbReaderInfo);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.btData);
            this.Controls.Add(this.lbDBInfo);
            this.Controls.Add(this.btReader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmMain";
            this.Text = " RFID Demo V1.2.3 (Brazil)";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Closed += new System.EventHandler(this.frmMain_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.ResumeLayout(false);
        }
        #endregion
        #region ControlChars

        /// <summary>
        /// Character constants used in this form, for example Cr as the key sent after a tag in
        /// SendUIDNr and in the Change Reader message, and Back as the extra allowed character in
        /// CheckHexDigits.
        /// </summary>
        public sealed class ControlChars
        {
            public const char Back = '\b';
            public const char Cr = '\r';
            public const string CrLf = "\r\n";
            public const char FormFeed = '\f';
            public const char Lf = '\n';
            public const string NewLine = "\r\n";
            public const char NullChar = '\0';
            public const char Quote = '"';
            public const char Tab = '\t';
            public const char VerticalTab = '\v';

            public ControlChars()
            {
            }
        }
        #endregion
    }
}
