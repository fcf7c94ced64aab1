/*
 * Passes live process display records between the cache and the manager given at construction:
 * SetData casts the record to ProcessDisplayLiveData and hands it on, and GetData returns whatever
 * the manager gives back.
 */
using System;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    /// <summary>
    /// An adapter used to work with / manage the cache for Process Display
    /// </summary>
    public class ProcessDisplayLiveCacheAdapter : ILiveCacheAdapter
    {
        public IDpiProcessDisplayClass Manager { get; }

        public ProcessDisplayLiveCacheAdapter(IDpiProcessDisplayClass manager)
        {
            this.Manager = manager;
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var data = (ProcessDisplayLiveData)recordData;
            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }
    }
}
