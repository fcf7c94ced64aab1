/*
 * Live record holding the list of live config items. HasData switches the list between null and
 * present. Equality under ConfigNvsData compares the item sequences, cloning clones each item, and
 * freezing swaps the list for its AsReadOnly form.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigLiveData : RecordInfo
    {
        private IList<ConfigLiveItemData> m_itemData = new List<ConfigLiveItemData>();

        public IList<ConfigLiveItemData> ItemData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_itemData; }
        }

        public bool HasData
        {
            // A false HasData means the list is null, so ItemData can return null.
            get { return m_itemData.IsNotNull(); }
            set
            {
                if (value)
                {
                    // Setting true keeps any existing items and creates an empty list only when
                    // none exists.
                    if (m_itemData.IsNull())
                    {
                        m_itemData = new List<ConfigLiveItemData>();
                    }
                }
                else
                {
                    m_itemData = null;
                }
            }
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            ConfigLiveData data = obj as ConfigLiveData;

            if (data.IsNull())
            {
                return false;
            }

            bool result = true;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                result &= m_itemData.SequenceEqual2(data.m_itemData);
            }
            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetSequenceHash(m_itemData);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            ConfigLiveData retVal = new ConfigLiveData();
            // A null list is treated as empty, so a clone of a record with HasData false comes
            // back with an empty list and HasData true.
            retVal.m_itemData.AddRange(
                (m_itemData ?? Enumerable.Empty<ConfigLiveItemData>()).Select(a => (ConfigLiveItemData)a.CloneUnfrozen()));
            return retVal;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // After freezing, ItemData returns the AsReadOnly wrapper instead of the original
            // list.
            m_itemData = m_itemData.AsReadOnly();
        }
    }
}
