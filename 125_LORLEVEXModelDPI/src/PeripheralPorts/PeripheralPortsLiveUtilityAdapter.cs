/*
 * Merges and trims live peripheral-port data, meaning the access level for each port instance.
 * MergeData does a three-way merge of original, modified and importing records into a new record.
 * RemoveIdenticalInformation removes from a record the ports whose access level matches a source
 * record.
 */
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

// ReSharper disable once CheckNamespace
namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsLiveUtilityAdapter : ILiveUtilityAdapter
    {
        #region interface IBaseAdapter
        public RecordInfo CreateEmptyData()
        {
            return new PeripheralPortsLiveData();
        }

        /// <summary>
        /// Only ports in the modified record reach the result. A port missing from the original or
        /// from the importing record is copied from modified, and a port present in all three is
        /// merged by MergeDataClass. The version is the lowest of modified, importing and 1, and
        /// the record type is the bitwise AND, so only types set in both are kept.
        /// </summary>
        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            PeripheralPortsLiveData merged = new PeripheralPortsLiveData();

            PeripheralPortsLiveData original = (PeripheralPortsLiveData)originalValue;
            PeripheralPortsLiveData modified = (PeripheralPortsLiveData)modifiedValue;
            PeripheralPortsLiveData importing = (PeripheralPortsLiveData)importingValue;

            merged.Version = Math2.Min(modified.Version, importing.Version, DpiModuleData.Version1);
            merged.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            foreach (ushort instance in modified.PeripheralPorts.Keys)
            {
                PeripheralPortLiveItemData normal;
                if (!original.PeripheralPorts.TryGetValue(instance, out normal))
                    merged.PeripheralPorts.Add(instance, (PeripheralPortLiveItemData)modified.PeripheralPorts[instance].CloneUnfrozen());
                else
                {
                    PeripheralPortLiveItemData mod = modified.PeripheralPorts[instance];
                    PeripheralPortLiveItemData imp;
                    if (!importing.PeripheralPorts.TryGetValue(instance, out imp))
                    {
                        merged.PeripheralPorts.Add(instance, (PeripheralPortLiveItemData)modified.PeripheralPorts[instance].CloneUnfrozen());
                        continue;
                    }

                    PeripheralPortLiveItemData mer = DataExtensions.MergeDataClass(normal, mod, imp);
                    // The merged item is cloned unfrozen so the new record holds items that can
                    // still be edited.
                    mer = (PeripheralPortLiveItemData)mer.CloneUnfrozen();
                    merged.PeripheralPorts.Add(instance, mer);
                }
            }

            return merged;
        }

        /// <summary>
        /// Modifies toUpdate in place, and ports absent from the source are left alone. When the
        /// levels match, for example 3 and 3, the access level is set to null and the port is
        /// removed. When they differ, for example 3 and 5, the port keeps level 3.
        /// </summary>
        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            PeripheralPortsLiveData result = (PeripheralPortsLiveData)toUpdate;
            PeripheralPortsLiveData updating = (PeripheralPortsLiveData)source;

            // ToList copies the keys first, because the loop removes entries from the dictionary
            // it is walking.
            foreach (ushort instance in result.PeripheralPorts.Keys.ToList())
            {
                PeripheralPortLiveItemData updatingItem;
                if (!updating.PeripheralPorts.TryGetValue(instance, out updatingItem))
                    continue;

                PeripheralPortLiveItemData resultItem = result.PeripheralPorts[instance];
                if (resultItem.AccessLevel == updatingItem.AccessLevel)
                    resultItem.AccessLevel = null;

                // A port whose access level was already null is removed too, even when the two
                // levels differed.
                if (resultItem.AccessLevel == null)
                    result.PeripheralPorts.Remove(instance);
            }
        }
        #endregion
    }
}
