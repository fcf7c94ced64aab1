using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The data of a module, looked up by data Guid (and by the secondary keys of multi-key data)
    /// or by type. Reading data through the plain members initializes it first; the _NoInitialize
    /// members hand it out as it is. Once frozen, no data is added or removed.
    /// </summary>
    public sealed class ModuleDataCollection : IModuleDataCollection
    {
        private readonly IModuleNode m_owner;
        private readonly OrderedDictionary<Guid, IModuleData> m_data = new OrderedDictionary<Guid, IModuleData>();
        private bool m_frozen;

        internal ModuleDataCollection(IModuleNode owner)
        {
            m_owner = owner;
        }

        public IModuleNode Owner => m_owner;

        public int Count
        {
            get { lock (m_data) return m_data.Count; }
        }

        public bool IsReadOnly => m_frozen;

        public IEnumerable<IModuleData> Values_NoInitialize
        {
            get { lock (m_data) return m_data.Values.Distinct().ToList(); }
        }

        public ICollection<Guid> Keys
        {
            get { lock (m_data) return m_data.Keys.ToList(); }
        }

        public ICollection<IModuleData> Values => Values_NoInitialize.Select(Initialized).ToList();

        public IModuleData this[Guid key]
        {
            get
            {
                IModuleData value;
                if (!TryGetValue(key, out value)) throw new KeyNotFoundException(key.ToString());
                return value;
            }
            set
            {
                ThrowIfFrozen();
                lock (m_data) m_data[key] = value;
                Attach(value);
            }
        }

        /// <summary>
        /// Adds data under its DataGuid and, for multi-key data, under each further secondary key.
        /// </summary>
        public void Add(IModuleData value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            ThrowIfFrozen();
            lock (m_data)
            {
                m_data.Add(value.DataGuid, value);
                var multiKey = value as IMultiKeyModuleData;
                if (multiKey != null)
                {
                    // A secondary key may repeat the DataGuid (the drive models list their own
                    // interface GUID, which is also their DataGuid); it is held once.
                    foreach (Guid key in multiKey.SecondaryKeys)
                        if (key != value.DataGuid) m_data.Add(key, value);
                }
            }
            Attach(value);
        }

        public void Add(Guid key, IModuleData value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            ThrowIfFrozen();
            lock (m_data) m_data.Add(key, value);
            Attach(value);
        }

        void ICollection<KeyValuePair<Guid, IModuleData>>.Add(KeyValuePair<Guid, IModuleData> item) => Add(item.Key, item.Value);

        /// <summary>
        /// Removes the data under every key that it is held under.
        /// </summary>
        public bool Remove(IModuleData value)
        {
            ThrowIfFrozen();
            lock (m_data)
            {
                var keys = m_data.Where(p => ReferenceEquals(p.Value, value)).Select(p => p.Key).ToList();
                foreach (Guid key in keys) m_data.Remove(key);
                return keys.Count > 0;
            }
        }

        public bool Remove(Guid key)
        {
            ThrowIfFrozen();
            lock (m_data) return m_data.Remove(key);
        }

        bool ICollection<KeyValuePair<Guid, IModuleData>>.Remove(KeyValuePair<Guid, IModuleData> item)
        {
            return Contains(item) && Remove(item.Key);
        }

        public void Clear()
        {
            ThrowIfFrozen();
            lock (m_data) m_data.Clear();
        }

        public bool ContainsKey(Guid key)
        {
            lock (m_data) return m_data.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<Guid, IModuleData> item)
        {
            IModuleData value;
            return TryGetValue_NoInitialize(item.Key, out value) && ReferenceEquals(value, item.Value);
        }

        public bool TryGetValue(Guid key, out IModuleData value)
        {
            if (!TryGetValue_NoInitialize(key, out value)) return false;
            Initialized(value);
            return true;
        }

        public bool TryGetValue_NoInitialize(Guid key, out IModuleData value)
        {
            lock (m_data) return m_data.TryGetValue(key, out value);
        }

        public bool TryGetValue<TData>(out TData value) where TData : class, IModuleData
        {
            if (!TryGetValue_NoInitialize(out value)) return false;
            Initialized(value);
            return true;
        }

        public bool TryGetValue_NoInitialize<TData>(out TData value) where TData : class, IModuleData
        {
            // Data is held under the GUID of its interface (its DataGuid and secondary keys), so
            // the interface's GUID finds it even where a derived class (diagnostics beside
            // parameters) implements the same interface; other types are found by type.
            IModuleData held;
            value = TryGetValue_NoInitialize(typeof(TData).GUID, out held) ? held as TData : null;
            if (value != null) return true;
            value = Values_NoInitialize.OfType<TData>().FirstOrDefault();
            return value != null;
        }

        public TData GetValue<TData>() where TData : class, IModuleData
        {
            TData value;
            if (!TryGetValue(out value)) throw new KeyNotFoundException("The module holds no " + typeof(TData).Name);
            return value;
        }

        public TData GetValue_NoInitialize<TData>() where TData : class, IModuleData
        {
            TData value;
            if (!TryGetValue_NoInitialize(out value)) throw new KeyNotFoundException("The module holds no " + typeof(TData).Name);
            return value;
        }

        public TData GetValueOrDefault<TData>() where TData : class, IModuleData
        {
            TData value;
            TryGetValue(out value);
            return value;
        }

        public void Data_GetAllOfInterface<TInterface>(out List<TInterface> allData) where TInterface : class, IModuleData
        {
            Data_GetAllOfInterface_NoInitialize(out allData);
            foreach (var data in allData) Initialized(data);
        }

        public void Data_GetAllOfInterface_NoInitialize<TInterface>(out List<TInterface> allData) where TInterface : class, IModuleData
        {
            allData = Values_NoInitialize.OfType<TInterface>().ToList();
        }

        public void CopyTo(KeyValuePair<Guid, IModuleData>[] array, int arrayIndex)
        {
            lock (m_data) m_data.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<Guid, IModuleData>> GetEnumerator()
        {
            List<KeyValuePair<Guid, IModuleData>> pairs;
            lock (m_data) pairs = m_data.ToList();
            foreach (var pair in pairs) Initialized(pair.Value);
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void AddRange(IEnumerable<IModuleData> values)
        {
            foreach (var value in values) Add(value);
        }

        /// <summary>
        /// Lays out the initialization steps of every data item under a share of token; returns
        /// the sum of their progress weights.
        /// </summary>
        internal uint SetupInitRatio(TaskToken token)
        {
            // Data that a pre-init step already read has laid out (and run) its own steps.
            var data = Values_NoInitialize.OfType<ModuleData>().Where(d => d.InitInfo != null && d.InitInfo.InitSteps == null).ToList();
            List<TaskToken> subTokens = token.Split(data.Count);
            uint total = 0;
            for (int i = 0; i < data.Count; i++)
            {
                uint ratio = data[i].SetupInitRatio(subTokens[i]);
                subTokens[i].Progress.ChangeScale(ratio);
                total += ratio;
            }
            return total;
        }

        /// <summary>
        /// Initializes every data item in order, running the steps laid out by SetupInitRatio.
        /// </summary>
        internal void InitializeChildren(TaskToken token)
        {
            foreach (var data in Values_NoInitialize.OfType<CacheableObject>())
            {
                token.ThrowIfEnding();
                data.BaseInitialize();
            }
        }

        /// <summary>
        /// Stops all later additions and removals.
        /// </summary>
        internal void Freeze()
        {
            m_frozen = true;
        }

        internal void MovedInNodeTree()
        {
            foreach (var data in Values_NoInitialize.OfType<NodeCacheable>()) data.MovedInNodeTree();
        }

        internal void Dispose(bool disposing)
        {
            foreach (var data in Values_NoInitialize.OfType<CacheableObject>()) data.InternalDispose(disposing);
        }

        private static T Initialized<T>(T data) where T : class, IModuleData
        {
            // Data read before its module laid out the init steps (a module's pre-init step that
            // reads another class) lays out its own steps first.
            var moduleData = data as ModuleData;
            if (moduleData != null && moduleData.InitInfo != null && moduleData.InitInfo.InitSteps == null)
                moduleData.SetupInitRatio(new TaskToken());
            (data as CacheableObject)?.BaseInitialize();
            return data;
        }

        private void Attach(IModuleData value)
        {
            var moduleData = value as ModuleData;
            var owner = m_owner as INodeCacheable;
            if (moduleData != null && owner != null && owner.Node != null) moduleData.InitializeOwner(owner);
        }

        private void ThrowIfFrozen()
        {
            if (m_frozen) throw new InvalidOperationException("The data of an initialized module cannot change.");
        }
    }
}
