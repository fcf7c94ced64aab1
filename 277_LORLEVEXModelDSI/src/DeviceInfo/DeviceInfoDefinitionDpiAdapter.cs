/*
 * Refreshes device-info definition data from a live connection when the record is older than
 * Version2_PF520. UpgradeDefinitionData packs the token, data, connection and port into an
 * InitInfo. It then reads the support bits, family text, configuration text and series number in
 * that order, and each step writes into the shared data. Afterwards it raises the record's version
 * according to the extended support bits.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
	using System;

	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.DeviceInfo;
	using LORLEVEX.Model.StdDrive;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.Message;

	public class DeviceInfoDefinitionDpiAdapter : IConnectionDefinitionAdapter
	{
		#region IConnectionDefinitionAdapter Members

		public RecordInfo CreateEmptyData()
		{
			return new DeviceInfoDefinitionData();
		}

		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDsiDeviceInfoClass)target).DefinitionData = (DeviceInfoDefinitionData)databaseData;
		}

		public RecordInfo GetData(IDataManager target)
		{
			return ((IDsiDeviceInfoClass)target).DefinitionData;
		}

		/// <summary>
		/// Returns null for data at or above Version2_PF520 and 4 for anything older, the same
		/// split UpgradeDefinitionData uses to decide whether to refresh.
		/// </summary>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			if (definitionData.Version >= DsiModuleData.Version2_PF520)
			{
				// No need to go three rounds because extended support bits won't be needed
				return null;
			}

			return 4;
		}

		public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
		{
			updatedDataFromConnection = false;

			InitInfo initInfo = new InitInfo
			{
				Token = token,
				Owner = (IDsiDeviceInfoClass)owner,
				Data = (DeviceInfoDefinitionData)definitionData,
				Connection = connection,
				PortNumber = ((IStdDriveModuleData)owner).PortNumber,
			};

			if (initInfo.Data.Version >= DsiModuleData.Version2_PF520)
			{
				return;
			}

			InitSupportBits(initInfo);
			InitFamilyText(initInfo);
			InitConfigurationText(initInfo);
			InitSeriesNumber(initInfo);

			// Boot-mode devices return here with the version unchanged and
			// updatedDataFromConnection still false, even if texts were read, so a later call
			// repeats the reads.
			if (initInfo.Data.SupportBits.HasFlag(DsiSupportBits.BootMode))
			{
				return;
			}

			updatedDataFromConnection = initInfo.UpdatedDataFromConnection;
			// IsHsDsiDevice promotes the record to Version2_PF520, which makes later calls return
			// early; any other device is marked Version1, the value the text and series steps test
			// against.
			if (initInfo.Data.ExtendedSupportBits.HasFlag(DsiExtendedSupportBits.IsHsDsiDevice))
			{
				definitionData.Version = DsiModuleData.Version2_PF520;
			}
			else
			{
				definitionData.Version = DsiModuleData.Version1;
			}
		}

		private void InitSupportBits(InitInfo initInfo)
		{
			initInfo.Data.SupportBits = SupportBitsDpiAdapter.SyncRead(initInfo.Token, initInfo.PortNumber, initInfo.Connection).GetIfValid(initInfo.Token);

			// Extended bits are read only when the basic support bits advertise them; otherwise
			// ExtendedSupportBits keeps whatever the record already held.
			if (initInfo.Data.SupportBits.HasFlag(DsiSupportBits.ExtendedSupportBits))
			{
				initInfo.Data.ExtendedSupportBits = DsiExtensions.BasicSyncRead<DsiExtendedSupportBits>(initInfo.Connection,
					LORLEVEX.Model.DPI.DeviceInfo.ExtendedSupportBitsDpiAdapter.GetReadMessage(initInfo.PortNumber, false),
					ExtendedSupportBitsDpiAdapter.TryParseData).GetIfValid(initInfo.Token);
			}
		}
		private static void InitFamilyText(InitInfo info)
		{
			// Only Version0 records fetch the family text, which is trimmed of nulls and white
			// space before it is stored.
			if (info.Data.Version == Math2.Version0)
			{
				var response = LORLEVEX.Model.DPI.DeviceInfo.DeviceInfoDefinitionDpiAdapter.ReadFamilyText(info.Connection, info.PortNumber, false);
				info.Token.ThrowIfEnding(response.Result);

				info.Data.FamilyText = response.Data.TrimNullWhite();
				info.UpdatedDataFromConnection = true;
			}
		}

		private static void InitConfigurationText(InitInfo info)
		{
			// Configuration text is fetched only below Version1 and only when the stored text is
			// empty or white space, so text already in the record is kept.
			if ((info.Data.Version < DsiModuleData.Version1) && (info.Data.ConfigText.IsNullOrWhiteSpace()))
			{
				var response = LORLEVEX.Model.DPI.DeviceInfo.DeviceInfoDefinitionDpiAdapter.ReadConfigurationText(info.Connection, info.PortNumber, false);
				info.Token.ThrowIfEnding(response.Result);

				info.Data.ConfigText = response.Data.TrimNullWhite();
				info.UpdatedDataFromConnection = true;
			}
		}

		private static void InitSeriesNumber(InitInfo info)
		{
			if (info.Data.Version == Math2.Version0)
			{
				var response = LORLEVEX.Model.DPI.DeviceInfo.DeviceInfoDefinitionDpiAdapter.ReadSeriesNumber(info.Connection, info.PortNumber, false);
				info.Token.ThrowIfEnding(response.Result);

				info.Data.ProductSeriesNumber = response.Data;
				info.UpdatedDataFromConnection = true;
			}
		}

		#region InitInfo Class
		/// <summary>
		/// Per-call state shared by the Init steps; any step that reads from the device sets
		/// UpdatedDataFromConnection, and the value is copied to the out parameter at the end.
		/// </summary>
		internal class InitInfo
		{
			public TaskToken Token;

			public IDsiDeviceInfoClass Owner;
			public DeviceInfoDefinitionData Data;
			public IConnection Connection;

			public byte PortNumber;
			public bool IsUnicode;

			public bool UpdatedDataFromConnection;
		}
		#endregion

		#endregion
	}
}
