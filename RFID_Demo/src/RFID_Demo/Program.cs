using System;
using System.Windows.Forms;

namespace RFID_Demo {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main() {
            // Runs the message loop on frmMain, so closing frmMain ends the application.
            Application.Run(new frmMain());
        }
    }
}
