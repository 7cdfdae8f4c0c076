/*
 * Reads string and integer registry values through native coredll.dll calls, returning an empty
 * string or zero instead of throwing when a key or value is missing or a read fails. Both public
 * readers call GetValue, which opens the key, queries the size, allocates a buffer, reads the
 * bytes and closes the handle in a finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;


namespace ALRALIO
{

    public class Registry
    {

        private Registry()
        {
        }

        public static string GetString(RootKey rootKey, string keyName, string valueName)
        {
            string result = "";
            try
            {
                byte[] data = GetValue(rootKey, keyName, valueName);
                if (data != null)
                {
                    // Decodes the bytes as UTF-16 and trims trailing null characters, so a stored
                    // terminator does not end up in the result.
                    result = Encoding.Unicode.GetString(data, 0, data.Length).TrimEnd('\0');
                }
            }
            catch
            {
            }
            return result;
        }

        public static int GetInt(RootKey rootKey, string keyName, string valueName)
        {
            int result = 0;
            try
            {
                byte[] data = GetValue(rootKey, keyName, valueName);
                if (data != null)
                {
                    // Reads the first four bytes; a value shorter than four bytes throws, and the
                    // catch leaves the result at zero.
                    result = BitConverter.ToInt32(data, 0);
                }
            }
            catch
            {
            }
            return result;
        }

        private static byte[] GetValue(RootKey rootKey, string keyName, string valueName)
        {
            byte[] data = null;
            uint keyHandle = 0;
            try
            {
                // A return of zero means the key opened and keyHandle now holds it.
                if (WinApi.RegOpenKeyEx((uint)rootKey, keyName, 0, 0, ref keyHandle) == 0)
                {
                    uint valueType = 0;
                    uint dataSize = 0;
                    // Passing a null buffer fills only dataSize with the value's byte count, which
                    // sizes the buffer for the second call.
                    WinApi.RegQueryValueEx(keyHandle, valueName, 0, ref valueType, null, ref dataSize);
                    // A missing or empty value leaves dataSize at zero, so GetValue returns null.
                    if (dataSize != 0)
                    {
                        data = new byte[dataSize];
                        WinApi.RegQueryValueEx(keyHandle, valueName, 0, ref valueType, data, ref dataSize);
                    }
                }
            }
            finally
            {
                // keyHandle stays zero when opening fails, so only a key that was opened gets
                // closed.
                if (keyHandle != 0)
                {
                    WinApi.RegCloseKey(keyHandle);
                }
            }
            return data;
        }

        public class WinApi
        {
            [DllImport("coredll.dll", EntryPoint = "RegOpenKeyEx")]
            public static extern int RegOpenKeyEx(uint hKey, string lpSubKey, uint ulOptions, uint samDesired, ref uint phkResult);

            [DllImport("coredll.dll", EntryPoint = "RegCloseKey")]
            public static extern int RegCloseKey(uint hKey);

            [DllImport("coredll.dll", EntryPoint = "RegQueryValueEx", SetLastError = true)]
            public static extern int RegQueryValueEx(uint hkey, string lpValueName, uint lpReserved, ref uint lpType, byte[] lpData, ref uint lpcbData);
        }

        /// <summary>
        /// Each value is a distinct power of two, so options can be combined with bitwise OR.
        /// </summary>
        public enum CarOptions : int
        {
            SunRoof = 1,
            Spoiler = 2,
            FogLights = 4,
            TintedWindows = 8,
        }

        /// <summary>
        /// These values are passed unchanged to RegOpenKeyEx as its hKey argument.
        /// </summary>
        public enum RootKey : uint
        {
            ClassesRoot = 0x80000000,
            CurrentUser = 0x80000001,
            LocalMachine = 0x80000002,
            Users = 0x80000003,
        }
    }
}
