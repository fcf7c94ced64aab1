/*
 * Handles DPI router live data for three-way merging and for reducing one record to the fields
 * that differ from another. MergeData hands the three versions to MergeDataClass on the original
 * and returns an unfrozen clone of the result. RemoveIdenticalInformation sets to null each field
 * of toUpdate that equals the same field of source. Which address fields are compared depends on
 * the network type of sourceManager, not toUpdateManager.
 */
using System;

using LORLEVEX.Utilities;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;

namespace LORLEVEX.Model.DPI.Router
{
    public class RouterLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new RouterLiveData();
        }

        /// <summary>
        /// Live data goes up to Version1_1, one step above the Version1 used by the definition
        /// adapters.
        /// </summary>
        public Version MaxSupportedVersion
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DpiModuleData.Version1_1; }
        }

        /// <summary>
        /// All three arguments must be RouterLiveData or the casts throw. The merge itself is done
        /// by MergeDataClass on the original.
        /// </summary>
        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            RouterLiveData defaultData = new RouterLiveData();
            RouterLiveData original = (RouterLiveData)originalValue;
            RouterLiveData modified = (RouterLiveData)modifiedValue;
            RouterLiveData importing = (RouterLiveData)importingValue;
            return (RouterLiveData)original.MergeDataClass(modified, importing).CloneUnfrozen();
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager,
                                               RecordInfo source, IDataManager sourceManager)
        {
            var dataToUpdate = (RouterLiveData)toUpdate;
            var sourceData = (RouterLiveData)source;

            // Get the managers to make sure that the types are correct
            var toUpdateRouterManager = (IDpiRouterClass)toUpdateManager;
            var sourceRouterManager = (IDpiRouterClass)sourceManager;

            // Address sources and network status are compared for every network type, so any field
            // still non-null afterwards differs from source. Example: if both records have the
            // same NetworkStatus but different ConfigAddressSource, toUpdate loses its
            // NetworkStatus and keeps its ConfigAddressSource.
            if (dataToUpdate.ConfigAddressSource == sourceData.ConfigAddressSource)
                dataToUpdate.ConfigAddressSource = null;
            if (dataToUpdate.ActualAddressSource == sourceData.ActualAddressSource)
                dataToUpdate.ActualAddressSource = null;

            if (dataToUpdate.NetworkStatus == sourceData.NetworkStatus)
                dataToUpdate.NetworkStatus = null;

            // Only an EthernetIP source compares the three configured and three actual IP
            // settings; for other networks these fields stay even when equal.
            if(sourceRouterManager.Network == NetworkType.EthernetIP)
            {
                if (dataToUpdate.ConfigIpAddress == sourceData.ConfigIpAddress)
                    dataToUpdate.ConfigIpAddress = null;
                if (dataToUpdate.ConfigGatewayAddress == sourceData.ConfigGatewayAddress)
                    dataToUpdate.ConfigGatewayAddress = null;
                if (dataToUpdate.ConfigSubnetMask == sourceData.ConfigSubnetMask)
                    dataToUpdate.ConfigSubnetMask = null;

                if (dataToUpdate.ActualIpAddress == sourceData.ActualIpAddress)
                    dataToUpdate.ActualIpAddress = null;
                if (dataToUpdate.ActualSubnetMask == sourceData.ActualSubnetMask)
                    dataToUpdate.ActualSubnetMask = null;
                if (dataToUpdate.ActualGatewayAddress == sourceData.ActualGatewayAddress)
                    dataToUpdate.ActualGatewayAddress = null;
            }
            // ControlNet and DeviceNet use a one-byte address, so only the single-byte address fields
            // are compared for them.
            if(sourceRouterManager.Network == NetworkType.ControlNet || sourceRouterManager.Network == NetworkType.DeviceNet)
            {
                if(dataToUpdate.ConfigSingleByteAddress == sourceData.ConfigSingleByteAddress)
                    dataToUpdate.ConfigSingleByteAddress = null;
                if(dataToUpdate.ActualSingleByteAddress == sourceData.ActualSingleByteAddress)
                    dataToUpdate.ActualSingleByteAddress = null;
            }
        }
    }
}
