/*
 * Passes live parameter data between the live cache and the manager given at construction, casting
 * incoming records to ParametersLiveData and returning whatever record the manager builds.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
   public class ParametersLiveCacheAdapter : ILiveCacheAdapter
   {
      public ParametersLiveCacheAdapter(IDsiParametersClass manager)
      {
         this.Manager = manager;
      }

      public IDsiParametersClass Manager { get; }

      public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
      {
         ParametersLiveData liveData = (ParametersLiveData)recordData;
         Manager.SetLiveData(liveData, options, utcTimeStamp, updater);
      }

      public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
      {
         return this.Manager.GetLiveData(loadTypes, options);
      }
   }
}
