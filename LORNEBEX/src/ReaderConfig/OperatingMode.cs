namespace LORNEBEX.ReaderConfig
{
	/// <summary>
	/// Struct representing operating modes of a reader.
	/// </summary>
	public struct OperatingMode
	{
		/// <summary>
		/// Indicates, which operating mode is active.
		/// </summary>
		public const string Mode = "OperatingMode.Mode";

		/// <summary>
		/// Indicates whether the smart card profile shall be enabled.
		/// </summary>
		public const string EMVco = "OperatingMode.EMVco";

		/// <summary>
		/// Struct representing access modes of a reader.
		/// </summary>
		public struct AccessMode
		{
			/// <summary>
			/// Indicates, which access mode is to be used.
			/// </summary>
			public const string Mode = "OperatingMode.AccessMode.Mode";

			/// <summary>
			/// Struct representing access control settings of a reader (host can request access at any time).
			/// </summary>
			public struct AccessControl
			{
				/// <summary>
				/// Indicates whether the host may request access at any time (or always before showing access modes).
				/// </summary>
				public const string OnlineRequest = "OperatingMode.AccessMode.AccessControl.OnlineRequest";
				/// <summary>
				/// Defines the time interval within which a DB_Status has to be sent by the host after the reader has signalled "data available" (DB_Information).
				/// </summary>
				public const string RequestTimeout = "OperatingMode.AccessMode.AccessControl.RequestTimeout";
			}

			/// <summary>
			/// Struct representing data selector settings of a reader (host can request access at any time).
			/// </summary>
			public struct DataSelector
			{
				/// <summary>
				/// Defines whether the transponder UID is to be part of the answer.
				/// </summary>
				public const string UID = "OperatingMode.AccessMode.DataSelector.UID";
				/// <summary>
				/// Defines whether transponder memory data is to be part of the answer. 
				///It is specified in the OperatingMode.AccessMode.DataSource.Miscellaneous section.
				/// </summary>
				public const string Data = "OperatingMode.AccessMode.DataSelector.Data";
			}

			/// <summary>
			/// Struct representing data source settings of an access mode (read mode and online access).
			/// </summary>
			public struct DataSource
			{
				/// <summary>
				/// The data block to start reading with.
				/// </summary>
				public const string FirstDataBlock = "OperatingMode.AccessMode.DataSource.FirstDataBlock";
				/// <summary>
				/// The amount of data blocks to read.
				/// </summary>
				public const string NoOfDataBlocks = "OperatingMode.AccessMode.DataSource.NoOfDataBlocks";
				/// <summary>
				/// Defines whether the data is to be read from transponders with little or big endian storage format.
				/// </summary>
				public const string ByteOrderOfData = "OperatingMode.AccessMode.DataSource.ByteOrderOfData";
				/// <summary>
				/// Defines the first byte inside a data block, where the data is to be read with.
				/// </summary>
				public const string FirstByte = "OperatingMode.AccessMode.DataSource.FirstByte";
				/// <summary>
				/// Defines how many bytes after first_data_block + first_byte are to be read.
				/// </summary>
				public const string NoOfBytes = "OperatingMode.AccessMode.DataSource.NoOfBytes";

				/// <summary>
				/// Struct representing data source settings of Mifare memory technology (read mode and online access).
				/// </summary>
				public struct Mifare
				{
					/// <summary>
					/// Struct representing data source settings of Mifare Classic RF technology (read mode and online access).
					/// </summary>
					public struct Classic
					{
						/// <summary>
						/// Application ID of a Mifare Classic; first search key.
						/// </summary>
						public const string AppID = "OperatingMode.AccessMode.DataSource.Mifare.Classic.AppID";
						/// <summary>
						///Key address of a Mifare Classic; first authentication key of a sector.
						/// </summary>
						public const string KeyAddress = "OperatingMode.AccessMode.DataSource.Mifare.Classic.KeyAddress";
						/// <summary>
						///Key type of a Mifare Classic (A or B).
						/// </summary>
						public const string KeyType = "OperatingMode.AccessMode.DataSource.Mifare.Classic.KeyType";
					}

					/// <summary>
					/// Struct representing data source settings of Mifare DESFire (read mode and online access).
					/// </summary>
					public struct DESFire
					{
						/// <summary>
						/// Enables authentication.
						/// </summary>
						public const string Enable_Authentication = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.Enable_Authentication";
						/// <summary>
						///Application ID of a Mifare DESFire; first search key
						/// </summary>
						public const string AppID = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.AppID";
						/// <summary>
						///key number to authenticate with
						/// </summary>
						public const string KeyNumber = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.KeyNumber";
						/// <summary>
						///index of the reader key to authenticate with
						/// </summary>
						public const string ReaderKeyIndex = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.ReaderKeyIndex";
						/// <summary>
						///file type (data file or value file)
						/// </summary>
						public const string FileType = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.FileType";
						/// <summary>
						///file number
						/// </summary>
						public const string FileNumber = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.FileNumber";
						/// <summary>
						///communication settings (how to access the file)
						/// </summary>
						public const string FileCommSettings = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.FileCommSettings";
						/// <summary>
						///relative address within the file
						/// </summary>
						public const string FileOffset = "OperatingMode.AccessMode.DataSource.Mifare.DESFire.FileOffset";
					}

					/// <summary>
					/// Struct representing data source settings of Mifare Plus RF technology (read mode and online access).
					/// </summary>
					public struct Plus
					{
						/// <summary>
						/// Struct representing data source settings of Mifare Plus RF technology in Security Level 1 (read mode and online access).
						/// </summary>
						public struct SecurityLevel1
						{
							/// <summary>
							/// Enables authentication (if disabled, the transponder UID and the uncoded data is read).
							/// </summary>
							public const string Enable_Authentication = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel1.Enable_Authentication";
							/// <summary>
							///Number of the Card Authentication Key (CAK) to be used for authentication.
							/// </summary>
							public const string ReaderKeyIndex = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel1.ReaderKeyIndex";
						}

						/// <summary>
						/// Struct representing data source settings of Mifare Plus RF technology in Security Level 3 (read mode and online access).
						/// </summary>
						public struct SecurityLevel3
						{
							/// <summary>
							/// Enables authentication (if disabled, the transponder UID is read, which is insecure as the transponder is not authenticated for that).
							/// </summary>
							public const string Enable_Authentication = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.Enable_Authentication";
							/// <summary>
							///Key type of a Mifare Classic; authenticate with the secret key A or the secret key B of the block.
							/// </summary>
							public const string KeyType = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.KeyType";
							/// <summary>
							///Number of the Originality Check Key (OCK).
							/// </summary>
							public const string ReaderKeyIndex = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.ReaderKeyIndex";
							/// <summary>
							///READ command of Mifare Plus.
							/// </summary>
							public const string ReadCommand = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.ReadCommand";
							/// <summary>
							///See "Command" (concat = empty), "Address" (concat = "/").
							/// </summary>
							public const string BlockNumber = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.BlockNumber";
							/// <summary>
							///Enciphered Data Message (EDM) in bit 0.
							/// </summary>
							public const string Ext = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.Ext";
							/// <summary>
							///  only if reader_options/ext = 0b1.
							/// </summary>
							public const string AppID = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.AppID";
							/// <summary>
							///  only if reader_options/ext = 0b1.
							/// </summary>
							public const string FirstByte = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.FirstByte";
							/// <summary>
							///  only if reader_options/ext = 0b1.
							/// </summary>
							public const string NoOfBytes = "OperatingMode.AccessMode.DataSource.Mifare.Plus.SecurityLevel3.NoOfBytes";
						}
					}

					/// <summary>
					/// Struct representing data source settings of Mifare Ultralight (read mode and online access).
					/// </summary>
					public struct Ultralight
					{
						/// <summary>
						/// Enables authentication (if enabled, a preceding authentication is mandatory for C-type transponders; otherwise a not-readable data block is read).
						/// </summary>
						public const string Enable_Authentication = "OperatingMode.AccessMode.DataSource.Mifare.Ultralight.Enable_Authentication";
						/// <summary>
						///Key address of a Mifare Ultralight; authentication key of the reader.
						/// </summary>
						public const string KeyAddress = "OperatingMode.AccessMode.DataSource.Mifare.Ultralight.KeyAddress";
					}
				}

				/// <summary>
				/// Struct representing data source settings of miscellaneous memory technologies (read mode and online access).
				/// </summary>
				public struct Miscellaneous
				{
					/// <summary>
					/// Struct representing data source settings of ISO14443-part4 memory technologies (read mode and online access).
					/// </summary>
					public struct ISO_14443
					{
						/// <summary>
						/// Struct representing data source settings of part 4 layer of ISO14443 (read mode and online access).
						/// </summary>
						public struct Part4
						{
							/// <summary>
							/// Defines whether the data is to be read from transponders with little or big endian storage format.
							/// </summary>
							public const string ByteOrderOfData = "OperatingMode.AccessMode.DataSource.Miscellaneous.ISO_14443.Part4.ByteOrderOfData";
						}
					}
				}
			}

			/// <summary>
			/// Struct representing filter setting, which suppress sending of redundant data sets (read mode and online access).
			/// </summary>
			public struct Filter
			{
				/// <summary>
				/// Time interval within transponders shall not be read in Scan Mode and Notification Mode.
				/// </summary>
				public const string TransponderValidTime = "OperatingMode.AccessMode.Filter.TransponderValidTime";
				/// <summary>
				/// Enables sending of events.
				/// </summary>
				public const string Enable_EventNotification = "OperatingMode.AccessMode.Filter.Enable_EventNotification";
				/// <summary>
				/// Enables sending of access events.
				/// </summary>
				public const string Enable_AccessEvent = "OperatingMode.AccessMode.Filter.Enable_AccessEvent";
				/// <summary>
				/// Enables sending of input events.
				/// </summary>
				public const string Enable_InputEvent = "OperatingMode.AccessMode.Filter.Enable_InputEvent";
				/// <summary>
				/// Enables sending of alarm events.
				/// </summary>
				public const string Enable_AlarmEvent = "OperatingMode.AccessMode.Filter.Enable_AlarmEvent";
			}

			/// <summary>
			/// Struct representing available and activated interfaces of a reader (read mode and online access).
			/// </summary>
			public struct Transmission
			{
				/// <summary>
				/// Struct representing data transmission layout of an interface_port entry.
				/// </summary>
				public struct DataLayout
				{
					/// <summary>
					/// Shall the IDD be transmitted or not.
					/// </summary>
					public const string IDD = "OperatingMode.AccessMode.Transmission.DataLayout.IDD";
					/// <summary>
					/// Shall the time stamp be transmitted or not.
					/// </summary>
					public const string TimeStamp = "OperatingMode.AccessMode.Transmission.DataLayout.TimeStamp";
					/// <summary>
					/// Shall the reader status be transmitted or not.
					/// </summary>
					public const string Status = "OperatingMode.AccessMode.Transmission.DataLayout.Status";
					/// <summary>
					/// Shall the input event be transmitted or not.
					/// </summary>
					public const string Input = "OperatingMode.AccessMode.Transmission.DataLayout.Input";
				}

				/// <summary>
				/// Struct representing available and activated interface destinations of a reader (read mode and online access).
				/// </summary>
				public struct Destination
				{
					/// <summary>
					/// TPC/UDP port number of the interface.
					/// </summary>
					public const string PortNumber = "OperatingMode.AccessMode.Transmission.Destination.PortNumber";
					/// <summary>
					/// Connection hold time.
					/// </summary>
					public const string ConnectionHoldTime = "OperatingMode.AccessMode.Transmission.Destination.ConnectionHoldTime";

					/// <summary>
					/// Struct representing available and activated IPv4 interface destinations of a reader (read mode and online access).
					/// </summary>
					public struct IPv4
					{
						/// <summary>
						/// Target IP address of the destination.
						/// </summary>
						public const string IPAddress = "OperatingMode.AccessMode.Transmission.Destination.IPv4.IPAddress";
					}
				}

				/// <summary>
				/// Struct representing available and activated interface keep alive settings of a reader (read mode and online access).
				/// </summary>
				public struct KeepAlive
				{
					/// <summary>
					/// Enables interface activation, supervision and termination (for TCP, UDP and LWIP interfaces only).
					/// </summary>
					public const string Enable = "OperatingMode.AccessMode.Transmission.KeepAlive.Enable";
					/// <summary>
					/// Interface keep alive interval time.
					/// </summary>
					public const string IntervalTime = "OperatingMode.AccessMode.Transmission.KeepAlive.IntervalTime";
				}
			}
		}
		
		/// <summary>
		/// Struct representing buffered read mode setting of a reader.
		/// </summary>
		public struct BufferedReadMode
		{
			/// <summary>
			/// Struct representing data selector settings of a reader (data to be sent with the result set - read mode and notification mode).
			/// </summary>
			public struct DataSelector
			{
				/// <summary>
				/// Selector that activates / deactivates the data selector section.
				/// </summary>
				public const string Selector = "OperatingMode.BufferedReadMode.DataSelector.Selector";
				/// <summary>
				/// Defines whether the transponder UID is to be part of the answer.
				/// </summary>
				public const string UID = "OperatingMode.BufferedReadMode.DataSelector.UID";
				/// <summary>
				/// Defines whether transponder memory data is to be part of the answer (OperatingMode.[<SECTION_NAME>]DataSource.[<REF_NAME>]).
				/// </summary>
				public const string Data = "OperatingMode.BufferedReadMode.DataSelector.Data";
				/// <summary>
				/// Defines whether the EAS status is to be part of the answer.
				/// </summary>
				public const string EAS = "OperatingMode.BufferedReadMode.DataSelector.EAS";
				/// <summary>
				/// Defines whether the antenna number is to be part of the answer.
				/// </summary>
				public const string AntennaNo = "OperatingMode.BufferedReadMode.DataSelector.AntennaNo";
				/// <summary>
				/// Defines whether the time stamp of the reader is to be part of the answer.
				/// </summary>
				public const string Time = "OperatingMode.BufferedReadMode.DataSelector.Time";
				/// <summary>
				/// Defines whether the date stamp of the reader is to be part of the answer.
				/// </summary>
				public const string Date = "OperatingMode.BufferedReadMode.DataSelector.Date";
				/// <summary>
				/// Defines whether the state of input lines in time of detection is to be part of the answer.
				/// </summary>
				public const string InputEvents = "OperatingMode.BufferedReadMode.DataSelector.InputEvents";
				/// <summary>
				/// Defines whether the Mifare UL AF or ISO15693 AFI shall be part of the answer.
				/// </summary>
				public const string AFI = "OperatingMode.BufferedReadMode.DataSelector.AFI";
				/// <summary>
				/// Defines whether the Mifare movement direction shall be part of the answer.
				/// </summary>
				public const string Direction = "OperatingMode.BufferedReadMode.DataSelector.Direction";
				/// <summary>
				/// Defines whether the Mifare received signal strength shall be part of the answer.
				/// </summary>
				public const string RSSI = "OperatingMode.BufferedReadMode.DataSelector.RSSI";

				/// <summary>
				/// Struct representing data selector mode settings.
				/// </summary>
				public struct Mode
				{
					/// <summary>
					/// To link antenna number and data selector item to the transponder (antenna pool).
					/// </summary>
					public const string Enable_AntennaPool = "OperatingMode.BufferedReadMode.DataSelector.Mode.Enable_AntennaPool";
					/// <summary>
					/// Defines whether te specified bank is to be completely read (Iso 15693 / EPC Gen2 only).
					/// </summary>
					public const string ReadCompleteBank = "OperatingMode.BufferedReadMode.DataSelector.Mode.ReadCompleteBank";
				}
			}

			/// <summary>
			/// Struct representing data source settings of a reader (data to be read in transponders in read mode and notification mode).
			/// </summary>
			public struct DataSource
			{
				/// <summary>
				/// Defines which transponder memory bank shall be read.
				/// </summary>
				public const string BankNo = "OperatingMode.BufferedReadMode.DataSource.BankNo";
				/// <summary>
				/// The data block to start reading with.
				/// </summary>
				public const string FirstDataBlock = "OperatingMode.BufferedReadMode.DataSource.FirstDataBlock";
				/// <summary>
				/// The amount of blocks to read.
				/// </summary>
				public const string NoOfDataBlocks = "OperatingMode.BufferedReadMode.DataSource.NoOfDataBlocks";
				/// <summary>
				/// Defines whether the data is to be read from transponders with little or big endian storage format.
				/// </summary>
				public const string ByteOrderOfData = "OperatingMode.BufferedReadMode.DataSource.ByteOrderOfData";
			}
			
			/// <summary>
			/// Struct representing EAS settings of an read/write system (read mode, notification mode, write mode and online access).
			/// </summary>
			public struct EAS
			{
				/// <summary>
				/// Activates the EAS alarm, when a transponder is found and reject reaches a defined level.
				/// </summary>
				public const string AlarmMode = "OperatingMode.BufferedReadMode.EAS.AlarmMode";
				/// <summary>
				/// Type of EAS alarm (bit 2 = 1 from EAS, bit 2 = 0 to EAS).
				/// </summary>
				public const string TagType = "OperatingMode.BufferedReadMode.EAS.TagType";
			}
			
			/// <summary>
			/// Struct representing filter setting, which suppress sending of redundant data sets (menu settings for read mode, notification mode, write mode and online access).
			/// </summary>
			public struct Filter
			{
				/// <summary>
				/// Time interval within transponders shall not be read in Scan Mode.
				/// </summary>
				public const string TransponderValidTime = "OperatingMode.BufferedReadMode.Filter.TransponderValidTime";
				/// <summary>
				/// Enables sending of input 1 events.
				/// </summary>
				public const string Enable_Input1Event = "OperatingMode.BufferedReadMode.Filter.Enable_Input1Event";
				/// <summary>
				/// Enables sending of input 2 events.
				/// </summary>
				public const string Enable_Input2Event = "OperatingMode.BufferedReadMode.Filter.Enable_Input2Event";
				/// <summary>
				/// Enables sending of input 3 events.
				/// </summary>
				public const string Enable_Input3Event = "OperatingMode.BufferedReadMode.Filter.Enable_Input3Event";
				/// <summary>
				/// Enables sending of input 4 events.
				/// </summary>
				public const string Enable_Input4Event = "OperatingMode.BufferedReadMode.Filter.Enable_Input4Event";
				/// <summary>
				/// Enables sending of input 5 events.
				/// </summary>
				public const string Enable_Input5Event = "OperatingMode.BufferedReadMode.Filter.Enable_Input5Event";
				/// <summary>
				/// Enables sending of trigger events.
				/// </summary>
				public const string Enable_TriggerEvent = "OperatingMode.BufferedReadMode.Filter.Enable_TriggerEvent";
				/// <summary>
				/// Enables sending of timeout events.
				/// </summary>
				public const string Enable_TimeoutEvent = "OperatingMode.BufferedReadMode.Filter.Enable_TimeoutEvent";
			}

			/// <summary>
			/// Struct representing miscellaneous settings of an reader related to buffered read mode setting of a reader.
			/// </summary>
			public struct Miscellaneous
			{
				/// <summary>
				/// Disables a cyclic reset of the RF field during detection sequence (affects also read/write commands).
				/// If the flag is set to "low", the RF field is reset at least every 500ms.
				/// </summary>
				public const string NoRfReset = "OperatingMode.BufferedReadMode.Miscellaneous.NoRfReset";
			}

			/// <summary>
			/// Struct representing trigger setting of a reader (menu settings for read mode, notification mode, write mode and online access).
			/// </summary>
			public struct Trigger
			{
				/// <summary>
				/// Activates / deactivates the trigger (polling inputs).
				/// </summary>
				public const string Enable = "OperatingMode.BufferedReadMode.Trigger.Enable";
				/// <summary>
				/// Defines which input layer shall be detected (polling inputs).
				/// </summary>
				public const string Condition = "OperatingMode.BufferedReadMode.Trigger.Condition";
				/// <summary>
				/// Disables the transponder timeout (independent from polling inputs).
				/// </summary>
				public const string Enable_UnlimitTransponderValidTime = "OperatingMode.BufferedReadMode.Trigger.Enable_UnlimitTransponderValidTime";
				
				/// <summary>
				/// Struct representing trigger source settings of a reader (menu settings for read mode, notification mode, write mode and online access).
				/// </summary>
				public struct Source
				{
					/// <summary>
					/// Struct representing trigger input settings of a reader (menu settings for read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Input
					{
						/// <summary>
						/// Struct representing trigger input 1 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No1
						{
							/// <summary>
							/// Defines how to use the trigger input 1 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No1.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No1.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 2 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No2
						{
							/// <summary>
							/// Defines how to use the trigger input 2 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No2.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No2.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 3 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No3
						{
							/// <summary>
							/// Defines how to use the trigger input 3 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No3.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No3.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 4 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No4
						{
							/// <summary>
							/// Defines how to use the trigger input 4 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No4.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No4.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 5 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No5
						{
							/// <summary>
							/// Defines how to use the trigger input 5 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No5.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.BufferedReadMode.Trigger.Source.Input.No5.HoldTime";
						}
					}
				}
			}
		}

		/// <summary>
		/// Struct representing host mode setting of a reader.
		/// </summary>
		public struct HostMode
		{
			/// <summary>
			/// Defines the actions to be terminated when a valid response is received during an ongoing inventory.
			/// </summary>
			public const string InventoryAbortCondition = "OperatingMode.HostMode.InventoryAbortCondition";
			/// <summary>
			/// Struct representing filter settings.
			/// </summary>
			public struct Filter
			{
				/// <summary>
				/// Defines whether the reader returns all transponders or only one within several inventory answers (Ancoll only).
				/// </summary>
				public const string ResponseMode = "OperatingMode.HostMode.Filter.ResponseMode";
			}
		}

		/// <summary>
		/// Struct representing miscellaneous operating mode settings of a reader.
		/// </summary>
		public struct Miscellaneous
		{
			/// <summary>
			/// Struct representing HF specific settings.
			/// </summary>
			public struct HF
			{
				/// <summary>
				/// Struct representing reader synchronization settings.
				/// </summary>
				public struct ReaderSynchronization
				{
					/// <summary>
					/// Enables the synchronization of readers.
					/// </summary>
					public const string Enable_Synchronization = "OperatingMode.Miscellaneous.HF.ReaderSynchronization.Enable_Synchronization";
					/// <summary>
					/// Defines whether the reader is the synchronization master.
					/// </summary>
					public const string Is_Master = "OperatingMode.Miscellaneous.HF.ReaderSynchronization.Is_Master";
					/// <summary>
					/// Defines the switch condition of the synchronization.
					/// </summary>
					public const string SwitchCondition = "OperatingMode.Miscellaneous.HF.ReaderSynchronization.SwitchCondition";
					/// <summary>
					/// Defines the condition to switch the RF field off.
					/// </summary>
					public const string RfOffCondition = "OperatingMode.Miscellaneous.HF.ReaderSynchronization.RfOffCondition";
					/// <summary>
					/// Synchronization timeout.
					/// </summary>
					public const string SynchronizationTimeout = "OperatingMode.Miscellaneous.HF.ReaderSynchronization.SynchronizationTimeout";
				}
			}

			/// <summary>
			/// Struct representing logging settings.
			/// </summary>
			public struct Logging
			{
				/// <summary>
				/// Enables logging.
				/// </summary>
				public const string Enable = "OperatingMode.Miscellaneous.Logging.Enable";
			}

			/// <summary>
			/// Struct representing transponder identification settings.
			/// </summary>
			public struct TransponderIdentification
			{
				/// <summary>
				/// Defines the source of the transponder identification.
				/// </summary>
				public const string Source = "OperatingMode.Miscellaneous.TransponderIdentification.Source";
				/// <summary>
				/// The data block to start reading with.
				/// </summary>
				public const string DataBlockNo = "OperatingMode.Miscellaneous.TransponderIdentification.DataBlockNo";
				/// <summary>
				/// The amount of data blocks to read.
				/// </summary>
				public const string NoOfDataBlocks = "OperatingMode.Miscellaneous.TransponderIdentification.NoOfDataBlocks";
			}
		}

		/// <summary>
		/// Struct representing notification mode setting of a reader.
		/// </summary>
		public struct NotificationMode
		{
			/// <summary>
			/// Defines whether the reader shall sends EAS status of inputs in notification mode or not.
			/// </summary>
			public const string InputMessage = "OperatingMode.NotificationMode.InputMessage";
			/// <summary>
			/// Struct representing data selector settings of a reader (data to be sent with the result set - read mode and notification mode).
			/// </summary>
			public struct DataSelector
			{
				/// <summary>
				/// Selector that activates / deactivates the data selector section.
				/// </summary>
				public const string Selector = "OperatingMode.NotificationMode.DataSelector.Selector";
				/// <summary>
				/// Defines whether the transponder UID is to be part of the answer.
				/// </summary>
				public const string UID = "OperatingMode.NotificationMode.DataSelector.UID";
				/// <summary>
				/// Defines whether transponder memory data is to be part of the answer (OperatingMode.[<SECTION_NAME>]DataSource.[<REF_NAME>]).
				/// </summary>
				public const string Data = "OperatingMode.NotificationMode.DataSelector.Data";
				/// <summary>
				/// Defines whether the EAS status is to be part of the answer.
				/// </summary>
				public const string EAS = "OperatingMode.NotificationMode.DataSelector.EAS";
				/// <summary>
				/// Defines whether the antenna number is to be part of the answer.
				/// </summary>
				public const string AntennaNo = "OperatingMode.NotificationMode.DataSelector.AntennaNo";
				/// <summary>
				/// Defines whether the time stamp of the reader is to be part of the answer.
				/// </summary>
				public const string Time = "OperatingMode.NotificationMode.DataSelector.Time";
				/// <summary>
				/// Defines whether the date stamp of the reader is to be part of the answer.
				/// </summary>
				public const string Date = "OperatingMode.NotificationMode.DataSelector.Date";
				/// <summary>
				/// Defines whether the state of input lines in time of detection is to be part of the answer.
				/// </summary>
				public const string InputEvents = "OperatingMode.NotificationMode.DataSelector.InputEvents";
				/// <summary>
				/// Defines whether the MAC address of the reader is to be part of the answer.
				/// </summary>
				public const string MacAddress = "OperatingMode.NotificationMode.DataSelector.MacAddress";
				/// <summary>
				/// Defines whether the Mifare UL AF or ISO15693 AFI shall be part of the answer.
				/// </summary>
				public const string AFI = "OperatingMode.NotificationMode.DataSelector.AFI";
				/// <summary>
				/// Defines whether the Mifare movement direction shall be part of the answer.
				/// </summary>
				public const string Direction = "OperatingMode.NotificationMode.DataSelector.Direction";
				/// <summary>
				/// Defines whether the Mifare received signal strength shall be part of the answer.
				/// </summary>
				public const string RSSI = "OperatingMode.NotificationMode.DataSelector.RSSI";

				/// <summary>
				/// Struct representing data selector mode settings.
				/// </summary>
				public struct Mode
				{
					/// <summary>
					/// To link antenna number and data selector item to the transponder (antenna pool).
					/// </summary>
					public const string Enable_AntennaPool = "OperatingMode.NotificationMode.DataSelector.Mode.Enable_AntennaPool";
					/// <summary>
					/// Defines whether te specified bank is to be completely read (Iso 15693 / EPC Gen2 only).
					/// </summary>
					public const string ReadCompleteBank = "OperatingMode.NotificationMode.DataSelector.Mode.ReadCompleteBank";
				}
			}

			/// <summary>
			/// Struct representing data source settings of a reader (data to be read in transponders in read mode and notification mode).
			/// </summary>
			public struct DataSource
			{
				/// <summary>
				/// Defines which transponder memory bank shall be read.
				/// </summary>
				public const string BankNo = "OperatingMode.NotificationMode.DataSource.BankNo";
				/// <summary>
				/// The data block to start reading with.
				/// </summary>
				public const string FirstDataBlock = "OperatingMode.NotificationMode.DataSource.FirstDataBlock";
				/// <summary>
				/// The amount of data blocks to read.
				/// </summary>
				public const string NoOfDataBlocks = "OperatingMode.NotificationMode.DataSource.NoOfDataBlocks";
				/// <summary>
				/// Defines whether the data is to be read from transponders with little or big endian storage format.
				/// </summary>
				public const string ByteOrderOfData = "OperatingMode.NotificationMode.DataSource.ByteOrderOfData";
				/// <summary>
				/// Defines the first byte inside a data block, where the data is to be read with.
				/// </summary>
				public const string FirstByte = "OperatingMode.NotificationMode.DataSource.FirstByte";
				/// <summary>
				/// Deefines how many bytes after first_data_block + first_byte are to be read.
				/// </summary>
				public const string NoOfBytes = "OperatingMode.NotificationMode.DataSource.NoOfBytes";

				/// <summary>
				/// Struct representing data source settings of Mifare memory technology (scan, read mode, write mode and online access).
				/// </summary>
				public struct Mifare
				{
					/// <summary>
					/// Struct representing data source settings of Mifare Classic RF technology (read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Classic
					{
						/// <summary>
						/// Application ID of a Mifare Classic.
						/// </summary>
						public const string AppID = "OperatingMode.NotificationMode.DataSource.Mifare.Classic.AppID";
						/// <summary>
						///Key address of a Mifare Classic; first authentication key of a sector. This item exists only in menu and online access.
						/// </summary>
						public const string KeyAddress = "OperatingMode.NotificationMode.DataSource.Mifare.Classic.KeyAddress";
						/// <summary>
						///Key type of a Mifare Classic (A or B).
						/// </summary>
						public const string KeyType = "OperatingMode.NotificationMode.DataSource.Mifare.Classic.KeyType";
					}

					/// <summary>
					/// Struct representing data source settings of Mifare DESFire (read mode, notification mode, write mode and online access).
					/// </summary>
					public struct DESFire
					{
						/// <summary>
						/// Enables authentication.
						/// </summary>
						public const string Enable_Authentication = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.Enable_Authentication";
						/// <summary>
						///Application ID of a Mifare DESFire.
						/// </summary>
						public const string AppID = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.AppID";
						/// <summary>
						///Key number to authenticate with.
						/// </summary>
						public const string KeyNumber = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.KeyNumber";
						/// <summary>
						///Index of the reader key to authenticate with. This item exists only in menu and online access.
						/// </summary>
						public const string ReaderKeyIndex = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.ReaderKeyIndex";
						/// <summary>
						///File type (data file or value file).
						/// </summary>
						public const string FileType = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.FileType";
						/// <summary>
						///File number.
						/// </summary>
						public const string FileNumber = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.FileNumber";
						/// <summary>
						///Communication settings (in order to access the file).
						/// </summary>
						public const string FileCommSettings = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.FileCommSettings";
						/// <summary>
						///Relative address within the file.
						/// </summary>
						public const string FileOffset = "OperatingMode.NotificationMode.DataSource.Mifare.DESFire.FileOffset";
					}

					/// <summary>
					/// Struct representing data source settings of Mifare Plus RF technology (read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Plus
					{
						/// <summary>
						/// Struct representing data source settings of Mifare Plus RF technology in Security Level 1 (read mode, notification mode, write mode and online access).
						/// </summary>
						public struct SecurityLevel1
						{
							/// <summary>
							/// Enables authentication (if disabled, the transponder UID and the uncoded data is read).
							/// </summary>
							public const string Enable_Authentication = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel1.Enable_Authentication";
							/// <summary>
							///Number of the Card Authentication Key (CAK) to be used for authentication.
							/// </summary>
							public const string ReaderKeyIndex = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel1.ReaderKeyIndex";
						}

						/// <summary>
						/// Struct representing data source settings of Mifare Plus RF technology in Security Level 3 (read mode and online access).
						/// </summary>
						public struct SecurityLevel3
						{
							/// <summary>
							/// Enables authentication (if disabled, the transponder UID is read, which is insecure as the transponder is not authenticated for that).
							/// </summary>
							public const string Enable_Authentication = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.Enable_Authentication";
							/// <summary>
							///Key type of a Mifare Classic; authenticate with the secret key A or the secret key B of the sector. Bit 3 is used for AES/3DES authentication.
							/// </summary>
							public const string KeyType = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.KeyType";
							/// <summary>
							///Number of the Originality Check Key (OCK).
							/// </summary>
							public const string ReaderKeyIndex = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.ReaderKeyIndex";
							/// <summary>
							///READ command of Mifare Plus.
							/// </summary>
							public const string ReadCommand = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.ReadCommand";
							/// <summary>
							///See "Command" (concat = empty), "Address" (concat = "/").
							/// </summary>
							public const string BlockNumber = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.BlockNumber";
							/// <summary>
							///Enciphered Data Message (EDM) in bit 0 (1 = enciphered, 0 = plain); MAC protection in bit 1 (1 = MAC, 0 = no MAC).
							/// </summary>
							public const string Ext = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.Ext";
							/// <summary>
							///Only if reader_options/ext = 0b1.
							/// </summary>
							public const string AppID = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.AppID";
							/// <summary>
							///Only if reader_options/ext = 0b1.
							/// </summary>
							public const string FirstByte = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.FirstByte";
							/// <summary>
							///Only if reader_options/ext = 0b1.
							/// </summary>
							public const string NoOfBytes = "OperatingMode.NotificationMode.DataSource.Mifare.Plus.SecurityLevel3.NoOfBytes";
						}
					}

					/// <summary>
					/// Struct representing data source settings of Mifare Ultralight (read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Ultralight
					{
						/// <summary>
						/// Enables authentication (if enabled, a preceding authentication is mandatory for C-type transponders; otherwise a not-readable data block is read).
						/// </summary>
						public const string Enable_Authentication = "OperatingMode.NotificationMode.DataSource.Mifare.Ultralight.Enable_Authentication";
						/// <summary>
						///Key address of a Mifare Ultralight; Authentication key of the reader.
						/// </summary>
						public const string KeyAddress = "OperatingMode.NotificationMode.DataSource.Mifare.Ultralight.KeyAddress";
					}
				}

				/// <summary>
				/// Struct representing data source settings of miscellaneous memory technologies (read mode, notification mode, write mode and online access).
				/// </summary>
				public struct Miscellaneous
				{
					/// <summary>
					/// Struct representing data source settings of ISO14443-part4 memory technologies (read mode, notification mode, write mode and online access).
					/// </summary>
					public struct ISO_14443
					{
						/// <summary>
						/// Struct representing data source settings of part 4 layer of ISO14443 (read mode, notification mode, write mode and online access).
						/// </summary>
						public struct Part4
						{
							/// <summary>
							/// Defines whether the data is to be read from transponders with little or big endian storage format.
							/// </summary>
							public const string ByteOrderOfData = "OperatingMode.NotificationMode.DataSource.Miscellaneous.ISO_14443.Part4.ByteOrderOfData";
						}
					}
				}
			}

			/// <summary>
			/// Struct representing EAS settings of an read/write system (read mode, notification mode, write mode and online access).
			/// </summary>
			public struct EAS
			{
				/// <summary>
				/// Activates the EAS alarm, when a transponder is found and reject reaches a defined level.
				/// </summary>
				public const string AlarmMode = "OperatingMode.NotificationMode.EAS.AlarmMode";
				/// <summary>
				/// Type of EAS alarm (bit 2 = 1 from EAS, bit 2 = 0 to EAS).
				/// </summary>
				public const string TagType = "OperatingMode.NotificationMode.EAS.TagType";
			}

			/// <summary>
			/// Struct representing filter setting, which suppress sending of redundant data sets (menu settings for read mode, notification mode, write mode and online access).
			/// </summary>
			public struct Filter
			{
				/// <summary>
				/// Time interval within transponders shall not be read in Scan Mode and Notification Mode.
				/// </summary>
				public const string TransponderValidTime = "OperatingMode.NotificationMode.Filter.TransponderValidTime";
				/// <summary>
				/// Enables sending of input 1 events.
				/// </summary>
				public const string Enable_Input1Event = "OperatingMode.NotificationMode.Filter.Enable_Input1Event";
				/// <summary>
				/// Enables sending of input 2 events.
				/// </summary>
				public const string Enable_Input2Event = "OperatingMode.NotificationMode.Filter.Enable_Input2Event";
				/// <summary>
				/// Enables sending of input 3 events.
				/// </summary>
				public const string Enable_Input3Event = "OperatingMode.NotificationMode.Filter.Enable_Input3Event";
				/// <summary>
				/// Enables sending of input 4 events.
				/// </summary>
				public const string Enable_Input4Event = "OperatingMode.NotificationMode.Filter.Enable_Input4Event";
				/// <summary>
				/// Enables sending of input 5 events.
				/// </summary>
				public const string Enable_Input5Event = "OperatingMode.NotificationMode.Filter.Enable_Input5Event";
				/// <summary>
				/// Enables sending of trigger events.
				/// </summary>
				public const string Enable_TriggerEvent = "OperatingMode.NotificationMode.Filter.Enable_TriggerEvent";
				/// <summary>
				/// Enables sending of timeout events.
				/// </summary>
				public const string Enable_TimeoutEvent = "OperatingMode.NotificationMode.Filter.Enable_TimeoutEvent";
			}

			/// <summary>
			/// Struct representing gate counter (people counting) settings for notification mode of a reader.
			/// </summary>
			public struct GatePeopleCounter
			{
				/// <summary>
				/// Struct representing available and activated interfaces of a reader for gate counter (people counting) settings in notification mode (read mode and online access).
				/// </summary>
				public struct Transmission
				{
					/// <summary>
					/// Struct representing available and activated interface destinations of a reader for gate counter (people counting) settings in notification mode (read mode and online access).
					/// </summary>
					public struct Destination
					{
						/// <summary>
						/// TPC/UDP port number of the interface.
						/// </summary>
						public const string PortNumber = "OperatingMode.NotificationMode.GatePeopleCounter.Transmission.Destination.PortNumber";
						/// <summary>
						/// Struct representing available and activated IPv4 interface destinations of a reader for gate counter (people counting) settings in notification mode (read mode and online access).
						/// </summary>
						public struct IPv4
						{
							/// <summary>
							/// Target IP address of the interface_destination.
							/// </summary>
							public const string IPAddress = "OperatingMode.NotificationMode.GatePeopleCounter.Transmission.Destination.IPv4.IPAddress";
						}
					}
				}
			}
			
			/// <summary>
			/// Struct representing available and activated interfaces of a reader (read mode and online access).
			/// </summary>
			public struct Transmission
			{
				/// <summary>
				/// Defines at which time a new data packet is to be sent.
				/// </summary>
				public const string NotifyTrigger = "OperatingMode.NotificationMode.Transmission.NotifyTrigger";
				/// <summary>
				/// Time interval in ms that defines whe data packets are sent (data packaging).
				/// </summary>
				public const string TimeTriggeredTime = "OperatingMode.NotificationMode.Transmission.TimeTriggeredTime";
				/// <summary>
				/// ‘Maximum result sets’ per data packet. If one or more transponders are detected the result sets are counted. If the value is reached, regardless of the “timed time” per configuration, the data packet is sent immediately.
				/// </summary>
				public const string DataSetsLimit = "OperatingMode.NotificationMode.Transmission.DataSetsLimit";
				/// <summary>
				/// Indicates if the used interface is to be acknowledged by host
				/// </summary>
				public const string Enable_Acknowledge = "OperatingMode.NotificationMode.Transmission.Enable_Acknowledge";
				
				/// <summary>
				/// Struct representing available and activated interface destinations of a reader (read mode and online access).
				/// </summary>
				public struct Destination
				{
					/// <summary>
					/// TPC/UDP port number of the interface.
					/// </summary>
					public const string PortNumber = "OperatingMode.NotificationMode.Transmission.Destination.PortNumber";
					/// <summary>
					/// Connection hold time.
					/// </summary>
					public const string ConnectionHoldTime = "OperatingMode.NotificationMode.Transmission.Destination.ConnectionHoldTime";

					/// <summary>
					/// Struct representing available and activated IPv4 interface destinations of a reader (read mode and online access).
					/// </summary>
					public struct IPv4
					{
						/// <summary>
						/// Target IP address of the interface_destination.
						/// </summary>
						public const string IPAddress = "OperatingMode.NotificationMode.Transmission.Destination.IPv4.IPAddress";
						/// <summary>
						/// TCP USER_TIMEOUT value to detect lost remote peers (only TCP).
						/// </summary>
						public const string TCP_UserTimeout = "OperatingMode.NotificationMode.Transmission.Destination.IPv4.TCP_UserTimeout";
					}
				}

				/// <summary>
				/// Struct representing available and activated interface keep alive settings of a reader (read mode and online access).
				/// </summary>
				public struct KeepAlive
				{
					/// <summary>
					/// Enables interface activation, supervision and termination (for TCP, UDP and LWIP interfaces only).
					/// </summary>
					public const string Enable = "OperatingMode.NotificationMode.Transmission.KeepAlive.Enable";
					/// <summary>
					/// Interface keep alive interval time.
					/// </summary>
					public const string IntervalTime = "OperatingMode.NotificationMode.Transmission.KeepAlive.IntervalTime";
				}
			}

			/// <summary>
			/// Struct representing trigger setting of a reader (read mode, notification mode, write mode and online access).
			/// </summary>
			public struct Trigger
			{
				/// <summary>
				/// Activates / deactivates the trigger (polling inputs).
				/// </summary>
				public const string Enable = "OperatingMode.NotificationMode.Trigger.Enable";
				/// <summary>
				/// Defines which input layer shall be detected (polling inputs).
				/// </summary>
				public const string Condition = "OperatingMode.NotificationMode.Trigger.Condition";
				/// <summary>
				/// Disables the transponder timeout (independent from polling inputs).
				/// </summary>
				public const string Enable_UnlimitTransponderValidTime = "OperatingMode.NotificationMode.Trigger.Enable_UnlimitTransponderValidTime";
				
				/// <summary>
				/// Struct representing trigger source settings of a reader (menu settings for read mode, notification mode, write mode and online access).
				/// </summary>
				public struct Source
				{
					/// <summary>
					/// Struct representing trigger input settings of a reader (menu settings for read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Input
					{
						/// <summary>
						/// Struct representing trigger input 1 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No1
						{
							/// <summary>
							/// Defines how to use the trigger input 1 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.NotificationMode.Trigger.Source.Input.No1.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.NotificationMode.Trigger.Source.Input.No1.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 2 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No2
						{
							/// <summary>
							/// Defines how to use the trigger input 2 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.NotificationMode.Trigger.Source.Input.No2.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.NotificationMode.Trigger.Source.Input.No2.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 3 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No3
						{
							/// <summary>
							/// Defines how to use the trigger input 3 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.NotificationMode.Trigger.Source.Input.No3.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.NotificationMode.Trigger.Source.Input.No3.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 4 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No4
						{
							/// <summary>
							/// Defines how to use the trigger input 4 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.NotificationMode.Trigger.Source.Input.No4.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.NotificationMode.Trigger.Source.Input.No4.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 5 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No5
						{
							/// <summary>
							/// Defines how to use the trigger input 5 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.NotificationMode.Trigger.Source.Input.No5.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.NotificationMode.Trigger.Source.Input.No5.HoldTime";
						}
					}
				}
			}
		}

		/// <summary>
		/// Struct representing scan mode setting of a reader.
		/// </summary>
		public struct ScanMode
		{
			/// <summary>
			/// The interface through which the scanner data shall be sent.
			/// </summary>
			public const string Interface = "OperatingMode.ScanMode.Interface";
			/// <summary>
			/// Struct representing data format settings of a reader (scan mode and notification mode).
			/// </summary>
			public struct DataFormat
			{
				/// <summary>
				/// Shall an device address be prepended to the result set.
				/// </summary>
				public const string BusAddressPrefix = "OperatingMode.ScanMode.DataFormat.BusAddressPrefix";
				/// <summary>
				/// Device_address mode ("bus_address_preifx") in interface Format (H=HEX, B=Binary, N=Number, S=String, I=ISO15693) without separation character.
				/// </summary>
				public const string Format = "OperatingMode.ScanMode.DataFormat.Format";
				/// <summary>
				/// How many of the below user definable header characters shall be used.
				/// </summary>
				public const string NoOfUserHeaderChars = "OperatingMode.ScanMode.DataFormat.NoOfUserHeaderChars";
				/// <summary>
				/// User defined header character (if NoOfUserHeaderChars > 0), HEX.
				/// </summary>
				public const string UserHeaderChar1 = "OperatingMode.ScanMode.DataFormat.UserHeaderChar1";
				/// <summary>
				/// User defined header character (if NoOfUserHeaderChars > 1), HEX.
				/// </summary>
				public const string UserHeaderChar2 = "OperatingMode.ScanMode.DataFormat.UserHeaderChar2";
				/// <summary>
				/// User defined header character (if NoOfUserHeaderChars > 2), HEX.
				/// </summary>
				public const string UserHeaderChar3 = "OperatingMode.ScanMode.DataFormat.UserHeaderChar3";
				/// <summary>
				/// User defined header character (if NoOfUserHeaderChars > 3), HEX.
				/// </summary>
				public const string UserHeaderChar4 = "OperatingMode.ScanMode.DataFormat.UserHeaderChar4";
				/// <summary>
				/// Separation_character in interface Format.
				/// </summary>
				public const string SeparationChar = "OperatingMode.ScanMode.DataFormat.SeparationChar";
				/// <summary>
				/// User defined separation character (if sep_character == '?'), ASCII.
				/// </summary>
				public const string UserSeparationChar = "OperatingMode.ScanMode.DataFormat.UserSeparationChar";
				/// <summary>
				/// The result set end character in interface Format.
				/// </summary>
				public const string EndChar = "OperatingMode.ScanMode.DataFormat.EndChar";
				/// <summary>
				/// How many of the below user definable end characters shall be used.
				/// </summary>
				public const string NoOfUserEndChars = "OperatingMode.ScanMode.DataFormat.NoOfUserEndChars";
				/// <summary>
				/// User defined result set end character (if NoOfUserEndChars > 0), ASCII.
				/// </summary>
				public const string UserEndChar = "OperatingMode.ScanMode.DataFormat.UserEndChar";
				/// <summary>
				/// User defined result set end character (if NoOfUserEndChars > 0), ASCII.
				/// </summary>
				public const string UserEndChar1 = "OperatingMode.ScanMode.DataFormat.UserEndChar1";
				/// <summary>
				/// User defined result set end character (if NoOfUserEndChars > 1), ASCII.
				/// </summary>
				public const string UserEndChar2 = "OperatingMode.ScanMode.DataFormat.UserEndChar2";
				/// <summary>
				/// User defined result set end character (if NoOfUserEndChars > 2), ASCII.
				/// </summary>
				public const string UserEndChar3 = "OperatingMode.ScanMode.DataFormat.UserEndChar3";
				/// <summary>
				/// Indicates whether to send the UID data in BCD or not.
				/// </summary>
				public const string UidInBcd = "OperatingMode.ScanMode.DataFormat.UidInBcd";
			}

			/// <summary>
			/// Struct representing data selector settings of a reader (data to be sent with the result set - read mode and notification mode).
			/// </summary>
			public struct DataSelector
			{
				/// <summary>
				/// Selector that activates / deactivates the data selector section.
				/// </summary>
				public const string Selector = "OperatingMode.ScanMode.DataSelector.Selector";
				/// <summary>
				/// Defines whether the transponder UID is to be part of the answer.
				/// </summary>
				public const string UID = "OperatingMode.ScanMode.DataSelector.UID";
				/// <summary>
				/// Defines whether transponder memory data is to be part of the answer (OperatingMode.[<SECTION_NAME>]DataSource.[<REF_NAME>]).
				/// </summary>
				public const string Data = "OperatingMode.ScanMode.DataSelector.Data";
				/// <summary>
				/// Defines whether the EAS status is to be part of the answer.
				/// </summary>
				public const string EAS = "OperatingMode.ScanMode.DataSelector.EAS";
				/// <summary>
				/// Defines whether the antenna number is to be part of the answer.
				/// </summary>
				public const string AntennaNo = "OperatingMode.ScanMode.DataSelector.AntennaNo";
				/// <summary>
				/// Defines whether the time stamp of the host generated by the PC is to be part of the answer.
				/// </summary>
				public const string Time = "OperatingMode.ScanMode.DataSelector.Time";
				/// <summary>
				/// Defines whether the date stamp of the host generated by the PC is to be part of the answer.
				/// </summary>
				public const string Date = "OperatingMode.ScanMode.DataSelector.Date";
				/// <summary>
				/// Defines whether the state of input lines in time of detection is to be part of the answer.
				/// </summary>
				public const string InputEvents = "OperatingMode.ScanMode.DataSelector.InputEvents";
				/// <summary>
				/// Defines whether the Lornebex-it specific application ID is to be part of the answer (on Mifare transponders only), bit 1: Application ID is valid, bit 2: tag needs authentication.
				/// </summary>
				public const string MifareAppID = "OperatingMode.ScanMode.DataSelector.MifareAppID";
				/// <summary>
				/// Defines whether the Mifare movement direction shall be part of the answer.
				/// </summary>
				public const string Direction = "OperatingMode.ScanMode.DataSelector.Direction";
				/// <summary>
				/// Defines whether the Mifare received signal strength shall be part of the answer.
				/// </summary>
				public const string RSSI = "OperatingMode.ScanMode.DataSelector.RSSI";

				/// <summary>
				/// Struct representing data selector mode settings.
				/// </summary>
				public struct Mode
				{
					/// <summary>
					/// To link antenna number and data selector item to the transponder (antenna pool).
					/// </summary>
					public const string Enable_AntennaPool = "OperatingMode.ScanMode.DataSelector.Mode.Enable_AntennaPool";
					/// <summary>
					/// Defines whether to send each antenna data independently from the others (antenna transmission mode 1).
					/// </summary>
					public const string Enable_IndependentTransmission = "OperatingMode.ScanMode.DataSelector.Mode.Enable_IndependentTransmission";
					/// <summary>
					/// Defines whether te specified bank is to be completely read (Iso 15693 / EPC Gen2 only).
					/// </summary>
					public const string ReadCompleteBank = "OperatingMode.ScanMode.DataSelector.Mode.ReadCompleteBank";
				}
			}

			/// <summary>
			/// Struct representing data source settings of a reader (data to be read in transponders in read mode and notification mode).
			/// </summary>
			public struct DataSource
			{
				/// <summary>
				/// Defines which transponder memory bank shall be read.
				/// </summary>
				public const string BankNo = "OperatingMode.ScanMode.DataSource.BankNo";
				/// <summary>
				/// The data block to start reading with.
				/// </summary>
				public const string FirstDataBlock = "OperatingMode.ScanMode.DataSource.FirstDataBlock";
				/// <summary>
				/// The amount of blocks to read.
				/// </summary>
				public const string NoOfDataBlocks = "OperatingMode.ScanMode.DataSource.NoOfDataBlocks";
				/// <summary>
				/// Defines whether the data is to be read from transponders with little or big endian storage format.
				/// </summary>
				public const string ByteOrderOfData = "OperatingMode.ScanMode.DataSource.ByteOrderOfData";
				/// <summary>
				/// Defines the first byte inside a data block, where the data is to be read with.
				/// </summary>
				public const string FirstByte = "OperatingMode.ScanMode.DataSource.FirstByte";
				/// <summary>
				/// Deefines how many bytes after first_data_block + first_byte are to be read.
				/// </summary>
				public const string NoOfBytes = "OperatingMode.ScanMode.DataSource.NoOfBytes";

				/// <summary>
				/// Struct representing data source settings of Mifare memory technology (scan, read mode, write mode and online access).
				/// </summary>
				public struct Mifare
				{
					/// <summary>
					/// Struct representing data source settings of Mifare Classic RF technology (read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Classic
					{
						/// <summary>
						/// Application ID of a Mifare Classic.
						/// </summary>
						public const string AppID = "OperatingMode.ScanMode.DataSource.Mifare.Classic.AppID";
						/// <summary>
						///Key address of a Mifare Classic; first authentication key of a sector. This item exists only in menu and online access.
						/// </summary>
						public const string KeyAddress = "OperatingMode.ScanMode.DataSource.Mifare.Classic.KeyAddress";
						/// <summary>
						///Key type of a Mifare Classic (A or B).
						/// </summary>
						public const string KeyType = "OperatingMode.ScanMode.DataSource.Mifare.Classic.KeyType";
					}

					/// <summary>
					/// Struct representing data source settings of Mifare DESFire (scan, read mode, write mode and online access).
					/// </summary>
					public struct DESFire
					{
						/// <summary>
						/// Application ID of a Mifare DESFire.
						/// </summary>
						public const string AppID = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.AppID";
						/// <summary>
						///Key number to authenticate with.
						/// </summary>
						public const string KeyNumber = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.KeyNumber";
						/// <summary>
						///Index of the reader key to authenticate with. This item exists only in menu and online access.
						/// </summary>
						public const string ReaderKeyIndex = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.ReaderKeyIndex";
						/// <summary>
						///File type (data file or value file).
						/// </summary>
						public const string FileType = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.FileType";
						/// <summary>
						///File number.
						/// </summary>
						public const string FileNumber = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.FileNumber";
						/// <summary>
						///Communication settings (in order to access the file).
						/// </summary>
						public const string FileCommSettings = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.FileCommSettings";
						/// <summary>
						///Relative address within the file.
						/// </summary>
						public const string FileOffset = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.FileOffset";
						/// <summary>
						///Items to read out.
						/// </summary>
						public const string FileLength = "OperatingMode.ScanMode.DataSource.Mifare.DESFire.FileLength";
					}
				}
			}

			/// <summary>
			/// Struct representing EAS settings of an read/write system (scan mode, read mode, notification mode, write mode and online access).
			/// </summary>
			public struct EAS
			{
				/// <summary>
				/// Activates the EAS alarm, when a transponder is found and reject reaches a defined level.
				/// </summary>
				public const string AlarmMode = "OperatingMode.ScanMode.EAS.AlarmMode";
				/// <summary>
				/// Type of EAS alarm (bit 2 = 1 from EAS, bit 2 = 0 to EAS).
				/// </summary>
				public const string TagType = "OperatingMode.ScanMode.EAS.TagType";
			}

			/// <summary>
			/// Struct representing filter settings.
			/// </summary>
			public struct Filter
			{
				/// <summary>
				/// Defines whether the reader returns all transponders or only one within several inventory answers (Ancoll only).
				/// </summary>
				public const string ResponseMode = "OperatingMode.ScanMode.Filter.ResponseMode";
				/// <summary>
				/// Time interval within transponders shall not be read in Scan Mode and Notification Mode.
				/// </summary>
				public const string TransponderValidTime = "OperatingMode.ScanMode.Filter.TransponderValidTime";
			}

			/// <summary>
			/// Struct representing trigger setting of a reader (scan mode, read mode, notification mode, write mode and online access).
			/// </summary>
			public struct Trigger
			{
				/// <summary>
				/// Activates / deactivates the trigger (polling inputs).
				/// </summary>
				public const string Enable = "OperatingMode.ScanMode.Trigger.Enable";
				/// <summary>
				/// Defines how to trigger scan mode.
				/// </summary>
				public const string Mode = "OperatingMode.ScanMode.Trigger.Mode";
				/// <summary>
				/// Defines which input layer shall be detected (polling inputs).
				/// </summary>
				public const string Condition = "OperatingMode.ScanMode.Trigger.Condition";
				/// <summary>
				/// Disables the transponder timeout (independent from polling inputs).
				/// </summary>
				public const string Enable_UnlimitTransponderValidTime = "OperatingMode.ScanMode.Trigger.Enable_UnlimitTransponderValidTime";
				
				/// <summary>
				/// Struct representing trigger source settings of a reader (menu settings for read mode, notification mode, write mode and online access).
				/// </summary>
				public struct Source
				{
					/// <summary>
					/// Struct representing trigger input settings of a reader (menu settings for read mode, notification mode, write mode and online access).
					/// </summary>
					public struct Input
					{
						/// <summary>
						/// Struct representing trigger input 1 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No1
						{
							/// <summary>
							/// Defines how to use the trigger input 1 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.ScanMode.Trigger.Source.Input.No1.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.ScanMode.Trigger.Source.Input.No1.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 2 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No2
						{
							/// <summary>
							/// Defines how to use the trigger input 2 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.ScanMode.Trigger.Source.Input.No2.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.ScanMode.Trigger.Source.Input.No2.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 3 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No3
						{
							/// <summary>
							/// Defines how to use the trigger input 3 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.ScanMode.Trigger.Source.Input.No3.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.ScanMode.Trigger.Source.Input.No3.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 4 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No4
						{
							/// <summary>
							/// Defines how to use the trigger input 4 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.ScanMode.Trigger.Source.Input.No4.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.ScanMode.Trigger.Source.Input.No4.HoldTime";
						}

						/// <summary>
						/// Struct representing trigger input 5 settings of a reader (menu settings for read mode, notification mode, write mode and online access).
						/// </summary>
						public struct No5
						{
							/// <summary>
							/// Defines how to use the trigger input 5 (not used, watch, synchronization).
							/// </summary>
							public const string TriggerUse = "OperatingMode.ScanMode.Trigger.Source.Input.No5.TriggerUse";
							/// <summary>
							/// The input has to be stable at least for the indicated time. Zero disables the debouncing. Note that the input is read at most every millisecond and that a value of zero does not make sense as long as a trigger source is watching.
							/// </summary>
							public const string HoldTime = "OperatingMode.ScanMode.Trigger.Source.Input.No5.HoldTime";
						}
					}
				}
			}
		}
	}
}
