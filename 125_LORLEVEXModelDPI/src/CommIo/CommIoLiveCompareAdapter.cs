/*
 * Two live-cache adapters supply comm-I/O data for comparison. The parameter-link adapter wraps
 * another adapter and passes writes straight through. On reads it removes the value of each
 * blocked I/O parameter and the link of each blocked I/O link from the wrapped adapter's result,
 * and drops entries left with nothing. The comm-I/O adapter reads and writes its manager's live
 * data directly, but returns no comparison data when the manager sits on the virtual side of a
 * dual port or its compare class is None. Both adapters add SaveDefaultDataAlso on reads.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class CommIoLiveParameterLinkCompareAdapter : ILiveCacheAdapter
    {
        #region public properties
        public ParameterLinkHostIoClass Manager { get; private set; }

        public ILiveCacheAdapter BaseAdapter { get; private set; }
        #endregion

        #region constructor
        public CommIoLiveParameterLinkCompareAdapter(ParameterLinkHostIoClass manager, ILiveCacheAdapter baseAdapter)
        {
            Manager = manager;
            BaseAdapter = baseAdapter;
        }
        #endregion

        #region ILiveCacheAdapter
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // With no base adapter the write is silently dropped.
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Added to whatever the caller asked for, so entries still at their defaults are part
            // of the compared data.
            options |= GetLiveDataOptions.SaveDefaultDataAlso;

            // A null base adapter yields null here, which the next check turns into a null result;
            // a non-ParameterLiveData record makes the cast throw.
            var data = (ParameterLiveData)BaseAdapter?.GetData(loadTypes, options);

            if (data.IsNull())
            {
                return null;
            }

            // With compare class None nothing is blocked, so the data is returned unfiltered.
            if (Manager.CompareClassNotParameters == IoParameterSetType.None)
            {
                return data;
            }

            // A freshly built item is the reference for "nothing left": an entry equal to it after
            // clearing is removed.
            var emptyItem = new ParameterLiveItemData();

            var parameters = Manager.BlockedIoItems;
            var links = Manager.BlockedIoLinks;

            foreach (var parameter in parameters)
            {
                ParameterLiveItemData dataItem;

                // The object casts force a reference comparison, so only entries from this
                // manager's own Parameters collection are filtered.
                if ((object)(parameter.Manager) == (object)Manager.Parameters && data.Parameters.TryGetValue(parameter.Instance, out dataItem))
                {
                    // Only the value is cleared. An entry holding just a value is removed, while
                    // one that also has a link keeps the link.
                    dataItem.Value = null;

                    if (dataItem.Equals(emptyItem))
                    {
                        data.Parameters.Remove(parameter.Instance);
                    }
                }
            }

            foreach (var link in links)
            {
                ParameterLiveItemData dataItem;

                // The same rule applies to links. An instance blocked in both lists loses its
                // value and its link, and is removed.
                if ((object)(link.Manager) == (object)Manager.Parameters && data.Parameters.TryGetValue(link.Instance, out dataItem))
                {
                    dataItem.Link = null;

                    if (dataItem.Equals(emptyItem))
                    {
                        data.Parameters.Remove(link.Instance);
                    }
                }
            }

            return data;
        }
        #endregion
    }

    public class CommIoLiveCompareAdapter : ILiveCacheAdapter
    {
        #region public properties
        public IDpiCommIoClass Manager { get; private set; }
        #endregion

        #region constructor
        public CommIoLiveCompareAdapter(IDpiCommIoClass manager)
        {
            Manager = manager;
        }
        #endregion

        #region ILiveCacheAdapter
        public RecordInfo CreateEmptyData()
        {
            return new CommIoLiveData();
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            CommIoLiveData data = (CommIoLiveData)recordData;

            // SkipMissingData is forced on every write, whatever options the caller passed.
            options |= SetLiveDataOptions.SkipMissingData;

            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // The virtual side of a dual port has no comparison data of its own.
            if (CommIoUploadDownloadAdapter.HasProxy(Manager))
            {
                return null;
            }

            if (Manager.CompareClassNotParameters == IoParameterSetType.None)
            {
                return null;
            }

            options |= GetLiveDataOptions.SaveDefaultDataAlso;

            return Manager.GetLiveData(loadTypes, options);
        }
        #endregion
    }
}
