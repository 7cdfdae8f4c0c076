/// <summary>
/// Class containing all configuration paths used for addressing the configuration data
/// using the FEDM reader configuration subclass instance.
/// </summary>
namespace LORNEBEX.ReaderConfig
{
    /// <summary>
    /// Help class containing all configuration paths of the reader protection.
    /// </summary>
    public struct AccessProtection
    {
        /// <summary>
        /// Throughout this file, each constant's value is the chain of enclosing struct names plus
        /// its own name, joined by dots, starting at the top-level struct and leaving out the
        /// LORNEBEX.ReaderConfig namespace; so AccessProtection.Password evaluates to
        /// "AccessProtection.Password". Only the string value reaches a caller, so renaming a
        /// member or struct leaves the path unchanged, while editing a literal changes the key that
        /// callers pass on.
        /// </summary>
        public const string Password = "AccessProtection.Password";
        /// <summary>
        /// Being const, these strings are compile-time constants that the C# compiler copies into
        /// every assembly that references them, so an edited value reaches such an assembly only
        /// after it is rebuilt; they can also serve as switch case labels and attribute arguments.
        /// The single-number lock names here run without a gap from Lock_CFG0 up to Lock_CFG21.
        /// </summary>
        public const string Lock_CFG0 = "AccessProtection.Lock_CFG0";
        public const string Lock_CFG1 = "AccessProtection.Lock_CFG1";
        public const string Lock_CFG2 = "AccessProtection.Lock_CFG2";
        public const string Lock_CFG3 = "AccessProtection.Lock_CFG3";
        public const string Lock_CFG4 = "AccessProtection.Lock_CFG4";
        public const string Lock_CFG5 = "AccessProtection.Lock_CFG5";
        public const string Lock_CFG6 = "AccessProtection.Lock_CFG6";
        public const string Lock_CFG7 = "AccessProtection.Lock_CFG7";
        public const string Lock_CFG8 = "AccessProtection.Lock_CFG8";
        public const string Lock_CFG9 = "AccessProtection.Lock_CFG9";
        public const string Lock_CFG10 = "AccessProtection.Lock_CFG10";
        public const string Lock_CFG11 = "AccessProtection.Lock_CFG11";
        public const string Lock_CFG12 = "AccessProtection.Lock_CFG12";
        public const string Lock_CFG13 = "AccessProtection.Lock_CFG13";
        public const string Lock_CFG14 = "AccessProtection.Lock_CFG14";
        public const string Lock_CFG15 = "AccessProtection.Lock_CFG15";
        public const string Lock_CFG16 = "AccessProtection.Lock_CFG16";
        public const string Lock_CFG17 = "AccessProtection.Lock_CFG17";
        public const string Lock_CFG18 = "AccessProtection.Lock_CFG18";
        public const string Lock_CFG19 = "AccessProtection.Lock_CFG19";
        public const string Lock_CFG20 = "AccessProtection.Lock_CFG20";
        public const string Lock_CFG21 = "AccessProtection.Lock_CFG21";
        /// <summary>
        /// After Lock_CFG21 the single-number names jump to Lock_CFG36 through Lock_CFG39, then
        /// Lock_CFG48 and Lock_CFG63. No single-number name exists between 22 and 35, 40 and 47, or
        /// 49 and 62. Each is still a separate literal key; none is built from another at run time.
        /// </summary>
        public const string Lock_CFG36 = "AccessProtection.Lock_CFG36";
        public const string Lock_CFG37 = "AccessProtection.Lock_CFG37";
        public const string Lock_CFG38 = "AccessProtection.Lock_CFG38";
        public const string Lock_CFG39 = "AccessProtection.Lock_CFG39";
        public const string Lock_CFG48 = "AccessProtection.Lock_CFG48";
        public const string Lock_CFG63 = "AccessProtection.Lock_CFG63";
        /// <summary>
        /// Names joining two numbers with an underscore form a second set of keys alongside the
        /// single-number ones. Lock_CFG30_35 and Lock_CFG30_39 begin with the same number yet are
        /// distinct strings, so a caller selects one or the other by reference, and picking the
        /// wrong member yields a different path rather than a compile error.
        /// </summary>
        public const string Lock_CFG22_29 = "AccessProtection.Lock_CFG22_29";
        public const string Lock_CFG30_35 = "AccessProtection.Lock_CFG30_35";
        public const string Lock_CFG30_39 = "AccessProtection.Lock_CFG30_39";
        public const string Lock_CFG40_49 = "AccessProtection.Lock_CFG40_49";
        public const string Lock_CFG50_59 = "AccessProtection.Lock_CFG50_59";
        public const string Lock_CFG60_62 = "AccessProtection.Lock_CFG60_62";
        public const string Lock_CFG64_86 = "AccessProtection.Lock_CFG64_86";
        /// <summary>
        /// AccessProtection declares no nested structs, so each path in it has exactly two
        /// segments, CryptoMode included. Across AirInterface, DigitalIO and Clock, TimeLimit is
        /// the only two-segment path; all the others are three or more segments deep.
        /// </summary>
        public const string CryptoMode = "AccessProtection.CryptoMode";
    }

