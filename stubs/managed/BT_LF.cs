// Stand-in for BT_LF, the driver of the LF reader module (a device on a serial port). It answers from the
// LF reader and the LF transponders that the description file named by RFID_STUBS lists:
//     lf-reader <port> <tag types its firmware reads, e.g. 1,3,5,6> <version text>
//     lf-tag <type> <number> [pw:<8 hex>] [<block>:<8 hex, 16 for type 4> ...]
// Blocks 0..15 exist on writable types (1, 3, 4, 5, 6, 7); writes last for the run. Each exchange is
// reported through TLMData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BT_LF
{
    public class BT_LF
    {
        public delegate void GetTLMDataEventHandler(object Sender, string Direction, string Data);
        public delegate void GetPortDown(object sender, bool IsDown);
        public delegate void GetReadyToShutDownHandler(object sender, bool ReaderDown);
        public event GetTLMDataEventHandler TLMData;
        public event GetPortDown PortDown;
        public event GetReadyToShutDownHandler ReadyToShutDown;

        private class Tag
        {
            public int Type;
            public string Number, Password = "";
            public Dictionary<int, string> Blocks = new Dictionary<int, string>();
        }

        private string[] reader;          // port, types, version; null while no reader answers
        private List<Tag> field = new List<Tag>();
        private Tag selected;
        private bool active;

        public int BaudRate { get; set; }
        public string Comport { get; set; }
        public bool ShutDownActive { get; set; }
        public int PowerOnTime { get; set; }
        public bool PowerCheck { get; set; }
        public int ReadTimeOut { get; set; } = 2000;
        public int WriteTimeOut { get; set; } = 2000;
        public string TitanPassword { get; set; } = "00000000";
        public string Hitag2Password { get; set; } = "4D494B52";
        public bool IsTagSelect { get { return selected != null; } }
        public bool CTSInfo { get { return active && reader != null; } }

        /// <summary>Opens the port: the description is read anew; the port opens when the reader sits on it.</summary>
        public bool Active
        {
            get { return active; }
            set
            {
                if (value == active) return;
                if (value)
                {
                    Load();
                    if (reader == null || !string.Equals(reader[0], Comport, StringComparison.OrdinalIgnoreCase)) return;
                }
                active = value;
                selected = null;
                PortDown?.Invoke(this, !value);
                if (!value && ShutDownActive) ReadyToShutDown?.Invoke(this, true);
            }
        }

        private void Load()
        {
            reader = null;
            field.Clear();
            string path = Environment.GetEnvironmentVariable("RFID_STUBS");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length >= 4 && f[0] == "lf-reader")
                    reader = new[] { f[1], f[2], string.Join(" ", f.Skip(3)) };
                if (f.Length < 3 || f[0] != "lf-tag") continue;
                var tag = new Tag { Type = int.Parse(f[1]), Number = f[2] };
                foreach (string part in f.Skip(3))
                {
                    string[] kv = part.Split(':');
                    if (kv[0] == "pw") tag.Password = kv[1];
                    else tag.Blocks[int.Parse(kv[0])] = kv[1].ToUpper();
                }
                field.Add(tag);
            }
        }

        private string Exchange(string command, string answer)
        {
            TLMData?.Invoke(this, "->", command);
            TLMData?.Invoke(this, "<-", answer);
            return answer;
        }

        public string GetVersion()
        {
            return Exchange("sv", active ? reader[2] : "");
        }

        /// <summary>The tag number of a transponder of the type; "- 1" none, "Error: 54" type not in the firmware, "- 99" port closed.</summary>
        public string SelectTag(int tagType)
        {
            selected = null;
            string command = "select " + tagType;
            if (!active) return Exchange(command, "- 99");
            if (!reader[1].Split(',').Contains(tagType.ToString())) return Exchange(command, "Error: 54");
            selected = field.FirstOrDefault(t => t.Type == tagType);
            return Exchange(command, selected == null ? "- 1" : selected.Number);
        }

        private string BlockError(int tagType, string block, out int index)
        {
            index = -1;
            if (selected == null || selected.Type != tagType) return "- 1";
            if (new[] { 0, 2, 8 }.Contains(tagType) || !int.TryParse(block, out index) || index < 0 || index > 15) return "- 2";
            string password = tagType == 7 ? TitanPassword : tagType == 5 ? Hitag2Password : "";
            if (selected.Password != "" && !string.Equals(selected.Password, password, StringComparison.OrdinalIgnoreCase)) return "- 2";
            return null;
        }

        public string ReadTagData(int tagType, string block)
        {
            int index;
            string error = BlockError(tagType, block, out index);
            if (error != null) return Exchange("read " + block, error);
            string data;
            return Exchange("read " + block, selected.Blocks.TryGetValue(index, out data) ? data : new string('0', tagType == 4 ? 16 : 8));
        }

        /// <summary>"+" when written; "- 3" for data of the wrong length, "Error: 21" for data that is no hex.</summary>
        public string WriteTagData(int tagType, string block, string data)
        {
            int index;
            string command = "write " + block + " " + data;
            string error = BlockError(tagType, block, out index);
            if (error != null) return Exchange(command, error);
            if (data.Length != (tagType == 4 ? 16 : 8)) return Exchange(command, "- 3");
            if (!data.All(Uri.IsHexDigit)) return Exchange(command, "Error: 21");
            selected.Blocks[index] = data.ToUpper();
            return Exchange(command, "+");
        }

        public string ASCIIToHex(string text)
        {
            return string.Concat(text.Select(c => ((int)c).ToString("X2")));
        }

        public string HexToASCII(string hex)
        {
            var sb = new StringBuilder();
            for (int i = 0; i + 1 < hex.Length; i += 2) sb.Append((char)Convert.ToByte(hex.Substring(i, 2), 16));
            return sb.ToString();
        }
    }
}
