/*
 * Declares a tree of nested structs whose only members are public string constants, each holding a
 * dotted key that spells out the path of struct names leading to it plus the member name, so
 * PeripheralDevice.PowerManagement-style paths and their strings always match. The structs have no
 * fields, constructors or methods; they serve only to scope the names, and nothing stateful or
 * shared lives here. The top-level groups are PeripheralDevice, PowerManagement, SystemTools and
 * Transponder, with Transponder holding most of the keys. Because every member is const, the C#
 * compiler copies each string into any assembly that references it, so a changed value reaches
 * callers only after they are rebuilt.
 */
namespace LORNEBEX.ReaderConfig
{
	/// <summary>
	/// Groups keys that start with the PeripheralDevice segment; three constants sit directly at
	/// this level, and deeper keys come from the nested DigitalIO and RS485 structs.
	/// </summary>
	public struct PeripheralDevice
	{
		/// <summary>
		/// Each key string must equal its struct path plus member name joined by dots; keep that
		/// mapping when adding or renaming, because the C# identifier is gone after compilation and
		/// only the string value is seen by code that receives it.
		/// </summary>
		public const string Mode = "PeripheralDevice.Mode";
		public const string DetectMode = "PeripheralDevice.DetectMode";
		public const string DirectionMode = "PeripheralDevice.DirectionMode";

		/// <summary>
		/// Holds the one digital-output key outside RS485; the DigitalIO structs inside the RS485
		/// bus blocks below are different types whose keys carry extra RS485 and BusAdr segments.
		/// </summary>
		public struct DigitalIO
		{
			public struct Output {
				/// <summary>
				/// Settling time of relay contacts
				/// </summary>
				public const string SettlingTime = "PeripheralDevice.DigitalIO.Output.SettlingTime";
			};
		};