    /// <summary>
    /// Help class containing all configuration paths of the reader air interface.
    /// </summary>
    public struct AirInterface
    {
        /// <summary>
        /// The structs in this file declare only constants and are never instantiated here. They
        /// act as nested name scopes, so a reference such as AirInterface.TimeLimit reads the same
        /// as the string it yields. The struct in which a constant is declared fixes how many
        /// segments its path has.
        /// </summary>
        public const string TimeLimit = "AirInterface.TimeLimit";

        public struct Multiplexer
        {
            /// <summary>
            /// Multiplexer carries one switch path, Enable, at its own level and divides its other
            /// paths into HF and UHF branches of different shape: HF has only an External group,
            /// while UHF has both Internal and External groups.
            /// </summary>
            public const string Enable = "AirInterface.Multiplexer.Enable";

            public struct HF
            {
                public struct External
                {
                    /// <summary>
                    /// The external HF multiplexer has three scalar paths beside an Antenna group.
                    /// Nothing in this file ties the NoOfOutputChannels path to the number of
                    /// antenna structs declared below it.
                    /// </summary>
                    public const string SwitchCondition = "AirInterface.Multiplexer.HF.External.SwitchCondition";
                    public const string InputChannelMode = "AirInterface.Multiplexer.HF.External.InputChannelMode";
                    public const string NoOfOutputChannels = "AirInterface.Multiplexer.HF.External.NoOfOutputChannels";

