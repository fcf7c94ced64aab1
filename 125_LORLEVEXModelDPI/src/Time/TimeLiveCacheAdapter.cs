/*
 * Links the live data cache to an IDpiTimeClass by passing record reads and writes straight to its
 * SetLiveData and GetLiveData methods.
 */
using System;

namespace LORLEVEX.Model.DPI.Time
{
    public class TimeLiveCacheAdapter : Core.ILiveCacheAdapter
    {
        public IDpiTimeClass Manager { get; }

        public TimeLiveCacheAdapter(IDpiTimeClass manager)
        {
            Manager = manager;
        }

        /// <summary>
        /// The direct cast means any record that is not TimeLiveData throws InvalidCastException
        /// before the manager is called.
        /// </summary>
        public void SetData(
            Core.RecordInfo recordData,
            Core.SetLiveDataOptions options,
            DateTime utcTimeStamp,
            Core.UpdatedDataSet updater)
        {
            Manager.SetLiveData(
                (TimeLiveData)recordData,
                options,
                utcTimeStamp,
                updater);
        }

        /// <summary>
        /// The result comes straight from the manager, with no cast or copy.
        /// </summary>
        public Core.RecordInfo GetData(
            Core.RecordTypes loadTypes,
            Core.GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }

    }
}
