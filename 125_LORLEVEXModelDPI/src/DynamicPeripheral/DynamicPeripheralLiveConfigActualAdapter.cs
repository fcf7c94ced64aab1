/*
 * Connects a dynamic peripheral manager to the live cache and to the config-versus-actual upload
 * path. For each manager item it collects the configured or actual parameter numbers (first,
 * second and selector) and maps them to parameter entries in the manager's Parameters table. It
 * then reads those entries' internal values. GetActualConfigSwapped builds a copy of a live record
 * with each port's configured and actual values exchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralLiveConfigActualAdapter : ILiveConfigActualAdapter, ILiveCacheAdapter
    {
        public IDpiDynamicPeripheralClass Manager { get; }

        public DynamicPeripheralLiveConfigActualAdapter(IDpiDynamicPeripheralClass manager)
        {
            this.Manager = manager;
        }

        #region ILiveCacheAdapter Members

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            DynamicPeripheralLiveData data = (DynamicPeripheralLiveData)recordData;

            this.Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // When the manager is unsupported, callers get null instead of data.
            if (!this.Manager.IsSupported)
                return null;

            return this.Manager.GetLiveData(loadTypes, options);
        }

        #endregion

        /// <summary>
        /// Counts each nonzero actual parameter number on every item, with no de-duplication. For
        /// example, two items that each have First=5, Second=0 and Selector=7 give 4, although
        /// UploadActuals would read only two distinct parameters.
        /// </summary>
        public uint GetUploadRatio()
        {
            uint rate = 0;
            foreach (var item in Manager.Items)
            {
                if (item.FirstActualParameterNumber != 0)
                    rate++;
                if (item.SecondActualParameterNumber != 0)
                    rate++;
                if (item.SelectorParameterNumberActual != 0)
                    rate++;
            }
            return rate;
        }

        public void UploadActuals(TaskToken token)
        {
            DynamicPeripheralLiveData liveData = new DynamicPeripheralLiveData();

            // The set collapses parameter numbers that several items share, so each parameter is
            // read once.
            HashSet<ushort> paramsToRead = new HashSet<ushort>();

            paramsToRead.AddRange(Manager.Items.Select(a => a.FirstActualParameterNumber));

            paramsToRead.AddRange(Manager.Items.Select(a => a.SecondActualParameterNumber));

            paramsToRead.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberActual));

            List<IChangingData> toRead = new List<IChangingData>();

            foreach (var item in paramsToRead)
            {
                // Numbers with no entry in the Parameters table are skipped without error. A zero
                // slot is read only if parameter 0 exists there.
                if (this.Manager.Parameters.Items.TryGetValue(item, out var pitem))
                    toRead.Add(pitem.InternalValue);
            }

            // The token goes to the read call so it can track or cancel the batch.
            toRead.ReadAllRetry(token);
        }

        /// <summary>
        /// Mirrors UploadActuals, but with the configured parameter numbers and the config
        /// selector.
        /// </summary>
        public void UploadConfigs(TaskToken token)
        {
            DynamicPeripheralLiveData liveData = new DynamicPeripheralLiveData();

            HashSet<ushort> paramsToRead = new HashSet<ushort>();

            paramsToRead.AddRange(Manager.Items.Select(a => a.FirstParameterNumber));

            paramsToRead.AddRange(Manager.Items.Select(a => a.SecondParameterNumber));

            paramsToRead.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberConfig));

            List<IChangingData> toRead = new List<IChangingData>();

            foreach (var item in paramsToRead)
            {
                if (this.Manager.Parameters.Items.TryGetValue(item, out var pitem))
                    toRead.Add(pitem.InternalValue);
            }

            toRead.ReadAllRetry(token);
        }

        /// <summary>
        /// Retrieve a new live data that is like the original one, but 
        /// it's using actual configuration only, with the values swapped
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public RecordInfo GetActualConfigSwapped(RecordInfo record)
        {
            // Rejects a null record before the cast below.
            Guard.ArgumentNotNull(record, nameof(record));

            DynamicPeripheralLiveData old = (DynamicPeripheralLiveData)record;

            DynamicPeripheralLiveData ndata = new DynamicPeripheralLiveData();

            ndata.Version = old.Version;

            // A record that holds volatile (actual) data yields a record marked with config data,
            // matching the value swap below.
            if (old.RecordType.HasFlag(RecordTypes.VolatileData))
                ndata.RecordType |= RecordTypes.ConfigNvsData;

            if (old.RecordType.HasFlag(RecordTypes.ConfigNvsData))
                ndata.RecordType |= RecordTypes.VolatileData;

            if (old.RecordType.HasFlag(RecordTypes.ConfigNvsData))
                ndata.RecordType |= RecordTypes.ConfigNvsData;

            // Port keys stay the same. For example, First=3 with FirstActual=4 becomes First=4
            // with FirstActual=3, and likewise for the second and selector values.
            foreach (var port in old.Items)
            {
                DynamicPeripheralLiveItemData npitem = new DynamicPeripheralLiveItemData();

                npitem.FirstSelectionParameterValueActual = port.Value.FirstSelectionParameterValue;

                npitem.FirstSelectionParameterValue = port.Value.FirstSelectionParameterValueActual;

                npitem.SecondSelectionParameterValueActual = port.Value.SecondSelectionParameterValue;

                npitem.SecondSelectionParameterValue = port.Value.SecondSelectionParameterValueActual;

                npitem.SelectorParameterValueActual = port.Value.SelectorParameterValue;

                npitem.SelectorParameterValue = port.Value.SelectorParameterValueActual;

                ndata.Items.Add(port.Key, npitem);
            }

            return ndata;
        }
    }
}
