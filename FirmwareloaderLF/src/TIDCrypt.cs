using System.Text;

namespace FirmwareloaderLF
{
	/// <summary>Byte and text conversion used when building firmware packets.</summary>
	public class TIDCrypt
	{
		/// <summary>The bytes as text, one character per byte.</summary>
		public string ByteToASCII(byte[] data)
		{
			return Encoding.ASCII.GetString(data);
		}
	}
}
