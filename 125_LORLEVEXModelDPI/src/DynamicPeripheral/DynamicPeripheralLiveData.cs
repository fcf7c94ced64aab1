/*
 * Gathers live item data under byte keys. Equality compares the two dictionaries item by item
 * using only the fields the given record type selects. Cloning copies every item unfrozen, and
 * freezing locks both the dictionary and each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralLiveData : RecordInfo
    {
        public IDictionary<byte, DynamicPeripheralLiveItemData> Items { get; private set; } = new Dictionary<byte, DynamicPeripheralLiveItemData>();

        #region Equatable Implementation

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            bool result = true;

            if (!(obj is DynamicPeripheralLiveData other))
                return false;

            // Each pair of items is compared with the record-type-aware Equals, so fields outside
            // the requested record types are ignored.
            result &= Items.DictionaryEqual(other.Items, (a, b) => a.Equals(b, recordType));

            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetDictionaryHash(Items);
        }

        #endregion

        #region Freezable Implementation

        protected override RecordInfo CloneUnfrozenOverride()
        {
            DynamicPeripheralLiveData result = new DynamicPeripheralLiveData();
            // Items are cloned rather than shared, so the copy stays editable even when this
            // record and its items are frozen.
            result.Items.AddRange(Items.Select(a =>
                                   new KeyValuePair<byte, DynamicPeripheralLiveItemData>(a.Key, (DynamicPeripheralLiveItemData)a.Value.CloneUnfrozen())));

            return result;
        }

        protected override void OnFrozen()
        {
            Items = Items.AsReadOnly();
            foreach (DynamicPeripheralLiveItemData item in Items.Values)
                item.Freeze();

            base.OnFrozen();
        }

        #endregion
    }
}
