/*
 * An exception for the reader driver that carries a numeric error code with its message. The code
 * is set when the exception is built and read back through the Errorcode property.
 */
using System;

namespace LORNEBEX
{

	//***************************************
	// Exception class for the reader driver
	//***************************************
	public class FeReaderDriverException : Exception
	{
		/// <summary>
		/// Only the constructor sets this, so the code stays fixed once the exception exists.
		/// </summary>
		private int errorcode; 

		//***************************************
		// Constructor
		//***************************************
		public FeReaderDriverException(string msg, int errorcode) : base(msg)
		{
			this.errorcode = errorcode; 
		}

		//***************************************
		// Errorcode of this exception
		//***************************************
		public int Errorcode
		{
			get
			{
				return errorcode;
			}
		}

	}

}
