/*
 * Windows CE form that drives a low-frequency RFID reader through the main form's MyBTLF object,
 * with fc also holding the shared TagType, TagName and RFIDData values. The user picks a
 * transponder type in TagView, whose entries SetItemsToListView may narrow from the reader's
 * version text. Selecting a type stores it on fc and enables or disables the block and password
 * controls. Reading calls SelectTag once, or repeatedly while "Continues Read" stays checked, and
 * logs the results to ListBox1 through InfoAdd. Block read/write first runs a tag select, then
 * reads or writes the chosen block as hex text, and menu items change passwords, clear the log or
 * hide the form to the tray.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
namespace RFID_Demo
{
	/// <summary>
	/// Zusammenfassung für frmLF .
	/// </summary>
	public class frmLF :System.Windows. Forms.Form
	{
		/// <summary>
		/// Shows "No Reader" until the Version button replaces it with the text returned by the
		/// reader.
		/// </summary>
		internal System.Windows.Forms.Label lbReaderInfo;
		internal System.Windows.Forms.Button btReadTransponder;
		internal System.Windows.Forms.Button btGetVersion;
		/// <summary>
		/// Disposes the designer component container only when called with disposing true, then
		/// always passes the call on to the base form.
		/// </summary>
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
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLF));
            this.lbReaderInfo = new System.Windows.Forms.Label();
            this.btReadTransponder = new System.Windows.Forms.Button();
            this.btGetVersion = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MainMenu();
            this.ExitItem = new System.Windows.Forms.MenuItem();
            this.OtherItem = new System.Windows.Forms.MenuItem();
            this.ClearItem = new System.Windows.Forms.MenuItem();
            this.EventItem = new System.Windows.Forms.MenuItem();
            this.SpecialItem = new System.Windows.Forms.MenuItem();
            this.TitanPassItem = new System.Windows.Forms.MenuItem();
            this.Hitag2Item = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.cbConti = new System.Windows.Forms.CheckBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.TagView = new System.Windows.Forms.ListBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.cbReadWriteBox = new System.Windows.Forms.ComboBox();
            this.txtData = new System.Windows.Forms.TextBox();
            this.NumBlock = new System.Windows.Forms.NumericUpDown();
            this.btReadWriteData = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbReaderInfo
            // 
            this.lbReaderInfo.BackColor = System.Drawing.Color.DarkOrange;
            this.lbReaderInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbReaderInfo.ForeColor = System.Drawing.Color.White;
            this.lbReaderInfo.Location = new System.Drawing.Point(1, 0);
            this.lbReaderInfo.Name = "lbReaderInfo";
            this.lbReaderInfo.Size = new System.Drawing.Size(239, 17);
            this.lbReaderInfo.Text = "No Reader";
            // 
            // btReadTransponder
            // 
            this.btReadTransponder.BackColor = System.Drawing.Color.DarkOrange;
            this.btReadTransponder.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btReadTransponder.Location = new System.Drawing.Point(1, 82);
            this.btReadTransponder.Name = "btReadTransponder";
            this.btReadTransponder.Size = new System.Drawing.Size(164, 26);
            this.btReadTransponder.TabIndex = 30;
            this.btReadTransponder.Text = "Read Transponder";
            this.btReadTransponder.Click += new System.EventHandler(this.btReadTransponder_Click);
            // 
            // btGetVersion
            // 
            this.btGetVersion.BackColor = System.Drawing.Color.DarkOrange;
            this.btGetVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btGetVersion.Location = new System.Drawing.Point(179, 82);
            this.btGetVersion.Name = "btGetVersion";
            this.btGetVersion.Size = new System.Drawing.Size(58, 26);
            this.btGetVersion.TabIndex = 29;
            this.btGetVersion.Text = "Version";
            this.btGetVersion.Click += new System.EventHandler(this.btGetVersion_Click);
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
            this.ClearItem.Click += new System.EventHandler(this.ClearItem_Click);
            // 
            // EventItem
            // 
            this.EventItem.Text = "Show Events";
            this.EventItem.Click += new System.EventHandler(this.EventItem_Click);
            // 
            // SpecialItem
            // 
            this.SpecialItem.MenuItems.Add(this.TitanPassItem);
            this.SpecialItem.MenuItems.Add(this.Hitag2Item);
            this.SpecialItem.Text = "Special";
            // 
            // TitanPassItem
            // 
            this.TitanPassItem.Text = "TITAN - Change password";
            this.TitanPassItem.Click += new System.EventHandler(this.TitanPassItem_Click);
            // 
            // Hitag2Item
            // 
            this.Hitag2Item.Text = "HITAG 2 - Change password";
            this.Hitag2Item.Click += new System.EventHandler(this.Hitag2Item_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Auto (Hide)";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // cbConti
            // 
            this.cbConti.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.cbConti.Location = new System.Drawing.Point(112, 172);
            this.cbConti.Name = "cbConti";
            this.cbConti.Size = new System.Drawing.Size(123, 20);
            this.cbConti.TabIndex = 36;
            this.cbConti.Text = "Continues Read";
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Label1.Location = new System.Drawing.Point(1, 173);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(113, 20);
            this.Label1.Text = "Transponder-Info";
            // 
            // ListBox1
            // 
            this.ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBox1.Location = new System.Drawing.Point(2, 198);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(235, 72);
            this.ListBox1.TabIndex = 35;
            // 
            // TagView
            // 
            this.TagView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TagView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.TagView.Items.Add("Typ 0 - EM 41xx (UNIQUE) - RO");
            this.TagView.Items.Add("Typ 1 - HITAG S/HITAG 1 - RW");
            this.TagView.Items.Add("Typ 2 - FDX-B ISO 11784/5 - RO");
            this.TagView.Items.Add("Typ 3 - Q5/AT5557/ATA5567 - RW");
            this.TagView.Items.Add("Typ 4 - HDX Transponder (TI) - RW");
            this.TagView.Items.Add("Typ 5 - HITAG 2 - RW");
            this.TagView.Items.Add("Typ 6 - EM4305 - RW");
            this.TagView.Items.Add("Typ 7 - EM4450/4550 (TITAN) - RW");
            this.TagView.Location = new System.Drawing.Point(1, 18);
            this.TagView.Name = "TagView";
            this.TagView.Size = new System.Drawing.Size(236, 66);
            this.TagView.TabIndex = 28;
            this.TagView.SelectedIndexChanged += new System.EventHandler(this.TagView_SelectedIndexChanged);
            // 
            // Label3
            // 
            this.Label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Label3.Location = new System.Drawing.Point(74, 148);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(68, 20);
            this.Label3.Text = "Data(hex)";
            // 
            // Label2
            // 
            this.Label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Label2.Location = new System.Drawing.Point(135, 120);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(40, 20);
            this.Label2.Text = "Block";
            // 
            // cbReadWriteBox
            // 
            this.cbReadWriteBox.DisplayMember = "1";
            this.cbReadWriteBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.cbReadWriteBox.Items.Add("READ");
            this.cbReadWriteBox.Items.Add("WRITE");
            this.cbReadWriteBox.Location = new System.Drawing.Point(1, 116);
            this.cbReadWriteBox.Name = "cbReadWriteBox";
            this.cbReadWriteBox.Size = new System.Drawing.Size(118, 24);
            this.cbReadWriteBox.TabIndex = 50;
            this.cbReadWriteBox.SelectedIndexChanged += new System.EventHandler(this.cbReadWriteBox_SelectedIndexChanged);
            // 
            // txtData
            // 
            this.txtData.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.txtData.Location = new System.Drawing.Point(134, 145);
            this.txtData.MaxLength = 8;
            this.txtData.Name = "txtData";
            this.txtData.Size = new System.Drawing.Size(103, 23);
            this.txtData.TabIndex = 49;
            // 
            // NumBlock
            // 
            this.NumBlock.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NumBlock.Location = new System.Drawing.Point(189, 115);
            this.NumBlock.Name = "NumBlock";
            this.NumBlock.Size = new System.Drawing.Size(48, 24);
            this.NumBlock.TabIndex = 48;
            this.NumBlock.Value = new decimal(new int[] {
                            10,
                            0,
                            0,
                            0});
            // 
            // btReadWriteData
            // 
            this.btReadWriteData.BackColor = System.Drawing.Color.DarkOrange;
            this.btReadWriteData.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btReadWriteData.Location = new System.Drawing.Point(1, 146);
            this.btReadWriteData.Name = "btReadWriteData";
            this.btReadWriteData.Size = new System.Drawing.Size(71, 24);
            this.btReadWriteData.TabIndex = 47;
            this.btReadWriteData.Text = "Read";
            this.btReadWriteData.Click += new System.EventHandler(this.btReadWriteData_Click);
            // 
            // frmLF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(240, 280);
            this.Controls.Add(this.cbConti);
            this.Controls.Add(this.lbReaderInfo);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.TagView);
            this.Controls.Add(this.btGetVersion);
            this.Controls.Add(this.ListBox1);
            this.Controls.Add(this.btReadTransponder);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.btReadWriteData);
            this.Controls.Add(this.cbReadWriteBox);
            this.Controls.Add(this.NumBlock);
            this.Controls.Add(this.txtData);
            this.Controls.Add(this.Label3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.MainMenu1;
            this.Name = "frmLF";
            this.Text = "LF Reader Configuration";
            this.Load += new System.EventHandler(this.frmLF_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmLF_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion

        
        

        /// <summary>
        /// Stays null unless designer components are added, which is why Dispose checks it before
        /// use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True only while ReadTransponder is running its read through the click handler.
        /// </summary>
        public bool IsKeyAction = false;
        internal System.Windows.Forms.MainMenu MainMenu1;
        internal System.Windows.Forms.MenuItem ExitItem;
        internal System.Windows.Forms.MenuItem OtherItem;
        internal System.Windows.Forms.MenuItem ClearItem;
        internal System.Windows.Forms.MenuItem EventItem;
        
        internal System.Windows.Forms.MenuItem SpecialItem;
        internal System.Windows.Forms.MenuItem TitanPassItem;
        internal System.Windows.Forms.MenuItem Hitag2Item;
        
        
        internal System.Windows.Forms.CheckBox cbConti;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ListBox ListBox1;
        internal System.Windows.Forms.ListBox TagView;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.ComboBox cbReadWriteBox;
        internal System.Windows.Forms.TextBox txtData;
        internal System.Windows.Forms.NumericUpDown NumBlock;
        internal System.Windows.Forms.Button btReadWriteData;
        /// <summary>
        /// Main form passed to the constructor; every reader call and all shared tag state go
        /// through it, so it must not be null.
        /// </summary>
        private frmMain fc;
        private System.Windows.Forms.MenuItem menuItem1;
        public bool IsFirst = false;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="frmLF"/> class.
        /// </summary>
        /// <param name="fc">The fc.</param>
        public frmLF(frmMain fc)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            this.fc = fc;
        }
        /// <summary>
        /// Rebuilds TagView from the reader version text, and the first matching check wins:
        /// "btrw-hdx" gives types 0, 2, 4; "btrw-rw" gives 1, 3, 5, 6; "btrw-ti" gives 0, 2, 7;
        /// "PSK" in any letter case gives 0 and 8; anything else gives all nine types 0 to 8. The
        /// three "btrw" checks compare case-sensitively against Version as passed. Clearing the
        /// items also drops the selection, so a type has to be picked again afterwards.
        /// </summary>
        public void SetItemsToListView(string Version)
        {
            string  mString;
            mString = Version.ToUpper();
            
            TagView.Items.Clear ();
            if (Version.IndexOf("btrw-hdx") > 0)
            {
                TagView.Items.Add ("Typ 0 - EM 41xx (UNIQUE) - RO");
                TagView.Items.Add ("Typ 2 - FDX-B ISO 11784/5 - RO");
                TagView.Items.Add ("Typ 4 - HDX Transponder (TI) - RW");
            }
            else if (Version.IndexOf("btrw-rw") > 0)
            {
                TagView.Items.Add ("Typ 1 - HITAG S/HITAG 1 - RW");
                TagView.Items.Add ("Typ 3 - Q5/AT5557/ATA5567 - RW");
                TagView.Items.Add ("Typ 5 - HITAG 2 - RW");
                TagView.Items.Add ("Typ 6 - EM4305 - RW");
            }
            else if (Version.IndexOf("btrw-ti") > 0)
            {
                TagView.Items.Add ("Typ 0 - EM 41xx (UNIQUE) - RO");
                TagView.Items.Add ("Typ 2 - FDX-B ISO 11784/5 - RO");
                TagView.Items.Add ("Typ 7 - EM4450/4550 (TITAN) - RW");
            }
            else if(Version.ToUpper().IndexOf("PSK") > 0)
            {
                TagView.Items.Add("Typ 0 - EM 41xx (UNIQUE) - RO");
                TagView.Items.Add("Typ 8 - PSK - RO");
            }
            else 
            {
                TagView.Items.Add ("Typ 0 - EM 41xx (UNIQUE) - RO");
                TagView.Items.Add ("Typ 1 - HITAG S/HITAG 1 - RW");
                TagView.Items.Add ("Typ 2 - FDX-B ISO 11784/5 - RO");
                TagView.Items.Add ("Typ 3 - Q5/AT5557/ATA5567 - RW");
                TagView.Items.Add ("Typ 4 - HDX Transponder (TI) - RW");
                TagView.Items.Add ("Typ 5 - HITAG 2 - RW");
                TagView.Items.Add ("Typ 6 - EM4305 - RW");
                TagView.Items.Add ("Typ 7 - EM4450/4550 (TITAN) - RW");
                TagView.Items.Add ("Typ 8 - PSK - RO");
                
            }
        }

        /// <summary>
        /// Needs a selected TagView item, because it indexes TagView.Items with SelectedIndex,
        /// which throws when nothing is selected; TagView_SelectedIndexChanged checks this before
        /// calling. The type number is parsed again from the item text for each comparison.
        /// </summary>
        public void SetActiveButton()
        {
                                    
            // Types 0, 2 and 8 are listed as read-only, so the block read/write controls are
            // switched off for them; all other types get them back.
            if (GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString()) == 0 | ( GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString()) == 2 ) | (GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString()) == 8))
            {
                cbReadWriteBox.Enabled = false;
                NumBlock.Enabled = false;
                btReadWriteData.Enabled = false;
                txtData.Enabled = false;
            }
            else
            {
                cbReadWriteBox.Enabled = true;
                NumBlock.Enabled = true;
                btReadWriteData.Enabled = true;
                txtData.Enabled = true;
            }

            // Type 4 allows 16 hex characters of block data, every other type 8.
            if (GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString()) == 4)
            {
                txtData.MaxLength = 16;
            }
            else
            {
                txtData.MaxLength = 8;
            }
            //titan
            if (GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString()) == 7)
            {
                // The Special menu is on only for type 7 or type 5, and only the password item
                // that matches the type is enabled.
                SpecialItem.Enabled = true;
                TitanPassItem.Enabled = true;    
                Hitag2Item.Enabled = false;
            }
            else if (GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString()) == 5)
            {
                SpecialItem.Enabled = true;
                TitanPassItem.Enabled = false;
                Hitag2Item.Enabled = true;
            }
             else
            {
                SpecialItem.Enabled = false;
                TitanPassItem.Enabled = false;
                Hitag2Item.Enabled = false;
            }
        }

        /// <summary>
        /// Queries the reader version, shows it in the header label and also logs it.
        /// </summary>
        private void btGetVersion_Click(object sender, System.EventArgs e)
        {
            string mString = "";
           

            
            mString = fc.MyBTLF.GetVersion ();
            lbReaderInfo.Text = mString;
            InfoAdd(mString);

        }

        /// <summary>
        /// Finds the TagView position of a type number; with the "btrw-ti" list (types 0, 2, 7),
        /// value 7 returns 2. The type digit is the fifth character of each item, as in
        /// GetTagTypeFromItem. A type that is not listed also returns 0, the same result as a match
        /// at the first position.
        /// </summary>
        public int GetTagTypeIndex(int value)
        {
            int rValue = 0;
            int n = 0;
            string tmp = "";
            n = 0;
            while (!(n > (TagView.Items.Count - 1)))
            {
                tmp = TagView.Items[n].ToString();
                tmp = tmp.Substring(4, 1);
                if (value == System.Convert.ToInt32(tmp))
                {
                    rValue = n;
                    return rValue;
                }
                n = n + 1;
            }
            return rValue;
        }

        /// <summary>
        /// Reads the type number from the fifth character of an item, so "Typ 5 - HITAG 2 - RW"
        /// yields 5. Only one digit is read, and Convert.ToInt32 throws if that character is not a
        /// digit; Substring throws if the text is shorter than five characters.
        /// </summary>
        private int GetTagTypeFromItem(string value)
        {
            string tvalue = string.Empty;
            tvalue = value.Substring(4, 1);
            return System.Convert.ToInt32(tvalue);
        }
        /// <summary>
        /// Returns on the -1 index raised when the list is cleared or the selection removed.
        /// Otherwise it stores the type number and full item text on fc, puts the type on the read
        /// button caption and updates which controls are enabled.
        /// </summary>
        private void TagView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string mString = string.Empty;
            
            int n = 0;
            int i = 0;
            mString = "";
            i = TagView.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            
            fc.TagType = GetTagTypeFromItem(TagView.Items[TagView.SelectedIndex].ToString());
            fc.TagName = TagView.Items[TagView.SelectedIndex].ToString();
            
            btReadTransponder.Text = "Read Transponder (" + fc.TagType.ToString () + ")";
            SetActiveButton();
        }


    /// <summary>
    /// Runs the read through the click handler with IsKeyAction set, so trigger presses are
    /// ignored meanwhile; the flag is reset afterwards, but not if the read throws.
    /// </summary>
    public void ReadTransponder()
    {
        IsKeyAction = true;
        btReadTransponder_Click(null, null);
        IsKeyAction = false;
    }

		private void btReadTransponder_Click(object sender, System.EventArgs e)
		{
            // Takes the type from the current selection rather than from fc.TagType, so nothing is
            // read when nothing is selected.
            if (TagView.SelectedIndex < 0)
            {
                return;
            }
            fc.TagType = GetTagTypeFromItem (TagView.Items[TagView.SelectedIndex].ToString());
            // Buttons that start reader calls are disabled for the whole read and re-enabled in
            // finally, even if a reader call throws.
            try
            {
                btReadTransponder.Enabled = false;
                btReadWriteData.Enabled = false;

                btGetVersion.Enabled = false;

                if (cbConti.Checked)
                {
                    InfoAdd("Start Continues Read");
                }
                
                // The body runs at least once and repeats while cbConti stays checked. DoEvents
                // lets the form handle input meanwhile, so unchecking the box, Close or Auto
                // (Hide) can end the loop.
                do
                {
                    System.Windows.Forms.Application.DoEvents();

                        //titan
                        if (fc.TagType == 7)
                        {
                            // Type 7 has its Titan password assigned on the reader object before
                            // every select.
                            fc.MyBTLF.TitanPassword = "00000000";
                        }
                        //titan
                        fc.RFIDData = fc.MyBTLF.SelectTag(fc.TagType);
                        // IsTagSelect marks success. RFIDData then holds the tag number, which is
                        // logged, signalled with a sound and passed to fc.SendUIDNr.
                        if (fc.MyBTLF.IsTagSelect)
                        {
                            InfoAdd("TAG-Nr. :" + fc.RFIDData);
                            fc.PlaySound();
                            fc.SendUIDNr(fc.RFIDData.ToString());
                            
                        }
                        else
                        {
                            // On failure RFIDData holds a reader code. Texts containing "- 1" to
                            // "- 6" are reported as no transponder, "Error: 54" and "- 99" get
                            // their own messages, and any other code is not logged.
                            if (fc.RFIDData.IndexOf("- 1") >= 0 | (fc.RFIDData.IndexOf("- 2") >= 0) | (fc.RFIDData.IndexOf("- 3") >= 0) | (fc.RFIDData.IndexOf("- 4") >= 0) | (fc.RFIDData.IndexOf("- 5") >= 0) | (fc.RFIDData.IndexOf("- 6") >= 0))
                            {
                                InfoAdd("[" + fc.RFIDData + " ] No Transponder selected");
                            }
                            else if (fc.RFIDData == "Error: 54")
                            {
                                //titan
                                InfoAdd("[54] Not available in this firmware");

                            }
                            else if (fc.RFIDData == "- 99")
                            {
                                InfoAdd("[- 99] Reader-Error");
                            }
                        }
                  } while (cbConti.Checked);
            }
            finally
            {
                btReadTransponder.Enabled = true;
                btReadWriteData.Enabled = true;

                btGetVersion.Enabled = true;
                // Matches SetActiveButton, so the block button stays off for the read-only types
                // 0, 2 and 8, judged here by fc.TagType.
                if ((fc.TagType == 0 | fc.TagType == 2| fc.TagType == 8))
                {
                    btReadWriteData.Enabled = false;
                }
                
            }
		}
        
        /// <summary>
        /// Appends a non-empty line to the log and selects it, which scrolls the list to the newest
        /// entry. When the count reaches 1000 the whole list is emptied, so the 1000th line
        /// vanishes at once. Any exception from the list is swallowed, so logging does not
        /// interrupt a read.
        /// </summary>
        public void InfoAdd(string Value)
        {
            try
            {
                if (string.IsNullOrEmpty (Value))
                    return;
                this.ListBox1.Items.Add(Value);
                this.ListBox1.SelectedIndex = this.ListBox1.Items.Count - 1;
                if (this.ListBox1.Items.Count >= 1000)
                {
                    ListBox1.Items.Clear();
                }
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Block access first selects the tag through ReadTransponder and stops unless a type is
        /// selected and that select succeeded. With Continues Read checked, this select keeps
        /// looping until the box is unchecked.
        /// </summary>
        private void btReadWriteData_Click(object sender, System.EventArgs e)
        {
           //titan
            ReadTransponder();
            //titan
            if (TagView.SelectedIndex < 0 || fc.MyBTLF.IsTagSelect == false)
            {
                return;
            }
            try
            {
                // The mode box is locked while the block call runs, so the mode cannot change
                // mid-operation; finally unlocks it again.
                cbReadWriteBox.Enabled = false;
                //'.. Chip Lesen .....
                if (cbReadWriteBox.SelectedIndex == 0)
                {
                    // Index 0 (READ) clears the text box, then reads the block whose number comes
                    // from NumBlock; value 10 is sent as "10". Codes "- 1" and "- 2" are logged as
                    // read errors, and any reply of eight or more characters is taken as block
                    // data and copied into txtData.
                    txtData.Text = "";
                    fc.RFIDData = fc.MyBTLF.ReadTagData(fc.TagType, NumBlock.Value.ToString());
                    if (fc.RFIDData == "- 1")
                    {
                        InfoAdd("Read Error");
                    }
                    if (fc.RFIDData == "- 2")
                    {
                        InfoAdd("Read Error");
                    }
                    if (fc.RFIDData.Length >= 8)
                    {
                        InfoAdd("Tag-Data: " + fc.RFIDData);
                        txtData.Text = fc.RFIDData;
                    }
                }
                //'.. Chip Schreiben .....
                if (cbReadWriteBox.SelectedIndex == 1)
                {
                    // Index 1 (WRITE) sends txtData unchanged as the block content. The replies
                    // are tested independently: one containing "+" logs success, and one
                    // containing "Error" is translated by GetErrorText before the generic message.
                    fc.RFIDData = fc.MyBTLF.WriteTagData(fc.TagType, NumBlock.Value.ToString(), txtData.Text);
                    //titan

                    if (fc.RFIDData == "- 1")
                    {
                        InfoAdd("Write Error");
                    }
                    if (fc.RFIDData == "- 2")
                    {
                        InfoAdd("Write Error");
                    }
                    if (fc.RFIDData == "- 3")
                    {
                        InfoAdd("Block length Error");
                    }
                    if (fc.RFIDData.IndexOf("+") >= 0)
                    {
                        InfoAdd("Write OK");
                    }
                    if (fc.RFIDData.IndexOf("Error") >= 0)
                    {
                        InfoAdd(GetErrorText(fc.RFIDData.Trim()));
                        InfoAdd("Write Error");
                    }
                    //titan
                }
            }
            finally
            {
                cbReadWriteBox.Enabled = true;
            }

            return;
        }
        /// <summary>
        /// Maps reader error replies of the form "Error: n" to readable names, so "Error: 21"
        /// becomes "ERROR BAD HEX". Input must already be trimmed and match exactly, and any other
        /// text is returned unchanged.
        /// </summary>
        string GetErrorText(string Err)
        {
            string rValue = Err;
            switch (Err)
            {
                case "Error: 4":
                    rValue = "ERROR LOST HOST";
                    break;
                case "Error: 5":
                    rValue = "ERROR ONLINE";
                    break;
                case "Error: 6":
                    rValue = "ERROR NUMBER EXPECTED";
                    break;
                case "Error: 7":
                    rValue = "ERROR STACK OVERFLOW";
                    break;
                case "Error: 8":
                    rValue = "ERROR NOT IMPLEMENTED";
                    break;
                case "Error: 9":
                    rValue = "ERROR SYNTAX";
                    break;
                case "Error: 10":
                    rValue = "ERROR SWALLOW";
                    break;
                case "Error: 12":
                    rValue = "ERROR MISPLACED STATEMENT";
                    break;
                case "Error: 14":
                    rValue = "ERROR TERM SYNTAX";
                    break;
                case "Error: 15":
                    rValue = "ERROR TERM SYNTAX2";
                    break;
                case "Error: 16":
                    rValue = "ERROR AFTER NOISE";
                    break;
                case "Error: 17":
                    rValue = "ERROR INVALID ARGUMENT";
                    break;
                case "Error: 18":
                    rValue = "ERROR NO DATA";
                    break;
                case "Error: 21":
                    rValue = "ERROR BAD HEX";
                    break;
                case "Error: 22":
                    rValue = "ERROR BAD CHAR";
                    break;
                case "Error: 23":
                    rValue = "ERROR UPPER CASE";
                    break;
                case "Error: 32":
                    rValue = "ERROR DATASTACK OVERFLOW";
                    break;
                case "Error: 33":
                    rValue = "ERROR DATASTACK UNDERFLOW";
                    break;
                case "Error: 34":
                    rValue = "ERROR ONLY COMPILATION";
                    break;
                case "Error: 35":
                    rValue = "ERROR INVALID FUNCNAME";
                    break;
                case "Error: 36":
                    rValue = "ERROR UNDEFINED FUNCTION";
                    break;
                case "Error: 37":
                    rValue = "ERROR UNDEFINED MAIN";
                    break;
                case "Error: 38":
                    rValue = "ERROR ALREADY DEFINED";
                    break;
                case "Error: 39":
                    rValue = "ERROR OUT OF MEMORY";
                    break;
                case "Error: 40":
                    rValue = "ERROR PROG COMMAND";
                    break;
                case "Error: 42":
                    rValue = "ERROR INCOMPLETE DEFINITION";
                    break;
                case "Error: 54":
                    rValue = "ERROR NO COMMAND";
                    break;
                case "Error: 61":
                    rValue = "ERROR NO STRING";
                    break;
                case "Error: 63":
                    rValue = "ERROR ANCIENT HARDWARE";
                    break;
                case "Error: 73":
                    rValue = "ERROR OEM COMMAND";
                    break;
                case "Error: 76":
                    rValue = "ERROR BITLENGHT NOT SUPPORTED";
                    break;
                case "Error: 77":
                    rValue = "ERROR MODULATION NOT SUPPORTED";
                    break;
                case "Error: 78":
                    rValue = "ERROR DECODING NOT SUPPORTED";
                    break;
                default:
                    break;
            }
            return rValue;
        }

        #region menu

        #region exit
        /// <summary>
        /// Stops a continuous read before asking, so a running loop ends even if the user answers
        /// No.
        /// </summary>
        private void ExitItem_Click(object sender, System.EventArgs e)
        {
            if (cbConti.Checked)
            {
                cbConti.Checked = false;
                InfoAdd("Stop Continues Read");
            }
            if (MessageBox.Show("Close Form ?", this.Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// Keeps the block button caption equal to the selected mode, READ or WRITE.
        /// </summary>
        private void cbReadWriteBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            btReadWriteData.Text = cbReadWriteBox.Text;
        }

        #region Titan
        /// <summary>
        /// Opens the password dialog with both fields preset to the current Titan password and the
        /// selected tag name. After the modal dialog closes, the first field's text is stored
        /// whatever result the dialog returned, and then the dialog is disposed.
        /// </summary>
        private void TitanPassItem_Click(object sender, System.EventArgs e)
        {
            frmPassword mfrmPassword = new frmPassword (fc);
            mfrmPassword.txtPassword1.Text = fc.MyBTLF.TitanPassword;
            mfrmPassword.txtPassword2.Text = fc.MyBTLF.TitanPassword;
            mfrmPassword.lbTagInfo.Text = fc.TagName;
            mfrmPassword.ShowDialog ();
            fc.MyBTLF.TitanPassword = mfrmPassword.txtPassword1.Text;
           
            
            if (!(mfrmPassword is null))
            {
                mfrmPassword.Dispose ();
                mfrmPassword = null;
            }
        }
        #endregion

        #region hitag 2
        /// <summary>
        /// Same flow as the Titan item, but it reads and stores the HITAG 2 password.
        /// </summary>
        private void Hitag2Item_Click(object sender, System.EventArgs e)
        {
            frmPassword mfrmPassword = new frmPassword (fc);
            mfrmPassword.txtPassword1.Text = fc.MyBTLF.Hitag2Password;
            mfrmPassword.txtPassword2.Text = fc.MyBTLF.Hitag2Password;
            mfrmPassword.lbTagInfo.Text = fc.TagName;
            mfrmPassword.ShowDialog ();
            fc.MyBTLF.Hitag2Password = mfrmPassword.txtPassword1.Text;
           
            if (!(mfrmPassword is null))
            {
                mfrmPassword.Dispose ();
                mfrmPassword = null;
            }
        }
        #endregion

        #region other
        private void ClearItem_Click(object sender, System.EventArgs e)
        {
            ListBox1.Items.Clear();
        }

        private void EventItem_Click(object sender, System.EventArgs e)
        {
            EventItem.Checked = !EventItem.Checked;
        }
        #endregion

        #endregion
        #region keys

        private void frmLF_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Setting READ here also fires cbReadWriteBox_SelectedIndexChanged, so the block button
        /// starts with the caption READ.
        /// </summary>
        private void frmLF_Load(object sender, System.EventArgs e)
        {
            cbReadWriteBox.SelectedIndex = 0;
            
        }
        
         #endregion

        /// <summary>
        /// Unchecks Continues Read so a running read loop ends, then hides this form and the main
        /// form and shows the tray icon with InitialDuration 0.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            if (cbConti.Checked == true)
            {
                cbConti.Checked = false;
            }
            Hide();
            fc.Hide();
            
            fc.Tray1.InitialDuration = 0;
            fc.Tray1.Visible = true;
        }

    }
}
