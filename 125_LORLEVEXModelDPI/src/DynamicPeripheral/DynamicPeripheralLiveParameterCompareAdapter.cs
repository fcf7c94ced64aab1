/*
 * Wraps the parameter module's live compare adapter: writes pass straight through, and reads can
 * drop dynamic peripheral parameters from the parameter record so compares ignore them when
 * CompareClassNotParameters is set.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralLiveParameterCompareAdapter : ILiveCacheAdapter
    {
        public DynamicPeripheralLiveParameterCompareAdapter(IDpiDynamicPeripheralClass manager, ILiveCacheAdapter baseAdapter)
        {
            Manager = manager;
            BaseAdapter = baseAdapter;
        }

        public IDpiDynamicPeripheralClass Manager { get; }

        public ILiveCacheAdapter BaseAdapter { get; }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// A missing base adapter or base record yields null; with the flag off, the base record is
        /// returned unchanged.
        /// </summary>
        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;
            var recordData = (Parameters.ParameterLiveData)BaseAdapter?.GetData(loadTypes, options);

            if (recordData.IsNull())
            {
                return null;
            }

            if (!Manager.CompareClassNotParameters)
            {
                return recordData;
            }

            var parmDef = new Parameters.ParameterLiveItemData();
            foreach (var parameterItem in Manager.GetDynamicPeripheralParameters())
            {
                // Only items of this manager's parameter class are touched: their Value is
                // cleared, and an entry that then equals an empty ParameterLiveItemData is
                // removed, while one with other data left is kept.
                if (parameterItem.Manager == Manager.Parameters
                    && recordData.Parameters.TryGetValue(parameterItem.Instance, out Parameters.ParameterLiveItemData parmValue))
                {
                    // If the load does not include the user adjustable portion then clear the compare
                    parmValue.Value = null;
                    if (parmValue.Equals(parmDef)) // This will leave Min, Max and Advanced
                    {
                        recordData.Parameters.Remove(parameterItem.Instance);
                    }
                }
            }

            return recordData;
        }
    }
}
