/*
 * Holds the index of an object store: one entry per device and one per stored configuration
 * object. The entries are kept in two public lists, which the XmlSerializer in ObjectStore writes
 * to the manifest part and reads back from it. Device entries are keyed by exact device ID, and
 * config entries are matched with ReferencesSameObjectAs. The add, update, exists and remove calls
 * all use these same matches.
 */
namespace TORLELIX.DeviceDataManager
{
    using System.Collections.Generic;
    using System.Linq;
    using TORLELIX.ModelInterface;
    using TORLELIX.Utility;

    public class ObjectManifest : IObjectManifest
    {
        /// <summary>
        /// These are public fields, not properties, so the XmlSerializer in ObjectStore writes and
        /// restores them together with the manifest.
        /// </summary>
        public List<DeviceManifestEntry> DevicesManifestEntries = new List<DeviceManifestEntry>();
        public List<ConfigObjectManifestEntry> ConfigObjectManifestEntries = new List<ConfigObjectManifestEntry>();

        public IEnumerable<IDeviceManifestEntry> Devices
        {
            // Iterated lazily, so each enumeration sees the list as it is at that moment. Changing
            // the list while a caller is still enumerating makes List<T> throw.
            get { foreach (DeviceManifestEntry entry in this.DevicesManifestEntries) yield return entry; }
        }

        public IEnumerable<IConfigObjectManifestEntry> AllConfiselmeBex
        {
            get { foreach (ConfigObjectManifestEntry entry in this.ConfigObjectManifestEntries) yield return entry; }
        }

        public IEnumerable<IConfigObjectManifestEntry> CIPObjects
        {
            get
            {
                foreach (IConfigObjectManifestEntry entry in this.ConfigObjectManifestEntries)
                {
                    if (entry.IsCipFile == false)
                    {
                        yield return entry;
                    }
                }
            }
        }

        public IEnumerable<IConfigObjectManifestEntry> NonCIPObjects
        {
            get
            {
                foreach (ConfigObjectManifestEntry entry in this.ConfigObjectManifestEntries)
                {
                    if (entry.IsCipFile)
                    {
                        yield return entry;
                    }
                }
            }
        }
        /// <summary>
        /// Uses exact, case-sensitive string equality. Returns null when no entry has that ID, and
        /// the first match if several do.
        /// </summary>
        public IDeviceManifestEntry GetDevice(string deviceID)
        {
            return
                DevicesManifestEntries.FirstOrDefault((DeviceManifestEntry entry) => entry.DeviceId == deviceID);
        }
        public void AddOrModifyDevice(IDeviceMetaData device)
        {
            // A new entry is always built from the metadata, so nothing from an earlier entry for
            // the same device carries over.
            string deviceId = device.DeviceId;
            DeviceManifestEntry newEntry = new DeviceManifestEntry(deviceId, device.CatalogId,
                device.GsrFWRevision.MajorRev, device.GsrFWRevision.MinorRev);
            newEntry.CCWRevision = device.CCWRevision;
            newEntry.GsrSWRevision = device.GsrSWRevision;
            
            // ReplaceOrAdd gets a predicate keyed only on device ID, together with the new entry.
            DevicesManifestEntries.ReplaceOrAdd((DeviceManifestEntry e) => e.DeviceId == deviceId, newEntry);
        }
        /// <summary>
        /// True when any stored entry ReferencesSameObjectAs the given one. ObjectStore uses this
        /// to decide whether an object's part must be deleted before it is created again.
        /// </summary>
        public bool EntryExists(IConfigObjectManifestEntry entry)
        {
            IConfigObjectManifestEntry found =
                ConfigObjectManifestEntries.FirstOrDefault(e => e.ReferencesSameObjectAs(entry));
            return found != null;
        }

        public void AddOrUpdateManifestEntry(IConfigObjectManifestEntry entry)
        {
            // The list holds the concrete type. The as cast gives null for any other
            // IConfigObjectManifestEntry implementation, while ObjectStore passes
            // ConfigObjectManifestEntry instances.
            ConfigObjectManifestEntries.ReplaceOrAdd(e => e.ReferencesSameObjectAs(entry), entry as ConfigObjectManifestEntry);
        }

        internal void RemoveManifestEntry(IConfigObjectManifestEntry entry)
        {
            // RemoveAll drops every matching entry, not just the first. With no match the list is
            // left unchanged.
            ConfigObjectManifestEntries.RemoveAll(e => e.ReferencesSameObjectAs(entry));
        } 

    }
}
