/*
 * Keeps the ordered list of config instances for one config class, with one lock around the list.
 * Insert, the indexer setter and Add accept only DpiConfigItem objects that share this list's
 * manager, and only while the manager is supported. SetLiveData rebuilds the list from live data:
 * it reuses an existing item when the item at the same position has the same descriptor and name,
 * and otherwise creates a new item with an "Instance_N_" path. GetLiveData produces the reverse
 * snapshot. TryGetChangingData parses the same path form to reach one item's data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Diagnostics.Contracts;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigItemList : IConfigItemList
    {
        /// <summary>
        /// The config class every item must belong to, compared by reference on each add.
        /// SetLiveData also takes from it the support flag, the instance 1 definition, the device
        /// family text and the connection type used to pick a read-source factory.
        /// </summary>
        private readonly IDpiConfigClass m_manager;

        public IDpiConfigClass Manager
        {
            [DebuggerStepThrough]
            [Pure]
            get
            {
                return m_manager;
            }
        }
        /// <summary>
        /// An item's path segment is this prefix, then its one-based instance number, then "_". For
        /// example, the item at position 0 gets "Instance_1_". TryGetChangingData parses paths of
        /// this same shape.
        /// </summary>
        private const string s_PathInstancePrefix = "Instance_";
        private readonly List<IDpiConfigItem> m_list = new List<IDpiConfigItem>();
        /// <summary>
        /// Guards m_list. Insert and the indexer setter call Contains while already holding this
        /// lock, which works because a C# lock can be re-entered by the thread that holds it.
        /// </summary>
        private readonly object m_syncRoot = new object();

        public ConfigItemList(IDpiConfigClass manager)
        {
            m_manager = manager;
        }

        [Pure]
        public int IndexOf(IDpiConfigItem item)
        {
            lock (m_syncRoot)
            {
                return m_list.IndexOf(item);
            }
        }

        /// <exception cref="ArgumentNullException">item is null.</exception>
        /// <exception cref="InvalidOperationException">Item is already in list.</exception>
        /// <exception cref="InvalidOperationException">Cannot change instances when config object isn't supported.</exception>
        /// <exception cref="InvalidOperationException">Cannot add item that is not of the correct class type.</exception>
        /// <exception cref="InvalidOperationException">Cannot add item from other collection.</exception>
        public void Insert(int index, IDpiConfigItem item)
        {
            // The argument checks run outside the lock, in this order: null, manager support,
            // concrete type, same manager. The duplicate check and the insert share one lock, so
            // no other thread can add the same item between them.
            Guard.ArgumentNotNull(item, nameof(item));
            if (!Manager.IsSupported)
            {
                throw new InvalidOperationException("Cannot change instances when config object isn't supported");
            }
            if (!(item is DpiConfigItem))
            {
                throw new InvalidOperationException("Cannot add item that is not of the correct class type");
            }
            if (item.Manager.RefNotEquals(Manager))
            {
                throw new InvalidOperationException("Cannot add item from other collection");
            }
            lock (m_syncRoot)
            {
                // Duplicates are found with List.Contains, which uses the item's own equality.
                if (Contains(item))
                {
                    throw new InvalidOperationException("Cannot add item in twice");
                }
                m_list.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (m_syncRoot)
            {
                m_list.RemoveAt(index);
            }
        }

        /// <exception cref="ArgumentNullException">value is null.</exception>
        /// <exception cref="InvalidOperationException">Item is already in list.</exception>
        /// <exception cref="InvalidOperationException">Cannot change instances when config object isn't supported.</exception>
        /// <exception cref="InvalidOperationException">Cannot add item that is not of the correct class type.</exception>
        /// <exception cref="InvalidOperationException">Cannot add item from other collection.</exception>
        public IDpiConfigItem this[int index]
        {
            [DebuggerStepThrough]
            get
            {
                lock (m_syncRoot)
                {
                    return m_list[index];
                }
            }
            set
            {
                // Uses the same checks as Insert. Because Contains sees the whole list, assigning
                // an item to the slot it already occupies also throws.
                Guard.ArgumentNotNull(value, nameof(value));
                if (!Manager.IsSupported)
                {
                    throw new InvalidOperationException("Cannot change instances when config object isn't supported");
                }
                if (!(value is DpiConfigItem))
                {
                    throw new InvalidOperationException("Cannot add item that is not of the correct class type");
                }
                if (value.Manager.RefNotEquals(Manager))
                {
                    throw new InvalidOperationException("Cannot add item from other collection");
                }
                lock (m_syncRoot)
                {
                    if (Contains(value))
                    {
                        throw new InvalidOperationException("Cannot add item in twice");
                    }
                    m_list[index] = value;
                }
            }
        }

        /// <exception cref="ArgumentNullException">item is null.</exception>
        /// <exception cref="InvalidOperationException">Cannot change instances when config object isn't supported.</exception>
        /// <exception cref="InvalidOperationException">Cannot add item that is not of the correct class type.</exception>
        /// <exception cref="InvalidOperationException">Cannot add item from other collection.</exception>
        public void Add(IDpiConfigItem item)
        {
            // Uses the same checks as Insert, then appends without the Contains test that Insert
            // and the indexer setter make.
            Guard.ArgumentNotNull(item, nameof(item));
            if (!Manager.IsSupported)
            {
                throw new InvalidOperationException("Cannot change instances when config object isn't supported");
            }
            if (!(item is DpiConfigItem))
            {
                throw new InvalidOperationException("Cannot add item that is not of the correct class type");
            }
            if (item.Manager.RefNotEquals(Manager))
            {
                throw new InvalidOperationException("Cannot add item from other collection");
            }
            lock (m_syncRoot)
            {
                m_list.Add(item);
            }
        }

        public void Clear()
        {
            lock (m_syncRoot)
            {
                m_list.Clear();
            }
        }

        public bool Contains(IDpiConfigItem item)
        {
            lock (m_syncRoot)
            {
                return m_list.Contains(item);
            }
        }

        public void CopyTo(IDpiConfigItem[] array, int arrayIndex)
        {
            lock (m_syncRoot)
            {
                m_list.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            [DebuggerStepThrough]
            get
            {
                lock (m_syncRoot)
                {
                    return m_list.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            [DebuggerStepThrough]
            get
            {
                return false;
            }
        }

        public bool Remove(IDpiConfigItem item)
        {
            lock (m_syncRoot)
            {
                return m_list.Remove(item);
            }
        }

        public IEnumerator<IDpiConfigItem> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns a new list built under the lock, so later changes to this collection do not show
        /// in the copy.
        /// </summary>
        [Pure]
        public List<IDpiConfigItem> CopyList()
        {
            lock (m_syncRoot)
            {
                return new List<IDpiConfigItem>(m_list);
            }
        }

        [Pure]
        public ConfigLiveData GetLiveData()
        {
            lock (m_syncRoot)
            {
                var d = new ConfigLiveData();
                foreach (IDpiConfigItem item in m_list)
                {
                    // Only instances flagged as StorageInstance carry their name and loaded block
                    // data into the snapshot. All others are written with an empty name and an
                    // empty block list, keeping only their descriptor.
                    if (!item.Descriptor.HasFlag(DpiConfigInstanceDescriptor.StorageInstance))
                    {
                        d.ItemData.Add(new ConfigLiveItemData
                        {
                            Name = string.Empty,
                            Descriptor = item.Descriptor,
                            Data = new DpiConfigBlockData(new List<DpiConfigBlock>())
                        });
                    }
                    else
                    {
                        d.ItemData.Add(new ConfigLiveItemData
                        {
                            Name = item.Name,
                            Descriptor = item.Descriptor,
                            Data = item.ConfigLoad.Data.Value
                        });
                    }
                }
                return d;
            }
        }

        /// <exception cref="ArgumentNullException">liveData is null.</exception>
        /// <exception cref="ArgumentNullException">updater is null.</exception>
        public void SetLiveData(ConfigLiveData liveData, SetLiveDataOptions options, DateTime utcTimeStamp,
                                UpdatedDataSet updater)
        {
            Guard.ArgumentNotNull(liveData, nameof(liveData));
            Guard.ArgumentNotNull(updater, nameof(updater));
            // With SkipMissingData set and no data in liveData, the current list is left
            // untouched. Without that flag, empty data goes on to clear the list.
            if (!liveData.HasData && options.HasAnyFlag(SetLiveDataOptions.SkipMissingData))
            {
                return;
            }

            lock (m_syncRoot)
            {
                // A null ItemData is treated as an empty list, so every current item is dropped.
                // Under a supported manager, instance 1 is then re-created below.
                IList<ConfigLiveItemData> newList = liveData.ItemData ?? new List<ConfigLiveItemData>();
                // The old items are copied before Clear so they can still be matched by position
                // in the loop.
                IList<IDpiConfigItem> oldList = new List<IDpiConfigItem>(m_list);
                m_list.Clear();
                for (var i = 0; i < newList.Count; i++)
                {
                    IDpiConfigItem configItem;
                    ConfigLiveItemData setItem = newList[i];
                    // Items are matched by position only. Entry i keeps the old item i when both
                    // descriptor and name are equal; otherwise the old item is discarded. When no
                    // old item exists at i, a new one is built instead.
                    if (oldList.TryGetAt(i, out configItem))
                    {
                        if (configItem.Descriptor == setItem.Descriptor && configItem.Name == setItem.Name)
                        {
                            // cool
                        }
                        else
                        {
                            // Instance numbers are one-based. For example, i = 2 gives instance 3
                            // and the prefix "Instance_3_".
                            var instance = (ushort)(i + 1);
                            configItem = new DpiConfigItem(m_manager, instance, setItem,
                                                                 s_PathInstancePrefix + instance.ToDecString() + "_"
                            );
                        }
                    }
                    else
                    {
                        var instance = (ushort)(i + 1);
                        configItem = new DpiConfigItem(m_manager, instance, setItem,
                                                             s_PathInstancePrefix + instance.ToDecString() + "_"
                        );
                    }

                    m_list.Add(configItem);
                    // New data is pushed only when it differs by Equals from what the item already
                    // holds. A reused item with unchanged data therefore gets no SetDataOrDefault
                    // call, and no entry is added to the updater.
                    if (!Equals(configItem.ConfigLoad.Data.Value, setItem.Data))
                    {
                        configItem.ConfigLoad.SetDataOrDefault(setItem.Data, options, utcTimeStamp, updater);
                    }
                }

                if (Manager.IsSupported)
                {
                    // keeping with the new Dpi model, maintain the description of instance1 in the configItem list

                    if (m_list.Count == 0)
                    {
                        // When the incoming list was empty, a single instance 1 is rebuilt from
                        // the definition's Instance1Descriptor and the device family text. This
                        // item gets no Data and is not passed through SetDataOrDefault.
                        var item = new ConfigLiveItemData
                        {
                            Descriptor = Manager.DefinitionData.Instance1Descriptor,
                            Name = Manager.DeviceInfo.FamilyText
                        };
                        m_list.Add(
                                   new DpiConfigItem(Manager, 1, item,
                                                      s_PathInstancePrefix + 1.ToDecString() + "_"
                                   ));
                    }

                    Object objectFactory;
                    // The factory is looked up by data GUID together with the primary connection
                    // type. If none is registered, or the entry is not an
                    // IConfigReadSourceFactory, dataFactory is null and no read sources are
                    // changed.
                    Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                                                                new DataToConnectionId(Manager.DataGuid,
                                                                                        Manager.Connection.
                                                                                                PrimaryConnectionType), out objectFactory);
                    var dataFactory = objectFactory as IConfigReadSourceFactory;
                    if (dataFactory.IsNotNull())
                    {
                        // Every item gets its read source from the factory, both reused items and
                        // newly built ones.
                        foreach (IDpiConfigItem configItem in m_list)
                        {
                            ((DpiConfigItem)configItem).UpdateReadSource(dataFactory);
                        }
                    }
                }
            }
        }

        public bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // Expected form is "Instance_<n>_<inner path>". For example, "Instance_3_X" finds '_'
            // at position 10, parses "3", uses list index 2 and passes "X" to that item. Any other
            // shape returns false with null data.
            if (!pathId.StartsWith(s_PathInstancePrefix, StringComparison.Ordinal))
            {
                changingData = null;
                return false;
            }

            var indexSuffix = pathId.IndexOf('_', s_PathInstancePrefix.Length);
            if (indexSuffix < 0)
            {
                changingData = null;
                return false;
            }

            ushort index;
            if (!Math2.TryParseInteger(pathId.Substring(s_PathInstancePrefix.Length, indexSuffix - s_PathInstancePrefix.Length), out index))
            {
                changingData = null;
                return false;
            }
            // Converts the one-based instance number from the path to a list index.
            index--;
            lock (m_syncRoot)
            {
                // Returns false when the list is shorter than the index. The count is read under
                // the lock so that it agrees with the element fetched next.
                if (m_list.Count <= index)
                {
                    changingData = null;
                    return false;
                }
                var innerPath = pathId.Substring(indexSuffix + 1);
                return ((DpiConfigItem)m_list[index]).TryGetChangingData(innerPath, out changingData);
            }
        }
    }
}
