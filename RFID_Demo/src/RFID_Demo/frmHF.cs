/*
 * Drives an HF RFID reader through the parent form: it reads tag UIDs once or in a loop, reads and
 * writes tag data blocks, and shows reader version details. Each action handler disables the three
 * action buttons, calls CheckReaderCTS, makes its reader calls, logs results through InfoAdd, and
 * re-enables the buttons in a finally block. The TagView selection sets the tag standard (0 = ISO
 * 15693, 1 = Mifare). That value picks the block read and write calls and sets the data length to
 * 8 or 16. A failed UID search with a port-parameter or timeout error reinitializes the reader
 * through fc.InitReaderHF.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RFID_Demo
{
	/// <summary>
	/// Form for an HF tag reader. All reader access goes through fc.RFIDSelretec, and the selected tag
	/// standard is stored in fc.HF_Reader_Typ.
	/// </summary>
	public class frmHF : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main form passed to the constructor; it holds the reader object, the selected tag type,
		/// the tray icon and the sound and UID-forwarding helpers.
		/// </summary>
		frmMain fc ;				// Parameter form
		internal System.Windows.Forms.MainMenu MainMenu1;
		internal System.Windows.Forms.MenuItem ExitItem;
		internal System.Windows.Forms.MenuItem OtherItem;
		internal System.Windows.Forms.MenuItem ClearItem;
		internal System.Windows.Forms.MenuItem SpecialItem;
		internal System.Windows.Forms.MenuItem MifareItem;
		internal System.Windows.Forms.CheckBox CheckBox2;
		internal System.Windows.Forms.CheckBox CheckBox1;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.ComboBox cbReadWriteBox;
		internal System.Windows.Forms.TextBox txtData;
		internal System.Windows.Forms.NumericUpDown NumBlock;
		internal System.Windows.Forms.Button btReadWriteData;
		internal System.Windows.Forms.Button btReadTransponder;
		internal System.Windows.Forms.Button btGetVersion;
		internal System.Windows.Forms.ListBox TagView;
		internal System.Windows.Forms.ListBox ListBox1;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.CheckBox cbConti;
		/// <summary>
		/// Set to true only while ReadTransponder runs the read handler.
		/// </summary>
		public bool IsKeyAction;
		internal System.Windows.Forms.Label lbReaderInfo;
		private System.Windows.Forms.MenuItem menuItem1;
		public System.Windows.Forms.MenuItem EventItem;
		/// <summary>
		/// Recomputed after each failed UID search: true when the last reader error is a
		/// port-parameter or timeout error, which triggers a reader re-initialization.
		/// </summary>
		bool IsRefreshRFID = false	;
		private System.ComponentModel.IContainer components = null;

		public frmHF(frmMain fc)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			// fc must be set before the form is shown, because frmHF_Load calls
			// TagView_SelectedIndexChanged, which writes to fc.
			this.fc = fc ;
		}
		public void InfoAdd(string Value)
		{
			try
			{
				// Null or empty messages are dropped, so callers can pass fc.errortext without
				// checking it.
				if ((Value == null) ||  (Value == ""))
				{
					return;
				}
				ListBox1.Items.Add (Value);
				// Selecting the newest entry scrolls the log to the bottom.
				ListBox1.SelectedIndex = ListBox1.Items.Count - 1;
				// The check runs after the add, so the 1000th message is cleared together with all
				// earlier ones and the log restarts empty.
				if (ListBox1.Items.Count >= 1000)
				{
					ListBox1.Items.Clear();
				}
			}
			catch (Exception) 
			{
			}
		}

		public bool ReadTransponder()
		{
			bool IsRead = false;
			IsKeyAction = true;
			// Runs the same code as the button with null arguments. If Continuous Read is checked,
			// this call does not return until the box is unchecked.
			btReadTransponder_Click(null, null);
			IsKeyAction = false;
			// The result is true whenever the handler returns; it does not show whether a UID was
			// found.
			IsRead = true;
			return IsRead;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung - 
		/// der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHF));
			this.MainMenu1 = new System.Windows.Forms.MainMenu();
			this.ExitItem = new System.Windows.Forms.MenuItem();
			this.OtherItem = new System.Windows.Forms.MenuItem();
			this.ClearItem = new System.Windows.Forms.MenuItem();
			this.EventItem = new System.Windows.Forms.MenuItem();
			this.SpecialItem = new System.Windows.Forms.MenuItem();
			this.MifareItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.CheckBox2 = new System.Windows.Forms.CheckBox();
			this.CheckBox1 = new System.Windows.Forms.CheckBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.cbReadWriteBox = new System.Windows.Forms.ComboBox();
			this.txtData = new System.Windows.Forms.TextBox();
			this.NumBlock = new System.Windows.Forms.NumericUpDown();
			this.btReadWriteData = new System.Windows.Forms.Button();
			this.btReadTransponder = new System.Windows.Forms.Button();
			this.btGetVersion = new System.Windows.Forms.Button();
			this.TagView = new System.Windows.Forms.ListBox();
			this.ListBox1 = new System.Windows.Forms.ListBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.cbConti = new System.Windows.Forms.CheckBox();
			this.lbReaderInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// MainMenu1
			// 
			this.MainMenu1.MenuItems.Add(this.ExitItem);
			this.MainMenu1.MenuItems.Add(this.OtherItem);
			this.MainMenu1.MenuItems.Add(this.SpecialItem);
			this.MainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// ExitItem
			// 
			this.ExitItem.Text = "Close";
			this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
			// 
			// OtherItem
			// 
			this.OtherItem.MenuItems.Add(this.ClearItem);
			this.OtherItem.MenuItems.Add(this.EventItem);
			this.OtherItem.Text = "Other";
			// 
			// ClearItem
			// 
			this.ClearItem.Text = "Clear Listbox";
			this.ClearItem.Click += new System.EventHandler(this.MenuItem1_Click);
			// 
			// EventItem
			// 
			this.EventItem.Text = "Show Events";
			this.EventItem.Click += new System.EventHandler(this.EventItem_Click);
			// 
			// SpecialItem
			// 
			this.SpecialItem.MenuItems.Add(this.MifareItem);
			this.SpecialItem.Text = "Special";
			// 
			// MifareItem
			// 
			this.MifareItem.Text = "ISO 14443 (Mifare) Key";
			this.MifareItem.Click += new System.EventHandler(this.MifareItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Auto(Hide)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// CheckBox2
			// 
			this.CheckBox2.Location = new System.Drawing.Point(148, 106);
			this.CheckBox2.Name = "CheckBox2";
			this.CheckBox2.Size = new System.Drawing.Size(27, 20);
			this.CheckBox2.TabIndex = 47;
			this.CheckBox2.Text = "CheckBox2";
			this.CheckBox2.Visible = false;
			// 
			// CheckBox1
			// 
			this.CheckBox1.Location = new System.Drawing.Point(123, 106);
			this.CheckBox1.Name = "CheckBox1";
			this.CheckBox1.Size = new System.Drawing.Size(27, 20);
			this.CheckBox1.TabIndex = 44;
			this.CheckBox1.Text = "CheckBox1";
			this.CheckBox1.Visible = false;
			// 
			// Label3
			// 
			this.Label3.Location = new System.Drawing.Point(65, 134);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(72, 20);
			this.Label3.Text = "Data(len.8)";
			// 
			// Label2
			// 
			this.Label2.Location = new System.Drawing.Point(127, 104);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(40, 20);
			this.Label2.Text = "Block";
			// 
			// cbReadWriteBox
			// 
			this.cbReadWriteBox.Items.Add("READ");
			this.cbReadWriteBox.Items.Add("WRITE");
			this.cbReadWriteBox.Location = new System.Drawing.Point(3, 103);
			this.cbReadWriteBox.Name = "cbReadWriteBox";
			this.cbReadWriteBox.Size = new System.Drawing.Size(118, 22);
			this.cbReadWriteBox.DisplayMember = "1";
			this.cbReadWriteBox.TabIndex = 43;
			this.cbReadWriteBox.SelectedIndexChanged += new System.EventHandler(this.cbReadWriteBox_SelectedIndexChanged);
			// 
			// txtData
			// 
			this.txtData.Location = new System.Drawing.Point(132, 133);
			this.txtData.MaxLength = 8;
			this.txtData.Name = "txtData";
			this.txtData.Size = new System.Drawing.Size(103, 21);
			this.txtData.TabIndex = 42;
			this.txtData.TextChanged += new System.EventHandler(this.txtData_TextChanged);
			// 
			// NumBlock
			// 
			this.NumBlock.Location = new System.Drawing.Point(173, 102);
			this.NumBlock.Name = "NumBlock";
			this.NumBlock.Size = new System.Drawing.Size(56, 22);
			this.NumBlock.TabIndex = 41;
			this.NumBlock.Value = new System.Decimal(new int[] {
			2,
			0,
			0,
			0});
			this.NumBlock.ValueChanged += new System.EventHandler(this.NumBlock_ValueChanged);
			// 
			// btReadWriteData
			// 
			this.btReadWriteData.BackColor = System.Drawing.Color.DarkOrange;
			this.btReadWriteData.Location = new System.Drawing.Point(3, 132);
			this.btReadWriteData.Name = "btReadWriteData";
			this.btReadWriteData.Size = new System.Drawing.Size(61, 24);
			this.btReadWriteData.TabIndex = 40;
			this.btReadWriteData.Text = "Read";
			this.btReadWriteData.Click += new System.EventHandler(this.btReadWriteData_Click);
			// 
			// btReadTransponder
			// 
			this.btReadTransponder.BackColor = System.Drawing.Color.DarkOrange;
			this.btReadTransponder.Location = new System.Drawing.Point(3, 74);
			this.btReadTransponder.Name = "btReadTransponder";
			this.btReadTransponder.Size = new System.Drawing.Size(164, 26);
			this.btReadTransponder.TabIndex = 30;
			this.btReadTransponder.Text = "Read Transponder";
			this.btReadTransponder.Click += new System.EventHandler(this.btReadTransponder_Click);
			// 
			// btGetVersion
			// 
			this.btGetVersion.BackColor = System.Drawing.Color.DarkOrange;
			this.btGetVersion.Location = new System.Drawing.Point(173, 74);
			this.btGetVersion.Name = "btGetVersion";
			this.btGetVersion.Size = new System.Drawing.Size(58, 26);
			this.btGetVersion.TabIndex = 29;
			this.btGetVersion.Text = "Version";
			this.btGetVersion.Click += new System.EventHandler(this.btGetVersion_Click);
			// 
			// TagView
			// 
			this.TagView.Items.Add("ISO 15693 - RW");
			this.TagView.Items.Add("ISO 14443 (Mifare) - RW");
			this.TagView.Location = new System.Drawing.Point(3, 18);
			this.TagView.Name = "TagView";
			this.TagView.Size = new System.Drawing.Size(233, 44);
			this.TagView.TabIndex = 28;
			this.TagView.SelectedIndexChanged += new System.EventHandler(this.TagView_SelectedIndexChanged);
			// 
			// ListBox1
			// 
			this.ListBox1.Location = new System.Drawing.Point(0, 183);
			this.ListBox1.Name = "ListBox1";
			this.ListBox1.Size = new System.Drawing.Size(232, 86);
			this.ListBox1.TabIndex = 35;
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(0, 163);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(118, 20);
			this.Label1.Text = "Transponder-Info";
			// 
			// cbConti
			// 
			this.cbConti.Location = new System.Drawing.Point(117, 160);
			this.cbConti.Name = "cbConti";
			this.cbConti.Size = new System.Drawing.Size(123, 20);
			this.cbConti.TabIndex = 37;
			this.cbConti.Text = "Continues Read";
			// 
			// lbReaderInfo
			// 
			this.lbReaderInfo.BackColor = System.Drawing.Color.DarkOrange;
			this.lbReaderInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lbReaderInfo.ForeColor = System.Drawing.Color.White;
			this.lbReaderInfo.Location = new System.Drawing.Point(3, 0);
			this.lbReaderInfo.Name = "lbReaderInfo";
			this.lbReaderInfo.Size = new System.Drawing.Size(234, 17);
			this.lbReaderInfo.Text = "No Reader";
			// 
			// frmHF
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(240, 280);
			this.Controls.Add(this.txtData);
			this.Controls.Add(this.cbConti);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.ListBox1);
			this.Controls.Add(this.lbReaderInfo);
			this.Controls.Add(this.btReadTransponder);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.btGetVersion);
			this.Controls.Add(this.cbReadWriteBox);
			this.Controls.Add(this.TagView);
			this.Controls.Add(this.NumBlock);
			this.Controls.Add(this.btReadWriteData);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.CheckBox2);
			this.Controls.Add(this.CheckBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MainMenu1;
			this.Name = "frmHF";
			this.Text = "HF Reader Configuration";
			this.Load += new System.EventHandler(this.frmHF_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ExitItem_Click(object sender, System.EventArgs e)
		{
			// Unchecking the box ends a running continuous-read loop at its next pass, because
			// that loop pumps UI events through Application.DoEvents.
			if (cbConti.Checked == true)
			{
				cbConti.Checked = false;
				InfoAdd("Stop Continues Read");
			}
			if (MessageBox.Show("Close Form ?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				this.Close ();
			}
		}

		private void MenuItem1_Click(object sender, System.EventArgs e)
		{
			ListBox1.Items.Clear();
		}

		private void btReadTransponder_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.btReadTransponder.Enabled = false;
				this.btReadWriteData.Enabled = false ;
				this.btGetVersion.Enabled = false ;
				fc.RFIDSelretec.CheckReaderCTS();
				if (cbConti.Checked == true)
				{
					InfoAdd("Start Continues Read");
				}

				// A do-while always makes at least one search pass; in continuous mode it repeats
				// until cbConti is unchecked.
				do
				{
					// Pumping messages keeps the form responsive during the loop and lets the user
					// clear cbConti to stop it.
					Application.DoEvents();
					// Reader info is requested only while the header still shows "No Reader", so a
					// known reader is not queried again on every pass.
					if (this.lbReaderInfo.Text == "No Reader")
					{
						if (fc.RFIDSelretec.GetReaderInfo(0))
						{
							this.lbReaderInfo.Text = fc.RFIDSelretec.InfoReader[2].ToString();
						}
						else
						{
							this.lbReaderInfo.Text = "No Reader";
						}
					}

					
					InfoAdd("Search...UID");
					// Continuous mode uses GetUID on each pass; a single read uses GetUID_Repeat.
					if (cbConti.Checked == true)
					{
						if (fc.RFIDSelretec.GetUID())
						{
							InfoAdd("TAG-Nr. :" + fc.RFIDSelretec.UIDNr);
							InfoAdd(fc.RFIDSelretec.TagTyp);
							fc.PlaySound();
							fc.SendUIDNr (fc.RFIDSelretec.UIDNr);
						}
						else
						{
							InfoAdd("No UID found");
							InfoAdd(fc.errortext);
							if (fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_READ_PORT_PARA | fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_TIMEOUT)
							{
								IsRefreshRFID = true;
								InfoAdd("Reader = Error");
							}
							else
							{
								IsRefreshRFID = false;
							}

							if (IsRefreshRFID)
							{
								// Added directly, so this entry skips InfoAdd's auto-scroll and
								// the 1000-entry trim.
								ListBox1.Items.Add("InitReaderHF");
								fc.InitReaderHF();
							}
						}
					}
					else
					{
						
						if (fc.RFIDSelretec.GetUID_Repeat())
						{
							InfoAdd("TAG-Nr. :" + fc.RFIDSelretec.UIDNr);
							InfoAdd(fc.RFIDSelretec.TagTyp);
							fc.PlaySound();
							fc.SendUIDNr (fc.RFIDSelretec.UIDNr);
						}
						else
						{
							InfoAdd("No UID found");
							InfoAdd(fc.errortext);
							if (fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_READ_PORT_PARA | fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_TIMEOUT)
							{
								IsRefreshRFID = true;
								InfoAdd("Reader = Error");
							}
							else
							{
								IsRefreshRFID = false;
							}

							if (IsRefreshRFID)
							{
								ListBox1.Items.Add("InitReaderHF");
								fc.InitReaderHF();
							}
						}
					}
				} while (cbConti.Checked == true);
			}
			finally
			{
				// Runs even if a reader call throws, so the buttons are never left disabled.
				this.btReadTransponder.Enabled = true;
				this.btReadWriteData.Enabled = true ;
				this.btGetVersion.Enabled = true ;
			}
		}

		private void btGetVersion_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.btReadTransponder.Enabled = false;
				this.btReadWriteData.Enabled = false ;
				this.btGetVersion.Enabled = false ;
				fc.RFIDSelretec.CheckReaderCTS();
				if (fc.RFIDSelretec.GetReaderInfo(0))
				{
					// Entry 2 is also written to the header label, so a later transponder read
					// stops querying reader info.
					this.lbReaderInfo.Text = fc.RFIDSelretec.InfoReader[2].ToString();
					InfoAdd (fc.RFIDSelretec.InfoReader[0].ToString());
					InfoAdd (fc.RFIDSelretec.InfoReader[1].ToString());
					InfoAdd (fc.RFIDSelretec.InfoReader[2].ToString());
					InfoAdd (fc.RFIDSelretec.InfoReader[3].ToString());
				}
			}
			finally
			{
				this.btReadTransponder.Enabled = true;
				this.btReadWriteData.Enabled = true ;
				this.btGetVersion.Enabled = true ;
			}
		}




		private void btReadWriteData_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.btReadTransponder.Enabled = false;
				this.btReadWriteData.Enabled = false ;
				this.btGetVersion.Enabled = false ;
				fc.RFIDSelretec.CheckReaderCTS();
				// Index 0 is READ and index 1 is WRITE; the combo is set to 0 in frmHF_Load.
				if (this.cbReadWriteBox.SelectedIndex == 0)
				{
					InfoAdd("Search UID");
					if (fc.RFIDSelretec.GetUID())
					{
						InfoAdd(fc.RFIDSelretec.UIDNr);
						InfoAdd(fc.RFIDSelretec.TagTyp);
						fc.PlaySound();
						this.txtData.Text = "" ;
						if (fc.HF_Reader_Typ == 0)
						{
							// ISO 15693 path: reads two blocks starting at the block number in
							// NumBlock and shows the ASCII result in txtData.
							if (fc.RFIDSelretec.ReadTagBlock(Convert.ToByte(NumBlock.Value), 2, 0))				// Read 2 Block with 4 Byte User Data
							{
								InfoAdd(fc.RFIDSelretec.BlockDataAScII);
								this.txtData.Text = fc.RFIDSelretec.BlockDataAScII ;
								InfoAdd("Read = OK");
							}
							else
							{
								InfoAdd(fc.errortext);
								InfoAdd("No Data found");
							}
						}
						if (fc.HF_Reader_Typ == 1)
						{
							// Mifare path: select the card, then set the key for the chosen block
							// before the one-block read.
							fc.RFIDSelretec.SelectMifare();
							InfoAdd("SetKey Mifare");
							fc.RFIDSelretec.SetKeyMifare (Convert.ToByte(NumBlock.Value));
							InfoAdd("Read Mifare");
							if (fc.RFIDSelretec.ReadMifare(Convert.ToByte(NumBlock.Value), 1, 0))							// Read 1 Block with 16 Byte User Data
							{
								InfoAdd(fc.RFIDSelretec.BlockDataAScII);
								this.txtData.Text = fc.RFIDSelretec.BlockDataAScII ;
								InfoAdd("Read = OK");
							}
							else
							{
								InfoAdd(fc.errortext);
								InfoAdd("No Data found");
							}
						}
					}
					else
					{
						InfoAdd("No UID found");
					}
				}

				if (this.cbReadWriteBox.SelectedIndex == 1)
				{
					if (fc.HF_Reader_Typ == 0)
					{
						// Write length must match the tag type: 8 characters for type 0 and 16 for
						// type 1. The early return still passes through the finally block, which
						// re-enables the buttons.
						if(this.txtData.Text.Length != 8)
						{
							InfoAdd("Error. Text need 8 digits Hex");
							this.txtData.Focus ();
							return;
						}
					}
					if (fc.HF_Reader_Typ == 1)
					{
						if(this.txtData.Text.Length != 16)
						{
							InfoAdd("Error. Text need 16 digits Hex");
							this.txtData.Focus ();
							return;
						}
					}
					InfoAdd("Search UID");
					if (fc.RFIDSelretec.GetUID())
					{
						InfoAdd(fc.RFIDSelretec.UIDNr);
						fc.PlaySound();
						if (fc.HF_Reader_Typ == 0)
						{
							// For ISO 15693 the text is converted with ASCIIToHex before writing;
							// the Mifare write below passes the raw text.
							if (fc.RFIDSelretec.WriteTagBlock(Convert.ToByte(NumBlock.Value), 2, fc.RFIDSelretec.ASCIIToHex(this.txtData.Text), 0))					// Write 2 Blocks with 4 Byte User Data
							{
								InfoAdd("Write = OK");
							}
							else
							{
								InfoAdd(fc.errortext);
								InfoAdd("Write = ERROR");
							}
						}
						if (fc.HF_Reader_Typ == 1)
						{
							fc.RFIDSelretec.SelectMifare();
							InfoAdd("SetKey Mifare");
							fc.RFIDSelretec.SetKeyMifare (Convert.ToByte(NumBlock.Value));
							InfoAdd("Read Mifare");
							if (fc.RFIDSelretec.WriteMifare(Convert.ToByte(NumBlock.Value), 1, this.txtData.Text, 0))					// Write 1 Blocks with 16 Byte User Data
							{
								InfoAdd("Write = OK");
							}
							else
							{
								InfoAdd(fc.errortext);
								InfoAdd("Write = ERROR");
							}
						}
					}
					else
					{
						InfoAdd("No UID found");
					}
				}
			}
			finally
			{
				this.btReadTransponder.Enabled = true;
				this.btReadWriteData.Enabled = true ;
				this.btGetVersion.Enabled = true ;
			}
		}

		private void frmHF_Load(object sender, System.EventArgs e)
		{
			// Setting the index fires cbReadWriteBox_SelectedIndexChanged, which sets the button
			// caption to "READ".
			this.cbReadWriteBox.SelectedIndex = 0;
			SpecialItem.Enabled = false;
			MifareItem.Enabled = false;
			this.TagView.SelectedIndex = 0 ;
			// Runs the handler directly, so HF_Reader_Typ, the Special menu state and
			// txtData.MaxLength are all set for ISO 15693 when the form opens.
			TagView_SelectedIndexChanged (null, null);
		}

		private void cbReadWriteBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The button caption follows the combo text, so it reads "READ" or "WRITE".
			this.btReadWriteData.Text = this.cbReadWriteBox.Text ;
		}

		private void ClearItem_Click(object sender, System.EventArgs e)
		{
			ListBox1.Items.Clear();
		}

		private void cbConti_CheckStateChanged(object sender, System.EventArgs e)
		{
		}

		private void TagView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list index is stored as the tag type, so the TagView item order must match the
			// type numbers used in btReadWriteData_Click.
			fc.HF_Reader_Typ = TagView.SelectedIndex ;
			// The Mifare key menu is enabled only for the Mifare entry.
			if (TagView.SelectedIndex == 1)
			{
				SpecialItem.Enabled = true;
				MifareItem.Enabled = true;
			}
			else
			{
				SpecialItem.Enabled = false;
				MifareItem.Enabled = false;
			}
			if (TagView.SelectedIndex == 0)
			{
				// MaxLength matches the write-length check: 8 characters for ISO 15693 and 16 for
				// Mifare.
				txtData.MaxLength = 8;
			}
			if (TagView.SelectedIndex == 1)
			{
				txtData.MaxLength = 16;
			}
		}

		private void MifareItem_Click(object sender, System.EventArgs e)
		{
			frmMifareKey Dlg ;
			Dlg = new frmMifareKey (fc);
			// The dialog opens with the current Mifare key and the selected tag name. It is modal
			// and is disposed once closed.
			Dlg.txtKey.Text = fc.RFIDSelretec.MifareKey;
			Dlg.lbTagInfo.Text = this.TagView.Items[this.TagView.SelectedIndex].ToString ();
			Dlg.ShowDialog ();
			Dlg.Dispose ();
		}

		private void menuItem1_Click_1(object sender, System.EventArgs e)
		{
			// Unchecking the box first ends any continuous-read loop before both forms are hidden.
			if (this.cbConti.Checked == true)
			{
				this.cbConti.Checked = false;
			}
			this.Hide ();
			fc.Hide ();

			// With both forms hidden, the tray icon is the only visible part of the program.
			fc.Tray1.InitialDuration = 0;
			fc.Tray1.Visible = true;
		}

		private void EventItem_Click(object sender, System.EventArgs e)
		{
			// Toggles the "Show Events" check mark on each click.
			if (EventItem.Checked == true)
			{
				EventItem.Checked = false;
			}
			else
			{
				EventItem.Checked = true;
			}
		}

		private void NumBlock_ValueChanged(object sender, System.EventArgs e)
		{
		
		}

		private void txtData_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
