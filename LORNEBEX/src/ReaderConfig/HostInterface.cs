/*
 * Defines string constants that name host-interface configuration parameters, grouped in nested
 * structs whose nesting mirrors the dotted text of each key. Each value is "HostInterface."
 * followed by the chain of enclosing struct names and then the member name, so
 * HostInterface.LAN.IPv4.IPAddress holds "HostInterface.LAN.IPv4.IPAddress". The structs carry no
 * fields or methods and serve only as naming scopes, so callers use these constants wherever a
 * parameter-name string is needed. Because they are const, their values are copied into each
 * compiled caller, so an edited value takes effect there only after that code is rebuilt.
 */
namespace LORNEBEX.ReaderConfig
{
    /// <summary>
    /// Holds only const members, so an instance gives access to nothing; every member is reached
    /// through the type name.
    /// </summary>
    public struct HostInterface
    {
        /// <summary>
        /// Sits directly under the root, so its key has just two dotted segments.
        /// </summary>
        public const string Interfaces = "HostInterface.Interfaces";

        /// <summary>
        /// These enable keys sit at root level rather than inside the per-interface structs, so
        /// Enable_LAN is "HostInterface.Enable_LAN" and is distinct from every key under LAN.
        /// </summary>
        public const string Enable_RS232 = "HostInterface.Enable_RS232";
        public const string Enable_RS4xx = "HostInterface.Enable_RS4xx";
        public const string Enable_LAN = "HostInterface.Enable_LAN";
        public const string Enable_WLAN = "HostInterface.Enable_WLAN";
        public const string Enable_USB = "HostInterface.Enable_USB";

        public const string Enable_Discovery = "HostInterface.Enable_Discovery";

        /// <summary>
        /// Key here names a parameter within the Bluetooth group like its siblings; the string
        /// itself holds no key material.
        /// </summary>
        public struct Bluetooth
        {
            public const string NameSuffix = "HostInterface.Bluetooth.NameSuffix";
            public const string Key = "HostInterface.Bluetooth.Key";
            public const string PowerOnTime = "HostInterface.Bluetooth.PowerOnTime";
        }

        public struct DataClock
        {
            public const string Format = "HostInterface.DataClock.Format";
        }
        
        /// <summary>
        /// LAN.PortNumber, LAN.IPv4.PortNumber and LAN.LocalHost.PortNumber share a member name yet
        /// give three different strings, so the struct written in the reference decides which
        /// parameter is meant.
        /// </summary>
        public struct LAN
        {
            public const string PortNumber = "HostInterface.LAN.PortNumber";

            public struct IPv4
            {
                public const string Enable_IPv4 = "HostInterface.LAN.IPv4.Enable_IPv4";
                public const string IPAddress = "HostInterface.LAN.IPv4.IPAddress";
                public const string PortNumber = "HostInterface.LAN.IPv4.PortNumber";
                public const string SubnetMask = "HostInterface.LAN.IPv4.SubnetMask";
                public const string GatewayAddress = "HostInterface.LAN.IPv4.GatewayAddress";
                public const string Enable_DHCP= "HostInterface.LAN.IPv4.Enable_DHCP";
                /// <summary>
                /// Speed appears only in the LAN IPv4 group; WLAN.IPv4 has no matching constant.
                /// </summary>
                public const string Speed = "HostInterface.LAN.IPv4.Speed";
                public const string TCP_UserTimeout = "HostInterface.LAN.IPv4.TCP_UserTimeout";
            }
            /// <summary>
            /// These members match WLAN.Keepalive by name, and their strings differ only in the LAN
            /// versus WLAN segment.
            /// </summary>
            public struct Keepalive
            {
                public const string Enable = "HostInterface.LAN.Keepalive.Enable";
                public const string RetransmissionCount = "HostInterface.LAN.Keepalive.RetransmissionCount";
                public const string IdleTime = "HostInterface.LAN.Keepalive.IdleTime";
                public const string IntervalTime = "HostInterface.LAN.Keepalive.IntervalTime";
            }
            public struct LocalHost
            {
                public const string PortNumber = "HostInterface.LAN.LocalHost.PortNumber";
            }
        }

        public struct Miscellaneous
        {
            public const string ProtocolSelection = "HostInterface.Miscellaneous.ProtocolSelection";
        }

