/*
 * Wraps another live cache adapter: writes pass straight through to it, and reads come from it
 * and, when the manager's CompareClassNotParameters flag is set, are filtered in place. Each
 * rating table parameter owned by the manager's parameter set loses its value, and its entry is
 * removed entirely if nothing else remains in it.
 */
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class RatingTableLiveParameterCompareAdapter : ILiveCacheAdapter
    {
        #region Properties

        /// <inheritdoc />
        public IDpiRatingTableClass Manager { get; }
        /// <summary> The cache adapter to pass on to. </summary>
        public ILiveCacheAdapter BaseAdapter { get; }

        #endregion

        #region Constructor

        public RatingTableLiveParameterCompareAdapter(IDpiRatingTableClass manager, ILiveCacheAdapter baseAdapter)
        {
            Manager = manager;
            BaseAdapter = baseAdapter;
        }

        #endregion

        #region Operations

        /// <summary>
        /// With no base adapter the write is dropped.
        /// </summary>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Read live parameters, both compare and parameter are nice to have.
            options |= GetLiveDataOptions.None;
            // A null base adapter yields null here, which the next check returns as is.
            ParameterLiveData data = (ParameterLiveData) BaseAdapter?.GetData(loadTypes, options);
            if (data.IsNull())
            {
                return null;
            }

            if (!Manager.CompareClassNotParameters)
            {
                return data;
            }

            // Empty item used only as the comparison target below.
            ParameterLiveItemData ratingTableData = new ParameterLiveItemData();

            foreach (IDpiBasicParameterItem paramItem in Manager.GetRatingTableParameters())
            {
                // Parameters from another manager, or absent from the live data, are left
                // untouched.
                if (paramItem.Manager == Manager.Parameters && data.Parameters.TryGetValue(paramItem.Instance, out var paramData))
                {
                    // The value is cleared on every matching entry, so entries that survive the
                    // removal below still lose their parameter value.
                    paramData.Value = null;
                    if (paramData.Equals(ratingTableData))
                    {
                        // The loop walks the manager's parameter list, not data.Parameters, so
                        // removing here does not disturb the enumeration.
                        data.Parameters.Remove(paramItem.Instance);
                    }
                }
            }

            return data;
        }

        #endregion
    }
}
