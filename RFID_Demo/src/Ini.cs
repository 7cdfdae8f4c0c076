/*
 * Each getter and each SetValue rereads the whole file through Read, so there is no cache to keep
 * in step with the disk. SetValue writes back every pair it has just read, plus the new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Ini
{
    /// <summary>
    /// The program's settings, kept as "key=value" lines in RFID_Demo.ini next to the program. Nothing
    /// saves them explicitly, so each SetValue writes the file through. A missing key gives 0, "" or false.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Resolved once, next to the executing assembly, not the working directory.
        /// </summary>
        private static readonly string FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "RFID_Demo.ini");

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(FileName))
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    int pos = line.IndexOf('=');
                    // pos > 0 drops lines that have no '=' or an empty key, and those lines are
                    // lost at the next SetValue. For a duplicate key the later line wins. For
                    // example, "Sound = True " gives the key "Sound" and the value "True".
                    if (pos > 0) values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
                }
            }
            return values;
        }

        public static string GetString(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : "";
        }

        public static int GetInt(string key)
        {
            int value;
            // A missing or non-numeric value leaves 0, because TryParse sets value to 0 when it
            // fails.
            int.TryParse(GetString(key), out value);
            return value;
        }

        public static bool GetBool(string key)
        {
            bool value;
            // Parsing ignores case, so the "True" and "False" written by SetValue(bool) read back.
            // Any other text gives false.
            bool.TryParse(GetString(key), out value);
            return value;
        }

        public static void SetValue(string key, string value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FileName, lines.ToArray());
        }

        public static void SetValue(string key, int value)
        {
            SetValue(key, value.ToString());
        }

        public static void SetValue(string key, bool value)
        {
            SetValue(key, value.ToString());
        }
    }
}
