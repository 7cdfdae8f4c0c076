/*
 * btOK_Click accepts the key only when it is exactly 12 hex characters. It then stores the key
 * upper-cased on the main form's RFIDSelretec and closes with OK. Otherwise it shows a message and
 * the dialog stays open.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RFID_Demo
{
    /// <summary>
    /// Asks for the ISO 14443 (Mifare) key: 12 hex characters. OK stores it into
    /// fc.RFIDSelretec.MifareKey, since the caller does not read txtKey back.
    /// </summary>
    public class frmMifareKey : System.Windows.Forms.Form
    {
        private frmMain fc;
        internal System.Windows.Forms.Label lbTagInfo;
        internal System.Windows.Forms.TextBox txtKey;
        internal System.Windows.Forms.Button btOK;

        public frmMifareKey(frmMain fc)
        {
            InitializeComponent();
            this.fc = fc;
        }

        private void btOK_Click(object sender, System.EventArgs e)
        {
            // MaxLength only caps typing at 12. The regex also rejects shorter or non-hex input,
            // such as a 10-character "A1B2C3D4E5".
            if (!Regex.IsMatch(txtKey.Text, "^[0-9A-Fa-f]{12}$"))
            {
                MessageBox.Show("The key needs 12 hex characters");
                return;
            }
            fc.RFIDSelretec.MifareKey = txtKey.Text.ToUpper();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lbTagInfo = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.lbTagInfo.Location = new System.Drawing.Point(8, 8);
            this.lbTagInfo.Size = new System.Drawing.Size(224, 20);
            this.txtKey.Location = new System.Drawing.Point(8, 36);
            this.txtKey.MaxLength = 12;
            this.txtKey.Size = new System.Drawing.Size(120, 21);
            this.btOK.Location = new System.Drawing.Point(8, 68);
            this.btOK.Size = new System.Drawing.Size(72, 24);
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            this.ClientSize = new System.Drawing.Size(240, 104);
            this.Controls.Add(this.lbTagInfo);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btOK);
            this.Text = "Mifare Key";
        }
    }
}
