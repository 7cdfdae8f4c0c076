/*
 * A small "TAG-Info" window with a bold label above a list box and a menu holding one Close item.
 * SetItemsToListView fills the list with tag type lines, chosen by which marker appears in the
 * firmware name. Nothing in this class sets lbFirmware's text, so it starts empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareloaderLF
{
	/// <summary>TAG-Info: the tag types that the loaded firmware supports.</summary>
	public class frmTagInfo : Form
	{
		internal Label lbFirmware;
		internal ListBox TagView;
		private MainMenu mainMenu1;
		private MenuItem ExitItem;

		public frmTagInfo()
		{
			lbFirmware = new Label();
			TagView = new ListBox();
			mainMenu1 = new MainMenu();
			ExitItem = new MenuItem();
			// Layout is suspended while the controls are set up, so it is not recalculated after
			// each property change; ResumeLayout(false) turns it back on without forcing an
			// immediate layout pass.
			SuspendLayout();
			mainMenu1.MenuItems.Add(ExitItem);
			ExitItem.Text = "Close";
			ExitItem.Click += (sender, e) => Close();
			lbFirmware.Font = new Font("Tahoma", 10f, FontStyle.Bold);
			lbFirmware.Location = new Point(2, 2);
			lbFirmware.Size = new Size(234, 20);
			TagView.Font = new Font("Tahoma", 10f, FontStyle.Regular);
			TagView.Location = new Point(1, 24);
			TagView.Size = new Size(236, 160);
			BackColor = Color.LightGray;
			ClientSize = new Size(238, 190);
			Controls.Add(TagView);
			Controls.Add(lbFirmware);
			Menu = mainMenu1;
			Text = "TAG-Info";
			ResumeLayout(false);
		}

		/// <summary>Lists the tag types of the firmware whose name holds "btrw-hdx", "btrw-rw", "btrw-ti" or "PSK"; else all.</summary>
		public void SetItemsToListView(string Firmware)
		{
			// Clearing first makes a repeated call replace the list rather than add to it.
			TagView.Items.Clear();
			// The checks run in order and the first match wins, so "x-btrw-ti-psk" gets the
			// btrw-ti list, not the PSK one. The first three markers are case-sensitive; PSK
			// matches in any case because the name is upper-cased first. A null name throws.
			if (Firmware.IndexOf("btrw-hdx") >= 0)
			{
				TagView.Items.Add("Typ 0 - EM 41xx (UNIQUE) - RO");
				TagView.Items.Add("Typ 2 - FDX-B ISO 11784/5 - RO");
				TagView.Items.Add("Typ 4 - HDX Transponder (TI) - RW");
			}
			else if (Firmware.IndexOf("btrw-rw") >= 0)
			{
				TagView.Items.Add("Typ 1 - HITAG S/HITAG 1 - RW");
				TagView.Items.Add("Typ 3 - Q5/AT5557/ATA5567 - RW");
				TagView.Items.Add("Typ 5 - HITAG 2 - RW");
				TagView.Items.Add("Typ 6 - EM4305 - RW");
			}
			else if (Firmware.IndexOf("btrw-ti") >= 0)
			{
				TagView.Items.Add("Typ 0 - EM 41xx (UNIQUE) - RO");
				TagView.Items.Add("Typ 2 - FDX-B ISO 11784/5 - RO");
				TagView.Items.Add("Typ 7 - EM4450/4550 (TITAN) - RW");
			}
			else if (Firmware.ToUpper().IndexOf("PSK") >= 0)
			{
				TagView.Items.Add("Typ 0 - EM 41xx (UNIQUE) - RO");
				TagView.Items.Add("Typ 8 - PSK - RO");
			}
			else
			{
				TagView.Items.Add("Typ 0 - EM 41xx (UNIQUE) - RO");
				TagView.Items.Add("Typ 1 - HITAG S/HITAG 1 - RW");
				TagView.Items.Add("Typ 2 - FDX-B ISO 11784/5 - RO");
				TagView.Items.Add("Typ 3 - Q5/AT5557/ATA5567 - RW");
				TagView.Items.Add("Typ 4 - HDX Transponder (TI) - RW");
				TagView.Items.Add("Typ 5 - HITAG 2 - RW");
				TagView.Items.Add("Typ 6 - EM4305 - RW");
				TagView.Items.Add("Typ 7 - EM4450/4550 (TITAN) - RW");
				TagView.Items.Add("Typ 8 - PSK - RO");
			}
		}
	}
}
