/*
 * Creates, merges and trims router live records. MergeData combines the original, modified and
 * imported records through MergeDataClass and returns an unfrozen clone of the result.
 * RemoveIdenticalInformation clears from the record being updated each config address field that
 * matches the source record.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;

namespace LORLEVEX.Model.DSI.Router
{
    public class RouterLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new RouterLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue,
                                    RecordInfo modifiedValue,
                                    RecordInfo importingValue)
        {
            RouterLiveData merged = new RouterLiveData();
            RouterLiveData original = (RouterLiveData)originalValue;
            RouterLiveData modified = (RouterLiveData)modifiedValue;
            RouterLiveData imported = (RouterLiveData)importingValue;
            // All three inputs are cast to RouterLiveData, so any other type throws
            // InvalidCastException. The merged result is then copied with CloneUnfrozen, and that
            // copy is what gets returned.
            merged = (RouterLiveData)((RouterLiveData)original
                                        .MergeDataClass<RouterLiveData>(modified, imported))
                                            .CloneUnfrozen();
            return merged;
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate,
                                               IDataManager toUpdateManager,
                                               RecordInfo source,
                                               IDataManager sourceManager)
        {
            RouterLiveData original = (RouterLiveData)toUpdate;
            RouterLiveData modified = (RouterLiveData)source;
            IDsiRouterClass originalManager = (IDsiRouterClass)toUpdateManager;
            IDsiRouterClass modifiedManager = (IDsiRouterClass)sourceManager;
            // The source manager's network alone decides which fields are compared. On EthernetIP
            // the four IP config fields are compared, and each match sets the target's field to
            // null, so only differing values remain in the record being updated.
            if (modifiedManager.Network == NetworkType.EthernetIP)
            {
                if (original.ConfigAddressSource == modified.ConfigAddressSource)
                    {original.ConfigAddressSource = null;}
                if (original.ConfigIpAddress == modified.ConfigIpAddress)
                    {original.ConfigIpAddress = null;}
                if (original.ConfigGatewayAddress == modified.ConfigGatewayAddress)
                    {original.ConfigGatewayAddress = null;}
                if (original.ConfigSubnetMask == modified.ConfigSubnetMask)
                    {original.ConfigSubnetMask = null;}
            }
            // Single-byte networks compare only the single-byte address; two nulls count as equal, so
            // the field stays null.
            if (modifiedManager.Network == NetworkType.DeviceNet ||
                modifiedManager.Network == NetworkType.ControlNet)
            {
                // Because the comparison is on int?, a value against null counts as different. For
                // example, 5 in the target against null in the source keeps 5.
                int? original255 = original.ConfigSingleByteAddress;
                int? modified255 = modified.ConfigSingleByteAddress;
                if (original255 == modified255)
                    {original.ConfigSingleByteAddress = null;}
            }
        }
    }
}
