/*
 * The OK handler only closes the dialog with DialogResult OK, and only once both boxes match and
 * hold 8 hex characters. The dialog itself stores nothing.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RFID_Demo
{
    /// <summary>
    /// Asks for the password of a TITAN or HITAG2 transponder: 8 hex characters, typed twice. The
    /// caller takes txtPassword1 after the dialog closes.
    /// </summary>
    public class frmPassword : System.Windows.Forms.Form
    {
        private frmMain fc;
        internal System.Windows.Forms.Label lbTagInfo;
        internal System.Windows.Forms.TextBox txtPassword1;
        internal System.Windows.Forms.TextBox txtPassword2;
        internal System.Windows.Forms.Button btOK;

        public frmPassword(frmMain fc)
        {
            InitializeComponent();
            this.fc = fc;
        }

        private void btOK_Click(object sender, System.EventArgs e)
        {
            // The mismatch is checked first. So two equal but invalid entries, such as "CAFE"
            // twice, get the hex message.
            if (txtPassword1.Text != txtPassword2.Text)
            {
                MessageBox.Show("The passwords differ");
            }
            else if (!Regex.IsMatch(txtPassword1.Text, "^[0-9A-Fa-f]{8}$"))
            {
                MessageBox.Show("The password needs 8 hex characters");
            }
            else
            {
                // The case is kept as typed. Unlike frmMifareKey, nothing is upper-cased here.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.lbTagInfo = new System.Windows.Forms.Label();
            this.txtPassword1 = new System.Windows.Forms.TextBox();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.lbTagInfo.Location = new System.Drawing.Point(8, 8);
            this.lbTagInfo.Size = new System.Drawing.Size(224, 20);
            this.txtPassword1.Location = new System.Drawing.Point(8, 36);
            this.txtPassword1.MaxLength = 8;
            this.txtPassword1.Size = new System.Drawing.Size(120, 21);
            this.txtPassword2.Location = new System.Drawing.Point(8, 64);
            this.txtPassword2.MaxLength = 8;
            this.txtPassword2.Size = new System.Drawing.Size(120, 21);
            this.btOK.Location = new System.Drawing.Point(8, 96);
            this.btOK.Size = new System.Drawing.Size(72, 24);
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            this.ClientSize = new System.Drawing.Size(240, 132);
            this.Controls.Add(this.lbTagInfo);
            this.Controls.Add(this.txtPassword1);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.btOK);
            this.Text = "Password";
        }
    }
}
