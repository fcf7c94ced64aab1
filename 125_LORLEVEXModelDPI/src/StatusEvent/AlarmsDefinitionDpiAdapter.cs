/*
 * Fills the stored alarms definition from a connected device and hands it to the data manager.
 * GetLoadRatio and UpgradeDefinitionData apply the same gates: nothing happens when the module is
 * unsupported, when the device has the AdvancedStatusAndEventObject extended option, or when the
 * stored data is already at Version1. Otherwise the upgrade first reads the list of alarm data
 * parameters, but only if the device has the AlarmData support bit. It then reads the number of
 * alarms and finally marks the data Version1, so later upgrades skip the device.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	/// <summary>
	/// A simple adapter that represents the Alarms definition.
	/// </summary>
	public class AlarmsDefinitionDpiAdapter : IConnectionDefinitionAdapter
	{
		/// <summary>
		/// Bundles the state that one upgrade passes between helpers. Port and IsVirtual are read
		/// through DataManager on every access, so DataManager must be set before either is used.
		/// </summary>
		private class InitializationInformation
		{
			public AlarmsDefinitionData DefinitionData { get; set; }

			public IDpiAlarmsClass DataManager { get; set; }

			public byte Port
			{
				get { return DataManager.Port.Number; }
			}

			public bool IsVirtual
			{
				get { return DataManager.IsVirtualDevice; }
			}

			public IConnection Connection { get; set; }

			public TaskToken Token { get; set; }

			public bool UpdatedFromConnection { get; set; }
		}


		#region IDefinitionCacheAdapter Members

		/// <summary>
		/// Returns null wherever UpgradeDefinitionData would return without reading, and 2
		/// otherwise.
		/// </summary>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			if (!((IModuleData)owner).IsSupported)
			{
				return null;
			}

			if(((IDpiModuleData)owner).DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(
				DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
			{
				return null;
			}

			if (definitionData.Version >= DpiModuleData.Version1)
			{
				return null;
			}

			return 2;
		}

		public void UpgradeDefinitionData(
			TaskToken token, 
			IDataManager owner, 
			RecordInfo definitionData, 
			IConnection connection, 
			out bool updatedDataFromConnection)
		{
			updatedDataFromConnection = false;

			if (!((IModuleData)owner).IsSupported)
			{
				return;
			}

			InitializationInformation initInfo = new InitializationInformation()
			{
				DataManager = (IDpiAlarmsClass)owner,
				DefinitionData = (AlarmsDefinitionData)definitionData,
				Connection = connection,
				Token = token,
				UpdatedFromConnection = false
			};

			if (!((IModuleData)initInfo.DataManager).IsSupported)
			{
				return;
			}

			if (initInfo.DefinitionData.Version >= DpiModuleData.Version1)
			{
				return;
			}

			if (((IDpiModuleData)owner).DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(
				DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
			{
				return;
			}


			if (((IDpiModuleData)initInfo.DataManager).DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.AlarmData))
			{
				InitializeAlarmDataList(initInfo);
			}	

			// Version is raised only after both reads, because each helper reads only while
			// Version is below Version1; setting it first would skip them.
			InitializeNumberOfAlarms(initInfo);

			initInfo.DefinitionData.Version = DpiModuleData.Version1;
			// Reports whether either helper stored data read from the device.
			updatedDataFromConnection = initInfo.UpdatedFromConnection;
		}


		#endregion

		#region Instance 0 Stuff

		private void InitializeNumberOfAlarms(InitializationInformation initInfo)
		{
			if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
			{
				var response = ReadNumberOfAlarms(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);

				// The data is stored only after the token's ThrowIfEnding has been given the read
				// result and has returned.
				initInfo.Token.ThrowIfEnding(response.Result);
				initInfo.DefinitionData.NumberOfAlarms = response.Data;
				initInfo.UpdatedFromConnection = true;
			}
		}

		/// <summary>
		/// Reads the number of alarms from the input device
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="portNumber"></param>
		/// <param name="isVirtual"></param>
		/// <returns></returns>
		public static Response<ushort> ReadNumberOfAlarms(IConnection connection, byte portNumber, bool isVirtual)
		{
			DpiMessage msg = MessageReadNumberOfAlarms(portNumber, isVirtual);
			OnlineResponseMessage response = connection.SendSyncIfValid(msg);
			// Sends a get for class 20, instance 0, attribute 2 and interprets the reply as a
			// 16-bit unsigned count.
			return DpiCommTranslator.InterpretUInt16Read(response, connection);
		}

		public static DpiMessage MessageReadNumberOfAlarms(byte port, bool isVirtual)
		{
			DpiMessage msg = new DpiMessage()
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(port, isVirtual),
				ClassNumber = 20,
				InstanceNumber = 0x0000,
				AttributeNumber = 0x02,
				Priority = MessagePriority.Normal,
			};

			return msg;
		}

		#endregion

		#region Instance 0 Stuff

		private void InitializeAlarmDataList(InitializationInformation initInfo)
		{
			if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
			{
				var response = ReadAlarmDataList(initInfo);

				initInfo.Token.ThrowIfEnding(response.Result);
				// The existing list is cleared before the new entries are added, so rerunning the
				// upgrade does not duplicate entries.
				initInfo.DefinitionData.AlarmDataList.Clear();
				AddAlarmData(initInfo, response);
				initInfo.UpdatedFromConnection = true;
			}
		}

		private void AddAlarmData(InitializationInformation initInfo, Response<List<ushort>> alarmDataListResponse)
		{
			IDpiParametersClass paramClass = initInfo.DataManager.Parameters;

			// Parameter numbers that the device lists but the Parameters class does not contain
			// are skipped, so the stored list can be shorter than the device's. Each kept entry
			// pairs the number with its descriptor's parameter type.
			foreach (var paramNumber in alarmDataListResponse.Data)
			{
				IDpiParameterItem parameter;

				if (paramClass.Items.TryGetValue(paramNumber, out parameter) == true)
				{
					DpiParameterType parType = parameter.Descriptor.ParameterType();
					initInfo.DefinitionData.AlarmDataList.Add(new Tuple<ushort, DpiParameterType>(paramNumber, parType));
				}
			}

		}


		/// <summary>
		/// Reads the alarm data listfrom the input device
		/// </summary>
		/// <param name="initInfo"></param>
		/// <returns></returns>
		private Response<List<ushort>> ReadAlarmDataList(InitializationInformation initInfo)
		{
			var message = MessageReadAlarmDataList(initInfo);
			return initInfo.Connection.BasicSyncRead<List<ushort>>(message, ParseAlarmList);
		}

		/// <summary>
		/// The reply is a count byte, a reserved byte, then that many 16-bit parameter numbers read
		/// in the host's byte order. For example, bytes 02 00 0A 00 14 00 give a count of 2 and, on
		/// a little-endian host, the list 10, 20, with startIndex advanced by 6. Sizes are checked
		/// against the header first and then against header plus entries. A short reply returns
		/// that failure with value null and startIndex unchanged.
		/// </summary>
		public static Result ParseAlarmList(byte[] data, ref int startIndex, out List<ushort> value)
		{
			value = null;
			Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, int.MaxValue);
			if (!result.IsSuccess())
			{
				return result;
			}

			// The count is one byte, so at most 255 entries, or 512 bytes including the header,
			// are needed.
			byte numberOfEnties = Convert.ToByte(data[startIndex]);

			result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2 + (numberOfEnties * 2), int.MaxValue);
			if (!result.IsSuccess())
			{
				return result;
			}

			startIndex += 2;//Increment by 2 to skip reserved byte

			List<ushort> alarmDataList = new List<ushort>();
			for(ushort index = 1; index <= numberOfEnties; index++)
			{
				ushort parameterNumber = BitConverter.ToUInt16(data, startIndex);
				alarmDataList.Add(parameterNumber);
				startIndex += 2;
			}

			value = alarmDataList;
			return Result.GetSuccessResult();
		}



		
		private static DpiMessage MessageReadAlarmDataList(InitializationInformation initInfo)
		{
			DpiMessage msg = new DpiMessage()
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(initInfo.Port, initInfo.IsVirtual),
				ClassNumber = 20,
				InstanceNumber = 0x0000,
				AttributeNumber = 0x04,
				Priority = MessagePriority.Normal,
			};

			return msg;
		}


		#endregion

		#region ITranslatorAdapterFactory Members


		public RecordInfo CreateEmptyData()
		{
			return new AlarmsDefinitionData();
		}

		/// <summary>
		/// The casts throw InvalidCastException when given a different record or manager type.
		/// </summary>
		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiAlarmsClass)target).DefinitionData = (AlarmsDefinitionData)databaseData;
		}

		#endregion
	
}
}
