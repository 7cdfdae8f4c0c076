using System;
using System.IO;

namespace Tests
{
    /// <summary>Writes the stand-ins' description of the handheld (stubs/device.txt format) and points RFID_STUBS at it.</summary>
    public static class Device
    {
        public static string Describe(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "rfid-test-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("RFID_STUBS", path);
            return path;
        }
    }
}
