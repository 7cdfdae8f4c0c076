/*
 * Wraps the native feusbce USB library: scanning, opening, closing and listing devices, reading
 * version and error text, and routing connect and disconnect callbacks to listeners. Most wrappers
 * turn a negative native result into an FePortDriverException carrying that code and its text.
 * Native strings arrive in 256-byte buffers and are read up to the first zero byte. Listeners live
 * in two parallel lists, and two delegates passed to the library fan each event out to the
 * listeners flagged for it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LORNEBEX
{
	public class FeUsb
	{
		#region Delegates

		/// <summary>
		/// Stored in fields so the callbacks passed to the native library stay reachable while this
		/// object lives; both are built once in the constructor and reused by every registration.
		/// </summary>
		private USBConnectDelegate connectDelegate;
		private USBDisConnectDelegate disConnectDelegate; 

		#endregion

		#region Dll Imports

		[DllImport("feusbce", EntryPoint="FEUSB_AddEventHandler4DotNet", CharSet=CharSet.Auto)]
		private static extern int FEUSB_AddEventHandler4DotNET(int readerHandle, System.Delegate d, int evt);

		[DllImport("feusbce", EntryPoint="FEUSB_DelEventHandler4DotNet", CharSet=CharSet.Auto)]
		private static extern int FEUSB_DelEventHandler4DotNET(int readerHandle, System.Delegate d, int evt); 

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_GetDLLVersion(byte[] version);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_GetErrorText(int errorCode, byte[] text);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_GetLastError(int deviceHandle, int[] errorCode, byte[] errorText);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_Scan(int scanOption, FeUsbScanSearch scanSearch);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_ScanAndOpen(int scanOption, FeUsbScanSearch scanSearch);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_GetScanListPara(int index, string parameter, byte[] val);

		[DllImport("feusbce",CharSet=CharSet.Auto)]
		private static extern int FEUSB_GetScanListSize();

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_ClearScanList();

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_OpenDevice(long deviceID);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_CloseDevice(int deviceHandle);

		[DllImport("feusbce", CharSet=CharSet.Auto)]
		private static extern int FEUSB_GetDeviceList(int next);

		#endregion

		/// <summary>
		/// Parallel to usbEventID: index i in both lists belongs to the same listener, so entries
		/// are always added to and removed from both lists together.
		/// </summary>
		private ArrayList usbListenerList = new ArrayList();
		/// <summary>
		/// Each entry is a bool[3] indexed by event number; OnConnectEvent reads slot 1 and
		/// OnDisConnectEvent reads slot 2.
		/// </summary>
		private ArrayList usbEventID = new ArrayList();

		public FeUsb()
		{
			connectDelegate = new USBConnectDelegate(OnConnectEvent);
			disConnectDelegate = new USBDisConnectDelegate(OnDisConnectEvent);
		}


		public string Version
		{
			get
			{
				byte[] b1 = new byte[256];
				string version = "";
				FEUSB_GetDLLVersion(b1);
				// One char per byte until a zero byte or 256 bytes, so the bytes 'V','2',0 give
				// "V2".
				for (int i = 0; i < 256 && b1[i]!=0; i++)
				{
					version += (char)b1[i];
				}
				return version;
			}
		}

		public int ScanListSize
		{
			get
			{
				return FEUSB_GetScanListSize();
			}
		}

		public string GetErrorText(int error)
		{
			byte[] b1 = new byte[256];
			string errorText = "";
			FEUSB_GetErrorText(error, b1);
			for (int i = 0; i < 256 && b1[i] != 0; i++)
			{
				errorText += (char)b1[i];
			}
			return errorText;
		}

		public int GetLastError(int deviceHandle)
		{
			byte[] b1 = new byte[256];
			int[] i1 = new int[2];
			// Slot 0 is preset before the call and read back as the result; the native return
			// value and the text written to b1 are ignored.
			i1[0] = 4;
			FEUSB_GetLastError(deviceHandle, i1, b1);
			return i1[0];
		}


		public int Scan(int scanOption, FeUsbScanSearch scanSearch)
		{
			int ret = FEUSB_Scan(scanOption, scanSearch);
			// Negative results are error codes and become exceptions with the matching text, so
			// only non-negative values are returned.
			if (ret < 0)
				throw new FePortDriverException(GetErrorText(ret), ret);
			return ret;
		}

		public int ScanAndOpen(int scanOption, FeUsbScanSearch scanSearch)
		{
			int readerHandle = FEUSB_ScanAndOpen(scanOption, scanSearch);
			if (readerHandle < 0)
				throw new FePortDriverException(GetErrorText(readerHandle), readerHandle);
			return readerHandle;
		}

		public void ClearScanList()
		{
			FEUSB_ClearScanList();
		}

		public string GetScanListPara(int index, string parameterID)
		{
			byte[] b1 = new byte[256];
			string val = "";
			int ret = FEUSB_GetScanListPara(index, parameterID, b1);
			if (ret < 0)
				throw new FePortDriverException(GetErrorText(ret), ret);
			for (int i = 0; i < 256 && b1[i] != 0; i++)
			{
				val += (char)b1[i];
			}
			return val;
		}

		public int OpenDevice(long deviceID)
		{
			int deviceHandle = FEUSB_OpenDevice(deviceID);
			if (deviceHandle < 0)
				throw new FePortDriverException(GetErrorText(deviceHandle), deviceHandle);
			return deviceHandle;
		}

		public int CloseDevice(int deviceHandle)
		{
			int ret = FEUSB_CloseDevice(deviceHandle);
			if (ret < 0)
				throw new FePortDriverException(GetErrorText(ret), ret);
			return ret;
		}

		public int GetDeviceList(int deviceHandle)
		{
			int nextHandle = FEUSB_GetDeviceList(deviceHandle);
			if (nextHandle < 0)
				throw new FePortDriverException(GetErrorText(nextHandle), nextHandle);
			return nextHandle;
		}


		/// <summary>
		/// deviceHandle is unused; handlers are registered with handle 0. A listener already
		/// flagged for evt returns at once. A listener that is listed but not yet flagged gets the
		/// flag set, and the handler is registered again without checking the result. A new
		/// listener is listed only for evt 1 or 2, and only if the native registration returns 0.
		/// </summary>
		public void AddEventListener(int deviceHandle, FeUsbListener l, int evt)
		{		
			IEnumerator i = usbListenerList.GetEnumerator();
			while(i.MoveNext()) // exists listener
			{
				// IndexOf gives the first equal entry, whose index is shared with usbEventID.
				int pos = usbListenerList.IndexOf(i.Current);
				if (usbListenerList[pos].Equals(l))
				{
					if (((bool[]) usbEventID[pos])[evt])
						return;
					((bool[]) usbEventID[pos])[evt] = true;
					if (evt == 1)
						FEUSB_AddEventHandler4DotNET(0, connectDelegate, evt);
					if (evt == 2)
						FEUSB_AddEventHandler4DotNET(0, disConnectDelegate, evt);
					return;
				}
			}
			if (evt == 1)
			{
				int ret = FEUSB_AddEventHandler4DotNET(0, connectDelegate, evt);
				if (ret == 0)
				{
					usbListenerList.Add(l);
					bool[] b1 = new bool[3];
					b1[evt] = true;
					usbEventID.Add(b1);
				}
			}
			if (evt == 2)
			{
				int ret = FEUSB_AddEventHandler4DotNET(0, disConnectDelegate, evt);
				if (ret == 0)
				{
					usbListenerList.Add(l);
					bool[] b1 = new bool[3];
					b1[evt] = true;
					usbEventID.Add(b1);
				}
			}
		}
		

		/// <summary>
		/// Unregisters the shared native handler for evt and clears that flag on the first listener
		/// equal to l that has it set. Once none of its three flags is set, its entries leave both
		/// lists at the same index.
		/// </summary>
		public void RemoveEventListener(int deviceHandle, FeUsbListener l, int evt)
		{
			if (usbEventID.Count == 0)
				return;
			IEnumerator i = usbListenerList.GetEnumerator();
			int pos = 0;
			while(i.MoveNext())
			{
				pos = usbListenerList.IndexOf(i.Current);
				if (usbListenerList[pos].Equals(l) && ((bool[]) usbEventID[pos])[evt])
				{
					if (evt == 1)
						FEUSB_DelEventHandler4DotNET(0, connectDelegate, evt);
					if (evt == 2)
						FEUSB_DelEventHandler4DotNET(0, disConnectDelegate, evt);
					((bool[]) usbEventID[pos])[evt] = false;
					break;
				}
			}

			bool b1 = false;
			for (int j = 0; j < 3; j++)
			{
				if (((bool[]) usbEventID[pos])[j])
					b1 = true;
			}
			if (!b1)
			{
				usbListenerList.RemoveAt(pos);
				usbEventID.RemoveAt(pos);
			}
		}


		/// <summary>
		/// Invoked by the native library through connectDelegate; notifies, in list order, each
		/// listener whose slot 1 is set.
		/// </summary>
		public void OnConnectEvent(int deviceHandle, long deviceID)
		{
			for (int i = 0; i < usbListenerList.Count; i++)
			{
				FeUsbListener l = (FeUsbListener) usbListenerList[i];
				bool b1 = ((bool[]) usbEventID[i])[1];
				if (b1)
					l.OnConnectReader(deviceHandle, deviceID);
			}
		}
		

		/// <summary>
		/// Same as OnConnectEvent, but checks slot 2 and calls OnDisConnectReader.
		/// </summary>
		public void OnDisConnectEvent(int deviceHandle, long deviceID)
		{
			for (int i = 0; i < usbListenerList.Count; i++)
			{
				FeUsbListener l = (FeUsbListener) usbListenerList[i];
				bool b1 = ((bool[]) usbEventID[i])[2];
				if (b1)
					l.OnDisConnectReader(deviceHandle, deviceID);
			}
		}
	}
}
