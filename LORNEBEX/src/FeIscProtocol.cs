namespace LORNEBEX
{
	/// <summary>
	/// This class declares the attributes which are
	/// needed for a command communication with a device.
	/// </summary>
	public class FeIscProtocol
	{
		/// <summary>
		/// The send buffer which will be written to a device
		/// </summary>
		public byte[] sendProtocol;

		/// <summary>
		/// The receive buffer which contains data from a device
		/// </summary>
		public byte[] recProtocol;

		/// <summary>
		/// Allocated storage for sending data
		/// </summary>
		public byte[] sendData;

		/// <summary>
		/// Allocated storage for receiving data
		/// </summary>
		public byte[] recData;

		/// <summary>
		/// The byte length of the protocol frame
		/// </summary>
		public int protocolFrame = 2;

		/// <summary>
		/// The command byte in the send buffer
		/// </summary>
		public byte cmdByte;

		/// <summary>
		/// Hardware address of the device
		/// </summary>
		public byte busAddress;
	}
}
