/*
 * A Windows Forms screen that drives a UHF RFID reader through the reader object held by the main
 * form, fc.RFIDSelretec. Each action button disables all three buttons, calls CheckReaderCTS, then
 * reads tag UIDs, reader version data or one data block, and logs every result into ListBox1
 * through InfoAdd. A continuous read loops while cbConti is checked and pumps UI messages on each
 * pass, so the checkbox and the menu items can stop it. Block reads and writes pick their routine
 * from the length of the UID found, and one menu item hides both forms and shows the main form's
 * tray icon.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace RFID_Demo
{
    public class frmUHF : Form
    {
        /// <summary>
        /// The main form is kept for the form's whole life, because every handler reaches the
        /// reader, the sound, UID forwarding and the tray icon through it, so fc must not be null.
        /// </summary>
        public frmUHF(frmMain fc) : base()
        {

            //Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
            this.fc = fc;
            //Initialisierungen nach dem Aufruf InitializeComponent() hinzufügen

        }

        //Die Form überschreibt den Löschvorgang der Basisklasse, um Komponenten zu bereinigen.
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Für Windows Form-Designer erforderlich
        private System.ComponentModel.IContainer components = null;

        //HINWEIS: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
        //Sie kann mit dem Windows Form-Designer modifiziert werden.  
        //Verwenden Sie nicht den Code-Editor zur Bearbeitung.
        internal System.Windows.Forms.ListBox TagView;
        internal System.Windows.Forms.Label lbReaderInfo;
        internal System.Windows.Forms.Button btReadTransponder;
        internal System.Windows.Forms.Button btGetVersion;
        internal System.Windows.Forms.MainMenu MainMenu1;
        internal System.Windows.Forms.MenuItem ExitItem;
        internal System.Windows.Forms.MenuItem MenuItem2;
        internal System.Windows.Forms.MenuItem MenuItem1;
        private System.Windows.Forms.MenuItem menuItem4;
        internal System.Windows.Forms.CheckBox cbConti;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ListBox ListBox1;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.ComboBox cbReadWriteBox;
        internal System.Windows.Forms.TextBox txtData;
        internal System.Windows.Forms.NumericUpDown NumBlock;
        internal System.Windows.Forms.Button btReadWriteData;
        /// <summary>
        /// Owning main form, assigned once in the constructor and only read afterwards.
        /// </summary>
        frmMain fc;

        /// <summary>
        /// The order of cbReadWriteBox items matters: btReadWriteData_Click treats index 0 as READ
        /// and index 1 as WRITE. txtData's MaxLength of 8 matches the eight-character padding done
        /// before a write, and NumBlock starts at block 3.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUHF));
            this.TagView = new System.Windows.Forms.ListBox();
            this.cbConti = new System.Windows.Forms.CheckBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.cbReadWriteBox = new System.Windows.Forms.ComboBox();
            this.txtData = new System.Windows.Forms.TextBox();
            this.NumBlock = new System.Windows.Forms.NumericUpDown();
            this.btReadWriteData = new System.Windows.Forms.Button();
            this.lbReaderInfo = new System.Windows.Forms.Label();
            this.btReadTransponder = new System.Windows.Forms.Button();
            this.btGetVersion = new System.Windows.Forms.Button();
            this.Label3 = new System.Windows.Forms.Label();
            this.MainMenu1 = new System.Windows.Forms.MainMenu();
            this.ExitItem = new System.Windows.Forms.MenuItem();
            this.MenuItem2 = new System.Windows.Forms.MenuItem();
            this.MenuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            //
            //TagView
            //
            this.TagView.Items.Add("EPC Gen 2");
            this.TagView.Location = new System.Drawing.Point(3, 18);
            this.TagView.Name = "TagView";
            this.TagView.Size = new System.Drawing.Size(233, 58);
            this.TagView.TabIndex = 28;
            //
            //cbConti
            //
            this.cbConti.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.cbConti.Location = new System.Drawing.Point(112, 176);
            this.cbConti.Name = "cbConti";
            this.cbConti.Size = new System.Drawing.Size(123, 20);
            this.cbConti.TabIndex = 52;
            this.cbConti.Text = "Continues Read";
            //
            //Label1
            //
            this.Label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Label1.Location = new System.Drawing.Point(3, 177);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(119, 20);
            this.Label1.Text = "Transponder-Info";
            //
            //ListBox1
            //
            this.ListBox1.Location = new System.Drawing.Point(4, 197);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(232, 72);
            this.ListBox1.TabIndex = 51;
            //
            //Label2
            //
            this.Label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Label2.Location = new System.Drawing.Point(128, 119);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(41, 20);
            this.Label2.Text = "Block";
            //
            //cbReadWriteBox
            //
            this.cbReadWriteBox.DisplayMember = "1";
            this.cbReadWriteBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.cbReadWriteBox.Items.Add("READ");
            this.cbReadWriteBox.Items.Add("WRITE");
            this.cbReadWriteBox.Location = new System.Drawing.Point(3, 116);
            this.cbReadWriteBox.Name = "cbReadWriteBox";
            this.cbReadWriteBox.Size = new System.Drawing.Size(118, 24);
            this.cbReadWriteBox.TabIndex = 49;
            this.cbReadWriteBox.SelectedIndexChanged += new System.EventHandler(this.cbReadWriteBox_SelectedIndexChanged);
            //
            //txtData
            //
            this.txtData.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.txtData.Location = new System.Drawing.Point(156, 148);
            this.txtData.MaxLength = 8;
            this.txtData.Name = "txtData";
            this.txtData.Size = new System.Drawing.Size(82, 23);
            this.txtData.TabIndex = 48;
            this.txtData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtData_KeyPress);
            //
            //NumBlock
            //
            this.NumBlock.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NumBlock.Location = new System.Drawing.Point(181, 117);
            this.NumBlock.Name = "NumBlock";
            this.NumBlock.Size = new System.Drawing.Size(48, 24);
            this.NumBlock.TabIndex = 47;
            this.NumBlock.Value = new decimal(new int[] { 3, 0, 0, 0 });
            //
            //btReadWriteData
            //
            this.btReadWriteData.BackColor = System.Drawing.Color.DarkOrange;
            this.btReadWriteData.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btReadWriteData.Location = new System.Drawing.Point(2, 147);
            this.btReadWriteData.Name = "btReadWriteData";
            this.btReadWriteData.Size = new System.Drawing.Size(76, 24);
            this.btReadWriteData.TabIndex = 46;
            this.btReadWriteData.Text = "Read";
            this.btReadWriteData.Click += new System.EventHandler(this.btReadWriteData_Click);
            //
            //lbReaderInfo
            //
            this.lbReaderInfo.BackColor = System.Drawing.Color.DarkOrange;
            this.lbReaderInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbReaderInfo.ForeColor = System.Drawing.Color.White;
            this.lbReaderInfo.Location = new System.Drawing.Point(3, 0);
            this.lbReaderInfo.Name = "lbReaderInfo";
            this.lbReaderInfo.Size = new System.Drawing.Size(234, 17);
            this.lbReaderInfo.Text = "No Reader";
            //
            //btReadTransponder
            //
            this.btReadTransponder.BackColor = System.Drawing.Color.DarkOrange;
            this.btReadTransponder.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btReadTransponder.Location = new System.Drawing.Point(2, 83);
            this.btReadTransponder.Name = "btReadTransponder";
            this.btReadTransponder.Size = new System.Drawing.Size(164, 26);
            this.btReadTransponder.TabIndex = 30;
            this.btReadTransponder.Text = "Read Transponder";
            this.btReadTransponder.Click += new System.EventHandler(this.btReadTransponder_Click);
            //
            //btGetVersion
            //
            this.btGetVersion.BackColor = System.Drawing.Color.DarkOrange;
            this.btGetVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btGetVersion.Location = new System.Drawing.Point(173, 83);
            this.btGetVersion.Name = "btGetVersion";
            this.btGetVersion.Size = new System.Drawing.Size(61, 26);
            this.btGetVersion.TabIndex = 29;
            this.btGetVersion.Text = "Version";
            this.btGetVersion.Click += new System.EventHandler(this.btGetVersion_Click);
            //
            //Label3
            //
            this.Label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Label3.Location = new System.Drawing.Point(76, 149);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(90, 20);
            this.Label3.Text = "Data (len.8)";
            //
            //MainMenu1
            //
            this.MainMenu1.MenuItems.Add(this.ExitItem);
            this.MainMenu1.MenuItems.Add(this.MenuItem2);
            this.MainMenu1.MenuItems.Add(this.menuItem4);
            //
            //ExitItem
            //
            this.ExitItem.Text = "Close";
            this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
            //
            //MenuItem2
            //
            this.MenuItem2.MenuItems.Add(this.MenuItem1);
            this.MenuItem2.Text = "Other";
            //
            //MenuItem1
            //
            this.MenuItem1.Text = "Clear Listbox";
            this.MenuItem1.Click += new System.EventHandler(this.ClearItem_Click);
            //
            //menuItem4
            //
            this.menuItem4.Text = "Auto (Hide Form)";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            //
            //frmUHF
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(240, 280);
            this.Controls.Add(this.cbConti);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.TagView);
            this.Controls.Add(this.ListBox1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.btGetVersion);
            this.Controls.Add(this.cbReadWriteBox);
            this.Controls.Add(this.btReadTransponder);
            this.Controls.Add(this.txtData);
            this.Controls.Add(this.lbReaderInfo);
            this.Controls.Add(this.NumBlock);
            this.Controls.Add(this.btReadWriteData);
            this.Controls.Add(this.Label3);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Menu = this.MainMenu1;
            this.Name = "frmUHF";
            this.Text = "UHF Reader Configuration";
            this.Load += new System.EventHandler(this.frmUHF_Load);
            this.ResumeLayout(false);

        }

        //Reader-Info ins Listbox schreiben!	

        public void InfoAdd(string Value)
        {
            // Null or empty values are dropped, so an empty TagTyp or errortext adds no blank log
            // line; any exception while updating the list is swallowed.
            try
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return;
                }
                ListBox1.Items.Add(Value);
                // Selecting the newest entry keeps the log scrolled to the bottom.
                ListBox1.SelectedIndex = ListBox1.Items.Count - 1;
                // Once the list reaches 1000 entries it is cleared entirely, including the line
                // just added, so the log restarts from empty rather than trimming old lines.
                if (ListBox1.Items.Count >= 1000)
                {
                    ListBox1.Items.Clear();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// True only while ReadTransponder is running the click handler; this file sets it but
        /// never reads it.
        /// </summary>
        public bool IsKeyAction;
        /// <summary>
        /// Recomputed after every failed UID search and decides whether the reader is
        /// re-initialised on that pass.
        /// </summary>
        private bool IsRefreshRFID;

        //Read Transponder
        public bool ReadTransponder()
        {
            // Runs the button handler with null sender and args; the result is true whenever the
            // handler returns without throwing, whatever the read found.
            bool functionReturnValue = false;
            IsKeyAction = true;
            btReadTransponder_Click(null, null);
            IsKeyAction = false;
            functionReturnValue = true;
            return functionReturnValue;
        }
        private void btReadTransponder_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabling all three buttons prevents re-entry while DoEvents pumps messages in
                // the loop; the finally block re-enables them even if a reader call throws.
                btReadTransponder.Enabled = false;
                btReadWriteData.Enabled = false;
                btGetVersion.Enabled = false;

                fc.RFIDSelretec.CheckReaderCTS();
                if (cbConti.Checked)
                {
                    InfoAdd("Start Continues Read");
                }
                // The body always runs at least once and repeats while cbConti is checked; because
                // DoEvents processes clicks, unchecking the box or using Close or Auto ends the
                // loop after the current pass.
                do
                {
                    Application.DoEvents();
                    // Reader info is only fetched while the label still reads "No Reader"; once a
                    // name is shown it is not queried again.
                    if (lbReaderInfo.Text == "No Reader")
                    {
                        if ((fc.RFIDSelretec.GetReaderInfo(0)))
                        {
                            lbReaderInfo.Text = fc.RFIDSelretec.InfoReader[2].ToString();
                        }
                        else
                        {
                            lbReaderInfo.Text = "No Reader";
                        }
                    }
                    InfoAdd("Search...UID");
                    // Continuous mode calls GetUID, while a single read calls GetUID_Repeat; both
                    // branches otherwise log, beep and forward the UID the same way.
                    if (cbConti.Checked)
                    {
                        if ((fc.RFIDSelretec.GetUID()))
                        {
                            InfoAdd("TAG-Nr. :" + fc.RFIDSelretec.UIDNr);
                            InfoAdd(fc.RFIDSelretec.TagTyp);
                            fc.PlaySound();
                            fc.SendUIDNr(fc.RFIDSelretec.UIDNr);
                        }
                        else
                        {
                            InfoAdd("No UID found");
                            InfoAdd(fc.errortext);
                            // Only a port-parameter or timeout error triggers re-initialisation;
                            // any other error clears the flag. The non-short-circuit | evaluates
                            // both comparisons.
                            if (fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_READ_PORT_PARA | fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_TIMEOUT)
                            {
                                IsRefreshRFID = true;
                                InfoAdd("Reader = Reader Error");
                            }
                            else
                            {
                                IsRefreshRFID = false;
                            }
                            if (IsRefreshRFID == true)
                            {
                                // Added directly rather than through InfoAdd, so this line does
                                // not trigger the 1000-entry clear.
                                ListBox1.Items.Add("InitReaderUHF_USB");
                                fc.InitReaderUHF_USB();
                            }
                        }
                    }
                    else
                    {
                        if ((fc.RFIDSelretec.GetUID_Repeat()))
                        {
                            InfoAdd("TAG-Nr. :" + fc.RFIDSelretec.UIDNr);
                            InfoAdd(fc.RFIDSelretec.TagTyp);
                            fc.PlaySound();
                            fc.SendUIDNr(fc.RFIDSelretec.UIDNr);
                        }
                        else
                        {
                            InfoAdd("No UID found");
                            InfoAdd(fc.errortext);
                            if (fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_READ_PORT_PARA | fc.RFIDSelretec.LastErrorID == RFIDSelretec.FECOM_ERR_TIMEOUT)
                            {
                                IsRefreshRFID = true;
                                InfoAdd("Reader = Reader Error");
                            }
                            else
                            {
                                IsRefreshRFID = false;
                            }
                            if (IsRefreshRFID == true)
                            {
                                ListBox1.Items.Add("InitReaderUHF_USB");
                                fc.InitReaderUHF_USB();
                            }
                        }
                    }


                } while (cbConti.Checked);
            }
            finally
            {
                btReadTransponder.Enabled = true;
                btReadWriteData.Enabled = true;
                btGetVersion.Enabled = true;
            }
        }

        //Get Version
        private void btGetVersion_Click(object sender, EventArgs e)
        {
            try
            {
                btReadTransponder.Enabled = false;
                btReadWriteData.Enabled = false;
                btGetVersion.Enabled = false;

                fc.RFIDSelretec.CheckReaderCTS();
                // On success, InfoReader entries 0 to 3 are logged and entry 2 also becomes the
                // header label; on failure nothing is logged and the label is left unchanged.
                if (fc.RFIDSelretec.GetReaderInfo(0))
                {
                    lbReaderInfo.Text = fc.RFIDSelretec.InfoReader[2].ToString();
                    InfoAdd(fc.RFIDSelretec.InfoReader[0].ToString());
                    InfoAdd(fc.RFIDSelretec.InfoReader[1].ToString());
                    InfoAdd(fc.RFIDSelretec.InfoReader[2].ToString());
                    InfoAdd(fc.RFIDSelretec.InfoReader[3].ToString());
                }
            }
            finally
            {
                btReadTransponder.Enabled = true;
                btReadWriteData.Enabled = true;
                btGetVersion.Enabled = true;
            }
        }



        //Read-Write-Data
        private void btReadWriteData_Click(object sender, EventArgs e)
        {
            try
            {
                btReadTransponder.Enabled = false;
                btReadWriteData.Enabled = false;
                btGetVersion.Enabled = false;
                fc.RFIDSelretec.CheckReaderCTS();
                // Index 0 is READ. The UID is searched first, because the block routine is chosen
                // from its length.
                if (cbReadWriteBox.SelectedIndex == 0)
                {
                    InfoAdd("Search...UID");
                    if ((fc.RFIDSelretec.GetUID_Repeat()))
                    {
                        InfoAdd("TAG-Nr. :" + fc.RFIDSelretec.UIDNr);
                        InfoAdd(fc.RFIDSelretec.TagTyp);
                        fc.PlaySound();
                        // A 24-character UID uses ReadTagBlock24_UHF with 4, and a 16-character
                        // UID uses ReadTagBlock with 2. For any other length only the UID and tag
                        // type are logged.
                        if (fc.RFIDSelretec.UIDNr.Length == 24)
                        {
                            if ((fc.RFIDSelretec.ReadTagBlock24_UHF(Convert.ToByte(NumBlock.Value), 4, 0)))
                            {
                                InfoAdd(fc.RFIDSelretec.BlockDataAScII);
                                txtData.Text = fc.RFIDSelretec.BlockDataAScII;
                                InfoAdd("Read = OK");
                            }
                            else
                            {
                                InfoAdd("No Data found");
                                InfoAdd(fc.errortext);
                            }
                        }
                        if (fc.RFIDSelretec.UIDNr.Length == 16)
                        {
                            if ((fc.RFIDSelretec.ReadTagBlock(Convert.ToByte(NumBlock.Value), 2, 0)))
                            {
                                InfoAdd(fc.RFIDSelretec.BlockDataAScII);
                                txtData.Text = fc.RFIDSelretec.BlockDataAScII;
                                InfoAdd("Read = OK");
                            }
                            else
                            {
                                InfoAdd("No Data found");
                            }
                        }
                    }
                    else
                    {
                        InfoAdd("No UID found");
                    }
                }
                // Index 1 is WRITE. It is tested separately, so at most one of the two branches
                // runs for a given selection.
                if (cbReadWriteBox.SelectedIndex == 1)
                {
                    // Pads the text with spaces to eight characters and writes it back to the box,
                    // for example "AB" has length 2, so the loop runs for i = 2 to 7 and appends
                    // six spaces, giving "AB      ".
                    for (int i = txtData.Text.Length; i <= 7; i++)
                    {
                        txtData.Text = txtData.Text + " ";
                    }
                    InfoAdd("Search...UID");
                    if ((fc.RFIDSelretec.GetUID_Repeat()))
                    {
                        InfoAdd("TAG-Nr. :" + fc.RFIDSelretec.UIDNr);
                        InfoAdd(fc.RFIDSelretec.TagTyp);
                        fc.PlaySound();
                        if (fc.RFIDSelretec.UIDNr.Length == 24)
                        {
                            // The padded text is converted with ASCIIToHex before writing, using
                            // the same length-based choice of routine and the same 4 or 2 argument
                            // as the read path.
                            if ((fc.RFIDSelretec.WriteTagBlock24_UHF(Convert.ToByte(NumBlock.Value), 4, fc.RFIDSelretec.ASCIIToHex(txtData.Text), 0)))
                            {
                                InfoAdd("Write = OK");
                            }
                            else
                            {
                                InfoAdd("Write = ERROR");
                            }
                        }
                        if (fc.RFIDSelretec.UIDNr.Length == 16)
                        {
                            if ((fc.RFIDSelretec.WriteTagBlock(Convert.ToByte(NumBlock.Value), 2, fc.RFIDSelretec.ASCIIToHex(txtData.Text), 0)))
                            {
                                InfoAdd("Write = OK");
                            }
                            else
                            {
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

                btReadTransponder.Enabled = true;
                btReadWriteData.Enabled = true;
                btGetVersion.Enabled = true;
            }
        }

        private void frmUHF_Load(object sender, EventArgs e)
        {
            // Setting index 0 fires SelectedIndexChanged, which sets the button caption to "READ".
            cbReadWriteBox.SelectedIndex = 0;
        }

        private void cbReadWriteBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The button caption always mirrors the selected combo text, READ or WRITE.
            btReadWriteData.Text = cbReadWriteBox.Text;
        }

        private void ClearItem_Click(object sender, System.EventArgs e)
        {
            ListBox1.Items.Clear();
        }

        private void ExitItem_Click(object sender, System.EventArgs e)
        {
            //stop Continues
            if (cbConti.Checked == true)
            {
                // Unchecking ends a running continuous read at its next loop test, even if the
                // user then answers No.
                cbConti.Checked = false;
                InfoAdd("Stop Continues Read");
            }

            if (MessageBox.Show("Close Form ?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Stops any continuous read, then hides this form and the main form and makes the main
        /// form's tray icon visible with InitialDuration set to 0.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            if (cbConti.Checked == true)
            {
                cbConti.Checked = false;
            }
            this.Hide();
            fc.Hide();
            fc.Tray1.InitialDuration = 0;
            fc.Tray1.Visible = true;
        }

        private void txtData_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
    }
}
