/*
 * Holds live data for peripheral ports as per-port records keyed by ushort, backed by a SortedList
 * so enumeration follows ascending key order. Entries are compared only for the ConfigNvsData
 * record type. Cloning rebuilds the dictionary from cloned children, and freezing freezes each
 * child before wrapping the dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsLiveData : RecordInfo
    {
        public PeripheralPortsLiveData()
        {
            PeripheralPorts = new SortedList<ushort, PeripheralPortLiveItemData>();
        }

        public IDictionary<ushort, PeripheralPortLiveItemData> PeripheralPorts { get; private set; }
        #region RecordInfo Members

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var info = obj as PeripheralPortsLiveData;
            if (info.RefEquals(null))
            {
                return false;
            }
            var result = true;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                // SequenceEqual walks both sorted dictionaries pair by pair, so key and value must
                // match at each position.
                result &= PeripheralPorts.SequenceEqual(info.PeripheralPorts);
            }
            return result;
        }
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(PeripheralPorts.GetSequenceHash());
        }

        #endregion
        #region ICloneable Members

        protected override RecordInfo CloneUnfrozenOverride()
        {
            IDictionary<ushort, PeripheralPortLiveItemData> dataValues = new SortedList<ushort, PeripheralPortLiveItemData>();
            foreach (var item in PeripheralPorts.Values)
            {
                // Each clone is keyed by its own Instance, not by the source key; two children
                // sharing an Instance make Add throw.
                dataValues.Add(item.Instance, (PeripheralPortLiveItemData)item.CloneUnfrozen());
            }

            return new PeripheralPortsLiveData { PeripheralPorts = new SortedList<ushort, PeripheralPortLiveItemData>(dataValues) };
        }

        #endregion
        #region RecordInfo Members

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // Children are frozen before the dictionary is replaced by its AsReadOnly result.
            foreach (var item in PeripheralPorts.Values)
            {
                item.Freeze();
            }
            // Update children and self item lists
            PeripheralPorts = PeripheralPorts.AsReadOnly();
        }

        #endregion
    }
}
