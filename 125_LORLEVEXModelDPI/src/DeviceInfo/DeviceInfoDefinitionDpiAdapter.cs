/*
 * Keeps device-info definition records in a cache, and brings a cached record below Version1 up to
 * date by reading attributes from the device over a connection. UpgradeDefinitionData builds one
 * InitInfo holding the token, owner, record, connection and port, and passes it through an ordered
 * list of private Init steps. Each step checks support bits and the record version before calling
 * a public Read method. That Read method builds a DpiGet message with a matching Message method,
 * sends it synchronously and parses the reply. Support bits are read ahead of the list because
 * later steps test them and the boot-mode bit decides which steps run. When the full list
 * finishes, the record is stamped Version1 so later upgrades return at once.
 */
namespace LORLEVEX.Model.DPI.DeviceInfo
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.Properties;
	using LORLEVEX.Model.StdDrive;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.Message;

	/// <summary>
	/// Serves as both the connection adapter that upgrades a record and the cache adapter that
	/// creates, stores and fetches it; every owner and target is cast to IDpiDeviceInfoClass, so
	/// any other type throws InvalidCastException.
	/// </summary>
	public class DeviceInfoDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
	{
		/// <summary>
		/// Mutable state for a single upgrade, created fresh inside each UpgradeDefinitionData
		/// call; steps read flags that earlier steps wrote into it, so list order matters.
		/// </summary>
		internal class InitInfo
		{
			public TaskToken Token;
			public IDpiDeviceInfoClass Owner;
			public DeviceInfoDefinitionData Data;
			public IConnection Connection;
			public byte Port;
			public bool IsVirtual;
			/// <summary>
			/// Set only by InitExtendedSupportBits; it stays false when that step returns early or
			/// is not in the list, and then customization text is read in its 32-byte non-Unicode
			/// form.
			/// </summary>
			public bool IsInternational;
			/// <summary>
			/// Any step that writes into Data sets this; InitSupportBits always does, so it is true
			/// on the priority path once support bits are stored.
			/// </summary>
			public bool UpdatedDataFromConnection;

			/// <summary>
			/// When true, each step re-reads its attribute even where the record's version would
			/// otherwise keep the stored value.
			/// </summary>
			public bool ReloadBadVirtualDdbOnDual;
		}

		/// <summary>
		/// Returns the load ratio for reading the definition data. This is a number 0 → 255, where the
		/// percentage is the load ratio entered/255
		/// NOTE: Physreg connections ignore this value!
		/// High priority messages will be sent concurrently while a definition read is performing
		/// and be interleaved
		/// <br/>
		/// 255 Use all of the bandwidth available to read the module definition.
		/// 128 Use 50% of the bandwidth available to read the module definition.
		/// 64 Use 25% of the bandwidth available to read the module definition. 
		/// 16 Use 6% of the bandwidth available to read the module definition (slowest possible recommended).
		/// 10 Use 4% of the bandwidth available to read the module definition.
		/// 0 No messages will be sent.
		/// </summary>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			// Records already at Version1 or later need no device read, so no ratio is given for
			// them.
			if (definitionData.Version >= DpiModuleData.Version1)
			{
				return null;
			}

			// Older records are read at ratio 10, which is 10/255, about 3.9% of the bandwidth.
			return 10;
		}

		/// <summary>
		/// Upgrades the data through connection communication if required.
		/// </summary>
		public void UpgradeDefinitionData(
			TaskToken token,
			IDataManager owner,
			RecordInfo definitionData,
			IConnection connection,
			out bool updatedDataFromConnection)
		{
			// Assigned before any early return so the out parameter always has a value.
			updatedDataFromConnection = false;

			InitInfo info = new InitInfo
			{
				Token = token,
				Owner = (IDpiDeviceInfoClass)owner,
				Data = (DeviceInfoDefinitionData)definitionData,
				Connection = connection
			};
			// The owner's port number addresses every message sent by the steps below.
			info.Port = info.Owner.PortNumber;

			info.IsVirtual = info.Owner.IsVirtualDevice;
			// This can only be true for a record below Version1, the same records that pass the
			// check that follows.
			info.ReloadBadVirtualDdbOnDual = info.IsVirtual && info.Owner.Port.IsDual &&
											 info.Data.Version < DpiModuleData.Version1;

			// Up-to-date records leave the data, its version and the out flag untouched.
			if (info.Data.Version >= DpiModuleData.Version1)
			{
				return;
			}

			////the support bits will be found first to determine if we actually should be overwriting
			////everything or if we should leave it, assuming it is from the database (or default)
			bool readPriorityMessages = InitSupportBits(info);
			// Order is required: InitExtendedSupportBits must come before InitCustomizationText,
			// because it sets IsInternational. It must also come before the virtual-port,
			// parameter-index and driver-code steps, because they test ExtendedSupportBits.
			List<Action<InitInfo>> actions = new List<Action<InitInfo>>();

			if (readPriorityMessages)
			{
				actions.Add(InitExtendedSupportBits);
				actions.Add(InitFamilyText);
				actions.Add(InitCustomizationText);
				actions.Add(InitConfigurationText);
				actions.Add(InitSeriesNumber);
				actions.Add(InitFamilyCodeList);
				actions.Add(InitSupportedVirtPorts);
				actions.Add(InitCmdParIndex);
				actions.Add(InitStsParIndex);
				actions.Add(InitDriverCode);
			}
			else
			{
				// In boot mode only the three text and series steps run, and each of them tests
				// only the version and stored values, not support bits.
				actions.Add(InitFamilyText);
				actions.Add(InitConfigurationText);
				actions.Add(InitSeriesNumber);
			}

			// A double count makes x / count fractional. With ten actions the reported progress
			// runs 0, 0.1, … 0.9, reported before each step runs.
			double count = actions.Count;
			for (int x = 0; x < actions.Count; x++)
			{
				token.Progress.Report(
					x / count,
					string.Format(CultureInfo.CurrentCulture, Resources.SettingUpConfig, info.Port));

				actions[x].Invoke(info);
			}

			// Only the full list stamps Version1 and reports the update. After a boot-mode pass
			// the record stays below Version1 and the out flag stays false, so the next upgrade
			// reads the device again.
			if (readPriorityMessages)
			{
				updatedDataFromConnection = info.UpdatedDataFromConnection;
				definitionData.Version = DpiModuleData.Version1;
			}
		}

		/// <summary>
		/// Creates an empty definition typed data class
		/// </summary>
		public RecordInfo CreateEmptyData()
		{
			// A blank record whose fields are then filled from the database or by
			// UpgradeDefinitionData.
			return new DeviceInfoDefinitionData();
		}

		/// <summary>
		/// Assigns data.
		/// </summary>
		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiDeviceInfoClass)target).DefinitionData = (DeviceInfoDefinitionData)databaseData;
		}

		/// <summary>
		/// Gets the cache class data from the target object
		/// </summary>
		public RecordInfo GetData(IDataManager target)
		{
			// Returns the owner's record itself, so changes made during an upgrade appear in what
			// the cache stores.
			return ((IDpiDeviceInfoClass)target).DefinitionData;
		}

		private static void InitFamilyText(InitInfo info)
		{
			// Only a Version0 record is refreshed; a record between Version0 and Version1 keeps
			// its stored family text unless the reload flag is set.
			if (info.Data.Version == Math2.Version0 || info.ReloadBadVirtualDdbOnDual)
			{
				Response<string> response = ReadFamilyText(info.Connection, info.Port, info.IsVirtual);
				// The response result goes to the token before Data is used, so a failed read is
				// handed to ThrowIfEnding first.
				info.Token.ThrowIfEnding(response.Result);
				info.Data.FamilyText = response.Data.TrimNullWhite();
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<string> ReadFamilyText(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageFamilyText(portNumber, virtualPort);
			// The reply and the value 16 are handed to InterpretStringRead, which produces both
			// the result and the string.
			return DpiCommTranslator.InterpretStringRead(connection.SendSyncIfValid(message), connection, 16);
		}

		public static DpiMessage MessageFamilyText(byte portNumber, bool virtualPort)
		{
			// Every message builder in this class sends DpiGet to class 0x01, instance 0, at
			// Normal priority; only the attribute number differs.
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x07,
				Priority = MessagePriority.Normal
			};
		}

		private static void InitCustomizationText(InitInfo info)
		{
			// InitSupportBits clears CustomizedDevice for catalogs marked BadTimeObject, so those
			// devices never reach this read.
			if (!info.Data.SupportBits.HasFlag(DpiProductSupportOptions.CustomizedDevice))
			{
				return;
			}

			if (info.Data.Version == Math2.Version0 || info.ReloadBadVirtualDdbOnDual)
			{
				Response<string> response = ReadCustomizationText(info.Connection, info.Port, info.IsVirtual, info.IsInternational);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.CustomizationText = response.Data.TrimNullWhite();
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<string> ReadCustomizationText(IConnection connection, byte portNumber, bool virtualPort, bool isUnicode)
		{
			DpiMessage message = MessageCustomizationText(portNumber, virtualPort, isUnicode);
			OnlineResponseMessage response = connection.SendSyncIfValid(message);

			Result result;

			int position = 0;
			// InterpretBaseDpi checks the reply and advances position past the leading bytes it
			// consumes; the string is parsed from there.
			result = DpiCommTranslator.InterpretBaseDpi(response, ref position, connection);
			if (!result.IsSuccess())
			{
				return new Response<string>(result);
			}

			string text = null;
			// Unicode replies are parsed by TryGetStringN, while the other form is parsed by
			// TryGetString with a length of 32.
			if (isUnicode)
			{
				result = DpiParsing.TryGetStringN(response.Data, ref position, out text);
			}
			else
			{
				result = DpiParsing.TryGetString(response.Data, 32, ref position, out text);
			}

			result.AppendOriginalMessageToLog(message);

			// The text goes back with the parsing result, and the caller hands that result to
			// ThrowIfEnding.
			return new Response<string>(null, result, text, response.ReceiveTimeStamp);
		}

		public static DpiMessage MessageCustomizationText(byte portNumber, bool virtualPort, bool isUnicode)
		{
			// The Unicode and non-Unicode texts are separate attributes, 0x28 and 0x1D, chosen by
			// isUnicode.
			if (isUnicode)
			{
				return new DpiMessage
				{
					ServiceType = DpiService.DpiGet,
					Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
					ClassNumber = 0x01,
					InstanceNumber = 0,
					AttributeNumber = 0x28,
					Priority = MessagePriority.Normal
				};
			}
			else
			{
				return new DpiMessage
				{
					ServiceType = DpiService.DpiGet,
					Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
					ClassNumber = 0x01,
					InstanceNumber = 0,
					AttributeNumber = 0x1D,
					Priority = MessagePriority.Normal
				};
			}
		}

		private static void InitConfigurationText(InitInfo info)
		{
			// Unlike the other steps, this one reads only when the stored configuration text is
			// null or whitespace; a non-blank value is kept unless the reload flag is set.
			if ((info.Data.Version < DpiModuleData.Version1 && info.Data.ConfigText.IsNullOrWhiteSpace())
				|| info.ReloadBadVirtualDdbOnDual)
			{
				Response<string> response = ReadConfigurationText(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.ConfigText = response.Data.TrimNullWhite();
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<string> ReadConfigurationText(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageConfigurationText(portNumber, virtualPort);
			return DpiCommTranslator.InterpretStringRead(connection.SendSyncIfValid(message), connection, 16);
		}

		public static DpiMessage MessageConfigurationText(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x1E,
				Priority = MessagePriority.Normal
			};
		}

		private static void InitSeriesNumber(InitInfo info)
		{
			if (info.Data.Version == Math2.Version0 || info.ReloadBadVirtualDdbOnDual)
			{
				Response<byte> response = ReadSeriesNumber(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				// The series number is stored as the raw byte, with no trimming or range check.
				info.Data.ProductSeriesNumber = response.Data;
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<byte> ReadSeriesNumber(IConnection connection, byte portNumber, bool virtualPort)
		{
			// Both overload pairs end in MessageSeriesNumber(byte[]), so a port number and a ready
			// path yield the same message.
			return ReadSeriesNumber(connection, DpiParsing.GetMessagePath(portNumber, virtualPort));
		}

		public static Response<byte> ReadSeriesNumber(IConnection connection, byte[] path)
		{
			DpiMessage message = MessageSeriesNumber(path);
			return DpiCommTranslator.InterpretByteRead(connection.SendSyncIfValid(message), connection);
		}

		public static DpiMessage MessageSeriesNumber(byte portNumber, bool virtualPort)
		{
			return MessageSeriesNumber(DpiParsing.GetMessagePath(portNumber, virtualPort));
		}

		public static DpiMessage MessageSeriesNumber(byte[] path)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = path,
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x0E,
				Priority = MessagePriority.Normal
			};
		}

		private static bool InitSupportBits(InitInfo info)
		{
			Response<DpiProductSupportOptions> response = ReadSupportBits(info.Connection, info.Port, info.IsVirtual);
			info.Token.ThrowIfEnding(response.Result);
			DpiProductSupportOptions options = response.Data;

			////invert the boot bit for ease of math below
			bool readPriorityMessages = !options.HasFlag(DpiProductSupportOptions.DeviceInBootMode);
			// Clearing the bit keeps boot mode out of the stored SupportBits. For example, if the
			// reply has DeviceInBootMode set, readPriorityMessages is false and only the three
			// boot-mode steps run.
			options &= ~(DpiProductSupportOptions.DeviceInBootMode);

			// The port's BasicId is cast to DraroVioId; any other id type throws here.
			uint familyCode = ((DraroVioId)info.Owner.Port.BasicId).FamilyCode;

			////FRN 7.x for 1336 NIMs doesn't support the route bit and FRN2 doesn't have 
			////   the special messaging bit set
			if (familyCode == 0 || familyCode == 0xFF)
			{
				// Marking the device as a peripheral makes the virtual-port and both
				// parameter-index steps return early.
				options |= DpiProductSupportOptions.DeviceIsPeripheral;
			}

			if (info.Owner.CatalogData.BadTimeObject)
			{
				// Clearing TimeObj and CustomizedDevice here also stops InitCustomizationText from
				// reading for such catalogs.
				options &= ~(DpiProductSupportOptions.TimeObj);

				options &= ~(DpiProductSupportOptions.CustomizedDevice);
			}

			info.Data.SupportBits = options;
			// Support bits are always written back, replacing whatever the record held.
			info.UpdatedDataFromConnection = true;

			return readPriorityMessages;
		}

		public static Response<DpiProductSupportOptions> ReadSupportBits(IConnection connection, byte portNumber, bool virtualPort)
		{
			// The message and the parser both come from SupportBitsDpiAdapter, and BasicSyncRead
			// pairs them into a single synchronous read.
			return connection.BasicSyncRead<DpiProductSupportOptions>(
				SupportBitsDpiAdapter.GetReadMessage(portNumber, virtualPort), SupportBitsDpiAdapter.TryParseData);
		}

		private static void InitExtendedSupportBits(InitInfo info)
		{
			// Without ExtendedProductOptions the stored extended bits are kept as they are, and
			// IsInternational stays false.
			if (!info.Data.SupportBits.HasFlag(DpiProductSupportOptions.ExtendedProductOptions))
			{
				return;
			}

			if (info.Data.Version < DpiModuleData.VersionDdbV5 || info.ReloadBadVirtualDdbOnDual)
			{
				Response<DpiProductExtendedSupportOptions> response = ReadExtendedSupportBits(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.ExtendedSupportBits = response.Data;
				info.UpdatedDataFromConnection = true;
			}

			////some items we want to turn off for CDN files
			if (info.Owner.CatalogData.BadRatingTable)
			{
				// The mask is applied even when no read happened, so stored bits are cleared as
				// well.
				info.Data.ExtendedSupportBits &= ~(DpiProductExtendedSupportOptions.RatingTableObj);
			}

			info.IsInternational = info.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings);
		}

		public static Response<DpiProductExtendedSupportOptions> ReadExtendedSupportBits(IConnection connection, byte portNumber, bool virtualPort)
		{
			return connection.BasicSyncRead<DpiProductExtendedSupportOptions>(
				ExtendedSupportBitsDpiAdapter.GetReadMessage(portNumber, virtualPort), ExtendedSupportBitsDpiAdapter.TryParseData);
		}

		private static void InitFamilyCodeList(InitInfo info)
		{
			if (!info.Data.SupportBits.HasFlag(DpiProductSupportOptions.FamilyCodeListAttribute))
			{
				return;
			}

			// Family codes are refreshed only for records older than VersionDdbV3, or when the
			// reload flag is set.
			if (info.Data.Version < DpiModuleData.VersionDdbV3 || info.ReloadBadVirtualDdbOnDual)
			{
				Response<List<byte>> response = ReadFamilyCodeList(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				// Clearing first makes the device list replace the stored codes rather than add to
				// them.
				info.Data.CompatibleFamilyCodes.Clear();
				info.Data.CompatibleFamilyCodes.AddRange(response.Data);
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<List<byte>> ReadFamilyCodeList(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageFamilyCodeList(portNumber, virtualPort);
			OnlineResponseMessage response = connection.SendSyncIfValid(message);

			Result result;

			int position = 0;

			result = DpiCommTranslator.InterpretBaseDpi(response, ref position, connection);
			if (!result.IsSuccess())
			{
				return new Response<List<byte>>(result);
			}

			// A count byte must follow the base reply; without it the read fails with an added log
			// line.
			result = DpiParsing.VerifyMinSize(response.Data, position, sizeof(byte));
			if (!result.IsSuccess())
			{
				result.AppendLog("length of array is missing from returned data");
				result.AppendOriginalMessageToLog(message);

				return new Response<List<byte>>(result);
			}

			// For example, remaining data [3, 0x10, 0x20, 0x30] gives a count of 3. The size check
			// then requires 3 bytes after the count, and the list becomes 0x10, 0x20, 0x30; any
			// bytes past the count are ignored.
			byte numberOfCodes = response.Data[position];
			position++;

			result = DpiParsing.VerifyMinSize(response.Data, position, numberOfCodes);
			if (!result.IsSuccess())
			{
				result.AppendLog("length of message is too short for specified number of family codes");
				result.AppendOriginalMessageToLog(message);

				return new Response<List<byte>>(result);
			}

			// A count of zero yields an empty list, which then clears the stored codes.
			List<byte> list = new List<byte>();

			for (int x = position; x < position + numberOfCodes; x++)
			{
				list.Add((byte)response.Data[x]);
			}

			return new Response<List<byte>>(null, result, list, response.ReceiveTimeStamp);
		}

		public static DpiMessage MessageFamilyCodeList(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x27,
				Priority = MessagePriority.Normal
			};
		}

		private static void InitSupportedVirtPorts(InitInfo info)
		{
			// Routers that are not peripherals are the only devices read here; this test is shared
			// with both parameter-index steps.
			if (!info.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router) ||
				info.Data.SupportBits.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral))
			{
				return;
			}

			if (info.Data.Version < DpiModuleData.VersionDdbV8 || info.ReloadBadVirtualDdbOnDual)
			{
				Response<List<byte>> response = ReadSupportedVirtualPorts(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.SupportedVirtualPorts.Clear();
				info.Data.SupportedVirtualPorts.AddRange(response.Data);
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<List<byte>> ReadSupportedVirtualPorts(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageSupportedVirtualPorts(portNumber, virtualPort);
			OnlineResponseMessage response = connection.SendSyncIfValid(message);

			Result result;

			int position = 0;

			result = DpiCommTranslator.InterpretBaseDpi(response, ref position, connection);
			if (!result.IsSuccess())
			{
				return new Response<List<byte>>(result);
			}

			// Two bytes are needed for the 16-bit port map; a shorter reply fails and logs the
			// request.
			result = DpiParsing.VerifyMinSize(response.Data, position, sizeof(ushort));
			if (!result.IsSuccess())
			{
				result.AppendOriginalMessageToLog(message);
				return new Response<List<byte>>(result);
			}

			// BitConverter reads the two bytes in the machine's byte order.
			ushort list = BitConverter.ToUInt16(response.Data, position);

			////ushort is a bit map representing 0-15
			List<byte> ports = new List<byte>();

			// Each set bit becomes a port number. For example, a value of 0x0005 has bits 0 and 2
			// set, giving ports 0 and 2.
			for (int x = 0; x < 16; x++)
			{
				if ((list & (1 << x)) != 0)
				{
					ports.Add((byte)x);
				}
			}

			return new Response<List<byte>>(null, result, ports, response.ReceiveTimeStamp);
		}

		public static DpiMessage MessageSupportedVirtualPorts(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x22,
				Priority = MessagePriority.Normal
			};
		}

		private static void InitCmdParIndex(InitInfo info)
		{
			if (!info.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router) ||
				info.Data.SupportBits.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral))
			{
				return;
			}

			// This step runs only from UpgradeDefinitionData, after the Version1 check, so the
			// test always holds here and the index is always read.
			if (info.Data.Version < DpiModuleData.Version1)
			{
				Response<ushort> response = ReadSiLgcCmdParIndex(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.LogicCommandParameter = response.Data;
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<ushort> ReadSiLgcCmdParIndex(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageSiLgcCmdParIndex(portNumber, virtualPort);
			// InterpretUInt16Read turns the reply into a result and a 16-bit value.
			return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
		}

		public static DpiMessage MessageSiLgcCmdParIndex(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x2B,
				Priority = MessagePriority.Normal
			};
		}

		private static void InitStsParIndex(InitInfo info)
		{
			if (!info.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router) ||
				info.Data.SupportBits.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral))
			{
				return;
			}

			if (info.Data.Version < DpiModuleData.Version1)
			{
				Response<ushort> response = ReadSiLgcStsParIndex(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.LogicStatusParameter = response.Data;
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<ushort> ReadSiLgcStsParIndex(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageSiLgcStsParIndex(portNumber, virtualPort);
			return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
		}

		public static DpiMessage MessageSiLgcStsParIndex(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x2C,
				Priority = MessagePriority.Normal
			};
		}

		private static void InitDriverCode(InitInfo info)
		{
			// A value of -1 means no override. Any other value is cast to ushort and stored,
			// whether or not the device reports VirtualObjects.
			if (info.Owner.CatalogData.OverrideSiDriverCode != -1)
			{
				////when using the CDN, we want to avoid custom fields
				info.Data.SiDriverCode = (ushort)info.Owner.CatalogData.OverrideSiDriverCode;
				info.UpdatedDataFromConnection = true;
			}

			if (!info.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.VirtualObjects))
			{
				return;
			}

			// The device is read here only when no catalog override was written above.
			if (info.Data.Version < DpiModuleData.VersionDdbV8 && info.Owner.CatalogData.OverrideSiDriverCode == -1)
			{
				// Only the VersionDdbV8 test and the override decide this read; the reload flag
				// plays no part here.
				Response<ushort> response = ReadSiDriverCode(info.Connection, info.Port, info.IsVirtual);
				info.Token.ThrowIfEnding(response.Result);
				info.Data.SiDriverCode = response.Data;
				info.UpdatedDataFromConnection = true;
			}
		}

		public static Response<ushort> ReadSiDriverCode(IConnection connection, byte portNumber, bool virtualPort)
		{
			DpiMessage message = MessageSiDriverCode(portNumber, virtualPort);
			return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
		}

		public static DpiMessage MessageSiDriverCode(byte portNumber, bool virtualPort)
		{
			// The driver code is attribute 0x2D, read with the same class and instance as every
			// other attribute here.
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x01,
				InstanceNumber = 0,
				AttributeNumber = 0x2D,
				Priority = MessagePriority.Normal
			};
		}
	}
}