        public struct Serial
        {
            public const string BusAddress = "HostInterface.Serial.BusAddress";
            public const string Baudrate = "HostInterface.Serial.Baudrate";
            public const string Frame = "HostInterface.Serial.Frame";
            public const string Parity = "HostInterface.Serial.Parity";
            public const string Databits = "HostInterface.Serial.Databits";
            public const string Stopbits = "HostInterface.Serial.Stopbits";
            public const string ProtocolStartSynchronizationTime = "HostInterface.Serial.ProtocolStartSynchronizationTime";
            public const string FlashloaderBaudrate = "HostInterface.Serial.FlashloaderBaudrate";

            /// <summary>
            /// Nested under Serial, so this key begins "HostInterface.Serial.RS4xx" and is separate
            /// from the root-level Enable_RS4xx.
            /// </summary>
            public struct RS4xx
            {
                public const string Enable_TerminationResistors = "HostInterface.Serial.RS4xx.Enable_TerminationResistors";
            }
        }

        public struct USB
        {
            public const string Enable_UniformDeviceID = "HostInterface.USB.Enable_UniformDeviceID";
        }
        
        /// <summary>
        /// Reuses the IPv4 and Keepalive layout from LAN, so for members present in both, code
        /// choosing between the two interfaces can swap only the outer struct name.
        /// </summary>
        public struct WLAN
        {
            public const string PortNumber = "HostInterface.WLAN.PortNumber";
            public const string NetworkType = "HostInterface.WLAN.NetworkType";
            public const string AdHocChannel = "HostInterface.WLAN.AdHocChannel";

            public struct IPv4
            {
                public const string Enable_IPv4 = "HostInterface.WLAN.IPv4.Enable_IPv4";
                public const string IPAddress = "HostInterface.WLAN.IPv4.IPAddress";
                public const string PortNumber = "HostInterface.WLAN.IPv4.PortNumber";
                public const string SubnetMask = "HostInterface.WLAN.IPv4.SubnetMask";
                public const string GatewayAddress = "HostInterface.WLAN.IPv4.GatewayAddress";
                public const string Enable_DHCP = "HostInterface.WLAN.IPv4.Enable_DHCP";
                public const string TCP_UserTimeout = "HostInterface.WLAN.IPv4.TCP_UserTimeout";
            }
            public struct Keepalive
            {
                public const string Enable = "HostInterface.WLAN.Keepalive.Enable";
                public const string RetransmissionCount = "HostInterface.WLAN.Keepalive.RetransmissionCount";
                public const string IdleTime = "HostInterface.WLAN.Keepalive.IdleTime";
                public const string IntervalTime = "HostInterface.WLAN.Keepalive.IntervalTime";
            }
            /// <summary>
            /// Security nests further than any other group; its deepest keys, such as
            /// ServiceSetIdentifier.SSID, have six dotted segments.
            /// </summary>
            public struct Security
            {
                public const string AuthenticationType = "HostInterface.WLAN.Security.AuthenticationType";
                public const string EncryptionType = "HostInterface.WLAN.Security.EncryptionType";
                public struct ServiceSetIdentifier
                {
                    public const string Enable = "HostInterface.WLAN.Security.ServiceSetIdentifier.Enable";
                    public const string Length = "HostInterface.WLAN.Security.ServiceSetIdentifier.Length";
                    public const string SSID = "HostInterface.WLAN.Security.ServiceSetIdentifier.SSID";
                }
                public struct WEP
                {
                    public const string KeyLength = "HostInterface.WLAN.Security.WEP.KeyLength";
                    public const string Key = "HostInterface.WLAN.Security.WEP.Key";
                }
                /// <summary>
                /// WEP, WPA and WPA2 each hold a KeyLength and Key pair whose strings differ only
                /// in the fifth segment.
                /// </summary>
                public struct WPA
                {
                    public const string KeyLength = "HostInterface.WLAN.Security.WPA.KeyLength";
                    public const string Key = "HostInterface.WLAN.Security.WPA.Key";
                }
                public struct WPA2
                {
                    public const string KeyLength = "HostInterface.WLAN.Security.WPA2.KeyLength";
                    public const string Key = "HostInterface.WLAN.Security.WPA2.Key";
                }
            }
        }
    }
}
