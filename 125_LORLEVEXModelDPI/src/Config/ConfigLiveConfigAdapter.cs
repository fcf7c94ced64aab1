/*
 * Passes live config data between the live cache and the owning config class. SetData casts the
 * record to ConfigLiveData before forwarding it, and GetData returns whatever the manager
 * supplies.
 */
using System;

using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
  internal class ConfigLiveConfigAdapter : ILiveCacheAdapter
  {
    public IDpiConfigClass Manager { get; }

    public ConfigLiveConfigAdapter(IDpiConfigClass manager)
    {
      Manager = manager;
    }

    #region ILiveCacheAdapter Members

    public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
    {
      ConfigLiveData data = (ConfigLiveData)recordData;
      Manager.SetLiveData(data, options, utcTimeStamp, updater);
    }

    public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
    {
      return Manager.GetLiveData(loadTypes, options);
    }
    #endregion

  }
}
