using System;
using System.Runtime.InteropServices;

namespace RFID_Demo
{
    /// <summary>
    /// Types text into the program that has the focus, as keystrokes through the handheld's OS
    /// (keyboard wedge).
    /// </summary>
    public class TIDSendKey
    {
        private const int KEYEVENTF_KEYUP = 0x0002;

        [DllImport("coredll.dll", SetLastError = true)]
        static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Sends Prefix, Text and Suffix, one key down and up per character; letters and digits are
        /// their own virtual keys, and "\r" is the Enter key.
        /// </summary>
        public void SendCEKeys(string Text, string Suffix, string Prefix)
        {
            foreach (char c in Prefix + Text + Suffix)
            {
                byte key = (byte)char.ToUpper(c);
                keybd_event(key, 0, 0, 0);
                keybd_event(key, 0, KEYEVENTF_KEYUP, 0);
            }
        }
    }
}
