/*
 * Handles an NVS write command against offline data by replacing the cached live data of the
 * owning manager's real and virtual port sides with empty records marked as configuration NVS
 * data. All updates share one UpdatedDataSet and one UTC timestamp. When the manager's owner is
 * the node's primary module and the command is LoadHostAndSIDefaults, the virtual side of every
 * port on the node is reset as well. The callback is then queued with a success result.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using static LORLEVEX.Model.Core.Adapters;
using System.Linq;

namespace LORLEVEX.Model.DPI.Parameters
{
  /// <summary>
  /// The device controller that interprets the LoadDefaults command to Offline isntance data.
  /// </summary>
  internal class NvsCommandOfflineTranslator : IWritable<NVSWriteCommand>
  {
    #region Protected Members

    private DpiNvsCommandValue m_owner;

    #endregion

    #region Protected Methods

    #region IWritable Implementation

    public void BeginWrite(NVSWriteCommand value, object userToken, Action<Response> callback)
    {
      // Taken once, so every record reset in this call and the response carry the same time.
      DateTime utcNow = DateTime.UtcNow;
      // Every SetData call below passes this updater, so all of the resets belong to one update
      // set that ends when the using block disposes it.
      using (UpdatedDataSet updater = new UpdatedDataSet(m_owner.Manager.Node))
      {
        // A missing real or virtual side contributes an empty sequence, so a port with only one
        // side is handled without a null check in the loop.
        IEnumerable<IModuleData> hostcol     = m_owner.Manager.Port.Real?.Data.Values ?? Enumerable.Empty<IModuleData>();
        IEnumerable<IModuleData> virtualcol  = m_owner.Manager.Port.Virtual?.Data.Values ?? Enumerable.Empty<IModuleData>();

        IEnumerable<IModuleData> setdatacol  = hostcol.Concat(virtualcol);

        SetLiveDataOptions options = SetLiveDataOptions.None;

        if (value == NVSWriteCommand.LoadSomeDefaults)
          options = SetLiveDataOptions.None;


        foreach (IModuleData data in setdatacol)
        {
          ILiveUtilityAdapter adapterUtil;
          ILiveCacheAdapter adapterCache;
          // A data type is reset only if it has a live utility adapter for its GUID and its owner
          // has a cache adapter for it. Any other type is skipped.
          if (LiveUtilityAdapters.TryGetValue(data.DataGuid, out adapterUtil) &&
              data.Owner.RecordCacheAdapters.TryGetValue(data.DataGuid, out adapterCache))
          {
            RecordInfo record = adapterUtil.CreateEmptyData();
            record.RecordType = RecordTypes.ConfigNvsData;
            adapterCache.SetData(record,
                                 options,
                                 utcNow,
                                 updater);
          }
        }

        if (m_owner.Manager.Owner.RefEquals(m_owner.Manager.Node.PrimaryModule) && value == NVSWriteCommand.LoadHostAndSIDefaults)
        {
          // Only do additional configurations if the primary and we are doing a load all
          foreach (DpiPort port in m_owner.Manager.Node.Ports.Values)
          {
            if (port.Virtual.IsNotNull())
            {
              foreach (IModuleData data in port.Virtual.Data.Values)
              {
                ILiveUtilityAdapter adapterUtil;
                ILiveCacheAdapter adapterCache;

                if (LiveUtilityAdapters.TryGetValue(data.DataGuid, out adapterUtil) &&
                    port.Virtual.RecordCacheAdapters.TryGetValue(data.DataGuid, out adapterCache))
                {
                  RecordInfo record = adapterUtil.CreateEmptyData();
                  record.RecordType = RecordTypes.ConfigNvsData;
                  adapterCache.SetData(record,
                                       options,
                                       utcNow,
                                       updater);
                }
              }
            }
          }
        }

      }

      
      // Queued after the using block, so the response is sent only once every update has been
      // applied. An exception thrown by a reset leaves this method before the callback is queued.
      ThreadInvoker.BeginInvoke(callback, new Response(userToken, Result.GetSuccessResult(), utcNow));
    }

    #endregion IWritable Implementation

    #endregion

    #region Exposed Methods

    public NvsCommandOfflineTranslator(DpiNvsCommandValue owner)
    {
      m_owner = owner;
    }

    #endregion

  }
}
