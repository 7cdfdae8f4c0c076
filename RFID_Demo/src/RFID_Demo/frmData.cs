/*
 * A form that lists the rows of table tblDaten and can delete all of them, using the connection,
 * command, adapter and dataset owned by the frmMain instance it is given. Deleting runs a DELETE,
 * reopens the connection, shows the new record count and rebinds the grid only when rows remain.
 * Closing through the menu also closes the main form's connection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data;
using System.Xml.Serialization;

using BT_LF;





namespace RFID_Demo
{
	public class frmData : System.Windows.Forms.Form
	{
		frmMain fc;

		internal System.Windows.Forms.Button btDelete;

		internal System.Windows.Forms.MenuItem ExitItem;
		internal System.Windows.Forms.MainMenu MainMenu1;
		internal System.Windows.Forms.DataGrid DataGrid1;
		internal System.Windows.Forms.Label CountLabel1;
		internal System.Windows.Forms.Label LabelI5;
		internal System.Windows.Forms.Label LabelI1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public frmData(frmMain fc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Both handlers dereference fc, so the form must be built with a non-null frmMain.
            this.fc=fc;
			
		}
		void ExitItem_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Close Form ?",this.Text,
				MessageBoxButtons.YesNo ,MessageBoxIcon.Question ,MessageBoxDefaultButton.Button1 )  == DialogResult.Yes)
			{
				//Close database connection

				fc.CloseConnection();

				//Close Form
				this.Close();
			}	
		
		}
		void btDelete_Click(object sender, System.EventArgs e)
		{
		
			int num_rows=0;
			if (MessageBox.Show("Do you want delete all data from database  ?",this.Text,
				MessageBoxButtons.YesNo ,MessageBoxIcon.Question ,MessageBoxDefaultButton.Button1 ) == DialogResult.Yes)
			{
		
				fc.cmd_bar.CommandText = "DELETE from tblDaten";
				fc.cmd_bar.ExecuteReader();
				// The refresh below runs only if the reopened connection reports Open; otherwise
				// the grid and count label keep their old values.
				fc.CloseConnection();
				fc.OpenConnection();
				if(fc.conn_bar.State == ConnectionState.Open)
				{
					fc.SC(1);
					// Unbinding first leaves the grid empty when the count is zero, since
					// rebinding happens only for a positive count.
					DataGrid1.DataSource=null;
					num_rows = fc.GetRecordCount();
					CountLabel1.Text =num_rows.ToString ();
					LabelI1.Text ="Data:";

					if(num_rows > 0)
					{
						
						fc.cmd_bar.CommandText = "Select * from tblDaten";        
						fc.rs_bar.SelectCommand = fc.cmd_bar;        
						// The dataset is cleared before Fill so the grid shows only the current
						// rows rather than old rows plus new ones.
						fc.ds_bar.Clear();   

						fc.rs_bar.Fill(fc.ds_bar, "tblDaten"); 
						DataGrid1.ColumnHeadersVisible=true;
						DataGrid1.DataSource = fc.ds_bar.Tables["tblDaten"];  
					}
					else
					{
					}
					fc.SC(0);
				}
			}
		}

		private void LabelI1_ParentChanged(object sender, System.EventArgs e)
		{
	
		}

		
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmData));
			this.btDelete = new System.Windows.Forms.Button();
			this.ExitItem = new System.Windows.Forms.MenuItem();
			this.MainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.DataGrid1 = new System.Windows.Forms.DataGrid();
			this.CountLabel1 = new System.Windows.Forms.Label();
			this.LabelI5 = new System.Windows.Forms.Label();
			this.LabelI1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btDelete
			// 
			this.btDelete.Location = new System.Drawing.Point(111, 243);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(121, 20);
			this.btDelete.TabIndex = 22;
			this.btDelete.Text = "Delete data";
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// ExitItem
			// 
			this.ExitItem.Text = "Close";
			this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.MenuItems.Add(this.ExitItem);
			this.MainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = " ";
			// 
			// DataGrid1
			// 
			this.DataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.DataGrid1.Location = new System.Drawing.Point(14, 23);
			this.DataGrid1.Name = "DataGrid1";
			this.DataGrid1.Size = new System.Drawing.Size(218, 197);
			this.DataGrid1.TabIndex = 21;
			// 
			// CountLabel1
			// 
			this.CountLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.CountLabel1.Location = new System.Drawing.Point(111, 227);
			this.CountLabel1.Name = "CountLabel1";
			this.CountLabel1.Size = new System.Drawing.Size(80, 16);
			this.CountLabel1.Text = "0";
			// 
			// LabelI5
			// 
			this.LabelI5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.LabelI5.Location = new System.Drawing.Point(14, 227);
			this.LabelI5.Name = "LabelI5";
			this.LabelI5.Size = new System.Drawing.Size(112, 16);
			this.LabelI5.Text = "Count of dataset  =";
			// 
			// LabelI1
			// 
			this.LabelI1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.LabelI1.Location = new System.Drawing.Point(8, 6);
			this.LabelI1.Name = "LabelI1";
			this.LabelI1.Size = new System.Drawing.Size(224, 14);
			this.LabelI1.Text = "Daten";
			this.LabelI1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.LabelI1.ParentChanged += new System.EventHandler(this.LabelI1_ParentChanged);
			// 
			// frmData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btDelete);
			this.Controls.Add(this.DataGrid1);
			this.Controls.Add(this.CountLabel1);
			this.Controls.Add(this.LabelI5);
			this.Controls.Add(this.LabelI1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MainMenu1;
			this.Name = "frmData";
			this.Text = "Daten";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