		/// <summary>
		/// Three sibling structs, BusAdr1 to BusAdr3, share an identical shape, and each yields
		/// three AntennaNo keys, nine in total, that differ only in the BusAdr and No segments.
		/// </summary>
		public struct RS485
		{
			public struct BusAdr1 {
				public struct DigitalIO {
					public struct Output {
						/// <summary>
						/// For example BusAdr1.DigitalIO.Output.No1.ReadEventActivation.AntennaNo
						/// holds exactly that path after PeripheralDevice.RS485; a new output
						/// number has to be added to each of the three bus blocks separately to
						/// keep them parallel.
						/// </summary>
						public struct No1 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr1.DigitalIO.Output.No1.ReadEventActivation.AntennaNo";
							}
						}
						public struct No2 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr1.DigitalIO.Output.No2.ReadEventActivation.AntennaNo";
							}
						}
						public struct No3 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr1.DigitalIO.Output.No3.ReadEventActivation.AntennaNo";
							}
						}
					}
				}
			};
			/// <summary>
			/// Same layout as BusAdr1; only the BusAdr2 segment inside every string differs, so
			/// copied members must have that segment updated as well.
			/// </summary>
			public struct BusAdr2 {
				public struct DigitalIO {
					public struct Output {
						public struct No1 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr2.DigitalIO.Output.No1.ReadEventActivation.AntennaNo";
							}
						}
						public struct No2 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr2.DigitalIO.Output.No2.ReadEventActivation.AntennaNo";
							}
						}
						public struct No3 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr2.DigitalIO.Output.No3.ReadEventActivation.AntennaNo";
							}
						}
					}
				}
			};
			/// <summary>
			/// Same layout again with the BusAdr3 segment; a string copied from another block
			/// without that change would silently point at the wrong key.
			/// </summary>
			public struct BusAdr3 {
				public struct DigitalIO {
					public struct Output {
						public struct No1 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr3.DigitalIO.Output.No1.ReadEventActivation.AntennaNo";
							}
						}
						public struct No2 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr3.DigitalIO.Output.No2.ReadEventActivation.AntennaNo";
							}
						}
						public struct No3 {
							public struct ReadEventActivation {
								public const string AntennaNo = "PeripheralDevice.RS485.BusAdr3.DigitalIO.Output.No3.ReadEventActivation.AntennaNo";
							}
						}
					}
				}
			};
		};
	};

	/// <summary>
	/// Two flat keys with no nested structs.
	/// </summary>
	public struct PowerManagement
	{
		public const string Mode = "PowerManagement.Mode";
		public const string WakeUpPulse = "PowerManagement.WakeUpPulse";
	};

	public struct SystemTools
	{
		/// <summary>
		/// The member ssh is lower-case and so is its segment in the string, keeping the one-to-one
		/// match between member name and key text.
		/// </summary>
		public struct Linux {
			public const string Telnet = "SystemTools.Linux.Telnet";
			public const string ssh = "SystemTools.Linux.ssh";
			public const string WebServer = "SystemTools.Linux.WebServer";
			public const string FTPServer = "SystemTools.Linux.FTPServer";
		}
	};

	/// <summary>
	/// Splits into Anticollision, Driver, HF, Miscellaneous, PersistenceReset and UHF; protocol
	/// names such as EPC_Class1Gen2 and ISO_14443 recur in several of these subtrees, yet every key
	/// string stays distinct because it includes the full path.
	/// </summary>
	public struct Transponder
	{
		public struct Anticollision
		{
			public const string Enable = "Transponder.Anticollision.Enable";
		};

		/// <summary>
		/// Driver.HF and Driver.UHF are separate types from the top-level Transponder.HF and
		/// Transponder.UHF structs; for example Driver.HF.EPC_Class1Gen2 and
		/// HF.EPC_Class1Gen2.Anticollision.Session are unrelated keys, so partial qualification or
		/// a using alias can pick the wrong one.
		/// </summary>
		public struct Driver
		{
			/// <summary>
			/// Enable_HF and Enable_UHF are declared on Driver itself, one level above the HF and
			/// UHF structs, so their strings have no HF or UHF segment before the member name.
			/// </summary>
			public const string Enable_HF = "Transponder.Driver.Enable_HF";
			public const string Enable_UHF = "Transponder.Driver.Enable_UHF";

			/// <summary>
			/// Mixes flat per-protocol constants with the nested ISO_14443 and UserSequenced
			/// structs, all under the Transponder.Driver.HF prefix.
			/// </summary>
			public struct HF {
				public const string Selector = "Transponder.Driver.HF.Selector";
				/// <summary>
				/// This Drivers key ends in Driver.HF.Drivers and is distinct from
				/// Driver.HF.ISO_14443.Drivers and Driver.UHF.Drivers further down.
				/// </summary>
				public const string Drivers = "Transponder.Driver.HF.Drivers";
				public const string ICode1 = "Transponder.Driver.HF.ICode1";
				public const string Tagit_HF = "Transponder.Driver.HF.Tagit_HF";
				public const string ISO_15693 = "Transponder.Driver.HF.ISO_15693";
				/// <summary>
				/// The constant ISO_14443_TypeA is one key with an underscore between ISO_14443 and
				/// TypeA; it is not part of the nested struct ISO_14443.TypeA below, whose keys use
				/// a dot at that point.
				/// </summary>
				public const string ISO_14443_TypeA = "Transponder.Driver.HF.ISO_14443_TypeA";
				public const string ISO_14443_TypeB = "Transponder.Driver.HF.ISO_14443_TypeB";
				public const string ICodeEPC = "Transponder.Driver.HF.ICodeEPC";
				public const string ICodeUID = "Transponder.Driver.HF.ICodeUID";
				public const string EPC_Class1Gen2 = "Transponder.Driver.HF.EPC_Class1Gen2";
				public const string Jewel = "Transponder.Driver.HF.Jewel";
				public const string SR176 = "Transponder.Driver.HF.SR176";
				public const string SRIxx = "Transponder.Driver.HF.SRIxx";
				public const string Microchip_MCRF45x = "Transponder.Driver.HF.Microchip_MCRF45x";
				public const string Keyboard = "Transponder.Driver.HF.Keyboard";
				public const string ISO_18000_3M3 = "Transponder.Driver.HF.ISO_18000_3M3";

                /// <summary>
                /// Nested under Driver.HF, so its keys begin Transponder.Driver.HF.ISO_14443; the
                /// Transponder.HF.ISO_14443 struct later on is a different type with different
                /// keys.
                /// </summary>
                public struct ISO_14443
				{
					public const string Drivers = "Transponder.Driver.HF.ISO_14443.Drivers";
					public struct TypeA
                    {
						public const string MifareStandard = "Transponder.Driver.HF.ISO_14443.TypeA.MifareStandard";
						public const string my_d_Proximity_SLE55Rxx = "Transponder.Driver.HF.ISO_14443.TypeA.my_d_Proximity_SLE55Rxx";
						public const string MifareUltraLight = "Transponder.Driver.HF.ISO_14443.TypeA.MifareUltraLight";
						public const string Part4 = "Transponder.Driver.HF.ISO_14443.TypeA.Part4";
					}
				}
				/// <summary>
				/// Fourteen numbered keys, No1 to No14, that differ only in their last segment;
				/// extending the range means adding members whose suffix matches the member name.
				/// </summary>
				public struct UserSequenced {
					public const string No1 = "Transponder.Driver.HF.UserSequenced.No1";
					public const string No2 = "Transponder.Driver.HF.UserSequenced.No2";
					public const string No3 = "Transponder.Driver.HF.UserSequenced.No3";
					public const string No4 = "Transponder.Driver.HF.UserSequenced.No4";
					public const string No5 = "Transponder.Driver.HF.UserSequenced.No5";
					public const string No6 = "Transponder.Driver.HF.UserSequenced.No6";
					public const string No7 = "Transponder.Driver.HF.UserSequenced.No7";
					public const string No8 = "Transponder.Driver.HF.UserSequenced.No8";
					public const string No9 = "Transponder.Driver.HF.UserSequenced.No9";
					public const string No10 = "Transponder.Driver.HF.UserSequenced.No10";
					public const string No11 = "Transponder.Driver.HF.UserSequenced.No11";
					public const string No12 = "Transponder.Driver.HF.UserSequenced.No12";
					public const string No13 = "Transponder.Driver.HF.UserSequenced.No13";
					public const string No14 = "Transponder.Driver.HF.UserSequenced.No14";
				}
			};

			/// <summary>
			/// Five flat keys with no nested structs, unlike Driver.HF.
			/// </summary>
			public struct UHF {
				public const string Drivers = "Transponder.Driver.UHF.Drivers";
				public const string ISO_18000_6_B = "Transponder.Driver.UHF.ISO_18000_6_B";
				public const string EM4222_EM4444 = "Transponder.Driver.UHF.EM4222_EM4444";
				public const string EPC_Class1Gen1 = "Transponder.Driver.UHF.EPC_Class1Gen1";
				public const string EPC_Class1Gen2 = "Transponder.Driver.UHF.EPC_Class1Gen2";
			};
		};

		/// <summary>
		/// Per-protocol HF option groups; struct names such as Anticollision, LinkRate,
		/// Miscellaneous and SelectionMask recur inside several protocols, so the enclosing
		/// protocol struct is what tells their keys apart.
		/// </summary>
		public struct HF
		{
			/// <summary>
			/// One struct per vendor name; where two of them share a member name such as
			/// FastCommands or InventoryReadBlock, each constant resolves to a different string
			/// carrying its own vendor segment.
			/// </summary>
			public struct CustomerCommandOptions
			{
				public struct EM_Microelectronic
				{
					public const string StorageQuiet = "Transponder.HF.CustomerCommandOptions.EM_Microelectronic.StorageQuiet";
				}
				public struct Fujitsu
				{

					public const string FastInventory = "Transponder.HF.CustomerCommandOptions.Fujitsu.FastInventory";
					public const string FastCommands = "Transponder.HF.CustomerCommandOptions.Fujitsu.FastCommands";
				}
				public struct Infineon
				{				
					public const string ReadWrite_Commands = "Transponder.HF.CustomerCommandOptions.Infineon.ReadWrite_Commands";
				}
				public struct NXP
				{

					public const string FastReturnLink = "Transponder.HF.CustomerCommandOptions.NXP.FastReturnLink";
					public const string InventoryReadPage = "Transponder.HF.CustomerCommandOptions.NXP.InventoryReadPage";
					public const string InventoryReadBlock = "Transponder.HF.CustomerCommandOptions.NXP.InventoryReadBlock";
					public const string LongRangeCommand = "Transponder.HF.CustomerCommandOptions.NXP.LongRangeCommand";
				}
				public struct STMicroelectronics
				{
					public const string InitiateInventory = "Transponder.HF.CustomerCommandOptions.STMicroelectronics.InitiateInventory";
					public const string FastCommands = "Transponder.HF.CustomerCommandOptions.STMicroelectronics.FastCommands";
				}
				public struct Texas_Instruments
				{
					public const string InventoryReadBlock = "Transponder.HF.CustomerCommandOptions.Texas_Instruments.InventoryReadBlock";
					public const string FastSID = "Transponder.HF.CustomerCommandOptions.Texas_Instruments.FastSID";
				}
			};

			/// <summary>
			/// The HF side of EPC_Class1Gen2; its Session key is separate from
			/// Transponder.UHF.EPC_Class1Gen2.Anticollision.Session.
			/// </summary>
			public struct EPC_Class1Gen2
			{
				public struct Anticollision
				{
					public const string Session = "Transponder.HF.EPC_Class1Gen2.Anticollision.Session";
				};
			};

			public struct ICode1
			{
				public struct Anticollision
				{
					/// <summary>
					/// Nothing in this file relates MaximalTimeslots, MinimalTimeslots and
					/// Timeslots, so any ordering or range rule between their values belongs to
					/// whatever code interprets them.
					/// </summary>
					public const string MaximalTimeslots = "Transponder.HF.ICode1.Anticollision.MaximalTimeslots";
					public const string MinimalTimeslots = "Transponder.HF.ICode1.Anticollision.MinimalTimeslots";
					public const string Timeslots = "Transponder.HF.ICode1.Anticollision.Timeslots";
				};

				public struct LinkRate
				{
					public const string FastMode = "Transponder.HF.ICode1.LinkRate.FastMode";
				};

				public struct Miscellaneous
				{
					public const string MemoryMapping = "Transponder.HF.ICode1.Miscellaneous.MemoryMapping";
					public const string EASLevel = "Transponder.HF.ICode1.Miscellaneous.EASLevel";
				};

				public struct SelectionMask
				{
					public const string FamilyCode = "Transponder.HF.ICode1.SelectionMask.FamilyCode";
					public const string ApplicationIdentifier = "Transponder.HF.ICode1.SelectionMask.ApplicationIdentifier";
				};
			};

			/// <summary>
			/// A single struct covers both ICodeUID and ICodeEPC, so both share one set of keys
			/// containing the combined segment ICodeUID_ICodeEPC.
			/// </summary>
			public struct ICodeUID_ICodeEPC
			{
				public struct Anticollision
				{
					/// <summary>
					/// Minimal is declared before Maximal here, the reverse of ICode1 above;
					/// declaration order has no effect on the constants.
					/// </summary>
					public const string MinimalTimeslots = "Transponder.HF.ICodeUID_ICodeEPC.Anticollision.MinimalTimeslots";
					public const string MaximalTimeslots = "Transponder.HF.ICodeUID_ICodeEPC.Anticollision.MaximalTimeslots";
				};

				public struct SelectionMask
				{
					public const string MaskLength = "Transponder.HF.ICodeUID_ICodeEPC.SelectionMask.MaskLength";
					public const string Mask = "Transponder.HF.ICodeUID_ICodeEPC.SelectionMask.Mask";
				};
			};

			/// <summary>
			/// Option keys under Transponder.HF.ISO_14443, distinct from the driver keys under
			/// Transponder.Driver.HF.ISO_14443.
			/// </summary>
			public struct ISO_14443
			{
				public struct Bitrate
				{
					public const string Transmit = "Transponder.HF.ISO_14443.Bitrate.Transmit";
					public const string Receive = "Transponder.HF.ISO_14443.Bitrate.Receive";
				};

				public struct Miscellaneous
				{
					public const string StartupTime = "Transponder.HF.ISO_14443.Miscellaneous.StartupTime";
				};

				/// <summary>
				/// Part4 is both a key name in Driver.HF.ISO_14443.TypeA and a struct here; the two
				/// produce different strings.
				/// </summary>
				public struct Part4
				{
					public struct Miscellaneous 
					{
						public const string PowerLevelCheck = "Transponder.HF.ISO_14443.Part4.Miscellaneous.PowerLevelCheck";
        					public const string ErrorRetry = "Transponder.HF.ISO_14443.Part4.Miscellaneous.ErrorRetry";
					}
				}

				public struct TypeA 
				{
					public const string OptionalInventoryInfo = "Transponder.HF.ISO_14443.TypeA.OptionalInventoryInfo";
					public const string UID_Order = "Transponder.HF.ISO_14443.TypeA.UID_Order";
				};

				/// <summary>
				/// TypeB has no direct constants, so every TypeB key carries a Miscellaneous or
				/// SelectionMask segment.
				/// </summary>
				public struct TypeB
				{
					public struct Miscellaneous 
					{
						public const string BitrateSelect = "Transponder.HF.ISO_14443.TypeB.Miscellaneous.BitrateSelect";
					};
					public struct SelectionMask 
					{
						public const string AFI = "Transponder.HF.ISO_14443.TypeB.SelectionMask.AFI";
					};
				};
			};

			public struct ISO_15693
			{
				public struct Anticollision
				{
					public const string NoOfTimeslots = "Transponder.HF.ISO_15693.Anticollision.NoOfTimeslots";
				};

				public struct LinkRate 
				{
					public const string DataCoding = "Transponder.HF.ISO_15693.LinkRate.DataCoding";
					public const string DataRate = "Transponder.HF.ISO_15693.LinkRate.DataRate";
				};

				public struct Miscellaneous
				{
					public const string WriteOption = "Transponder.HF.ISO_15693.Miscellaneous.WriteOption";
					public const string CommandBreak = "Transponder.HF.ISO_15693.Miscellaneous.CommandBreak";
					/// <summary>
					/// ReadOption sits one level inside Miscellaneous, so its keys contain the two
					/// consecutive segments Miscellaneous.ReadOption.
					/// </summary>
					public struct ReadOption
					{
						public const string ReadMode = "Transponder.HF.ISO_15693.Miscellaneous.ReadOption.ReadMode";
						public const string BlockSizeSelection = "Transponder.HF.ISO_15693.Miscellaneous.ReadOption.BlockSizeSelection";
                        public const string BlockSize = "Transponder.HF.ISO_15693.Miscellaneous.ReadOption.BlockSize";
					}
				};

				/// <summary>
				/// Enable_AFI and four numbered keys, AFI1 to AFI4, are flat members of one struct
				/// rather than numbered substructs as the selection masks elsewhere use.
				/// </summary>
				public struct SelectionMask
				{
					public const string Enable_AFI = "Transponder.HF.ISO_15693.SelectionMask.Enable_AFI";
					public const string AFI1 = "Transponder.HF.ISO_15693.SelectionMask.AFI1";
					public const string AFI2 = "Transponder.HF.ISO_15693.SelectionMask.AFI2";
					public const string AFI3 = "Transponder.HF.ISO_15693.SelectionMask.AFI3";
					public const string AFI4 = "Transponder.HF.ISO_15693.SelectionMask.AFI4";
				};
			};

			public struct ISO_18000_3M3
			{
				public struct SelectionMask
				{
					/// <summary>
					/// Only a No1 mask is declared here, and its bank key is named Bank while the
					/// UHF EPC_Class1Gen2 masks use BankNo; code that assembles mask keys from a
					/// common pattern has to allow for that difference.
					/// </summary>
					public struct No1
					{
						public const string Bank = "Transponder.HF.ISO_18000_3M3.SelectionMask.No1.Bank";
						public const string MaskLength = "Transponder.HF.ISO_18000_3M3.SelectionMask.No1.MaskLength";
						public const string FirstBit = "Transponder.HF.ISO_18000_3M3.SelectionMask.No1.FirstBit";
						public const string Mask = "Transponder.HF.ISO_18000_3M3.SelectionMask.No1.Mask";
					};
				};
			};
		};


		/// <summary>
		/// Transponder-wide keys that sit outside both the HF and UHF subtrees.
		/// </summary>
		public struct Miscellaneous
        {
            public const string IdentifierInterpretationMode = "Transponder.Miscellaneous.IdentifierInterpretationMode";
            public const string TIDLength = "Transponder.Miscellaneous.TIDLength";
    	}

        /// <summary>
        /// Mode sits on PersistenceReset itself, while the time keys sit one per antenna struct,
        /// No1 to No4.
        /// </summary>
        public struct PersistenceReset
        {
            public const string Mode = "Transponder.PersistenceReset.Mode";

            public struct Antenna
            {
                public struct No1 { public const string PersistenceResetTime = "Transponder.PersistenceReset.Antenna.No1.PersistenceResetTime"; };
                public struct No2 { public const string PersistenceResetTime = "Transponder.PersistenceReset.Antenna.No2.PersistenceResetTime"; };
                public struct No3 { public const string PersistenceResetTime = "Transponder.PersistenceReset.Antenna.No3.PersistenceResetTime"; };
                public struct No4 { public const string PersistenceResetTime = "Transponder.PersistenceReset.Antenna.No4.PersistenceResetTime"; };
            }
        }

		/// <summary>
		/// Per-protocol UHF option groups, laid out like the HF ones with recurring LinkRate,
		/// Anticollision, Miscellaneous and SelectionMask structs.
		/// </summary>
		public struct UHF
		{
			public struct EPC_Class1Gen1
			{
				public struct LinkRate
				{
                    public const string ReturnLinkBitrate = "Transponder.UHF.EPC_Class1Gen1.LinkRate.ReturnLinkBitrate";
                    /// <summary>
                    /// UidLength is declared under LinkRate, so its key includes the LinkRate
                    /// segment.
                    /// </summary>
                    public const string UidLength = "Transponder.UHF.EPC_Class1Gen1.LinkRate.UidLength";
				};

				public struct SelectionMask
				{
					public const string MaskLength = "Transponder.UHF.EPC_Class1Gen1.SelectionMask.MaskLength";
					public const string FirstBit = "Transponder.UHF.EPC_Class1Gen1.SelectionMask.FirstBit";
					public const string Mask = "Transponder.UHF.EPC_Class1Gen1.SelectionMask.Mask";
				};
			};

			/// <summary>
			/// The UHF side of EPC_Class1Gen2, with three numbered selection masks.
			/// </summary>
			public struct EPC_Class1Gen2
			{
				public struct Anticollision
				{
					public const string AnticollisionStartValue = "Transponder.UHF.EPC_Class1Gen2.Anticollision.AnticollisionStartValue";
					public const string Session = "Transponder.UHF.EPC_Class1Gen2.Anticollision.Session";
				};

				public struct Miscellaneous
				{
					public const string WriteOption = "Transponder.UHF.EPC_Class1Gen2.Miscellaneous.WriteOption";
				};

				public struct SelectionMask
				{
					/// <summary>
					/// Mask No1 declares five keys, while No2 and No3 add Negation and Logic for
					/// seven each, so code stepping through the three masks cannot assume one
					/// identical member set.
					/// </summary>
					public struct No1
					{
						public const string BankNo = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No1.BankNo";
						public const string MaskLength = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No1.MaskLength";
						public const string FirstBit = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No1.FirstBit";
						public const string Mask = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No1.Mask";
						public const string Enable_EPCTruncation = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No1.Enable_EPCTruncation";
					};

					public struct No2
					{
						public const string BankNo = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.BankNo";
						public const string MaskLength = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.MaskLength";
						public const string FirstBit = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.FirstBit";
						public const string Mask = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.Mask";
						public const string Negation = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.Negation";
						public const string Logic = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.Logic";
						public const string Enable_EPCTruncation = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No2.Enable_EPCTruncation";
					};

					public struct No3
					{
						public const string BankNo = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.BankNo";
						public const string MaskLength = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.MaskLength";
						public const string FirstBit = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.FirstBit";
						public const string Mask = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.Mask";
						public const string Negation = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.Negation";
						public const string Logic = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.Logic";
						public const string Enable_EPCTruncation = "Transponder.UHF.EPC_Class1Gen2.SelectionMask.No3.Enable_EPCTruncation";
					};
				};
			};

			public struct ISO_18000_6_B
			{
				public struct LinkRate
				{
					public const string ReturnLinkBitrate = "Transponder.UHF.ISO_18000_6_B.LinkRate.ReturnLinkBitrate";
					public const string ForwardLinkModulation = "Transponder.UHF.ISO_18000_6_B.LinkRate.ForwardLinkModulation";
					public const string ForwardLinkBitrate = "Transponder.UHF.ISO_18000_6_B.LinkRate.ForwardLinkBitrate";
				};

				/// <summary>
				/// This mask uses FirstByte where the EPC masks use FirstBit, and adds an Operation
				/// key that the other mask groups do not declare.
				/// </summary>
				public struct SelectionMask
				{
					public const string MaskLength = "Transponder.UHF.ISO_18000_6_B.SelectionMask.MaskLength";
					public const string FirstByte = "Transponder.UHF.ISO_18000_6_B.SelectionMask.FirstByte";
					public const string Operation = "Transponder.UHF.ISO_18000_6_B.SelectionMask.Operation";
					public const string Mask = "Transponder.UHF.ISO_18000_6_B.SelectionMask.Mask";
				};
			};
		};
	};
}
