/*
 * Wraps another live cache adapter and trims the parameter data it returns, keeping only entries
 * that differ from a default item for the current module's compare set. SetData passes straight
 * through to the base adapter. GetData reads from the base adapter first, then walks the manager's
 * compare parameter list and removes matching entries. Which constructor was used decides whether
 * CommManager or HostManager is set, and each step uses whichever one is not null.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI.Parameters;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class CommIoLiveParameterCompareAdapter : ILiveCacheAdapter
    {
        public IHsDsiCommIoClass CommManager { get; }

        public IHsDsiHostIoClass HostManager { get; }

        public ILiveCacheAdapter BaseAdapter { get; }

        public CommIoLiveParameterCompareAdapter(IHsDsiCommIoClass manager, ILiveCacheAdapter baseAdapter)
        {
            CommManager = manager;
            BaseAdapter = baseAdapter;
        }

        public CommIoLiveParameterCompareAdapter(IHsDsiHostIoClass manager, ILiveCacheAdapter baseAdapter)
        {
            HostManager = manager;
            BaseAdapter = baseAdapter;
        }

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;

            // With no base adapter the null-conditional call yields null, and null data ends the
            // call early.
            var externalData = (ParametersLiveData)BaseAdapter?.GetData(loadTypes, options);
            if (externalData.IsNull())
            {
                return null;
            }
            // The manager that was not set gives null here, which never equals None, so only the
            // set manager's compare class decides whether filtering is skipped.
            if (CommManager?.CompareClassNotParameters == IoParameterSetType.None 
                || HostManager?.CompareClassNotParameters == IoParameterSetType.None)
            {
                // no parameters are included in the compare
                return externalData;
            }
            //have to use this manager to look at the right parameters.
            var manager = ( IDsiModuleData)CommManager ?? HostManager;
            // A freshly constructed item is the reference for "no difference"; each live item is
            // compared against it.
            ParametersLiveItemData defaultData = new ParametersLiveItemData();

            //get the list of parameters.
            IEnumerable<IDsiParameterItem> parameterList = (IEnumerable<IDsiParameterItem>)
                CommManager?.GetCommIoParameters(CommManager.CompareClassNotParameters) ??
                HostManager.GetCommIoParameters(HostManager.CompareClassNotParameters, HostManager.Node.ConnectedModule?.PortNumber ?? 255);

            // The list comes from the comm manager when one is set, otherwise from the host
            // manager, which passes its connected module's port number, or 255 when no module is
            // connected.
            foreach (var parameter in parameterList)
            {
                //only check the parameters for the current module.
                if (parameter.Manager != manager.Parameters)
                {
                    continue;
                }
                ParametersLiveItemData liveData;
                // Parameters in the compare list but absent from the base data are skipped.
                if (!externalData.Parameters.TryGetValue(parameter.Instance, out liveData))
                {
                    continue;
                }
                // Value is cleared first so only the remaining fields decide equality with the
                // default item; the cleared Value also stays cleared on entries that are kept.
                liveData.Value = null;
                //check if the snapshot is the same.
                if (liveData.Equals(defaultData))
                {
                    //the comm io is not different, so don't include it.
                    externalData.Parameters.Remove(parameter.Instance);
                }
            }
            return externalData;
        }
    }
}
