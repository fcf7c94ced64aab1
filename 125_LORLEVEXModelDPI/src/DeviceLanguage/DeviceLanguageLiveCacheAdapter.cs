using System;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    /// <summary>
    /// Passes cache reads and writes through to the manager that owns the live language data.
    /// </summary>
    public class DeviceLanguageLiveCacheAdapter : ILiveCacheAdapter
    {
        #region Properties

        public IDpiDeviceLanguageClass Manager { get; }

        #endregion

        #region Constructor

        public DeviceLanguageLiveCacheAdapter(IDpiDeviceLanguageClass manager)
        {
            Manager = manager;
        }

        #endregion

        #region Methods

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The record must be DeviceLanguageLiveData, otherwise the cast throws.
            Manager.SetLiveData((DeviceLanguageLiveData)recordData, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// Get data currently stored in cache
        /// </summary>
        /// <param name="loadTypes">Flag of specific items</param>
        /// <param name="options">Flags for how to load</param>
        /// <returns>Records being stored</returns>
        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }

        #endregion
    }
}
