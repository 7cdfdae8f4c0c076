using System;
using System.Text;

namespace LORNEBEX
{
    /// <summary>
    /// Conversions between values and hex text: two upper-case digits per byte, no separators.
    /// </summary>
    public static class FeHexConvert
    {
        public static string ByteArrayToHexString(byte[] data)
        {
            return ByteArrayToHexString(data, 0, data.Length);
        }

        public static string ByteArrayToHexString(byte[] data, int offset, int count)
        {
            StringBuilder sb = new StringBuilder(count * 2);
            for (int i = offset; i < offset + count; i++)
                sb.Append(data[i].ToString("X2"));
            return sb.ToString();
        }

        public static string ByteToHexString(byte data)
        {
            return data.ToString("X2");
        }

        public static string IntegerToHexString(int data)
        {
            return data.ToString("X8");
        }

        public static string LongToHexString(long data)
        {
            return data.ToString("X16");
        }

        public static byte HexStringToByte(string hex)
        {
            return Convert.ToByte(hex, 16);
        }

        public static byte[] HexStringToByteArray(string hex)
        {
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return data;
        }

        /// <summary>
        /// The byte count a data ID such as "03 10 110 00 96 00 00" names: its fifth field, in
        /// decimal (96 here).
        /// </summary>
        public static int GetByteCntOfID(string id)
        {
            return int.Parse(id.Split(' ')[4]);
        }
    }
}
