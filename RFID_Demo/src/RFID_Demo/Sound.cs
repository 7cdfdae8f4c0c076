using System;
using System.Runtime.InteropServices;

namespace RFID_Demo
{
    /// <summary>
    /// Plays a wave file through the handheld's OS. Creating it does not touch the file, so it is
    /// safe to create even when sound is off.
    /// </summary>
    public class Sound
    {
        private const int SND_ASYNC = 0x0001;
        private const int SND_FILENAME = 0x00020000;

        [DllImport("coredll.dll", SetLastError = true)]
        static extern int PlaySound(string szSound, IntPtr hMod, int flags);

        private string FileName;

        public Sound(string fileName)
        {
            FileName = fileName;
        }

        public void Play()
        {
            PlaySound(FileName, IntPtr.Zero, SND_ASYNC | SND_FILENAME);
        }
    }
}
