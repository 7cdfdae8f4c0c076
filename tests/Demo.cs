using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RFID_Demo;

namespace Tests
{
    /// <summary>Starts the RFID Demo's main form as Program.Main does, on a handheld the test describes.</summary>
    public static class Demo
    {
        public static readonly string Settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RFID_Demo.ini");

        /// <summary>Fresh settings (a copy of the shipped database, the shipped values) and the device, then Load and the reader search.</summary>
        public static frmMain Start(params string[] device)
        {
            string db = Path.Combine(Path.GetTempPath(), "rfid-test-" + Guid.NewGuid().ToString("N") + ".sdf");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TIDGarvetro.sdf"), db);
            File.WriteAllLines(Settings, new[] { "RW_TimeInterval=2000", "Sound=True", "GarvetroDB=" + db });
            Device.Describe(device);
            var fc = new frmMain();
            fc.Show();
            Ui.Click(fc, "InitTimer_Tick");
            return fc;
        }

        /// <summary>Exit, answering the confirmation with Yes.</summary>
        public static void Exit(frmMain fc)
        {
            Ui.OnDialog(d => Ui.Press(d, "Yes"));
            fc.Close();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
            Application.DoEvents();
        }

        public static string Label(Form form, string name)
        {
            return Ui.Field<Control>(form, name).Text;
        }
    }
}
