using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FirmwareloaderLF
{
	[DesignerGenerated]
	public class frmMain : Form
	{
		private IContainer components;
		private MainMenu mainMenu1;
		private MenuItem _ExitItem;
		private OpenFileDialog _OFileDialog1;
		private Timer _SendTimer;
		private Timer _DelayTimer;
		private global::System.IO.Ports.SerialPort _SerialPort1;
		private Timer _SessionTimer;
		private PictureBox _PictureBox1;
		private CheckBox _CheckBox1;
		private Label _Label1;
		private NumericUpDown _ComBox;
		private Button _btLoadFirmware;
		private Label _lbFirmware;
		private Button _btStartUpload;
		private TextBox _SendBox;
		private Button _btSend;
		private ProgressBar _PBar1;
		private CheckBox _cbCTSInfo;
		private CheckBox _cbDSRInfo;
		private CheckBox _cbDTRInfo;
		private CheckBox _cbRTSInfo;
		private ListBox _ListBox1;
		private Timer _InitTimer;
		private Label _Label2;
		private Label _lbCount;
		private MenuItem _MenuItem4;
		private CheckBox _RTSItem;
		private CheckBox _DTRItem;
		private Button _btTagInfo;
		private CheckBox _cbCheckRFID;
		private bool IsClosing;
		private string ErrorText;
		private string PinText;
		private string TagString;
		private int TLMCommand;
		private string FirmwareFile;
		private int Firmware;
		private bool isFirmware;
		private string AppDir;
		private string scanline;
		private bool[] touched;
		private char[,] data;
		private bool isSession;
		private DateTime Start;
		private int PBarCount;
		private DateTime StartTime;
		private DateTime EndTime;
		private bool IsCheckV;
		private bool IsBoot;
		private TIDCrypt TIDMy;
		private DSub1 MyDataReceived;
		private DSub2 MyPinChange;
		private DSub3 MyErrorChange;

		public frmMain()
		{
			base.Load += frmMain_Load;
			base.Closed += frmMain_Closed;
			base.Closing += frmMain_Closing;
			IsClosing = false;
			scanline = "";
			touched = new bool[128];
			data = new char[128, 512];
			isSession = false;
			IsCheckV = false;
			IsBoot = false;
			TIDMy = new TIDCrypt();
			MyDataReceived = MyDataReceivedAll;
			MyPinChange = Pinchange;
			MyErrorChange = ErrorChange;
			InitializeComponent();
			// Mono raises no DataReceived for a serial port: there the port is polled for it
			new Timer(components) { Interval = 20, Enabled = Type.GetType("Mono.Runtime") != null }.Tick += (s, e) => { if (SerialPort1.IsOpen && SerialPort1.BytesToRead > 0) SerialPort1_DataReceived(SerialPort1, null); };
		}

		public static void Main()
		{
			Application.Run(My.MyProject.Forms.frmMain);
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mainMenu1 = new global::System.Windows.Forms.MainMenu();
			this.ExitItem = new global::System.Windows.Forms.MenuItem();
			this.MenuItem4 = new global::System.Windows.Forms.MenuItem();
			this.OFileDialog1 = new global::System.Windows.Forms.OpenFileDialog();
			this.SendTimer = new global::System.Windows.Forms.Timer();
			this.DelayTimer = new global::System.Windows.Forms.Timer();
			this.SerialPort1 = new global::System.IO.Ports.SerialPort(this.components);
			this.SessionTimer = new global::System.Windows.Forms.Timer();
			this.PictureBox1 = new global::System.Windows.Forms.PictureBox();
			this.CheckBox1 = new global::System.Windows.Forms.CheckBox();
			this.Label1 = new global::System.Windows.Forms.Label();
			this.ComBox = new global::System.Windows.Forms.NumericUpDown();
			this.btLoadFirmware = new global::System.Windows.Forms.Button();
			this.lbFirmware = new global::System.Windows.Forms.Label();
			this.btStartUpload = new global::System.Windows.Forms.Button();
			this.SendBox = new global::System.Windows.Forms.TextBox();
			this.btSend = new global::System.Windows.Forms.Button();
			this.PBar1 = new global::System.Windows.Forms.ProgressBar();
			this.cbCTSInfo = new global::System.Windows.Forms.CheckBox();
			this.cbDSRInfo = new global::System.Windows.Forms.CheckBox();
			this.cbDTRInfo = new global::System.Windows.Forms.CheckBox();
			this.cbRTSInfo = new global::System.Windows.Forms.CheckBox();
			this.ListBox1 = new global::System.Windows.Forms.ListBox();
			this.InitTimer = new global::System.Windows.Forms.Timer();
			this.Label2 = new global::System.Windows.Forms.Label();
			this.lbCount = new global::System.Windows.Forms.Label();
			this.RTSItem = new global::System.Windows.Forms.CheckBox();
			this.DTRItem = new global::System.Windows.Forms.CheckBox();
			this.btTagInfo = new global::System.Windows.Forms.Button();
			this.cbCheckRFID = new global::System.Windows.Forms.CheckBox();
			base.SuspendLayout();
			this.mainMenu1.MenuItems.Add(this.ExitItem);
			this.mainMenu1.MenuItems.Add(this.MenuItem4);
			this.ExitItem.Text = "Exit";
			this.MenuItem4.Text = "Info";
			this.OFileDialog1.Filter = "Firmware (*.frm)|*.frm";
			this.SendTimer.Interval = 1000;
			this.DelayTimer.Interval = 4000;
			this.SessionTimer.Interval = 50;
			this.PictureBox1.Image = (Image)resources.GetObject("PictureBox1.Image");
			this.PictureBox1.Location = new System.Drawing.Point(30, 29);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(175, 45);
			this.PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.CheckBox1.Location = new System.Drawing.Point(96, 49);
			this.CheckBox1.Name = "CheckBox1";
			this.CheckBox1.Size = new System.Drawing.Size(83, 20);
			this.CheckBox1.TabIndex = 23;
			this.CheckBox1.Text = "Connect";
			this.CheckBox1.Visible = false;
			this.Label1.Location = new System.Drawing.Point(3, 49);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(36, 20);
			this.Label1.Text = "Port:";
			this.Label1.Visible = false;
			this.ComBox.Location = new System.Drawing.Point(45, 45);
			this.ComBox.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
			this.ComBox.Name = "ComBox";
			this.ComBox.Size = new System.Drawing.Size(49, 24);
			this.ComBox.TabIndex = 25;
			this.ComBox.Value = new decimal(new int[4] { 1, 0, 0, 0 });
			this.ComBox.Visible = false;
			this.btLoadFirmware.Location = new System.Drawing.Point(1, 80);
			this.btLoadFirmware.Name = "btLoadFirmware";
			this.btLoadFirmware.Size = new System.Drawing.Size(119, 25);
			this.btLoadFirmware.TabIndex = 51;
			this.btLoadFirmware.Text = "Load Firmware";
			this.lbFirmware.Font = new System.Drawing.Font("Tahoma", 10f, FontStyle.Bold);
			this.lbFirmware.Location = new System.Drawing.Point(2, 108);
			this.lbFirmware.Name = "lbFirmware";
			this.lbFirmware.Size = new System.Drawing.Size(162, 17);
			this.btStartUpload.Enabled = false;
			this.btStartUpload.Location = new System.Drawing.Point(126, 80);
			this.btStartUpload.Name = "btStartUpload";
			this.btStartUpload.Size = new System.Drawing.Size(109, 25);
			this.btStartUpload.TabIndex = 54;
			this.btStartUpload.Text = "Start Upload";
			this.SendBox.Font = new System.Drawing.Font("Tahoma", 12f, FontStyle.Regular);
			this.SendBox.Location = new System.Drawing.Point(1, 139);
			this.SendBox.Name = "SendBox";
			this.SendBox.Size = new System.Drawing.Size(89, 26);
			this.SendBox.TabIndex = 55;
			this.SendBox.Text = "sv";
			this.SendBox.Visible = false;
			this.btSend.Enabled = false;
			this.btSend.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
			this.btSend.Location = new System.Drawing.Point(1, 134);
			this.btSend.Name = "btSend";
			this.btSend.Size = new System.Drawing.Size(234, 26);
			this.btSend.TabIndex = 59;
			this.btSend.Text = "Check Reader-Version";
			this.PBar1.Location = new System.Drawing.Point(2, 250);
			this.PBar1.Maximum = 127;
			this.PBar1.Name = "PBar1";
			this.PBar1.Size = new System.Drawing.Size(234, 10);
			this.cbCTSInfo.Enabled = false;
			this.cbCTSInfo.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
			this.cbCTSInfo.Location = new System.Drawing.Point(187, 243);
			this.cbCTSInfo.Name = "cbCTSInfo";
			this.cbCTSInfo.Size = new System.Drawing.Size(49, 20);
			this.cbCTSInfo.TabIndex = 66;
			this.cbCTSInfo.Text = "CTS";
			this.cbCTSInfo.Visible = false;
			this.cbDSRInfo.Enabled = false;
			this.cbDSRInfo.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
			this.cbDSRInfo.Location = new System.Drawing.Point(57, 243);
			this.cbDSRInfo.Name = "cbDSRInfo";
			this.cbDSRInfo.Size = new System.Drawing.Size(51, 20);
			this.cbDSRInfo.TabIndex = 65;
			this.cbDSRInfo.Text = "DSR";
			this.cbDSRInfo.Visible = false;
			this.cbDTRInfo.Enabled = false;
			this.cbDTRInfo.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
			this.cbDTRInfo.Location = new System.Drawing.Point(113, 243);
			this.cbDTRInfo.Name = "cbDTRInfo";
			this.cbDTRInfo.Size = new System.Drawing.Size(51, 20);
			this.cbDTRInfo.TabIndex = 64;
			this.cbDTRInfo.Text = "DTR";
			this.cbDTRInfo.Visible = false;
			this.cbRTSInfo.Enabled = false;
			this.cbRTSInfo.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
			this.cbRTSInfo.Location = new System.Drawing.Point(1, 243);
			this.cbRTSInfo.Name = "cbRTSInfo";
			this.cbRTSInfo.Size = new System.Drawing.Size(49, 20);
			this.cbRTSInfo.TabIndex = 63;
			this.cbRTSInfo.Text = "RTS";
			this.cbRTSInfo.Visible = false;
			this.ListBox1.Location = new System.Drawing.Point(1, 166);
			this.ListBox1.Name = "ListBox1";
			this.ListBox1.Size = new System.Drawing.Size(236, 66);
			this.ListBox1.TabIndex = 71;
			this.InitTimer.Interval = 1000;
			this.Label2.Font = new System.Drawing.Font("Tahoma", 14f, FontStyle.Bold);
			this.Label2.Location = new System.Drawing.Point(0, 2);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(238, 24);
			this.Label2.Text = "Firmwareloader LF V1.2";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbCount.Location = new System.Drawing.Point(2, 233);
			this.lbCount.Name = "lbCount";
			this.lbCount.Size = new System.Drawing.Size(100, 14);
			this.lbCount.Text = "0 - 0";
			this.lbCount.Visible = false;
			this.RTSItem.Location = new System.Drawing.Point(14, 64);
			this.RTSItem.Name = "RTSItem";
			this.RTSItem.Size = new System.Drawing.Size(89, 20);
			this.RTSItem.TabIndex = 75;
			this.RTSItem.Text = "RTSItem";
			this.RTSItem.Visible = false;
			this.DTRItem.Location = new System.Drawing.Point(14, 38);
			this.DTRItem.Name = "DTRItem";
			this.DTRItem.Size = new System.Drawing.Size(100, 20);
			this.DTRItem.TabIndex = 82;
			this.DTRItem.Text = "DTRItem";
			this.DTRItem.Visible = false;
			this.btTagInfo.Enabled = false;
			this.btTagInfo.Location = new System.Drawing.Point(170, 108);
			this.btTagInfo.Name = "btTagInfo";
			this.btTagInfo.Size = new System.Drawing.Size(63, 22);
			this.btTagInfo.TabIndex = 89;
			this.btTagInfo.Text = "TAG-Info";
			this.cbCheckRFID.Location = new System.Drawing.Point(2, 111);
			this.cbCheckRFID.Name = "cbCheckRFID";
			this.cbCheckRFID.Size = new System.Drawing.Size(138, 20);
			this.cbCheckRFID.TabIndex = 96;
			this.cbCheckRFID.Text = "Reader Power ON";
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
			base.AutoScroll = true;
			this.BackColor = System.Drawing.Color.LightGray;
			base.ClientSize = new System.Drawing.Size(238, 263);
			base.Controls.Add(this.cbCheckRFID);
			base.Controls.Add(this.btTagInfo);
			base.Controls.Add(this.DTRItem);
			base.Controls.Add(this.RTSItem);
			base.Controls.Add(this.lbCount);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.PBar1);
			base.Controls.Add(this.ListBox1);
			base.Controls.Add(this.cbCTSInfo);
			base.Controls.Add(this.cbDSRInfo);
			base.Controls.Add(this.cbDTRInfo);
			base.Controls.Add(this.cbRTSInfo);
			base.Controls.Add(this.btSend);
			base.Controls.Add(this.SendBox);
			base.Controls.Add(this.btStartUpload);
			base.Controls.Add(this.lbFirmware);
			base.Controls.Add(this.btLoadFirmware);
			base.Controls.Add(this.PictureBox1);
			base.Controls.Add(this.CheckBox1);
			base.Controls.Add(this.Label1);
			base.Controls.Add(this.ComBox);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.Menu = this.mainMenu1;
			base.MinimizeBox = false;
			base.Name = "frmMain";
			this.Text = "Firmwareloader LF V1.2";
			base.ResumeLayout(false);
		}

		internal virtual MenuItem ExitItem
		{
			[DebuggerNonUserCode]
			get
			{
				return _ExitItem;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_ExitItem != null)
				{
					_ExitItem.Click -= ExitItem_Click;
				}
				_ExitItem = value;
				if (_ExitItem != null)
				{
					_ExitItem.Click += ExitItem_Click;
				}
			}
		}

		internal virtual OpenFileDialog OFileDialog1
		{
			[DebuggerNonUserCode]
			get
			{
				return _OFileDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_OFileDialog1 = value;
			}
		}

		internal virtual Timer SendTimer
		{
			[DebuggerNonUserCode]
			get
			{
				return _SendTimer;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_SendTimer != null)
				{
					_SendTimer.Tick -= SendTimer_Tick;
				}
				_SendTimer = value;
				if (_SendTimer != null)
				{
					_SendTimer.Tick += SendTimer_Tick;
				}
			}
		}

		internal virtual Timer DelayTimer
		{
			[DebuggerNonUserCode]
			get
			{
				return _DelayTimer;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_DelayTimer != null)
				{
					_DelayTimer.Tick -= DelayTimer_Tick;
				}
				_DelayTimer = value;
				if (_DelayTimer != null)
				{
					_DelayTimer.Tick += DelayTimer_Tick;
				}
			}
		}

		internal virtual global::System.IO.Ports.SerialPort SerialPort1
		{
			[DebuggerNonUserCode]
			get
			{
				return _SerialPort1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_SerialPort1 != null)
				{
					_SerialPort1.DataReceived -= SerialPort1_DataReceived;
					_SerialPort1.PinChanged -= SerialPort1_PinChanged;
					_SerialPort1.ErrorReceived -= SerialPort1_ErrorReceived;
				}
				_SerialPort1 = value;
				if (_SerialPort1 != null)
				{
					_SerialPort1.DataReceived += SerialPort1_DataReceived;
					_SerialPort1.PinChanged += SerialPort1_PinChanged;
					_SerialPort1.ErrorReceived += SerialPort1_ErrorReceived;
				}
			}
		}

		internal virtual Timer SessionTimer
		{
			[DebuggerNonUserCode]
			get
			{
				return _SessionTimer;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_SessionTimer != null)
				{
					_SessionTimer.Tick -= SessionTimer_Tick;
				}
				_SessionTimer = value;
				if (_SessionTimer != null)
				{
					_SessionTimer.Tick += SessionTimer_Tick;
				}
			}
		}

		internal virtual PictureBox PictureBox1
		{
			[DebuggerNonUserCode]
			get
			{
				return _PictureBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_PictureBox1 = value;
			}
		}

		internal virtual CheckBox CheckBox1
		{
			[DebuggerNonUserCode]
			get
			{
				return _CheckBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_CheckBox1 != null)
				{
					_CheckBox1.CheckStateChanged -= CheckBox1_CheckedChanged;
				}
				_CheckBox1 = value;
				if (_CheckBox1 != null)
				{
					_CheckBox1.CheckStateChanged += CheckBox1_CheckedChanged;
				}
			}
		}

		internal virtual Label Label1
		{
			[DebuggerNonUserCode]
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_Label1 = value;
			}
		}

		internal virtual NumericUpDown ComBox
		{
			[DebuggerNonUserCode]
			get
			{
				return _ComBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_ComBox = value;
			}
		}

		internal virtual Button btLoadFirmware
		{
			[DebuggerNonUserCode]
			get
			{
				return _btLoadFirmware;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_btLoadFirmware != null)
				{
					_btLoadFirmware.Click -= btLoadFirmware_Click;
				}
				_btLoadFirmware = value;
				if (_btLoadFirmware != null)
				{
					_btLoadFirmware.Click += btLoadFirmware_Click;
				}
			}
		}

		internal virtual Label lbFirmware
		{
			[DebuggerNonUserCode]
			get
			{
				return _lbFirmware;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_lbFirmware = value;
			}
		}

		internal virtual Button btStartUpload
		{
			[DebuggerNonUserCode]
			get
			{
				return _btStartUpload;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_btStartUpload != null)
				{
					_btStartUpload.Click -= btStartUpload_Click;
				}
				_btStartUpload = value;
				if (_btStartUpload != null)
				{
					_btStartUpload.Click += btStartUpload_Click;
				}
			}
		}

		internal virtual TextBox SendBox
		{
			[DebuggerNonUserCode]
			get
			{
				return _SendBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_SendBox != null)
				{
					_SendBox.KeyPress -= SendBox_KeyPress;
				}
				_SendBox = value;
				if (_SendBox != null)
				{
					_SendBox.KeyPress += SendBox_KeyPress;
				}
			}
		}

		internal virtual Button btSend
		{
			[DebuggerNonUserCode]
			get
			{
				return _btSend;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_btSend != null)
				{
					_btSend.Click -= btSend_Click;
				}
				_btSend = value;
				if (_btSend != null)
				{
					_btSend.Click += btSend_Click;
				}
			}
		}

		internal virtual ProgressBar PBar1
		{
			[DebuggerNonUserCode]
			get
			{
				return _PBar1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_PBar1 = value;
			}
		}

		internal virtual CheckBox cbCTSInfo
		{
			[DebuggerNonUserCode]
			get
			{
				return _cbCTSInfo;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_cbCTSInfo = value;
			}
		}

		internal virtual CheckBox cbDSRInfo
		{
			[DebuggerNonUserCode]
			get
			{
				return _cbDSRInfo;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_cbDSRInfo = value;
			}
		}

		internal virtual CheckBox cbDTRInfo
		{
			[DebuggerNonUserCode]
			get
			{
				return _cbDTRInfo;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_cbDTRInfo = value;
			}
		}

		internal virtual CheckBox cbRTSInfo
		{
			[DebuggerNonUserCode]
			get
			{
				return _cbRTSInfo;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_cbRTSInfo = value;
			}
		}

		internal virtual ListBox ListBox1
		{
			[DebuggerNonUserCode]
			get
			{
				return _ListBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_ListBox1 = value;
			}
		}

		internal virtual Timer InitTimer
		{
			[DebuggerNonUserCode]
			get
			{
				return _InitTimer;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_InitTimer != null)
				{
					_InitTimer.Tick -= InitTimer_Tick;
				}
				_InitTimer = value;
				if (_InitTimer != null)
				{
					_InitTimer.Tick += InitTimer_Tick;
				}
			}
		}

		internal virtual Label Label2
		{
			[DebuggerNonUserCode]
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_Label2 = value;
			}
		}

		internal virtual Label lbCount
		{
			[DebuggerNonUserCode]
			get
			{
				return _lbCount;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				_lbCount = value;
			}
		}

		internal virtual MenuItem MenuItem4
		{
			[DebuggerNonUserCode]
			get
			{
				return _MenuItem4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_MenuItem4 != null)
				{
					_MenuItem4.Click -= MenuItem4_Click;
				}
				_MenuItem4 = value;
				if (_MenuItem4 != null)
				{
					_MenuItem4.Click += MenuItem4_Click;
				}
			}
		}

		internal virtual CheckBox RTSItem
		{
			[DebuggerNonUserCode]
			get
			{
				return _RTSItem;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_RTSItem != null)
				{
					_RTSItem.Click -= RTSItem_Click;
				}
				_RTSItem = value;
				if (_RTSItem != null)
				{
					_RTSItem.Click += RTSItem_Click;
				}
			}
		}

		internal virtual CheckBox DTRItem
		{
			[DebuggerNonUserCode]
			get
			{
				return _DTRItem;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_DTRItem != null)
				{
					_DTRItem.Click -= DTRItem_Click;
				}
				_DTRItem = value;
				if (_DTRItem != null)
				{
					_DTRItem.Click += DTRItem_Click;
				}
			}
		}

		internal virtual Button btTagInfo
		{
			[DebuggerNonUserCode]
			get
			{
				return _btTagInfo;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_btTagInfo != null)
				{
					_btTagInfo.Click -= btTagInfo_Click;
				}
				_btTagInfo = value;
				if (_btTagInfo != null)
				{
					_btTagInfo.Click += btTagInfo_Click;
				}
			}
		}

		internal virtual CheckBox cbCheckRFID
		{
			[DebuggerNonUserCode]
			get
			{
				return _cbCheckRFID;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode]
			set
			{
				if (_cbCheckRFID != null)
				{
					_cbCheckRFID.CheckStateChanged -= cbCheckRFID_CheckStateChanged;
					_cbCheckRFID.Click -= cbCheckRFID_Click;
				}
				_cbCheckRFID = value;
				if (_cbCheckRFID != null)
				{
					_cbCheckRFID.CheckStateChanged += cbCheckRFID_CheckStateChanged;
					_cbCheckRFID.Click += cbCheckRFID_Click;
				}
			}
		}

		private void ExitItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void ButtonOn(int active)
		{
			if (active == 1)
			{
				btLoadFirmware.Enabled = true;
				btStartUpload.Enabled = true;
				btSend.Enabled = true;
				btTagInfo.Enabled = true;
				MenuItem4.Enabled = true;
			}
			if (active == 0)
			{
				btLoadFirmware.Enabled = false;
				btStartUpload.Enabled = false;
				btSend.Enabled = false;
				btTagInfo.Enabled = false;
				MenuItem4.Enabled = false;
			}
		}

		private void CloseAll()
		{
			try
			{
				PowerOFF();
				Delay(1000);
				SerialPort1.Close();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			SendTimer.Enabled = false;
			DelayTimer.Enabled = false;
			InitTimer.Enabled = false;
			SessionTimer.Enabled = false;
			IsClosing = true;
		}

		private void frmMain_Closed(object sender, EventArgs e)
		{
			CloseAll();
		}

		private void frmMain_Closing(object sender, CancelEventArgs e)
		{
			if (Interaction.MsgBox("Exit Program ?", MsgBoxStyle.YesNo, Text) == MsgBoxResult.No)
			{
				e.Cancel = true;
			}
		}

		private void SessionTimer_Tick(object sender, EventArgs e)
		{
			SessionTimer.Enabled = false;
			Firmware_Session();
		}

		private void SerialPort1_ErrorReceived(object sender, global::System.IO.Ports.SerialErrorReceivedEventArgs e)
		{
			ErrorText = "No";
			global::System.IO.Ports.SerialError eventType = e.EventType;
			if (eventType == global::System.IO.Ports.SerialError.Frame)
			{
				ErrorText = "Frame";
			}
			else if (eventType == global::System.IO.Ports.SerialError.Overrun)
			{
				ErrorText = "Overun";
			}
			else if (eventType == global::System.IO.Ports.SerialError.RXOver)
			{
				ErrorText = "RXOver";
			}
			else if (eventType == global::System.IO.Ports.SerialError.TXFull)
			{
				ErrorText = "TXFull";
			}
			Invoke(MyErrorChange);
		}

		private void SerialPort1_PinChanged(object sender, global::System.IO.Ports.SerialPinChangedEventArgs e)
		{
			PinText = "No";
			global::System.IO.Ports.SerialPinChange eventType = e.EventType;
			if (eventType == global::System.IO.Ports.SerialPinChange.Break)
			{
				PinText = "Break";
			}
			else if (eventType == global::System.IO.Ports.SerialPinChange.CDChanged)
			{
				PinText = "CDChange";
			}
			else if (eventType == global::System.IO.Ports.SerialPinChange.CtsChanged)
			{
				PinText = "CtsChange";
			}
			else if (eventType == global::System.IO.Ports.SerialPinChange.DsrChanged)
			{
				PinText = "DsrChange";
			}
			else if (eventType == global::System.IO.Ports.SerialPinChange.Ring)
			{
				PinText = "Ring";
			}
			Invoke(MyPinChange);
		}

		private void SerialPort1_DataReceived(object sender, global::System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			scanline += SerialPort1.ReadExisting();
			if (scanline.IndexOf('\r') >= 0)
			{
				scanline = scanline.Replace("\r", "");
				scanline = Strings.Trim(scanline);
				if (scanline.Length > 0)
				{
					Invoke(MyDataReceived);
				}
			}
			if (scanline.IndexOf("+") >= 0 && scanline.Length == 1)
			{
				Invoke(MyDataReceived);
			}
		}

		private void DelayTimer_Tick(object sender, EventArgs e)
		{
			DelayTimer.Enabled = false;
		}

		private void SendTimer_Tick(object sender, EventArgs e)
		{
			SendTimer.Enabled = false;
			if (!IsCheckV)
			{
				return;
			}
			if (SerialPort1.CtsHolding)
			{
				InfoAdd("INFORMATION");
				InfoAdd("Perform a Firmwareupload");
			}
			else
			{
				InfoAdd("INFORMATION");
				InfoAdd("Make sure that the MC9090 is not");
				InfoAdd("placed in Cradle");
			}
		}

		private string GetSerialInfo(string input)
		{
			SerialPort1.WriteLine("@ss\r");
			return SerialPort1.ReadExisting();
		}

		private bool OpenCOMPort(bool Active)
		{
			bool active;
			int portNumber = 0;
			if (Active)
			{
				portNumber = Convert.ToInt32(ComBox.Value);
				SerialPort1.PortName = "COM" + ComBox.Value;
				if (RTSItem.Checked)
				{
					SerialPort1.RtsEnable = true;
				}
				else
				{
					SerialPort1.RtsEnable = false;
				}
				if (DTRItem.Checked)
				{
					SerialPort1.DtrEnable = true;
				}
				else
				{
					SerialPort1.DtrEnable = false;
				}
				try
				{
					SerialPort1.Open();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					portNumber = Convert.ToInt32(ComBox.Value);
					SerialPort1.Close();
					InfoAdd("Error on Port " + portNumber.ToString() + ex.Message);
					ProjectData.ClearProjectError();
				}
			}
			else
			{
				SerialPort1.Close();
			}
			if (SerialPort1.IsOpen)
			{
				SerialPort1.RtsEnable = true;
				SerialPort1.DtrEnable = true;
				ComBox.Enabled = false;
				btSend.Enabled = true;
				Pinchange();
			}
			else
			{
				CheckBox1.Checked = false;
				btSend.Enabled = false;
				ComBox.Enabled = true;
			}
			RTSItem.Checked = SerialPort1.RtsEnable;
			DTRItem.Checked = SerialPort1.DtrEnable;
			active = SerialPort1.IsOpen;
			if (active)
			{
				InfoAdd("Open Port " + portNumber);
			}
			else
			{
				InfoAdd("Close Port " + portNumber);
			}
			return active;
		}

		private void CheckBox1_CheckedChanged(object sender, EventArgs e)
		{
			int portNumber = Convert.ToInt32(ComBox.Value);
			try
			{
				if (CheckBox1.Checked)
				{
					InfoAdd("Open Port " + portNumber);
					SerialPort1.PortName = "COM" + ComBox.Value;
					if (RTSItem.Checked)
					{
						SerialPort1.RtsEnable = true;
					}
					else
					{
						SerialPort1.RtsEnable = false;
					}
					if (DTRItem.Checked)
					{
						SerialPort1.DtrEnable = true;
					}
					else
					{
						SerialPort1.DtrEnable = false;
					}
					SerialPort1.Open();
				}
				else
				{
					InfoAdd("Close Port " + portNumber);
					SerialPort1.Close();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				portNumber = Convert.ToInt32(ComBox.Value);
				SerialPort1.Close();
				InfoAdd("Error on Port " + portNumber);
				ProjectData.ClearProjectError();
			}
			if (SerialPort1.IsOpen)
			{
				SerialPort1.RtsEnable = true;
				SerialPort1.DtrEnable = true;
				ComBox.Enabled = false;
				btSend.Enabled = true;
				Pinchange();
			}
			else
			{
				CheckBox1.Checked = false;
				btSend.Enabled = false;
				ComBox.Enabled = true;
			}
			RTSItem.Checked = SerialPort1.RtsEnable;
			DTRItem.Checked = SerialPort1.DtrEnable;
		}

		private void btLoadFirmware_Click(object sender, EventArgs e)
		{
			Interaction.MsgBox("Make sure that the MC9090 is not placed in craddle and the battery capacity is at least 50%", MsgBoxStyle.Critical, "Information");
			OFileDialog1.InitialDirectory = AppDir;
			if (OFileDialog1.ShowDialog() == DialogResult.OK)
			{
				lbFirmware.Text = "";
				FirmwareFile = OFileDialog1.FileName;
				lbFirmware.Text = Path.GetFileName(FirmwareFile);
				isFirmware = Firmware_Open(FirmwareFile);
				btStartUpload.Enabled = isFirmware;
				isSession = false;
				if (isFirmware)
				{
					ListBox1.Items.Clear();
					InfoAdd(lbFirmware.Text + " load successful");
				}
				else
				{
					lbFirmware.Text = "";
				}
				btTagInfo.Enabled = isFirmware;
			}
		}

		private void btStartUpload_Click(object sender, EventArgs e)
		{
			IsBoot = true;
			if (SerialPort1.IsOpen)
			{
				SendFString("```".ToCharArray(), 2);
			}
			IsBoot = false;
		}

		private void SendBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Operators.CompareString(Conversions.ToString(e.KeyChar), "\r", false) == 0)
			{
				btSend_Click(this, null);
			}
		}

		private void btSend_Click(object sender, EventArgs e)
		{
			if (SerialPort1.IsOpen || OpenCOMPort(true))
			{
				string command = SendBox.Text;
				if (LikeOperator.LikeString(command, "*sv*", CompareMethod.Binary))
				{
					IsCheckV = true;
				}
				else
				{
					IsCheckV = false;
				}
				if (IsCheckV)
				{
					SendTimer.Enabled = true;
				}
				if (command.Length > 0)
				{
					if (SerialPort1.IsOpen)
					{
						SendFData(("@" + command + "\r").ToCharArray(), command.Length + 1);
					}
				}
			}
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			AppDir = Path.GetDirectoryName(global::System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			InitTimer.Enabled = true;
		}

		private void Pinchange()
		{
			if (SerialPort1.IsOpen)
			{
				cbRTSInfo.Checked = SerialPort1.RtsEnable;
				cbDTRInfo.Checked = SerialPort1.DtrEnable;
				cbDSRInfo.Checked = SerialPort1.DsrHolding;
				cbCTSInfo.Checked = SerialPort1.CtsHolding;
			}
		}

		private void ErrorChange()
		{
			InfoAdd("ErrorChange: " + ErrorText);
		}

		private void ClearComBuffer()
		{
			if (SerialPort1.IsOpen)
			{
				SerialPort1.DiscardInBuffer();
				SerialPort1.DiscardOutBuffer();
			}
		}

		private void ClearComData()
		{
			TagString = "";
			scanline = "";
		}

		private void MyDataReceivedAll()
		{
			ComRec(scanline);
		}

		private void ComRec(string RecBuff)
		{
			if (RecBuff.Length > 0)
			{
				if (IsCheckV)
				{
					SendTimer.Enabled = false;
					IsCheckV = false;
				}
				DelayTimer.Enabled = false;
				TagString = RecBuff;
				scanline = "";
				InfoAdd("rx:" + TagString);
				if (isFirmware)
				{
					if (LikeOperator.LikeString(TagString, "*AESboot*", CompareMethod.Binary))
					{
						Firmware = 0;
						if (isSession)
						{
							scanline = "";
							return;
						}
						else
						{
							SessionTimer.Enabled = true;
						}
					}
					if (LikeOperator.LikeString(TagString, "*AESlite*", CompareMethod.Binary) | LikeOperator.LikeString(TagString, "*BTboot*", CompareMethod.Binary))
					{
						Firmware = 1;
						if (isSession)
						{
							scanline = "";
						}
						else
						{
							SessionTimer.Enabled = true;
						}
					}
				}
			}
		}

		public void InfoAdd4(string Value)
		{
			try
			{
				if (Operators.CompareString(Value, "", false) == 0 || Strings.Len(Value) == 0)
				{
					return;
				}
				checked
				{
					ListBox1.Items[ListBox1.Items.Count - 1] = Strings.Trim(Conversions.ToString(ListBox1.Items[ListBox1.Items.Count - 1])) + Strings.Trim(Value);
					ListBox1.SelectedIndex = ListBox1.Items.Count - 1;
					if (ListBox1.Items.Count >= 10000)
					{
						ListBox1.Items.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		public void InfoAdd(string Value)
		{
			try
			{
				if (Operators.CompareString(Value, "", false) == 0 || Strings.Len(Value) == 0)
				{
					return;
				}
				ListBox1.Items.Add(Value);
				checked
				{
					ListBox1.SelectedIndex = ListBox1.Items.Count - 1;
					if (ListBox1.Items.Count >= 10000)
					{
						ListBox1.Items.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private bool Firmware_Session()
		{
			bool result = false;
			try
			{
				ButtonOn(0);
				ListBox1.Items.Clear();
				InfoAdd("Firmware Upload was started");
				InfoAdd(lbFirmware.Text);
				InfoAdd("Uploading...");
				if (SerialPort1.IsOpen)
				{
					SendFString("upload\r".ToCharArray(), 6);
				}
				if (LikeOperator.LikeString(TagString, "*Are you sure?*", CompareMethod.Binary))
				{
					if (SerialPort1.IsOpen)
					{
						SendFString("definitely\r".ToCharArray(), 10);
					}
					if (LikeOperator.LikeString(TagString, "*Send the code.*", CompareMethod.Binary) && Firmware_StartUpload())
					{
						InfoAdd("Firmware Upload completed");
						EndTime = DateTime.Now;
						try
						{
							InfoAdd(GetTimeResult(StartTime, EndTime));
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
					}
				}
				isSession = false;
			}
			finally
			{
				ButtonOn(1);
			}
			return result;
		}

		private bool Firmware_StartUpload()
		{
			bool result = default(bool);
			checked
			{
				char[] packet = new char[15 + 1];
				char[] pageData = new char[511 + 1];
				byte[] endMark = new byte[1 + 1];
				bool anySent = false;
				bool acknowledged = false;
				isSession = true;
				InfoAdd("StartUpload");
				PBar1.Maximum = PBarCount;
				PBar1.Value = 0;
				StartTime = DateTime.Now;
				int page = 0;
				while (true)
				{
					if (touched[page])
					{
						Application.DoEvents();
						PBar1.Value++;
						PBar1.Refresh();
						if (Firmware == 1)
						{
							int offset = 0;
							while (offset < 512)
							{
								Application.DoEvents();
								bool hasData = false;
								int byteIndex = 0;
								while (true)
								{
									if (data[page, offset + byteIndex] != Strings.ChrW(255))
									{
										hasData = true;
									}
									packet[byteIndex] = data[page, offset + byteIndex];
									if (byteIndex == 15)
									{
										break;
									}
									byteIndex++;
								}
								if (hasData)
								{
									if (!Firmware_Packed(15, page * 512 + offset, 16, packet))
									{
										InfoAdd("Error: Firmware_Packed");
										acknowledged = false;
										isSession = false;
										return false;
									}
									anySent = true;
									System.Threading.Thread.Sleep(10);
								}
								offset += 16;
							}
						}
						else if (Firmware == 0)
						{
							int byteIndex = 0;
							do
							{
								pageData[byteIndex] = data[page, byteIndex];
								byteIndex++;
							}
							while (byteIndex != 512);
							if (!Firmware_Packed(255, page * 512, 512, pageData))
							{
								InfoAdd("Error: Firmware_Packed");
								acknowledged = false;
								isSession = false;
								return false;
							}
							anySent = true;
							System.Threading.Thread.Sleep(10);
						}
					}
					if (page == 127)
					{
						break;
					}
					page++;
				}
				packet[0] = '0';
				endMark[0] = 0;
				if (anySent)
				{
					SendDData(endMark, 1, 0);
					if (LikeOperator.LikeString(TagString, "+", CompareMethod.Binary))
					{
						acknowledged = true;
					}
				}
				result = acknowledged;
			}
			return result;
		}

		private bool Firmware_StartUpload_alt()
		{
			bool result = default(bool);
			checked
			{
				char[] packet = new char[15 + 1];
				byte[] endMark = new byte[1 + 1];
				bool anySent = false;
				bool acknowledged = false;
				isSession = true;
				InfoAdd("StartUpload");
				PBar1.Maximum = PBarCount;
				PBar1.Value = 0;
				StartTime = DateTime.Now;
				lbCount.Visible = true;
				lbCount.Text = Conversions.ToString(PBar1.Value) + " - " + Conversions.ToString(PBar1.Maximum);
				lbCount.Refresh();
				int page = 0;
				while (true)
				{
					if (touched[page])
					{
						Application.DoEvents();
						PBar1.Value++;
						PBar1.Refresh();
						lbCount.Text = Conversions.ToString(PBar1.Value) + " - " + Conversions.ToString(PBar1.Maximum);
						lbCount.Refresh();
						if (Firmware == 1)
						{
							int offset = 0;
							while (offset < 512)
							{
								Application.DoEvents();
								bool hasData = false;
								int byteIndex = 0;
								while (true)
								{
									if (data[page, offset + byteIndex] != Strings.ChrW(255))
									{
										hasData = true;
									}
									packet[byteIndex] = data[page, offset + byteIndex];
									if (byteIndex == 15)
									{
										break;
									}
									byteIndex++;
								}
								if (hasData)
								{
									if (!Firmware_Packed(15, page * 512 + offset, 16, packet))
									{
										InfoAdd("Error: Firmware_Packed");
										acknowledged = false;
										isSession = false;
										return false;
									}
									anySent = true;
									System.Threading.Thread.Sleep(10);
								}
								offset += 16;
							}
						}
					}
					if (IsClosing)
					{
						return false;
					}
					if (page == 127)
					{
						break;
					}
					page++;
				}
				packet[0] = '0';
				endMark[0] = 0;
				if (anySent)
				{
					SendDData(endMark, 1, 0);
					if (LikeOperator.LikeString(TagString, "+", CompareMethod.Binary))
					{
						acknowledged = true;
					}
				}
				result = acknowledged;
			}
			return result;
		}

		public bool SendDString(byte[] RData, int len, int adr)
		{
			bool received = false;
			ClearComData();
			ClearComBuffer();
			SendDData(RData, len, adr);
			DelayTimer.Enabled = true;
			while (DelayTimer.Enabled)
			{
				Application.DoEvents();
			}
			received = Operators.CompareString(TagString, "", false) != 0;
			if (!received)
			{
				InfoAdd("no rx");
			}
			return received;
		}

		private void SendDData(byte[] RData, int len, int adr)
		{
			InfoAdd("Next:" + adr);
			checked
			{
				int i = 0;
				while (true)
				{
					if (i > len)
					{
						break;
					}
					SerialPort1.Write(RData, i, 1);
					i++;
				}
			}
		}

		public bool SendFString(char[] RData, int len)
		{
			bool received = false;
			ClearComData();
			ClearComBuffer();
			SendFData(RData, len);
			DelayTimer.Enabled = true;
			while (DelayTimer.Enabled)
			{
				Application.DoEvents();
			}
			received = Operators.CompareString(TagString, "", false) != 0;
			if (!received)
			{
				InfoAdd("no rx");
				if (IsBoot)
				{
					InfoAdd("");
					InfoAdd("INFORMATION");
					InfoAdd("Firmwareupload failed!");
					InfoAdd("Perform the following procedure:");
					InfoAdd("Placed the MC9090 into the craddle");
					InfoAdd("and remove it after minimum 5 seconds");
					InfoAdd("At the first, please Check the Power ON");
					IsBoot = false;
				}
			}
			return received;
		}

		private void SendFData(char[] RData, int len)
		{
			string sentText = "";
			checked
			{
				int i = 0;
				while (true)
				{
					if (i > len)
					{
						break;
					}
					sentText += Conversions.ToString(RData[i]);
					SerialPort1.Write(RData, i, 1);
					i++;
				}
				InfoAdd("tx:" + sentText);
			}
		}

		private bool Firmware_Packed(int cmd, int adr, int len, char[] pData)
		{
			char[] asciiPacket = new char[516];
			byte[] packet = new byte[516];
			byte checksum = 0;
			int pos = 0;
			checked
			{
				for (int i = 0; i <= len + 3; i++)
				{
					packet[i] = 0;
				}
				packet[pos] = (byte)cmd;
				pos++;
				packet[pos] = (byte)(adr & 0xFF);
				pos++;
				packet[pos] = (byte)((adr >> 8) & 0xFF);
				pos++;
				for (int i = 0; i <= len - 1; i++)
				{
					packet[pos] = (byte)Strings.Asc(pData[i]);
					pos++;
				}
				checksum = 0;
				for (int i = 0; i <= len + 2; i++)
				{
					checksum = (byte)(checksum ^ packet[i]);
				}
				packet[len + 3] = checksum;
				asciiPacket = TIDMy.ByteToASCII(packet).ToCharArray();
				if (SerialPort1.IsOpen)
				{
					SendDString(packet, len + 3, adr);
				}
				return Strings.InStr(TagString, "+") != 0;
			}
		}

		private bool Firmware_Packed_alt(int cmd, int adr, int len, char[] pData)
		{
			char[] asciiPacket = new char[19 + 1];
			byte[] packet = new byte[19 + 1];
			byte checksum = 0;
			int pos = 0;
			checked
			{
				int clearIndex = 0;
				do
				{
					packet[clearIndex] = 0;
					clearIndex++;
				}
				while (clearIndex != 20);
				packet[pos] = (byte)cmd;
				pos++;
				packet[pos] = (byte)(adr & 0xFF);
				pos++;
				packet[pos] = (byte)((adr >> 8) & 0xFF);
				pos++;
				int i;
				for (i = 0; i <= len - 1; i++)
				{
					packet[pos] = (byte)Strings.Asc(pData[i]);
					pos++;
				}
				checksum = 0;
				i = 0;
				do
				{
					checksum = (byte)(checksum ^ packet[i]);
					i++;
				}
				while (i != 19);
				packet[19] = checksum;
				asciiPacket = TIDMy.ByteToASCII(packet).ToCharArray();
				if (SerialPort1.IsOpen)
				{
					SendDString(packet, 19, adr);
				}
				return Strings.InStr(TagString, "+") != 0;
			}
		}

		private bool Firmware_Open(string frmFile)
		{
			checked
			{
				int page = 0;
				char[] line = new char[4096];
				bool result = true;
				ListBox1.Items.Clear();
				PBarCount = 0;
				int lowerBound = touched.GetLowerBound(0);
				int upperBound = touched.GetUpperBound(0);
				for (int i = lowerBound; i <= upperBound; i++)
				{
					touched[i] = false;
				}
				int lowerBound2 = data.GetLowerBound(0);
				int upperBound2 = data.GetUpperBound(0);
				int row = lowerBound2;
				while (row <= upperBound2)
				{
					int lowerBound3 = data.GetLowerBound(1);
					int upperBound3 = data.GetUpperBound(1);
					int col = lowerBound3;
					while (col <= upperBound3)
					{
						data[row, col] = ' ';
						col++;
					}
					row++;
				}
				FileStream fileStream = new FileStream(frmFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				StreamReader streamReader = new StreamReader(fileStream);
				int lineCount = 0;
				while (streamReader.Peek() > -1)
				{
					line = streamReader.ReadLine().ToCharArray();
					lineCount++;
					InfoAdd(lineCount + " - " + new string(line));
					if (line.Length == 0 || Operators.CompareString(Conversions.ToString(line[0]), "@", false) != 0)
					{
						continue;
					}
					if (line.Length < 6 + 2 * 512 || !Array.TrueForAll((new string(line, 1, 4) + new string(line, 6, 2 * 512)).ToCharArray(), Uri.IsHexDigit))
					{
						InfoAdd("bad data line");
						streamReader.Close();
						fileStream.Close();
						return false;
					}
					if (Operators.CompareString(Conversions.ToString(line[5]), ":", false) != 0)
					{
						InfoAdd(": missing");
						streamReader.Close();
						fileStream.Close();
						return false;
					}
					page = Convert.ToInt32(Conversions.ToString(line[1]) + Conversions.ToString(line[2]) + Conversions.ToString(line[3]) + Conversions.ToString(line[4]), 16);
					page = (int)Math.Round((double)page / 512.0);
					if (page < 0 || page >= touched.Length)
					{
						InfoAdd("bad address");
						streamReader.Close();
						fileStream.Close();
						return false;
					}
					if (touched[page])
					{
						InfoAdd("same page more than one time");
						streamReader.Close();
						fileStream.Close();
						return false;
					}
					touched[page] = true;
					PBarCount = PBarCount + 1;
					string decodedBytes = "";
					char[] hexPair = new char[3];
					hexPair[0] = '0';
					hexPair[1] = '0';
					hexPair[2] = '0';
					int byteIndex = 0;
					do
					{
						hexPair[0] = line[6 + 2 * byteIndex];
						hexPair[1] = line[7 + 2 * byteIndex];
						hexPair[2] = ' ';
						int value = Convert.ToInt32(Strings.Trim(new string(hexPair)), 16);
						data[page, byteIndex] = Strings.Chr(value);
						decodedBytes = decodedBytes + " " + value;
						byteIndex++;
					}
					while (byteIndex != 512);
				}
				streamReader.Close();
				fileStream.Close();
				return result;
			}
		}

		public string GetTimeResult(DateTime t1, DateTime t2)
		{
			string result = "";
			long elapsed = checked(t2.ToFileTime() - t1.ToFileTime());
			long seconds = Convert.ToInt64(elapsed / 10000000.0);
			InfoAdd("Totaltime Sec.:" + seconds);
			return result;
		}

		private void MenuItem3_Click(object sender, EventArgs e)
		{
		}

		private void InitTimer_Tick(object sender, EventArgs e)
		{
			InitTimer.Enabled = false;
			if (OpenCOMPort(true))
			{
				cbCheckRFID.Checked = true;
				Delay(500);
				cbCheckRFID_Click(null, null);
			}
		}

		private void MenuItem4_Click(object sender, EventArgs e)
		{
			Interaction.MsgBox(Text + "\r\n04.08.2011", MsgBoxStyle.Information);
		}

		private void RTSItem_Click(object sender, EventArgs e)
		{
			RTSItem.Checked = !RTSItem.Checked;
			if (RTSItem.Checked)
			{
				SerialPort1.RtsEnable = true;
				InfoAdd("RTS On");
			}
			else
			{
				SerialPort1.RtsEnable = false;
				InfoAdd("RTS OFF");
			}
			PinText = "RTSClick";
			Pinchange();
		}

		private void DTRItem_Click(object sender, EventArgs e)
		{
			DTRItem.Checked = !DTRItem.Checked;
			if (DTRItem.Checked)
			{
				SerialPort1.DtrEnable = true;
				InfoAdd("DTR On");
			}
			else
			{
				SerialPort1.DtrEnable = false;
				InfoAdd("DTR OFF");
			}
			PinText = "DTRClick";
			Pinchange();
		}

		private void btTagInfo_Click(object sender, EventArgs e)
		{
			if (Operators.CompareString(Strings.Trim(lbFirmware.Text), "", false) != 0)
			{
				frmTagInfo frmTagInfo = new frmTagInfo();
				frmTagInfo.SetItemsToListView(lbFirmware.Text);
				frmTagInfo.lbFirmware.Text = lbFirmware.Text;
				frmTagInfo.ShowDialog();
				frmTagInfo?.Dispose();
			}
		}

		public void Delay(int zeit)
		{
			int tickCount = Environment.TickCount;
			while (checked(Environment.TickCount - tickCount) < zeit)
			{
				Application.DoEvents();
			}
		}

		private void PowerON()
		{
			InfoAdd("Send Command Power ON");
			if (SerialPort1.IsOpen)
			{
				SendFString("@btrw\r".ToCharArray(), 5);
			}
		}

		private void PowerOFF()
		{
			InfoAdd("Send Command Power OFF");
			if (SerialPort1.IsOpen)
			{
				SendFString("@soff\r".ToCharArray(), 5);
			}
		}

		private void cbCheckRFID_Click(object sender, EventArgs e)
		{
			if (cbCheckRFID.Checked)
			{
				PowerON();
				Delay(500);
				btSend_Click(null, null);
			}
			else
			{
				PowerOFF();
			}
		}

		private void cbCheckRFID_CheckStateChanged(object sender, EventArgs e)
		{
		}

		private delegate void DSub1();

		private delegate void DSub2();

		private delegate void DSub3();
	}
}
