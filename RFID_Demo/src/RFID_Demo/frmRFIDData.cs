/*
 * Lets a user read an RFID tag, view and edit the tblDaten record kept for it, and write the
 * edited text back to both the tag and the table. A read picks the reader path from fc.Reader_Typ,
 * puts the tag number in txtBox1 and block data in txtBox2, then looks the tag up and sets
 * DBStatus to "AddNew" or "Edit". A write pads txtBox2 to the block size, sends it to the tag, and
 * saves all five boxes through the conn_bar, cmd_bar, rs_bar and ds_bar members reached through
 * fc, choosing insert or update from DBStatus. ButtonActive switches the buttons between idle,
 * tag-loaded and disabled states.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;

namespace RFID_Demo
{
	public class frmRFIDData : System.Windows.Forms.Form
	{
		#region Private Const
		/// <summary>
		/// Ends in a space because WriteDataToDataBase appends a WHERE clause on VarField1; the
		/// parameter names match those in InsertSql.
		/// </summary>
		private const string UpdateSql = "UPDATE [tblDaten] SET [VarField1] = @p1, [VarField2] = @p2, [VarField3] = @p3, [VarField4] = @p4, [VarField5] = @p5 ";
		private const string InsertSql = "INSERT INTO [tblDaten] ([VarField1], [VarField2], [VarField3], [VarField4], [VarField5]) VALUES (@p1, @p2, @p3, @p4, @p5)";
		#endregion
		private frmMain fc;
		/// <summary>
		/// Holds "AddNew" or "Edit", set by GetDataFromDatabase after a read and tested by
		/// WriteDataToDataBase, so a read must come before a write.
		/// </summary>
		private string DBStatus;
		private System.DateTime thisDate;
		#region Public Variable
		/// <summary>
		/// Shown in lbInfo1 at the start of each read, and wrapped as "No ... found" when no tag
		/// answers.
		/// </summary>
		public string TagInfo;
		public frmData frmDataDlg;
		#endregion
		#region Form Init

		internal System.Windows.Forms.MenuItem DataItem;
		#region Windows Form Designer generated code
		internal System.Windows.Forms.Label lbReaderInfo;
		internal System.Windows.Forms.Button btWrite;
		internal System.Windows.Forms.Button btCancel;
		internal System.Windows.Forms.Button btReadTag;
		internal System.Windows.Forms.MainMenu MainMenu1;
		internal System.Windows.Forms.MenuItem ExitItem;
		internal System.Windows.Forms.Label lbInfo5;
		internal System.Windows.Forms.Label lbInfo1;
		internal System.Windows.Forms.Label lbInfo4;
		internal System.Windows.Forms.Label lbInfo3;
		internal System.Windows.Forms.Label lbInfo2;
		internal System.Windows.Forms.TextBox txtBox5;
		internal System.Windows.Forms.TextBox txtBox1;
		internal System.Windows.Forms.TextBox txtBox4;
		internal System.Windows.Forms.TextBox txtBox3;
		internal System.Windows.Forms.TextBox txtBox2;

		#endregion

		private System.Windows.Forms.MenuItem menuItem1;

		#region Private Variable

		private System.ComponentModel.IContainer components = null;
		#endregion

		public frmRFIDData(frmMain fc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.fc = fc;			
		}

		private void ExitItem_Click(object sender, System.EventArgs e)
		{
			DialogResult z;

			z = MessageBox.Show("Close Form ?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if (z == DialogResult.Yes)
			{
				this.Close();
			}

		}

		#endregion

		#region Data LabelEx

		/// <summary>
		/// Reopens the connection, counts the rows and, only if there are any, fills ds_bar with
		/// the whole table and binds it to the grid. SC(0) runs before ShowDialog, because the
		/// dialog blocks until the user closes it. If the connection does not open, no dialog is
		/// shown.
		/// </summary>
		private void DataItem_Click(object sender, System.EventArgs e)
		{
			int RecCount = 0;
			frmData frmDataDlg = new frmData(fc);
			
			fc.CloseConnection();
			fc.OpenConnection();
			if (fc.conn_bar.State == ConnectionState.Open)
			{
				fc.SC(1);
				frmDataDlg.DataGrid1.DataSource = null;
				RecCount = fc.GetRecordCount();
				frmDataDlg.CountLabel1.Text = RecCount.ToString();
				frmDataDlg.LabelI1.Text = "Data:";
				if (RecCount > 0)
				{
					fc.cmd_bar.CommandText = "Select * from tblDaten";
					fc.rs_bar.SelectCommand = fc.cmd_bar;
					// Clearing first stops rows from an earlier single-tag query from mixing with
					// the full table.
					fc.ds_bar.Clear();
					fc.rs_bar.Fill(fc.ds_bar, "tblDaten");
					frmDataDlg.DataGrid1.ColumnHeadersVisible = true;
					frmDataDlg.DataGrid1.DataSource = fc.ds_bar.Tables["tblDaten"];
				}
		
				fc.SC(0);
				
				frmDataDlg.ShowDialog();
				
				if (frmDataDlg != null)
				{
					frmDataDlg.Dispose();
					frmDataDlg = null;
				}
			}
		}
		#endregion

		#region Find TAG in DataTable
		/// <summary>
		/// Doubles each apostrophe so the value can sit inside a quoted SQL or DataTable.Select
		/// literal, e.g. a'b becomes a''b; null becomes an empty string.
		/// </summary>
		private static string QuoteValue(string value)
		{
			return value == null ? string.Empty : value.Replace("'", "''");
		}

		/// <summary>
		/// Loads the rows whose VarField1 equals TagNr into ds_bar and copies the first match into
		/// the boxes, returning true when at least one row was found. The connection is closed only
		/// on a match; with no match it is left open.
		/// </summary>
		private bool FindTAGInTable(string TagNr)
		{
			bool Find = false;
			string SQL_Cmd_Text = string.Empty;
			System.DateTime thisDate = System.DateTime.Now;
			int RecCount = 0;

			fc.CloseConnection();
			fc.OpenConnection();
			if (fc.conn_bar.State == ConnectionState.Open)
			{
				SQL_Cmd_Text = "SELECT * FROM tblDaten WHERE VarField1 = '" + QuoteValue(TagNr) + "'";
				fc.cmd_bar.CommandText = SQL_Cmd_Text;
				fc.rs_bar.SelectCommand = fc.cmd_bar;
				fc.ds_bar.Clear();
				RecCount = fc.rs_bar.Fill(fc.ds_bar, "tblDaten");
				if (RecCount > 0)
				{
					DataRow thisRow = fc.ds_bar.Tables["tblDaten"].NewRow();
					thisRow = fc.ds_bar.Tables["tblDaten"].Select("VarField1='" + QuoteValue(TagNr) + "'")[0];
					Find = true;
					// For TagType 1 or 3, txtBox2 keeps the text just read from the tag by
					// ReadTagDataLF; for other types the stored value replaces it.
					if (!(fc.TagType == 1 || fc.TagType == 3)) txtBox2.Text = thisRow["VarField2"].ToString();
					txtBox3.Text = thisRow["VarField3"].ToString();
					txtBox4.Text = thisRow["VarField4"].ToString();
					txtBox5.Text = thisRow["VarField5"].ToString();
					thisRow = null;
					fc.CloseConnection();			
				}
			}
			return Find;
		}
		#endregion

		#region Read TAG-Data

		/// <summary>
		/// Reads the UHF block into txtBox2, or puts an empty string there when the read fails.
		/// </summary>
		private bool ReadTagDataUHF()
		{
			string strBlockData = string.Empty;
			bool function_return_value = false;
			strBlockData = "";

			if ((fc.RFIDSelretec.ReadTagBlock24_UHF(3, 4, 0)))
			{
                strBlockData = fc.RFIDSelretec.BlockDataAScII;
			}
			txtBox2.Text = strBlockData;
			return function_return_value;
		}


		/// <summary>
		/// HF_Reader_Typ 0 uses ReadTagBlock, HF_Reader_Typ 1 selects the tag and sets its key
		/// before ReadMifare; any other value, or a failed read, leaves txtBox2 empty.
		/// </summary>
		private bool ReadTagDataHF()
		{
			string strBlockData = string.Empty;
			bool function_return_value = false;
			strBlockData = "";
			if (fc.HF_Reader_Typ == 0)
			{
				if (fc.RFIDSelretec.ReadTagBlock(10, 2, 0))
				{
                    strBlockData = fc.RFIDSelretec.BlockDataAScII;
				}
			}
			if (fc.HF_Reader_Typ == 1)
			{
				fc.RFIDSelretec.SelectMifare();
				fc.RFIDSelretec.SetKeyMifare(2);
				if (fc.RFIDSelretec.ReadMifare(2, 1, 0))
				{
					strBlockData = fc.RFIDSelretec.BlockDataAScII;
				}
			}
			txtBox2.Text = strBlockData;
			return function_return_value;

		}

		/// <summary>
		/// TagType 1, 3 and 7 each read the "10" and "11" blocks, join them only when both have at
		/// least 8 characters, and convert the hex to text for txtBox2; the result is true only in
		/// that case. TagType 2 and any other value leave txtBox2 unchanged and return false.
		/// </summary>
		private bool ReadTagDataLF()
		{
			string strBlockData = "";
			bool function_return_value = false;
			string sReadData1 = "";
			string sReadData2 = "";
			switch (fc.TagType)
			{
				case 1:
					sReadData1 = fc.MyBTLF.ReadTagData(fc.TagType, "10");
					sReadData2 = fc.MyBTLF.ReadTagData(fc.TagType, "11");
					if (sReadData1.Length >= 8 & sReadData2.Length >= 8)
					{
						strBlockData = sReadData1 + sReadData2;
						function_return_value = true;
					}
					// When either block was too short, strBlockData is still the empty string here
					// and is converted and shown as such.
					strBlockData = fc.MyBTLF.HexToASCII(strBlockData);
					txtBox2.Text = strBlockData;
					break;
				case 3:
					sReadData1 = fc.MyBTLF.ReadTagData(fc.TagType, "10");
					sReadData2 = fc.MyBTLF.ReadTagData(fc.TagType, "11");
					if (sReadData1.Length >= 8 & sReadData2.Length >= 8)
					{
						strBlockData = sReadData1 + sReadData2;
						function_return_value = true;
					}
					strBlockData = fc.MyBTLF.HexToASCII(strBlockData);
					txtBox2.Text = strBlockData;
					break;
				case 7:
					sReadData1 = fc.MyBTLF.ReadTagData(fc.TagType, "10");
					sReadData2 = fc.MyBTLF.ReadTagData(fc.TagType, "11");
					if (sReadData1.Length >= 8 & sReadData2.Length >= 8)
					{
						strBlockData = sReadData1 + sReadData2;
						function_return_value = true;
					}
					strBlockData = fc.MyBTLF.HexToASCII(strBlockData);
					txtBox2.Text = strBlockData;
					break;
				case 2:
					break;
			}
			return function_return_value;

		}
		#endregion

		#region Write TAG-Data
		/// <summary>
		/// Text longer than the block size leaves the length check false, so nothing is written and
		/// false is returned.
		/// </summary>
		private bool WriteTagDataHF()
		{
			bool function_return_value = false;
			string strBlockData = string.Empty;
			int i = 0;
			strBlockData = txtBox2.Text;

			if (fc.HF_Reader_Typ == 1)
			{
				i = strBlockData.Length;
				// Pads the text with spaces to 16 characters, the size of a Mifare block, so a full
				// block is always written. For example, "AB" becomes "AB" plus fourteen spaces.
				for (; i <= 15; i++)
				{
					strBlockData += " ";
				}
				if (strBlockData.Length == 16)
				{
					fc.RFIDSelretec.SelectMifare();
					fc.RFIDSelretec.SetKeyMifare(2);
					function_return_value = fc.RFIDSelretec.WriteMifare(2, 1, strBlockData, 0);
				}

			}
			else
			{
				i = strBlockData.Length;
				// Pads to 8 characters: "AB" gains six spaces. Exactly 8 characters are converted
				// to hex and written to the block.
				for (; i <= 7; i++)
				{
					strBlockData += " ";
				}
				if (strBlockData.Length == 8)
				{
                    function_return_value = fc.RFIDSelretec.WriteTagBlock(10, 2, fc.RFIDSelretec.ASCIIToHex(strBlockData), 0);
				}
			}
			return function_return_value;
		}

		
		/// <summary>
		/// Same 8-character padding and length rule as the non-16 HF path, then a single UHF block
		/// write; returns the reader's result.
		/// </summary>
		private bool WriteTagDataUHF()
		{
			bool function_return_value = false;
			string strBlockData = string.Empty;
			int i = 0;
			strBlockData = txtBox2.Text;


			i = strBlockData.Length;
			for (; i <= 7; i++)
			{
				strBlockData += " ";
			}
			if (strBlockData.Length == 8)
			{
                function_return_value = fc.RFIDSelretec.WriteTagBlock24_UHF(3, 4, fc.RFIDSelretec.ASCIIToHex(strBlockData), 0);
			}
			return function_return_value;
		}

		
		/// <summary>
		/// TagType 1, 3 and 7 pad txtBox2 to 8 characters, convert it to hex and, when the hex is
		/// 16 characters long, write its first 8 to block "10" and its last 8 to block "11". The
		/// result is true only if both writes return "+", so TagType 2, other types or a skipped
		/// write give false.
		/// </summary>
		private bool WriteTagDataLF()
		{
			string strBlockData = null;
			bool function_return_value = false;
			string sWriteData1 = string.Empty;
			string sWriteData2 = string.Empty;
			int i = 0;

			switch (fc.TagType)
			{
				case 1:
					strBlockData = txtBox2.Text;
					i = strBlockData.Length;
					for (; i <= 7; i++)
					{
						strBlockData += " ";
					}
					strBlockData = fc.MyBTLF.ASCIIToHex(strBlockData);
					if (strBlockData.Length == 16)
					{
						sWriteData1 = fc.MyBTLF.WriteTagData(fc.TagType, "10", strBlockData.Substring(0, 8));
						sWriteData2 = fc.MyBTLF.WriteTagData(fc.TagType, "11", strBlockData.Substring(8, 8));
					}
					break;

				case 3:
					strBlockData = txtBox2.Text;
					i = strBlockData.Length;
					for (; i <= 7; i++)
					{
						strBlockData += " ";
					}
					strBlockData = fc.MyBTLF.ASCIIToHex(strBlockData);
					if (strBlockData.Length == 16)
					{
						sWriteData1 = fc.MyBTLF.WriteTagData(fc.TagType, "10", strBlockData.Substring(0, 8));
						sWriteData2 = fc.MyBTLF.WriteTagData(fc.TagType, "11", strBlockData.Substring(8, 8));
					}
					break;

				case 7:
					strBlockData = txtBox2.Text;
					i = strBlockData.Length;
					for (; i <= 7; i++)
					{
						strBlockData += " ";
					}
					strBlockData = fc.MyBTLF.ASCIIToHex(strBlockData);
					if (strBlockData.Length == 16)
					{
						sWriteData1 = fc.MyBTLF.WriteTagData(fc.TagType, "10", strBlockData.Substring(0, 8));
						sWriteData2 = fc.MyBTLF.WriteTagData(fc.TagType, "11", strBlockData.Substring(8, 8));
					}
					break;
				case 2:
					{
						break;
					} 

			}
			function_return_value = ((sWriteData1 == "+" & sWriteData2 == "+") ? true : false);
			return function_return_value;
		}

		#endregion

		#region Data-Base
		/// <summary>
		/// Returns false when the connection cannot be opened, or when editing and no row matches
		/// TagNr; otherwise returns true after rs_bar.Update.
		/// </summary>
		private bool WriteDataToDataBase(string TagNr)
		{
			string ID = TagNr;
			bool UpdateStatus = false;
			System.DateTime thisDate = System.DateTime.Now;
			int NumRecords = 0;
			bool function_return_value = false;

			// True means the tag had no row on the last read, so a new row is added and saved
			// through InsertCommand.
			UpdateStatus = DBStatus == "AddNew";
		
			fc.CloseConnection();
			fc.OpenConnection();
											
			if (fc.conn_bar.State != ConnectionState.Open)
			{
				fc.CloseConnection();
				return function_return_value;
			}

			fc.cmd_bar.CommandText = "SELECT * FROM tblDaten WHERE VarField1 = '" + QuoteValue(TagNr) + "'";
			fc.rs_bar.SelectCommand = fc.cmd_bar;

			// The builder supplies InsertCommand from the SELECT above. UpdateCommand reuses a
			// builder insert command with its text swapped for UpdateSql, so UpdateSql must keep
			// @p1 to @p5 in the same column order.
			SqlCeCommandBuilder bld = new SqlCeCommandBuilder(fc.rs_bar);
			fc.rs_bar.InsertCommand = bld.GetInsertCommand();
			fc.rs_bar.UpdateCommand = bld.GetInsertCommand();
			fc.rs_bar.UpdateCommand.CommandText = UpdateSql + " WHERE ([VarField1] = '" + QuoteValue(TagNr) + "')";

			fc.ds_bar.Clear();
			// Filling before Update lets the adapter see row states: the added row goes through
			// InsertCommand and an edited row through UpdateCommand.
			NumRecords = fc.rs_bar.Fill(fc.ds_bar, "tblDaten");
			if (UpdateStatus == false)
			{
				if (NumRecords == 0)
				{
					fc.CloseConnection();					
					return function_return_value;
				}
			}
			DataRow OneRow = fc.ds_bar.Tables["tblDaten"].NewRow();
			if (UpdateStatus == false)
			{
				// In edit mode the first matching row is changed in place instead of the new row.
				OneRow = fc.ds_bar.Tables["tblDaten"].Select("VarField1='" + QuoteValue(TagNr) + "'")[0];
			}

			// Overwrites the date set for a new record with the time of this save, so VarField5
			// stores the save time.
			txtBox5.Text = thisDate.ToShortTimeString();

			OneRow["VarField1"] = ID;
			OneRow["VarField2"] = txtBox2.Text;
			OneRow["VarField3"] = txtBox3.Text;
			OneRow["VarField4"] = txtBox4.Text;
			OneRow["VarField5"] = txtBox5.Text;
			if (UpdateStatus == true)
			{
				fc.ds_bar.Tables["tblDaten"].Rows.Add(OneRow);
			}

			fc.rs_bar.Update(fc.ds_bar, "tblDaten");

			OneRow = null;
			bld.Dispose();
			bld = null;

			return true;
		}

		/// <summary>
		/// Must run after the tag number is known; its DBStatus choice decides whether the next
		/// write inserts or updates. A new record starts with today's date in txtBox5.
		/// </summary>
		private void GetDataFromDatabase(string TagNr)
		{
			if (FindTAGInTable(TagNr) == false)
			{
				DBStatus = "AddNew";
				thisDate = System.DateTime.Today;
				txtBox5.Text = thisDate.ToShortDateString();
			}
			else
			{
				DBStatus = "Edit";
			}
		}

		#endregion
		#region Button Actions

		/// <summary>
		/// Only Reader_Typ 1, 2 and 3 are handled; any other value leaves the form unchanged. SC(1)
		/// is paired with SC(0) in the finally block, so the second call runs even if a reader call
		/// throws.
		/// </summary>
		private void btReadTag_Click(object sender, System.EventArgs e)
		{
			string TagNr = string.Empty;
			try
			{
				fc.SC(1);

				lbInfo1.Text = TagInfo;
				// Refresh repaints the label now, before the blocking reader call.
				lbInfo1.Refresh();
				if (fc.Reader_Typ == 1)
				{
					TagNr = fc.MyBTLF.SelectTag(fc.TagType);
					if (fc.MyBTLF.IsTagSelect == true)
					{
						fc.PlaySound();
						TextBoxActive (true);
						txtBox1.Text = TagNr;
						ButtonActive (2);
						// The tag data is read before the database lookup so that FindTAGInTable
						// can keep it in txtBox2 for TagType 1 and 3.
						ReadTagDataLF();
						GetDataFromDatabase(TagNr);						
						txtBox2.Focus();
					}
					else
					{
						TextBoxActive (false);
						txtBox1.Text = "No Tag found";
						ButtonActive (1);
						lbInfo1.Text = "No " + lbInfo1.Text + " found";
						lbInfo1.Refresh();
					}
				}

				if (fc.Reader_Typ == 2)
				{
					fc.RFIDSelretec.CheckReaderCTS();
					if (fc.RFIDSelretec.GetUID_Repeat() == true)
					{
						fc.PlaySound();
						TagNr = fc.RFIDSelretec.UIDNr;
						TextBoxActive (true);
						txtBox1.Text = TagNr;
						ButtonActive (2);
						ReadTagDataHF();
						GetDataFromDatabase(TagNr);						
						txtBox2.Focus();
					}
					else
					{
						TextBoxActive (false);
						txtBox1.Text = "No Tag found";
						ButtonActive (1);
						lbInfo1.Text = "No " + lbInfo1.Text + " found";
						lbInfo1.Refresh();
					}
				}
				if (fc.Reader_Typ == 3)
				{
					fc.RFIDSelretec.CheckReaderCTS();
					if (fc.RFIDSelretec.GetUID_Repeat() == true)
					{
						fc.PlaySound();
						TagNr = fc.RFIDSelretec.UIDNr;
						TextBoxActive (true);
						txtBox1.Text = TagNr;
						ButtonActive (2);
						ReadTagDataUHF();
						GetDataFromDatabase(TagNr);						
						txtBox2.Focus();
					}
					else
					{
						TextBoxActive (false);
						txtBox1.Text = "No Tag found";
						ButtonActive (1);
						lbInfo1.Text = "No " + lbInfo1.Text + " found";
						lbInfo1.Refresh();
					}
				}

			}
			
			finally
			{
				fc.SC(0);
			}
		}

		/// <summary>
		/// Closes the shared connection when the form closes, including through the confirmed Close
		/// menu item.
		/// </summary>
		private void frmRFIDData_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			fc.CloseConnection();
		}

		/// <summary>
		/// All buttons start disabled; read and the Data menu are enabled only if the reader
		/// matching Reader_Typ reports itself active.
		/// </summary>
		private void frmRFIDData_Load(object sender, System.EventArgs e)
		{
			TextBoxActive (false);
			ButtonActive(0);
			if (fc.Reader_Typ == 1)
			{
				if (fc.MyBTLF.Active == true)
				{
					this.btReadTag.Enabled = true;
					this.btWrite.Enabled = false;
					this.btCancel.Enabled = false;
					ButtonActive (1);
				}
			}
			if (fc.Reader_Typ == 2)
			{
				if (fc.RFIDSelretec.IsActive == true)
				{
					btReadTag.Enabled = true;
					btWrite.Enabled = false;
					btCancel.Enabled = false;
					ButtonActive (1);
				}
			}
			if (fc.Reader_Typ == 3)
			{
				if (fc.RFIDSelretec.IsActive == true)
				{
					btReadTag.Enabled = true;
					btWrite.Enabled = false;
					btCancel.Enabled = false;
					ButtonActive (1);
				}
			}

		}

		#endregion

		#region Functions

		/// <summary>
		/// 0 disables everything, 1 is the idle state where only read and Data are enabled, 2 is
		/// the tag-loaded state with Write and Cancel enabled, and 3 enables all. Case 2 leaves
		/// DataItem as it was.
		/// </summary>
		private void ButtonActive(int Index)
		{
			switch (Index)
			{
				case 0:
					this.btReadTag.Enabled = false;
					this.btCancel.Enabled = false;
					this.btWrite.Enabled = false;
					this.DataItem.Enabled = false;
					break;

				case 1:
					this.btReadTag.Enabled = true;
					this.btCancel.Enabled = false;
					this.btWrite.Enabled = false;
					this.DataItem.Enabled = true;
					break;

				case 2:
					this.btReadTag.Enabled = false;
					this.btCancel.Enabled = true;
					this.btWrite.Enabled = true;
					break;

				case 3:
					this.btReadTag.Enabled = true;
					this.btCancel.Enabled = true;
					this.btWrite.Enabled = true;
					this.DataItem.Enabled = true;
					break;
			}
		}


		private void TextBoxActive(bool Active)
		{
			txtBox1.Enabled = Active;
			txtBox2.Enabled = Active;
			txtBox3.Enabled = Active;
			txtBox4.Enabled = Active;
			txtBox5.Enabled = Active;
		}
		#endregion
		#region Cancel
		/// <summary>
		/// Returns to the idle state without clearing the boxes; the next read overwrites them.
		/// </summary>
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			fc.CloseConnection();
			TextBoxActive (false);
			ButtonActive (1);
		}

		private void ClearTextBoxes()
		{
			txtBox1.Text = "";
			txtBox2.Text = "";
			txtBox3.Text = "";
			txtBox4.Text = "";
			txtBox5.Text = "";
		}
        #endregion

		#region btWrite
		/// <summary>
		/// TagNr comes from txtBox1, filled by the last successful read. The tag is written first,
		/// then the database row, whatever the tag write returned. The boxes are cleared only after
		/// WriteDataToDataBase, because it reads them.
		/// </summary>
		private void btWrite_Click(object sender, System.EventArgs e)
		{
			string TagNr = string.Empty;
			try
			{
				// Disabled first so a second tap cannot start another write while this one runs;
				// ButtonActive(1) keeps it disabled afterwards.
				btWrite.Enabled = false;
				fc.SC(1);
				TagNr = txtBox1.Text;
				if (fc.Reader_Typ == 1)
				{
					WriteTagDataLF();					
					WriteDataToDataBase(TagNr);					
					ClearTextBoxes();					
					TextBoxActive (false);
					ButtonActive (1);
					fc.PlaySound();
				}
				if (fc.Reader_Typ == 2)
				{
					fc.RFIDSelretec.CheckReaderCTS();
					WriteTagDataHF();
					WriteDataToDataBase (TagNr);					
					ClearTextBoxes();					
					TextBoxActive (false);
					ButtonActive (1);
					fc.PlaySound();
				}
				if (fc.Reader_Typ == 3)
				{
					fc.RFIDSelretec.CheckReaderCTS();
					WriteTagDataUHF();
					WriteDataToDataBase (TagNr);					
					ClearTextBoxes();					
					TextBoxActive (false);
					ButtonActive (1);
					fc.PlaySound();
				}
			}
			finally
			{
				fc.SC(0);

			}
		}
        #endregion
		#region Dispose Form
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region MenuItem init
		/// <summary>
		/// Builds the layout. txtBox2's MaxLength of 8 matches the 8-character block that
		/// WriteTagDataLF, WriteTagDataUHF and the non-16 HF path accept, and txtBox1 and txtBox5
		/// are read-only because their contents come from the reader and the save time.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRFIDData));
			this.lbReaderInfo = new System.Windows.Forms.Label();
			this.btWrite = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.btReadTag = new System.Windows.Forms.Button();
			this.DataItem = new System.Windows.Forms.MenuItem();
			this.MainMenu1 = new System.Windows.Forms.MainMenu();
			this.ExitItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.lbInfo5 = new System.Windows.Forms.Label();
			this.lbInfo1 = new System.Windows.Forms.Label();
			this.lbInfo4 = new System.Windows.Forms.Label();
			this.lbInfo3 = new System.Windows.Forms.Label();
			this.lbInfo2 = new System.Windows.Forms.Label();
			this.txtBox5 = new System.Windows.Forms.TextBox();
			this.txtBox1 = new System.Windows.Forms.TextBox();
			this.txtBox4 = new System.Windows.Forms.TextBox();
			this.txtBox3 = new System.Windows.Forms.TextBox();
			this.txtBox2 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// lbReaderInfo
			this.lbReaderInfo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lbReaderInfo.Location = new System.Drawing.Point(5, 230);
			this.lbReaderInfo.Name = "lbReaderInfo";
			this.lbReaderInfo.Size = new System.Drawing.Size(218, 20);
			this.lbReaderInfo.Text = "ReaderInfo";
			// btWrite
			this.btWrite.Enabled = false;
			this.btWrite.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.btWrite.Location = new System.Drawing.Point(159, 204);
			this.btWrite.Name = "btWrite";
			this.btWrite.Size = new System.Drawing.Size(68, 23);
			this.btWrite.TabIndex = 21;
			this.btWrite.Text = "Write";
			this.btWrite.Click += new System.EventHandler(this.btWrite_Click);
			// btCancel
			this.btCancel.Enabled = false;
			this.btCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.btCancel.Location = new System.Drawing.Point(159, 161);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(68, 23);
			this.btCancel.TabIndex = 20;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// btReadTag
			this.btReadTag.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btReadTag.Location = new System.Drawing.Point(159, 79);
			this.btReadTag.Name = "btReadTag";
			this.btReadTag.Size = new System.Drawing.Size(76, 41);
			this.btReadTag.TabIndex = 13;
			this.btReadTag.Text = "Read TAG";
			this.btReadTag.Click += new System.EventHandler(this.btReadTag_Click);
			// DataItem
			this.DataItem.Text = "  Data  ";
			this.DataItem.Click += new System.EventHandler(this.DataItem_Click);
			// MainMenu1
			this.MainMenu1.MenuItems.Add(this.ExitItem);
			this.MainMenu1.MenuItems.Add(this.DataItem);
			this.MainMenu1.MenuItems.Add(this.menuItem1);
			// ExitItem
			this.ExitItem.Text = "  Close  ";
			this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
			// menuItem1
			this.menuItem1.Text = " ";
			// lbInfo5
			this.lbInfo5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lbInfo5.Location = new System.Drawing.Point(5, 187);
			this.lbInfo5.Name = "lbInfo5";
			this.lbInfo5.Size = new System.Drawing.Size(148, 14);
			this.lbInfo5.Text = "Date/Time (DBField 5)";
			// lbInfo1
			this.lbInfo1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lbInfo1.Location = new System.Drawing.Point(5, 14);
			this.lbInfo1.Name = "lbInfo1";
			this.lbInfo1.Size = new System.Drawing.Size(232, 19);
			this.lbInfo1.Text = "TAG-ID (DBField 1)";
			// lbInfo4
			this.lbInfo4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lbInfo4.Location = new System.Drawing.Point(5, 146);
			this.lbInfo4.Name = "lbInfo4";
			this.lbInfo4.Size = new System.Drawing.Size(148, 14);
			this.lbInfo4.Text = "Field 4/Save on PDA";
			// lbInfo3
			this.lbInfo3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lbInfo3.Location = new System.Drawing.Point(5, 106);
			this.lbInfo3.Name = "lbInfo3";
			this.lbInfo3.Size = new System.Drawing.Size(179, 14);
			this.lbInfo3.Text = "Field 3/Save on PDA";
			// lbInfo2
			this.lbInfo2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lbInfo2.Location = new System.Drawing.Point(5, 62);
			this.lbInfo2.Name = "lbInfo2";
			this.lbInfo2.Size = new System.Drawing.Size(222, 14);
			this.lbInfo2.Text = "Field 2/Save on TAG and PDA";
			// txtBox5
			this.txtBox5.Enabled = false;
			this.txtBox5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.txtBox5.Location = new System.Drawing.Point(5, 204);
			this.txtBox5.MaxLength = 25;
			this.txtBox5.Name = "txtBox5";
			this.txtBox5.ReadOnly = true;
			this.txtBox5.Size = new System.Drawing.Size(148, 23);
			this.txtBox5.TabIndex = 19;
			// txtBox1
			this.txtBox1.Enabled = false;
			this.txtBox1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.txtBox1.Location = new System.Drawing.Point(5, 36);
			this.txtBox1.MaxLength = 20;
			this.txtBox1.Name = "txtBox1";
			this.txtBox1.ReadOnly = true;
			this.txtBox1.Size = new System.Drawing.Size(230, 23);
			this.txtBox1.TabIndex = 15;
			// txtBox4
			this.txtBox4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.txtBox4.Location = new System.Drawing.Point(5, 161);
			this.txtBox4.MaxLength = 16;
			this.txtBox4.Name = "txtBox4";
			this.txtBox4.Size = new System.Drawing.Size(148, 23);
			this.txtBox4.TabIndex = 18;
			// txtBox3
			this.txtBox3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.txtBox3.Location = new System.Drawing.Point(5, 120);
			this.txtBox3.MaxLength = 16;
			this.txtBox3.Name = "txtBox3";
			this.txtBox3.Size = new System.Drawing.Size(148, 23);
			this.txtBox3.TabIndex = 17;
			// txtBox2
			this.txtBox2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.txtBox2.Location = new System.Drawing.Point(5, 79);
			this.txtBox2.MaxLength = 8;
			this.txtBox2.Name = "txtBox2";
			this.txtBox2.Size = new System.Drawing.Size(148, 23);
			this.txtBox2.TabIndex = 16;
			// frmRFIDData
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lbReaderInfo);
			this.Controls.Add(this.btWrite);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btReadTag);
			this.Controls.Add(this.lbInfo5);
			this.Controls.Add(this.lbInfo1);
			this.Controls.Add(this.lbInfo4);
			this.Controls.Add(this.lbInfo3);
			this.Controls.Add(this.lbInfo2);
			this.Controls.Add(this.txtBox5);
			this.Controls.Add(this.txtBox1);
			this.Controls.Add(this.txtBox4);
			this.Controls.Add(this.txtBox3);
			this.Controls.Add(this.txtBox2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MainMenu1;
			this.Name = "frmRFIDData";
			this.Text = "RFIDData";
			this.Load += new System.EventHandler(this.frmRFIDData_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRFIDData_Closing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
