/*
 * Wraps another live cache adapter, and writes pass straight through to it. When the router
 * manager's CompareClassNotParameters flag is set, reads strip from the base adapter's parameter
 * data the router parameters that carry nothing beyond their value.
 */
using System.Collections.Generic; 
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.Core;
using System;
using LORLEVEX.Model.DSI.Parameters;

namespace LORLEVEX.Model.DSI.Router
{
    public class RouterLiveParameterCompareAdapter : ILiveCacheAdapter
    {
        public IDsiRouterClass Manager { get; }
        public ILiveCacheAdapter BaseAdapter { get; }

        public RouterLiveParameterCompareAdapter(IDsiRouterClass manager,
                                                 ILiveCacheAdapter baseAdapter)
        {
            Manager = manager;
            BaseAdapter = baseAdapter;
        }

        public void SetData(RecordInfo recordData,
                            SetLiveDataOptions options,
                            DateTime utcTimeStamp,
                            UpdatedDataSet updater)
        {
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes,
                                  GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;
            // With no base adapter the call yields null, which then goes to the IsNull check. A
            // non-null result of another type fails the cast.
            ParametersLiveData data = (ParametersLiveData)BaseAdapter?.GetData(loadTypes, options);
            if (data.IsNull())
            {
                return null;
            }
            else if (!Manager.CompareClassNotParameters)
            {
                return data;
            }

            ParametersLiveItemData AnyDataObject = new ParametersLiveItemData();
            foreach (IDsiParameterItem parameter in Manager.RouterParamaters)
            {
                // Only parameters owned by the very same Parameters instance are considered,
                // compared by reference rather than by value.
                if(!ReferenceEquals(parameter.Manager, Manager.Parameters))
                {
                    continue;
                }
                ParametersLiveItemData dataObject;
                if (!data.Parameters.TryGetValue(parameter.Instance, out dataObject))
                {
                    continue;
                }
                // The value is cleared on every matched entry, including entries that stay. An
                // entry is dropped only if, once its value is cleared, it equals a freshly
                // constructed item.
                dataObject.Value = null;
                if (dataObject.Equals(AnyDataObject))
                {
                    data.Parameters.Remove(parameter.Instance);
                }
            }
            return data;
        }
    }
}
