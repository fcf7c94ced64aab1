/*
 * Adds one configuration parameter and its matching actual parameter, given as two numbers to the
 * constructor, to live-data handling layered over an optional base adapter. Each operation lets
 * the base adapter act first and then adds or reads this adapter's own pair, so such adapters can
 * be chained. Values are read from and written through the parameter items held by the parameters
 * manager.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	public class HzRpmLiveParameterConfigActualAdapter : ILiveConfigActualAdapter
	{
		private ushort m_configParameter;
		private ushort m_actualParameter;

		public IDpiParametersClass Manager { get; }

		public ILiveConfigActualAdapter BaseAdapter { get; }

		public HzRpmLiveParameterConfigActualAdapter(IDpiParametersClass manager, ILiveConfigActualAdapter baseAdapter, ushort configParameter, ushort actualParameter)
		{
			Manager = manager;
			BaseAdapter = baseAdapter;
			m_configParameter = configParameter;
			m_actualParameter = actualParameter;
		}

		public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
		{
			// Starts from the base adapter's record; with no base or a null result, a fresh record
			// is built carrying the requested types and the manager's config data version.
			ParameterLiveData parameterLiveData = (ParameterLiveData)(object)BaseAdapter?.GetData(loadTypes, options);
			if (parameterLiveData.IsNull())
			{
				parameterLiveData = new ParameterLiveData
				{
					RecordType = loadTypes,
					Version = ((IModuleData)Manager).ConfigDataVersion
				};
			}
			// The config value is added only when config NVS data is requested, and the actual
			// value only for volatile data.
			if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
			{
				ParameterLiveItemData parameterLiveItemData = new ParameterLiveItemData();
				parameterLiveItemData.Value = Manager.Items[m_configParameter].InternalValue.Data.Value.GetUIntToWrite();
				parameterLiveData.Parameters[m_configParameter] = parameterLiveItemData;
			}
			if (loadTypes.HasFlag(RecordTypes.VolatileData))
			{
				ParameterLiveItemData parameterLiveItemData2 = new ParameterLiveItemData();
				parameterLiveItemData2.Value = Manager.Items[m_actualParameter].InternalValue.Data.Value.GetUIntToWrite();
				parameterLiveData.Parameters[m_actualParameter] = parameterLiveItemData2;
			}
			return parameterLiveData;
		}

		public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
		{
			ParameterLiveData recordData2 = (ParameterLiveData)(object)recordData;
			options |= SetLiveDataOptions.None;
			Manager.SetLiveData(recordData2, options, utcTimeStamp, updater);
		}

		public uint GetUploadRatio()
		{
			// Counts this adapter as one upload step on top of the base: a base ratio of 3 gives
			// 4, and no base gives 1.
			return (uint)(BaseAdapter?.GetUploadRatio() ?? 0) + 1;
		}

		public void UploadActuals(TaskToken token)
		{
			BaseAdapter?.UploadActuals(token);
			// Requests a read of the actual parameter item after the base adapter has uploaded its
			// own actuals.
			Manager.Items[m_actualParameter].InternalValue.ReadRetry(token, false);
		}

		public void UploadConfigs(TaskToken token)
		{
			BaseAdapter?.UploadConfigs(token);
			Manager.Items[m_configParameter].InternalValue.ReadRetry(token, false);
		}

		public RecordInfo GetActualConfigSwapped(RecordInfo record)
		{
			Guard.ArgumentNotNull(record, "record");
			ParameterLiveData parameterLiveData = (ParameterLiveData)(object)BaseAdapter?.GetActualConfigSwapped(record);
			ParameterLiveData parameterLiveData2 = (ParameterLiveData)(object)record;
			// Without a base result, the new record gets the opposite record types: a record
			// holding only config NVS data yields one marked as volatile data, and the reverse.
			if (parameterLiveData.IsNull())
			{
				parameterLiveData = new ParameterLiveData
				{
					Version = record.Version
				};
				if (parameterLiveData2.RecordType.HasFlag(RecordTypes.ConfigNvsData))
				{
					parameterLiveData.RecordType |= RecordTypes.VolatileData;
				}
				if (parameterLiveData2.RecordType.HasFlag(RecordTypes.VolatileData))
				{
					parameterLiveData.RecordType |= RecordTypes.ConfigNvsData;
				}
			}
			ParameterLiveItemData parameterLiveItemData = parameterLiveData2.Parameters.TryGetValueOrDefault(m_configParameter);
			ParameterLiveItemData parameterLiveItemData2 = parameterLiveData2.Parameters.TryGetValueOrDefault(m_actualParameter);
			// Cross-copies the pair: the config entry goes under the actual number and the actual
			// entry under the config number, each as an unfrozen clone; a missing entry leaves its
			// target slot unset.
			if (parameterLiveItemData.IsNotNull())
			{
				parameterLiveData.Parameters[m_actualParameter] = (ParameterLiveItemData)(object)parameterLiveItemData.CloneUnfrozen();
			}
			if (parameterLiveItemData2.IsNotNull())
			{
				parameterLiveData.Parameters[m_configParameter] = (ParameterLiveItemData)(object)parameterLiveItemData2.CloneUnfrozen();
			}
			return parameterLiveData;
		}
	}
}
