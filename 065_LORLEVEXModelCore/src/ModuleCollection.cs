using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The sub-elements (modules and module sets) of a node or module set, kept in slot order and
    /// looked up by slot. An element's Index is its slot.
    /// </summary>
    public sealed class ModuleCollection
    {
        private readonly IModuleSet m_owner;
        private readonly SortedList<int, SubElement> m_elements = new SortedList<int, SubElement>();

        internal ModuleCollection(IModuleSet owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { lock (m_elements) return m_elements.Count; }
        }

        /// <summary>The occupied slots in ascending order.</summary>
        public IList<int> Keys
        {
            get { lock (m_elements) return m_elements.Keys.ToList(); }
        }

        /// <summary>The elements in slot order.</summary>
        public IList<SubElement> Values
        {
            get { lock (m_elements) return m_elements.Values.ToList(); }
        }

        public SubElement this[int slot]
        {
            get { lock (m_elements) return m_elements[slot]; }
        }

        public bool ContainsKey(int slot)
        {
            lock (m_elements) return m_elements.ContainsKey(slot);
        }

        public bool TryGetValue(int slot, out SubElement element)
        {
            lock (m_elements) return m_elements.TryGetValue(slot, out element);
        }

        /// <summary>
        /// Puts an element in a free slot without initializing it.
        /// </summary>
        public void Add(int slot, SubElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            lock (m_elements)
            {
                m_elements.Add(slot, element);
                element.Index = slot;
            }
        }

        /// <summary>
        /// Puts an element in a slot, disposing the element it replaces, and attaches it to the owner.
        /// </summary>
        public void SetAt(int slot, SubElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            SubElement old;
            lock (m_elements)
            {
                m_elements.TryGetValue(slot, out old);
                m_elements[slot] = element;
                element.Index = slot;
            }
            if (old != null && !ReferenceEquals(old, element)) old.InternalDispose(true);
            element.InitializeOwner((INodeCacheable)m_owner);
        }

        /// <summary>
        /// Replaces the whole arrangement. A slot mapped to null, or left out, is emptied and its
        /// element disposed unless it reappears in another slot; an element kept from before stays
        /// as it is and is told that it moved when its slot changed; a new element is attached to
        /// the owner.
        /// </summary>
        public void Rearrange(IDictionary<int, SubElement> arrangement)
        {
            if (arrangement == null) throw new ArgumentNullException(nameof(arrangement));
            List<KeyValuePair<int, SubElement>> old;
            lock (m_elements)
            {
                old = m_elements.ToList();
                m_elements.Clear();
                foreach (var pair in arrangement.Where(p => p.Value != null))
                {
                    m_elements.Add(pair.Key, pair.Value);
                    pair.Value.Index = pair.Key;
                }
            }
            foreach (var pair in old)
            {
                if (!arrangement.Values.Any(e => ReferenceEquals(e, pair.Value))) pair.Value.InternalDispose(true);
            }
            foreach (var pair in arrangement.Where(p => p.Value != null))
            {
                var before = old.FirstOrDefault(o => ReferenceEquals(o.Value, pair.Value));
                if (before.Value == null) pair.Value.InitializeOwner((INodeCacheable)m_owner);
                else if (before.Key != pair.Key) pair.Value.MovedInNodeTree();
            }
        }

        internal void MovedInNodeTree()
        {
            foreach (var element in Values) element.MovedInNodeTree();
        }

        internal void Dispose(bool disposing)
        {
            foreach (var element in Values) element.InternalDispose(disposing);
        }
    }
}
