/*
 * Brings a stored parameter-language record (names, units, disabled text, zero texts and
 * enumeration texts) up to date by reading the device over a connection whenever the record's
 * version is older than VersionDdbV8. UpgradeDefinitionData first creates one item per defined
 * parameter, reads the disabled text with a single blocking call, and then gathers every other
 * read as a message paired with a response handler. All messages go out in one batch, and each
 * response is passed by index to its handler. The handlers write into a shared InitInfo, which
 * carries the token, owner, target record and the flag reporting whether anything was filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Logging;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Parameters
{
	public class ParametersLanguageDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
	{
		public RecordInfo CreateEmptyData()
		{
			return new ParameterLanguageData();
		}

		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiParametersClass) target).SetLanguageData((ParameterLanguageData) databaseData);
		}

		/// <summary>
		/// Records at VersionDdbV8 or later clear the owner's definition-carried language data and
		/// return null. Records from VersionDdbV1 up to V8 return 1, and anything older returns
		/// 1000.
		/// </summary>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			if (definitionData.Version >= DpiModuleData.VersionDdbV8)
			{
				((IDpiParametersClass) owner).ClearParLanguageDataFromDefinition();
				return null;
			}

			if (definitionData.Version >= DpiModuleData.VersionDdbV1)
				return 1;
			return 1000;
		}

		/// <summary>
		/// The out flag stays false when the method exits early, either for a V8+ record or a
		/// device in boot mode; in that case the record and its version are left untouched.
		/// </summary>
		public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
		{
			updatedDataFromConnection = false;
			IDpiParametersClass parameterOwner = (IDpiParametersClass) owner;
			if (definitionData.Version >= DpiModuleData.VersionDdbV8)
				return;

			if (DpiInterpreter.IsInBootMode(parameterOwner.DeviceInfo.SupportBits.Data.Value))
				return;

			InitInfo info = new InitInfo
			{
				Token = token,
				Owner = parameterOwner,
				Data = (ParameterLanguageData) definitionData,
				Connection = connection,
				Port = parameterOwner.PortNumber,
				IsVirtual = parameterOwner.IsVirtualDevice,
				IsInternational = parameterOwner.DeviceInfo.ExtendedSupportBits.ConstantOptions.IsUnicode(),
				LanguageFromDef = parameterOwner.ParLanguageDataFromDefinition()
			};
			info.ReloadBadVirtualDdbOnDual = info.IsVirtual && info.Owner.Port.IsDual && info.Data.Version < DpiModuleData.Version1;

			// Chooses the item type for each parameter. The enum check comes first, so a parameter
			// that is both enum-flagged and indirect gets enum data. Bool types get enum data even
			// without the Enum flag.
			foreach (KeyValuePair<ushort, ParameterDefinitionItemData> item in parameterOwner.DefinitionData.Parameters)
			{
				ParameterLanguageItemData targetItem;
				DpiParameterType paramType = item.Value.Descriptor.ParameterType();
				if (item.Value.Descriptor.HasFlag(DpiParameterDescriptor.Enum) ||
				    paramType == DpiParameterType.Bool_8 || 
				    paramType == DpiParameterType.Bool_16 ||
				    paramType == DpiParameterType.Bool_32)
				{
					targetItem = new ParameterLanguageItemEnumData();
				}
				else if (item.Value.ExtendedDescriptor.IsIndirect() ||
				         item.Value.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef))
				{
					targetItem = new ParameterLanguageItemReferenceData();
				}
				else
				{
					targetItem = new ParameterLanguageItemData();
				}
				info.Data.Parameters[item.Key] = targetItem;
			}

			// This runs synchronously before the batch is built, so the disabled text is in place
			// before any batched handler runs.
			InitDisabledText(info);
			List<Tuple<OnlineMessage, string, object>> messages = new List<Tuple<OnlineMessage, string, object>>();
			List<Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>> handlers = new List<Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>>();
			// The keys are copied to a list first because GetZeroTextInit and GetEnumInit replace
			// entries in info.Data.Parameters while this loop runs.
			foreach (ushort item in info.Data.Parameters.Keys.ToList())
			{
				// Every message queued for this parameter shares the same progress label, which is
				// chosen by whether the device is virtual.
				string text = String.Format(System.Globalization.CultureInfo.CurrentCulture, info.IsVirtual?Properties.Resources.SettingUpHostParameterText : Properties.Resources.SettingUpParameterText, item);
				Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object> iTextItem = GetParTextInit(info, item);
				if (iTextItem.IsNotNull())
				{
					// Messages and handlers are appended in lockstep, so index i in one list
					// always refers to the same request as index i in the other.
					messages.Add(new Tuple<OnlineMessage, string, object>(iTextItem.Item1, text, null));
					handlers.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>(iTextItem.Item2, iTextItem.Item3));
				}
				iTextItem = GetZeroTextInit(info, item);
				if (iTextItem.IsNotNull())
				{
					messages.Add(new Tuple<OnlineMessage, string, object>(iTextItem.Item1, text, null));
					handlers.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>(iTextItem.Item2, iTextItem.Item3));
				}
				foreach (Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object> enumTextItem in GetEnumInit(info, item))
				{
					messages.Add(new Tuple<OnlineMessage, string, object>(enumTextItem.Item1, text, null));
					handlers.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>(enumTextItem.Item2, enumTextItem.Item3));
				}
			}
			// The handler loop assumes responses come back in the same order and count as the
			// messages sent, because responses[i] is matched to handlers[i] purely by position.
			List<OnlineResponseMessage> responses = connection.SendMultipleMessages(token, messages);
			for (int i = 0; i < handlers.Count; i++)
			{
				// Handlers look their item up by key when they run rather than holding an object
				// reference, so they write into whichever item replaced the original during
				// collection.
				handlers[i].Item1(responses[i], info, handlers[i].Item2);
			}
			// Definition-carried language data is only needed while requests are being gathered,
			// since GetParTextInit copies from it then, so it can be cleared once the handlers
			// have run. The record is then stamped Version1.
			parameterOwner.ClearParLanguageDataFromDefinition();
			definitionData.Version = DpiModuleData.Version1;
			updatedDataFromConnection = info.UpdatedDataFromConnection;
		}

		#region Disabled Text
		private void InitDisabledText(InitInfo info)
		{
			if (info.Data.Version >= DpiModuleData.VersionDdbV8)
				return;

			// The disabled text is read only when at least one defined parameter is indirect or
			// carries ExtendedParameterRef, which are the same parameters that receive reference
			// items.
			if (!info.Owner.DefinitionData.Parameters.Values.Any(item => item.ExtendedDescriptor.IsIndirect() || item.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef)))
				return;

			info.Data.DisabledText = info.Connection.BasicSyncRead<string>(MessageReadDisabledText(info.Port, info.IsVirtual), DpiParsing.TryGetStringN).GetIfValid(info.Token);
			info.UpdatedDataFromConnection = true;
		}

		public static DpiMessage MessageReadDisabledText(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 3,
				InstanceNumber = 0,
				AttributeNumber = 21
			};
		}
		#endregion

		/// <summary>
		/// Names and units come from the first available source: language data carried in the
		/// definition, needing no request; then an international text read; then a full offline
		/// read for non-international records older than VersionDdbV1. Null means nothing needs to
		/// be queued.
		/// </summary>
		private Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object> GetParTextInit(InitInfo info, ushort parameter)
		{
			ParameterLanguageItemData langTextData;
			if (info.LanguageFromDef.IsNotNull() && info.LanguageFromDef.Parameters.TryGetValue(parameter, out langTextData))
			{
				info.Data.Parameters[parameter].Name = langTextData.Name;
				info.Data.Parameters[parameter].Units = langTextData.Units;
				info.UpdatedDataFromConnection = true;
				return null;
			}

			if (info.IsInternational)
			{
				if (info.Data.Version >= DpiModuleData.VersionDdbV8)
					return null;
				return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(MessageReadOfflineInternationalParmText(info.Port, info.IsVirtual, parameter), (response, initInfo, userToken) =>
				{
					ushort initParameter = (ushort) userToken;
					int dataPos = 0;
					// The base DPI header is consumed first, which advances dataPos to where the
					// payload strings begin.
					DpiCommTranslator.InterpretBaseDpi(response, ref dataPos, initInfo.Connection).ThrowIfEnding(initInfo.Token);

					InternationalParmText newValues;
					TryParseIntnlItemText(response.Data, ref dataPos, out newValues).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(initInfo.Token);

					initInfo.Data.Parameters[initParameter].Name = newValues.Name;
					initInfo.Data.Parameters[initParameter].Units = newValues.Units;
					initInfo.UpdatedDataFromConnection = true;
				}, parameter);
			}
			else
			{
				if (info.Data.Version >= DpiModuleData.VersionDdbV1)
					return null;
				return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(ParametersDefinitionDpiAdapter.MessageReadOfflineReadFull(info.Port, info.IsVirtual, parameter), (response, initInfo, userToken) =>
				{
					ushort initParameter = (ushort)userToken;
					int dataPos = 0;
					DpiCommTranslator.InterpretBaseDpi(response, ref dataPos, initInfo.Connection).ThrowIfEnding(initInfo.Token);

					DpiOfflineFull fullInfo;
					ParametersDefinitionDpiAdapter.TryGetOfflineFull(response.Data, false, ref dataPos, out fullInfo).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(initInfo.Token);

					initInfo.Data.Parameters[initParameter].Name = fullInfo.ParameterName;
					initInfo.Data.Parameters[initParameter].Units = fullInfo.Units;
					initInfo.UpdatedDataFromConnection = true;
				}, parameter);
			}
		}

		/// <summary>
		/// Reads two strings in sequence, Name then Units, from one shared index. Name is assigned
		/// even when its read fails. The first failing Result is returned, and Units is only
		/// attempted after Name succeeds.
		/// </summary>
		public static Result TryParseIntnlItemText(byte[] data, ref int startIndex, out InternationalParmText value)
		{
			value = default(InternationalParmText);
			string temp;
			Result result = DpiParsing.TryGetStringN(data, ref startIndex, out temp);
			value.Name = temp;
			if(!result.IsSuccess())
			{
				return result;
			}

			result = DpiParsing.TryGetStringN(data, ref startIndex, out temp);
			value.Units = temp;
			if(!result.IsSuccess())
			{
				return result;
			}

			return Result.GetSuccessResult();
		}

		public static DpiMessage MessageReadOfflineInternationalParmText(byte portNumber, bool virtualPort, ushort instance)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 3,
				InstanceNumber = instance,
				AttributeNumber = 18
			};
		}

		#region Zero Text
		/// <summary>
		/// A zero-text read is queued only for indirect or ExtendedParameterRef parameters that do
		/// not carry DisallowZero and do carry UseZeroText.
		/// </summary>
		private Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object> GetZeroTextInit(InitInfo info, ushort parameter)
		{
			if (info.Data.Version >= DpiModuleData.VersionDdbV8)
				return null;

			ParameterDefinitionItemData defData = info.Owner.DefinitionData.Parameters[parameter];
			if (!defData.ExtendedDescriptor.IsIndirect() && !defData.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef))
				return null;
			if (defData.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DisallowZero))
				return null;
			if (!defData.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.UseZeroText))
				return null;

			// The current item is rebuilt as reference data from itself, so the handler's cast at
			// response time can rely on the reference type.
			info.Data.Parameters[parameter] = new ParameterLanguageItemReferenceData(info.Data.Parameters[parameter]);
			DpiMessage message = MessageReadZeroText(info.Port, info.IsVirtual, parameter);

			Action<OnlineResponseMessage, InitInfo, object> onResponse = (response, initInfo, userToken) =>
			{
				ushort initParameter = (ushort)userToken;
				string text = DpiCommTranslator.InterpretStringNRead(response, initInfo.Connection).GetIfValid(initInfo.Token);
				((ParameterLanguageItemReferenceData)initInfo.Data.Parameters[initParameter]).ZeroText = text;
				initInfo.UpdatedDataFromConnection = true;
			};
			return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(message, onResponse, parameter);
		}

		public static DpiMessage MessageReadZeroText(byte portNumber, bool virtualPort, ushort instance)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 3,
				InstanceNumber = instance,
				AttributeNumber = 24
			};
		}
		#endregion

		#region Enum Text
		/// <summary>
		/// Returns one request per enumeration value in the parameter's offline range. The list is
		/// empty for V8+ records, for non-international records at VersionDdbV1 or later, for
		/// parameters without the Enum flag, and for any type outside the listed bool and integer
		/// cases.
		/// </summary>
		private List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>> GetEnumInit(InitInfo info, ushort parameter)
		{
			var result = new List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>>();
			if (info.Data.Version >= DpiModuleData.VersionDdbV8)
				return result;

			if (!info.IsInternational && info.Data.Version >= DpiModuleData.VersionDdbV1)
				return result;

			ParameterDefinitionItemData defData = info.Owner.DefinitionData.Parameters[parameter];
			if (!defData.Descriptor.HasFlag(DpiParameterDescriptor.Enum))
				return result;

			ParameterLanguageItemData langTextData = info.Data.Parameters[parameter];
			// Replaces the item with enum data that keeps its current Name and Units. Any name or
			// units read later are written into this new item by key.
			info.Data.Parameters[parameter] = new ParameterLanguageItemEnumData
			{
				Name = langTextData.Name,
				Units = langTextData.Units
			};

			byte min = 0;
			byte max = 0;
			DpiParameterType paramType = defData.Descriptor.ParameterType();
			switch(paramType)
			{
				case DpiParameterType.Bool_8:
				case DpiParameterType.Bool_16:
				case DpiParameterType.Bool_32:
					// Without bit-parameter data the mask keeps every bit, so the upper bound
					// comes from OfflineMaximum alone. The lower bound stays 0 for bool types.
					uint enumMask = UInt32.MaxValue;
					ParameterDefinitionItemBitData bitParam = defData as ParameterDefinitionItemBitData;
					if(bitParam.IsNotNull())
					{
						enumMask = bitParam.BitEnumMask;
					}

					uint i2 = defData.OfflineMaximum;
					max = (byte)((enumMask & i2).MostSignificantBitSet());
					break;
				case DpiParameterType.Byte:
				case DpiParameterType.Int16:
				case DpiParameterType.Int32:
					uint minValue = defData.OfflineMinimum;
					uint maxValue = defData.OfflineMaximum;
					// Values above 0xFF only trigger a warning and are then truncated to their low
					// byte. For example, a maximum of 300 becomes 44, giving reads 0 to 44. If
					// truncation leaves min above max, no reads are queued.
					if(minValue > 0xFF || maxValue > 0xFF)
					{
						if(Logger.Instance.IsWarnEnabled)
							Logger.Instance.Warn("Min-Max of parameter is beyond what a value-enum can get enumerations for");
					}
					min = (byte)minValue;
					max = (byte)maxValue;
					break;
				case DpiParameterType.Invalid:
				case DpiParameterType.Single:
				default:
					return result;
			}

			// The counter is an int, so the loop can stop after max 255. A byte counter would wrap
			// back to 0 and never exceed 255.
			for (int j = min; j <= max; j++)
			{
				DpiMessage message;
				// The token carries both the parameter key and the enumeration index, for example
				// (7, 3), so a single handler shape can locate the item and slot.
				object userToken = new Tuple<ushort, byte>(parameter, (byte)j);
				Action<OnlineResponseMessage, InitInfo, object> handler;
				if (info.IsInternational)
				{
					message = MessageReadIntnlEnumText(info.Port, info.IsVirtual, parameter, (byte)j);
					handler = (response, initInfo, token) =>
					{
						Tuple<ushort, byte> temp = (Tuple<ushort, byte>)token;
						string text = DpiCommTranslator.InterpretStringNRead(response, initInfo.Connection).GetIfValid(initInfo.Token);
						((ParameterLanguageItemEnumData)initInfo.Data.Parameters[temp.Item1]).Enumerations[temp.Item2] = text;
						initInfo.UpdatedDataFromConnection = true;
					};
				}
				else
				{
					message = MessageReadEnumText(info.Port, info.IsVirtual, parameter, (byte)j);
					handler = (response, initInfo, token) =>
					{
						Tuple<ushort, byte> temp = (Tuple<ushort, byte>)token;
						// The non-international read passes 12 to InterpretStringRead, while the
						// international read above uses the StringN reader.
						string text = DpiCommTranslator.InterpretStringRead(response, initInfo.Connection, 12).GetIfValid(initInfo.Token);
						((ParameterLanguageItemEnumData)initInfo.Data.Parameters[temp.Item1]).Enumerations[temp.Item2] = text;
						initInfo.UpdatedDataFromConnection = true;
					};
				}
				result.Add(new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(message, handler, userToken));
			}

			return result;
		}

		/// <summary>
		/// Class 5 read, with the enumeration index placed in the attribute number and the
		/// parameter in the instance number.
		/// </summary>
		public static DpiMessage MessageReadEnumText(byte portNumber, bool virtualPort, ushort parameter, byte enumToGet)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 5,
				InstanceNumber = parameter,
				AttributeNumber = enumToGet
			};
		}

		/// <summary>
		/// Class 0x29 counterpart of MessageReadEnumText, used when the device reports Unicode
		/// constant options.
		/// </summary>
		public static DpiMessage MessageReadIntnlEnumText(byte portNumber, bool virtualPort, ushort parameter, byte enumToGet)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x29,
				InstanceNumber = parameter,
				AttributeNumber = enumToGet
			};
		}
		#endregion

		/// <summary>
		/// State shared between request building and the response handlers. It is created once for
		/// each UpgradeDefinitionData call and passed to every handler.
		/// </summary>
		private class InitInfo
		{
			public TaskToken Token;
			public IDpiParametersClass Owner;
			public ParameterLanguageData Data;
			public ParameterLanguageData LanguageFromDef;
			public IConnection Connection;
			public byte Port;
			public bool IsVirtual;
			public bool IsInternational;
			/// <summary>
			/// Set by every step that fills in data, including copies from definition-carried
			/// language data, and returned through the out parameter.
			/// </summary>
			public bool UpdatedDataFromConnection;
			public bool ReloadBadVirtualDdbOnDual;
			public bool IndirectItemFound;
		}
	}
}
