using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using System.Globalization;

namespace LORLEVEX.Utilities {
    /// <summary>
    /// The list is kept most recent first and never holds more than the maximum size given to the
    /// constructor; duplicates are collapsed by Add.
    /// </summary>
    public class MruList : ICollection<string>, IReadOnlyList<string> {

        private List<string> m_mruList;
        private int m_maximumSize;
        private string m_registryKeyName;

        public MruList(string registryKeyName, int maximumSize) {
            if (registryKeyName == null) { throw new ArgumentNullException("registryKeyName", "registryKeyName cannot be null"); }
            if (string.IsNullOrEmpty(registryKeyName)) { throw new ArgumentException("registryKeyName cannot be an empty string"); }
            if (maximumSize < 1) { throw new ArgumentException("size must be greater than 0"); }

            m_registryKeyName = registryKeyName;
            m_maximumSize = maximumSize;
            // The capacity matches the limit, so Add never grows the backing list beyond one extra
            // slot before trimming.
            m_mruList = new List<string>(maximumSize);
        }

        /// <summary>
        /// Loads the MRU list from the registry
        /// </summary>
        public void LoadFromRegistry() {
            m_mruList.Clear();
            // OpenSubKey returns null when the key does not exist yet, which leaves the list empty
            // rather than failing.
            RegistryKey mruRegistryKey = Registry.CurrentUser.OpenSubKey(m_registryKeyName);
            if (mruRegistryKey != null) {
                string entry;
                for (int i = 0; i < m_maximumSize; i++) {
                    // Values are read as Entry0, Entry1 and so on; the invariant culture keeps the
                    // names the same under any locale, matching SaveToRegistry.
                    entry = (string)mruRegistryKey.GetValue("Entry" + i.ToString(CultureInfo.InvariantCulture), string.Empty);
                    // The first missing or empty value ends the load, so a gap in the numbering
                    // hides every later entry.
                    if (string.IsNullOrEmpty(entry)) { break; }
                    m_mruList.Add(entry);
                }
                mruRegistryKey.Close();
            }
        }

        /// <summary>
        /// Saves the MRU list to the registry
        /// </summary>
        public void SaveToRegistry() {
            // CreateSubKey opens the key if it exists and creates it otherwise.
            RegistryKey mruRegistryKey = Registry.CurrentUser.CreateSubKey(m_registryKeyName);

            //clear older entries from registry
            foreach (string valueName in mruRegistryKey.GetValueNames()) {
                // Every old Entry value is deleted first, otherwise a shorter list would leave
                // stale higher numbered entries that LoadFromRegistry would read back.
                if (valueName.StartsWith("Entry", StringComparison.OrdinalIgnoreCase)) {
                    mruRegistryKey.DeleteValue(valueName);
                }
            }
            for (int i = 0; i < Count; i++) {
                mruRegistryKey.SetValue("Entry" + i.ToString(CultureInfo.InvariantCulture), m_mruList[i]);
            }

            mruRegistryKey.Close();
        }

        /// <summary>
        /// Gets the string at the given location
        /// </summary>
        public string this[int index] {
            [DebuggerStepThrough]
            get { return m_mruList[index]; }
        }

        /// <summary>
        /// Adds a given string and moves it to the start of the MRU list
        /// </summary>
        /// <param name="item"></param>
        public void Add(string item) {
            //Remove item so we can put it on the front of the list
            int index = m_mruList.IndexOf(item);
            // Removing an existing copy before inserting keeps each string at most once; IndexOf
            // uses the default case-sensitive string equality.
            if (index != -1) {
                m_mruList.RemoveAt(index);
            }
            m_mruList.Insert(0, item);

            //Remove oldest entries so we don't go over size
            if (m_mruList.Count > m_maximumSize) {
                // Only the tail beyond the limit is dropped, so after adding to a full list of 5
                // the sixth, oldest item goes.
                m_mruList.RemoveRange(m_maximumSize, m_mruList.Count - m_maximumSize);
            }
        }

        /// <summary>
        /// Removes all items from the list
        /// </summary>
        [DebuggerStepThrough]
        public void Clear() {
            m_mruList.Clear();
        }

        /// <summary>
        /// Gets a value indicating if the item already exists
        /// </summary>
        [DebuggerStepThrough]
        public bool Contains(string item) {
            return m_mruList.Contains(item);
        }

        /// <summary>
        /// Copies this list to another array
        /// </summary>
        [DebuggerStepThrough]
        public void CopyTo(string[] array, int arrayIndex) {
            m_mruList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the amount of items in this list
        /// </summary>
        public int Count {
            [DebuggerStepThrough]
            get { return m_mruList.Count; }
        }

        /// <summary>
        /// Gets wether or not this list is readonly
        /// </summary>
        public bool IsReadOnly {
            [DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// Removes a specific item from the list
        /// </summary>
        [DebuggerStepThrough]
        public bool Remove(string item) {
            return m_mruList.Remove(item);
        }

        /// <summary>
        /// Gets an IEnumerator of the items in this list, in order of most recent
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerator<string> GetEnumerator() {
            return m_mruList.GetEnumerator();
        }

        /// <summary>
        /// Gets an IEnumerator of the items in this list, in order of most recent
        /// </summary>
        [DebuggerStepThrough]
        IEnumerator IEnumerable.GetEnumerator() {
            return m_mruList.GetEnumerator();
        }

    }
}