                    public struct Antenna
                    {
                        /// <summary>
                        /// Antenna structs No1 to No8 differ only in their number segment, and each
                        /// holds a single ActiveTime path; for example
                        /// AirInterface.Multiplexer.HF.External.Antenna.No5.ActiveTime evaluates to
                        /// that same text. A further antenna would need its own struct with a
                        /// literal spelling out the full prefix, since no path here is built from a
                        /// shared prefix.
                        /// </summary>
                        public struct No1
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No1.ActiveTime";
                        }
                        public struct No2
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No2.ActiveTime";
                        }
                        public struct No3
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No3.ActiveTime";
                        }
                        public struct No4
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No4.ActiveTime";
                        }
                        public struct No5
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No5.ActiveTime";
                        }
                        public struct No6
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No6.ActiveTime";
                        }
                        public struct No7
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No7.ActiveTime";
                        }
                        public struct No8
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.HF.External.Antenna.No8.ActiveTime";
                        }
                    }
                }
            }

            public struct UHF
            {
                public struct Internal
                {
                    /// <summary>
                    /// The internal UHF multiplexer adds antenna selection paths that the HF branch
                    /// lacks: AntennaSelectionMode, NoOfAntennas and SelectedAntennas. Its Antenna
                    /// group stops at No4, half the eight external HF antennas.
                    /// </summary>
                    public const string SwitchCondition = "AirInterface.Multiplexer.UHF.Internal.SwitchCondition";
                    public const string AntennaSelectionMode = "AirInterface.Multiplexer.UHF.Internal.AntennaSelectionMode";
                    public const string NoOfAntennas = "AirInterface.Multiplexer.UHF.Internal.NoOfAntennas";
                    public const string SelectedAntennas = "AirInterface.Multiplexer.UHF.Internal.SelectedAntennas";

                    public struct Antenna
                    {
                        public struct No1
                        {
                            /// <summary>
                            /// As on the HF side, each numbered struct contains only ActiveTime,
                            /// and the number segment alone separates the paths, as in
                            /// "AirInterface.Multiplexer.UHF.Internal.Antenna.No2.ActiveTime".
                            /// </summary>
                            public const string ActiveTime = "AirInterface.Multiplexer.UHF.Internal.Antenna.No1.ActiveTime";
                        }
                        public struct No2
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.UHF.Internal.Antenna.No2.ActiveTime";
                        }
                        public struct No3
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.UHF.Internal.Antenna.No3.ActiveTime";
                        }
                        public struct No4
                        {
                            public const string ActiveTime = "AirInterface.Multiplexer.UHF.Internal.Antenna.No4.ActiveTime";
                        }
                    }
                }

                public struct External
                {
                    /// <summary>
                    /// The external UHF multiplexer is keyed by Output rather than Antenna, with
                    /// No1 to No4 each exposing SelectedAntennas. The same leaf name appears under
                    /// Internal, but the full strings differ:
                    /// "AirInterface.Multiplexer.UHF.Internal.SelectedAntennas" versus
                    /// "AirInterface.Multiplexer.UHF.External.Output.No2.SelectedAntennas". The two
                    /// are therefore separate keys.
                    /// </summary>
                    public struct Output
                    {
                        public struct No1
                        {
                            public const string SelectedAntennas = "AirInterface.Multiplexer.UHF.External.Output.No1.SelectedAntennas";
                        }
                        public struct No2
                        {
                            public const string SelectedAntennas = "AirInterface.Multiplexer.UHF.External.Output.No2.SelectedAntennas";
                        }
                        public struct No3
                        {
                            public const string SelectedAntennas = "AirInterface.Multiplexer.UHF.External.Output.No3.SelectedAntennas";
                        }
                        public struct No4
                        {
                            public const string SelectedAntennas = "AirInterface.Multiplexer.UHF.External.Output.No4.SelectedAntennas";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This Antenna struct is a sibling of Multiplexer and separate from the Antenna structs
        /// nested inside it. Its paths begin "AirInterface.Antenna." while the nested ones begin
        /// "AirInterface.Multiplexer.", so the same short name leads to different strings depending
        /// on the struct it is reached through. An unqualified Antenna resolves by C# name lookup
        /// from the innermost enclosing type outward.
        /// </summary>
        public struct Antenna
        {
            public struct HF
            {
                /// <summary>
                /// Of the HF antennas only No1 is declared, and it pairs OutputPower with
                /// PowerOnTime; the UHF antennas No1 to No4 below carry OutputPower alone.
                /// </summary>
                public struct No1
                {
                    public const string OutputPower = "AirInterface.Antenna.HF.No1.OutputPower";
                    public const string PowerOnTime = "AirInterface.Antenna.HF.No1.PowerOnTime";
                }

                public struct Miscellaneous
                {
                    /// <summary>
                    /// Names starting with Enable_, here and elsewhere, are only path strings: the
                    /// type, range and units of whatever value is stored under a path are not
                    /// declared in this file. MinimumLevelMode and MinimumLevel are two independent
                    /// keys with no link expressed between them.
                    /// </summary>
                    public const string Enable_PowerUpTuning = "AirInterface.Antenna.HF.Miscellaneous.Enable_PowerUpTuning";
                    public const string Enable_DCPower = "AirInterface.Antenna.HF.Miscellaneous.Enable_DCPower";
                    public const string MinimumLevelMode = "AirInterface.Antenna.HF.Miscellaneous.MinimumLevelMode";
                    public const string MinimumLevel = "AirInterface.Antenna.HF.Miscellaneous.MinimumLevel";
                    public const string Enable_TagDetect = "AirInterface.Antenna.HF.Miscellaneous.Enable_TagDetect";
                }
            }

            public struct UHF
            {
                public struct No1
                {
                    /// <summary>
                    /// Each numbered UHF antenna has only OutputPower, giving paths such as
                    /// "AirInterface.Antenna.UHF.No3.OutputPower". Its numbering matches the four
                    /// structs under Multiplexer.UHF.Internal.Antenna only by name; nothing in the
                    /// code connects them.
                    /// </summary>
                    public const string OutputPower = "AirInterface.Antenna.UHF.No1.OutputPower";
                }
                public struct No2
                {
                    public const string OutputPower = "AirInterface.Antenna.UHF.No2.OutputPower";
                }
                public struct No3
                {
                    public const string OutputPower = "AirInterface.Antenna.UHF.No3.OutputPower";
                }
                public struct No4
                {
                    public const string OutputPower = "AirInterface.Antenna.UHF.No4.OutputPower";
                }

                public struct Miscellaneous
                {
                    public const string Gain = "AirInterface.Antenna.UHF.Miscellaneous.Gain";
                    public const string Type = "AirInterface.Antenna.UHF.Miscellaneous.Type";
                    /// <summary>
                    /// Enable_DCPower is declared under both HF and UHF Miscellaneous. The prefixes
                    /// make them two separate keys:
                    /// "AirInterface.Antenna.HF.Miscellaneous.Enable_DCPower" and
                    /// "AirInterface.Antenna.UHF.Miscellaneous.Enable_DCPower".
                    /// </summary>
                    public const string Enable_DCPower = "AirInterface.Antenna.UHF.Miscellaneous.Enable_DCPower";
                }
            }
        }

        public struct Region
        {
            public struct UHF
            {
                /// <summary>
                /// Region paths exist only for UHF. Regulation sits directly under UHF, while EU,
                /// FCC and Korea each hold their paths under a Channel struct, which is why every
                /// regional path below contains the segment "Channel".
                /// </summary>
                public const string Regulation = "AirInterface.Region.UHF.Regulation";

                public struct EU
                {
                    public struct Channel
                    {
                        public struct EN300220
                        {
                            /// <summary>
                            /// The EN300220 group holds a single path, so the struct serves only to
                            /// contribute its segment to the string.
                            /// </summary>
                            public const string Disable_869MHz_FallbackChannel = "AirInterface.Region.UHF.EU.Channel.EN300220.Disable_869MHz_FallbackChannel";
                        }

                        public struct EN302208_with_LBT
                        {
                            /// <summary>
                            /// Fifteen Enable_ paths follow, five each for the prefixes 865, 866
                            /// and 867, with suffixes 1, 3, 5, 7 and 9. Each member name repeats
                            /// the last segment of its string exactly.
                            /// </summary>
                            public const string Enable_865MHz1 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_865MHz1";
                            public const string Enable_865MHz3 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_865MHz3";
                            public const string Enable_865MHz5 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_865MHz5";
                            public const string Enable_865MHz7 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_865MHz7";
                            public const string Enable_865MHz9 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_865MHz9";
                            public const string Enable_866MHz1 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_866MHz1";
                            public const string Enable_866MHz3 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_866MHz3";
                            public const string Enable_866MHz5 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_866MHz5";
                            public const string Enable_866MHz7 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_866MHz7";
                            public const string Enable_866MHz9 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_866MHz9";
                            public const string Enable_867MHz1 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_867MHz1";
                            public const string Enable_867MHz3 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_867MHz3";
                            public const string Enable_867MHz5 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_867MHz5";
                            public const string Enable_867MHz7 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_867MHz7";
                            public const string Enable_867MHz9 = "AirInterface.Region.UHF.EU.Channel.EN302208_with_LBT.Enable_867MHz9";
                        }

                        public struct EN302208_4_ChannelPlan
                        {
                            public struct PreferredChannels
                            {
                                /// <summary>
                                /// PreferredChannels holds a count path, NoOfChannels, next to four
                                /// slot paths, ChannelNo1 to ChannelNo4. Nothing here relates the
                                /// value stored under NoOfChannels to which slots a caller reads or
                                /// writes.
                                /// </summary>
                                public const string NoOfChannels = "AirInterface.Region.UHF.EU.Channel.EN302208_4_ChannelPlan.PreferredChannels.NoOfChannels";
                                public const string ChannelNo1 = "AirInterface.Region.UHF.EU.Channel.EN302208_4_ChannelPlan.PreferredChannels.ChannelNo1";
                                public const string ChannelNo2 = "AirInterface.Region.UHF.EU.Channel.EN302208_4_ChannelPlan.PreferredChannels.ChannelNo2";
                                public const string ChannelNo3 = "AirInterface.Region.UHF.EU.Channel.EN302208_4_ChannelPlan.PreferredChannels.ChannelNo3";
                                public const string ChannelNo4 = "AirInterface.Region.UHF.EU.Channel.EN302208_4_ChannelPlan.PreferredChannels.ChannelNo4";
                            }
                        }
                    }
                }

                public struct FCC
                {
                    public struct Channel
                    {
                        /// <summary>
                        /// FCC and Korea use the same three leaf names, declared in a different
                        /// order. Declaration order inside a struct has no effect on the values, so
                        /// the two sets differ only in the region segment, as in
                        /// "AirInterface.Region.UHF.Korea.Channel.LowerChannel".
                        /// </summary>
                        public const string ChannelAllocationMode = "AirInterface.Region.UHF.FCC.Channel.ChannelAllocationMode";
                        public const string UpperChannel = "AirInterface.Region.UHF.FCC.Channel.UpperChannel";
                        public const string LowerChannel = "AirInterface.Region.UHF.FCC.Channel.LowerChannel";
                    }
                }

                public struct Korea
                {
                    public struct Channel
                    {
                        public const string LowerChannel = "AirInterface.Region.UHF.Korea.Channel.LowerChannel";
                        public const string UpperChannel = "AirInterface.Region.UHF.Korea.Channel.UpperChannel";
                        public const string ChannelAllocationMode = "AirInterface.Region.UHF.Korea.Channel.ChannelAllocationMode";
                    }
                }
            }
        }

        public struct Miscellaneous
        {
            public struct HF
            {
                /// <summary>
                /// Miscellaneous air interface paths exist only for HF. HF.Modulation and
                /// HF.ISO_15693.Modulation share a leaf name but are distinct keys:
                /// "AirInterface.Miscellaneous.HF.Modulation" and
                /// "AirInterface.Miscellaneous.HF.ISO_15693.Modulation".
                /// </summary>
                public const string Modulation = "AirInterface.Miscellaneous.HF.Modulation";
                public const string ReceiverChannel = "AirInterface.Miscellaneous.HF.ReceiverChannel";
                public const string ReceiverSensitivity = "AirInterface.Miscellaneous.HF.ReceiverSensitivity";

                public struct ISO_15693
                {
                    public const string Modulation = "AirInterface.Miscellaneous.HF.ISO_15693.Modulation";
                    public const string SubCarrier = "AirInterface.Miscellaneous.HF.ISO_15693.SubCarrier";
                }

                public struct ISO_15693_ICode1
                {
                    public struct ErrorHandling
                    {
                        /// <summary>
                        /// Four sibling structs each nest ErrorHandling.WeakCollision, and only the
                        /// protocol segment separates their strings, e.g.
                        /// "AirInterface.Miscellaneous.HF.ASK_Modulation.ErrorHandling.WeakCollision".
                        /// Each ErrorHandling is its own nested type, so the four cannot be reached
                        /// through one shared name.
                        /// </summary>
                        public const string WeakCollision = "AirInterface.Miscellaneous.HF.ISO_15693_ICode1.ErrorHandling.WeakCollision";
                    }
                }

                public struct ASK_Modulation
                {
                    public struct ErrorHandling
                    {
                        public const string WeakCollision = "AirInterface.Miscellaneous.HF.ASK_Modulation.ErrorHandling.WeakCollision";
                    }
                }

                public struct ICodeUID_ICodeEPC
                {
                    public struct ErrorHandling
                    {
                        public const string WeakCollision = "AirInterface.Miscellaneous.HF.ICodeUID_ICodeEPC.ErrorHandling.WeakCollision";
                    }
                }

                public struct ISO_18000_3M3
                {
                    public struct ErrorHandling
                    {
                        public const string WeakCollision = "AirInterface.Miscellaneous.HF.ISO_18000_3M3.ErrorHandling.WeakCollision";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Help class containing all configuration paths for the reader digital inputs and outputs.
    /// </summary>
    public struct DigitalIO
    {
        public struct Input
        {
            public struct No1
            {
                /// <summary>
                /// The five digital inputs each hold only Mode. The input number is carried by the
                /// struct name No1 to No5 and repeated in the string, e.g.
                /// "DigitalIO.Input.No4.Mode".
                /// </summary>
                public const string Mode = "DigitalIO.Input.No1.Mode";
            }

            public struct No2
            {
                public const string Mode = "DigitalIO.Input.No2.Mode";
            }

            public struct No3
            {
                public const string Mode = "DigitalIO.Input.No3.Mode";
            }

            public struct No4
            {
                public const string Mode = "DigitalIO.Input.No4.Mode";
            }

            public struct No5
            {
                public const string Mode = "DigitalIO.Input.No5.Mode";
            }
        }

        public struct Miscellaneous
        {
            /// <summary>
            /// These two miscellaneous paths have three segments, one fewer than the per-input Mode
            /// paths, since they sit under no numbered input or output.
            /// </summary>
            public const string AFIAssignment = "DigitalIO.Miscellaneous.AFIAssignment";
            public const string Enable_CPRIO = "DigitalIO.Miscellaneous.Enable_CPRIO";
        }

        public struct Output
        {
            /// <summary>
            /// OfflineDelay and TagDetectActiveTime are declared once at the Output level rather
            /// than per numbered output. Signaler declares the same two leaf names under its own
            /// prefix, "DigitalIO.Signaler.OfflineDelay" and
            /// "DigitalIO.Signaler.TagDetectActiveTime", and those are separate keys.
            /// </summary>
            public const string OfflineDelay = "DigitalIO.Output.OfflineDelay";
            public const string TagDetectActiveTime = "DigitalIO.Output.TagDetectActiveTime";

            public struct No1
            {
                /// <summary>
                /// Outputs No1 and No2 declare the same member set: idle mode, idle flash mode,
                /// settling time, online, offline and tag-detect states, plus
                /// ReadEventActivation.AntennaNo. No3 declares only the three state paths.
                /// </summary>
                public const string IdleMode = "DigitalIO.Output.No1.IdleMode";
                public const string IdleFlashMode = "DigitalIO.Output.No1.IdleFlashMode";
                public const string SettlingTime = "DigitalIO.Output.No1.SettlingTime";
                public const string OnlineState = "DigitalIO.Output.No1.OnlineState";
                public const string OfflineState = "DigitalIO.Output.No1.OfflineState";
                public const string TagDetectState = "DigitalIO.Output.No1.TagDetectState";

                public struct ReadEventActivation
                {
                    /// <summary>
                    /// ReadEventActivation holds one constant, so it serves only to add a segment:
                    /// "DigitalIO.Output.No1.ReadEventActivation.AntennaNo".
                    /// </summary>
                    public const string AntennaNo = "DigitalIO.Output.No1.ReadEventActivation.AntennaNo";
                }
            }

            public struct No2
            {
                public const string IdleMode = "DigitalIO.Output.No2.IdleMode";
                public const string IdleFlashMode = "DigitalIO.Output.No2.IdleFlashMode";
                public const string SettlingTime = "DigitalIO.Output.No2.SettlingTime";
                public const string OnlineState = "DigitalIO.Output.No2.OnlineState";
                public const string OfflineState = "DigitalIO.Output.No2.OfflineState";
                public const string TagDetectState = "DigitalIO.Output.No2.TagDetectState";

                public struct ReadEventActivation
                {
                    public const string AntennaNo = "DigitalIO.Output.No2.ReadEventActivation.AntennaNo";
                }
            }

            public struct No3
            {
                /// <summary>
                /// Output No3's three paths share their leaf names with No1 and No2, so only the
                /// number segment tells them apart, as in "DigitalIO.Output.No3.TagDetectState".
                /// </summary>
                public const string OnlineState = "DigitalIO.Output.No3.OnlineState";
                public const string OfflineState = "DigitalIO.Output.No3.OfflineState";
                public const string TagDetectState = "DigitalIO.Output.No3.TagDetectState";
            }
        }

        public struct Relay
        {
            public struct No1
            {
                /// <summary>
                /// Relay No1 has more paths than No2 to No4. All four share IdleMode,
                /// IdleFlashMode, SettlingTime and ReadEventActivation.AntennaNo, but only No1 adds
                /// online, offline and tag-detect states and an AccessMode group.
                /// </summary>
                public const string IdleMode = "DigitalIO.Relay.No1.IdleMode";
                public const string OfflineState = "DigitalIO.Relay.No1.OfflineState";
                public const string OnlineState = "DigitalIO.Relay.No1.OnlineState";
                public const string TagDetectState = "DigitalIO.Relay.No1.TagDetectState";
                public const string IdleFlashMode = "DigitalIO.Relay.No1.IdleFlashMode";
                public const string SettlingTime = "DigitalIO.Relay.No1.SettlingTime";
                public struct AccessMode
                {
                    /// <summary>
                    /// AccessMode under Relay No1 holds a single path,
                    /// "DigitalIO.Relay.No1.AccessMode.AccessActiveTime". The Signaler AccessMode
                    /// groups below use the same leaf name under their own prefixes.
                    /// </summary>
                    public const string AccessActiveTime = "DigitalIO.Relay.No1.AccessMode.AccessActiveTime";
                }

                public struct ReadEventActivation
                {
                    public const string AntennaNo = "DigitalIO.Relay.No1.ReadEventActivation.AntennaNo";
                }
            }

            public struct No2
            {
                /// <summary>
                /// Relays No2, No3 and No4 are identical apart from the number segment, e.g.
                /// "DigitalIO.Relay.No3.SettlingTime".
                /// </summary>
                public const string IdleMode = "DigitalIO.Relay.No2.IdleMode";
                public const string IdleFlashMode = "DigitalIO.Relay.No2.IdleFlashMode";
                public const string SettlingTime = "DigitalIO.Relay.No2.SettlingTime";

                public struct ReadEventActivation
                {
                    public const string AntennaNo = "DigitalIO.Relay.No2.ReadEventActivation.AntennaNo";
                }
            }

            public struct No3
            {
                public const string IdleMode = "DigitalIO.Relay.No3.IdleMode";
                public const string IdleFlashMode = "DigitalIO.Relay.No3.IdleFlashMode";
                public const string SettlingTime = "DigitalIO.Relay.No3.SettlingTime";

                public struct ReadEventActivation
                {
                    public const string AntennaNo = "DigitalIO.Relay.No3.ReadEventActivation.AntennaNo";
                }
            }

            public struct No4
            {
                public const string IdleMode = "DigitalIO.Relay.No4.IdleMode";
                public const string IdleFlashMode = "DigitalIO.Relay.No4.IdleFlashMode";
                public const string SettlingTime = "DigitalIO.Relay.No4.SettlingTime";

                public struct ReadEventActivation
                {
                    public const string AntennaNo = "DigitalIO.Relay.No4.ReadEventActivation.AntennaNo";
                }
            }
        }

        public struct Signaler
        {
            /// <summary>
            /// These four Signaler-level paths sit under no buzzer or LED. AlarmTimeout is declared
            /// here, while each AlarmState is one level deeper inside an AccessMode group.
            /// </summary>
            public const string OfflineDelay = "DigitalIO.Signaler.OfflineDelay";
            public const string Enable_StartupSignal = "DigitalIO.Signaler.Enable_StartupSignal";
            public const string TagDetectActiveTime = "DigitalIO.Signaler.TagDetectActiveTime";
            public const string AlarmTimeout = "DigitalIO.Signaler.AlarmTimeout";

            public struct EventSource
            {
                /// <summary>
                /// EventSource lists six keys: three named event kinds and Input1 to Input3. Here
                /// the input number is part of the leaf name, unlike DigitalIO.Input where it is a
                /// separate No struct, so the path is "DigitalIO.Signaler.EventSource.Input2"
                /// rather than one with a "No2" segment.
                /// </summary>
                public const string OfflineDetect = "DigitalIO.Signaler.EventSource.OfflineDetect";
                public const string TagDetect = "DigitalIO.Signaler.EventSource.TagDetect";
                public const string StartupSignal = "DigitalIO.Signaler.EventSource.StartupSignal";
                public const string Input1 = "DigitalIO.Signaler.EventSource.Input1";
                public const string Input2 = "DigitalIO.Signaler.EventSource.Input2";
                public const string Input3 = "DigitalIO.Signaler.EventSource.Input3";
            }

            public struct Buzzer
            {
                /// <summary>
                /// The buzzer, the green LED and the red LED declare the same ten leaf names and
                /// the same five AccessMode leaves. Their paths therefore differ only in the
                /// segment after Signaler, e.g. "DigitalIO.Signaler.Buzzer.ActivationTime" and
                /// "DigitalIO.Signaler.LED.Red.ActivationTime".
                /// </summary>
                public const string IdleState = "DigitalIO.Signaler.Buzzer.IdleState";
                public const string ActiveState = "DigitalIO.Signaler.Buzzer.ActiveState";
                public const string OfflineState = "DigitalIO.Signaler.Buzzer.OfflineState";
                public const string OnlineState = "DigitalIO.Signaler.Buzzer.OnlineState";
                public const string TagDetectState = "DigitalIO.Signaler.Buzzer.TagDetectState";
                public const string IdleFlashFrequency = "DigitalIO.Signaler.Buzzer.IdleFlashFrequency";
                public const string ActiveFlashFrequency = "DigitalIO.Signaler.Buzzer.ActiveFlashFrequency";
                public const string InputFlashFrequency = "DigitalIO.Signaler.Buzzer.InputFlashFrequency";
                public const string OfflineFlashFrequency = "DigitalIO.Signaler.Buzzer.OfflineFlashFrequency";
                public const string ActivationTime = "DigitalIO.Signaler.Buzzer.ActivationTime";

                public struct AccessMode
                {
                    /// <summary>
                    /// The access group adds one segment, giving paths such as
                    /// "DigitalIO.Signaler.Buzzer.AccessMode.AccessDeniedState". Its AlarmState
                    /// differs from the Signaler-level AlarmTimeout in both depth and leaf name.
                    /// </summary>
                    public const string AccessState = "DigitalIO.Signaler.Buzzer.AccessMode.AccessState";
                    public const string AccessDeniedState = "DigitalIO.Signaler.Buzzer.AccessMode.AccessDeniedState";
                    public const string AccessActiveTime = "DigitalIO.Signaler.Buzzer.AccessMode.AccessActiveTime";
                    public const string AccessDeniedActiveTime = "DigitalIO.Signaler.Buzzer.AccessMode.AccessDeniedActiveTime";
                    public const string AlarmState = "DigitalIO.Signaler.Buzzer.AccessMode.AlarmState";
                }
            }

            public struct LED
            {
                public struct Green
                {
                    /// <summary>
                    /// LEDs are reached in two ways: by color (Green, Red, Blue and Yellow) and by
                    /// number (No1 to No7). Green matches the buzzer member for member.
                    /// </summary>
                    public const string IdleState = "DigitalIO.Signaler.LED.Green.IdleState";
                    public const string ActiveState = "DigitalIO.Signaler.LED.Green.ActiveState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.Green.OfflineState";
                    public const string OnlineState = "DigitalIO.Signaler.LED.Green.OnlineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.Green.TagDetectState";
                    public const string IdleFlashFrequency = "DigitalIO.Signaler.LED.Green.IdleFlashFrequency";
                    public const string ActiveFlashFrequency = "DigitalIO.Signaler.LED.Green.ActiveFlashFrequency";
                    public const string InputFlashFrequency = "DigitalIO.Signaler.LED.Green.InputFlashFrequency";
                    public const string OfflineFlashFrequency = "DigitalIO.Signaler.LED.Green.OfflineFlashFrequency";
                    public const string ActivationTime = "DigitalIO.Signaler.LED.Green.ActivationTime";

                    public struct AccessMode
                    {
                        /// <summary>
                        /// These leaf names are identical to those in the buzzer and red LED access
                        /// groups, for example
                        /// "DigitalIO.Signaler.LED.Green.AccessMode.AlarmState".
                        /// </summary>
                        public const string AccessState = "DigitalIO.Signaler.LED.Green.AccessMode.AccessState";
                        public const string AccessDeniedState = "DigitalIO.Signaler.LED.Green.AccessMode.AccessDeniedState";
                        public const string AccessActiveTime = "DigitalIO.Signaler.LED.Green.AccessMode.AccessActiveTime";
                        public const string AccessDeniedActiveTime = "DigitalIO.Signaler.LED.Green.AccessMode.AccessDeniedActiveTime";
                        public const string AlarmState = "DigitalIO.Signaler.LED.Green.AccessMode.AlarmState";
                    }
                }

                public struct No1
                {
                    /// <summary>
                    /// The numbered LEDs No1 to No7 each carry only the online, offline and
                    /// tag-detect states, the same three leaf names as Output No3. So
                    /// "DigitalIO.Signaler.LED.No1.OnlineState" and
                    /// "DigitalIO.Output.No3.OnlineState" differ only in their middle segments.
                    /// </summary>
                    public const string OnlineState = "DigitalIO.Signaler.LED.No1.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No1.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No1.TagDetectState";
                }

                public struct No2
                {
                    public const string OnlineState = "DigitalIO.Signaler.LED.No2.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No2.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No2.TagDetectState";
                }

                public struct No3
                {
                    public const string OnlineState = "DigitalIO.Signaler.LED.No3.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No3.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No3.TagDetectState";
                }

                public struct No4
                {
                    public const string OnlineState = "DigitalIO.Signaler.LED.No4.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No4.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No4.TagDetectState";
                }

                public struct No5
                {
                    public const string OnlineState = "DigitalIO.Signaler.LED.No5.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No5.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No5.TagDetectState";
                }

                public struct No6
                {
                    public const string OnlineState = "DigitalIO.Signaler.LED.No6.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No6.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No6.TagDetectState";
                }

                public struct No7
                {
                    public const string OnlineState = "DigitalIO.Signaler.LED.No7.OnlineState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.No7.OfflineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.No7.TagDetectState";
                }

                public struct Red
                {
                    /// <summary>
                    /// Red matches Green member for member, including its AccessMode group, so a
                    /// path for one color becomes the other by swapping that single segment.
                    /// </summary>
                    public const string IdleState = "DigitalIO.Signaler.LED.Red.IdleState";
                    public const string ActiveState = "DigitalIO.Signaler.LED.Red.ActiveState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.Red.OfflineState";
                    public const string OnlineState = "DigitalIO.Signaler.LED.Red.OnlineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.Red.TagDetectState";
                    public const string IdleFlashFrequency = "DigitalIO.Signaler.LED.Red.IdleFlashFrequency";
                    public const string ActiveFlashFrequency = "DigitalIO.Signaler.LED.Red.ActiveFlashFrequency";
                    public const string InputFlashFrequency = "DigitalIO.Signaler.LED.Red.InputFlashFrequency";
                    public const string OfflineFlashFrequency = "DigitalIO.Signaler.LED.Red.OfflineFlashFrequency";
                    public const string ActivationTime = "DigitalIO.Signaler.LED.Red.ActivationTime";

                    public struct AccessMode
                    {
                        public const string AccessState = "DigitalIO.Signaler.LED.Red.AccessMode.AccessState";
                        public const string AccessDeniedState = "DigitalIO.Signaler.LED.Red.AccessMode.AccessDeniedState";
                        public const string AccessActiveTime = "DigitalIO.Signaler.LED.Red.AccessMode.AccessActiveTime";
                        public const string AccessDeniedActiveTime = "DigitalIO.Signaler.LED.Red.AccessMode.AccessDeniedActiveTime";
                        public const string AlarmState = "DigitalIO.Signaler.LED.Red.AccessMode.AlarmState";
                    }
                }

                public struct Blue
                {
                    /// <summary>
                    /// Blue declares eight leaves rather than ten, with no InputFlashFrequency and
                    /// no OfflineFlashFrequency path. ActivationTime is declared before
                    /// ActiveFlashFrequency here, which changes nothing, since each value is its
                    /// own literal.
                    /// </summary>
                    public const string IdleState = "DigitalIO.Signaler.LED.Blue.IdleState";
                    public const string ActiveState = "DigitalIO.Signaler.LED.Blue.ActiveState";
                    public const string OfflineState = "DigitalIO.Signaler.LED.Blue.OfflineState";
                    public const string OnlineState = "DigitalIO.Signaler.LED.Blue.OnlineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.Blue.TagDetectState";
                    public const string IdleFlashFrequency = "DigitalIO.Signaler.LED.Blue.IdleFlashFrequency";
                    public const string ActivationTime = "DigitalIO.Signaler.LED.Blue.ActivationTime";
                    public const string ActiveFlashFrequency = "DigitalIO.Signaler.LED.Blue.ActiveFlashFrequency";

                    public struct AccessMode
                    {
                        /// <summary>
                        /// Blue's AccessMode group has the same five leaves as the other colors,
                        /// e.g. "DigitalIO.Signaler.LED.Blue.AccessMode.AccessActiveTime".
                        /// </summary>
                        public const string AccessState = "DigitalIO.Signaler.LED.Blue.AccessMode.AccessState";
                        public const string AccessDeniedState = "DigitalIO.Signaler.LED.Blue.AccessMode.AccessDeniedState";
                        public const string AccessActiveTime = "DigitalIO.Signaler.LED.Blue.AccessMode.AccessActiveTime";
                        public const string AccessDeniedActiveTime = "DigitalIO.Signaler.LED.Blue.AccessMode.AccessDeniedActiveTime";
                        public const string AlarmState = "DigitalIO.Signaler.LED.Blue.AccessMode.AlarmState";
                    }
                }

                public struct Yellow
                {
                    /// <summary>
                    /// Yellow has no idle, active, flash or access paths. It is the only color with
                    /// InputEventActivation and OutputEventActivation, so those two leaves exist
                    /// only under "DigitalIO.Signaler.LED.Yellow.".
                    /// </summary>
                    public const string OfflineState = "DigitalIO.Signaler.LED.Yellow.OfflineState";
                    public const string OnlineState = "DigitalIO.Signaler.LED.Yellow.OnlineState";
                    public const string TagDetectState = "DigitalIO.Signaler.LED.Yellow.TagDetectState";
                    public const string InputEventActivation = "DigitalIO.Signaler.LED.Yellow.InputEventActivation";
                    public const string OutputEventActivation = "DigitalIO.Signaler.LED.Yellow.OutputEventActivation";
                }
            }
        }
    }

    /// <summary>
    /// Help class containing all configuration paths for the reader clock.
    /// </summary>
    public struct Clock
    {
        public struct NetworkTimeProtocol
        {
            /// <summary>
            /// Clock has one group, NetworkTimeProtocol, with Mode and TriggerTime declared at its
            /// level.
            /// </summary>
            public const string Mode = "Clock.NetworkTimeProtocol.Mode";
            public const string TriggerTime = "Clock.NetworkTimeProtocol.TriggerTime";

            public struct IPv4
            {
                /// <summary>
                /// The address sits one struct further in, under IPv4, giving the four-segment path
                /// "Clock.NetworkTimeProtocol.IPv4.IPAddress".
                /// </summary>
                public const string IPAddress = "Clock.NetworkTimeProtocol.IPv4.IPAddress";
            }
        }
    }
}
