using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO.Packaging;
using System.Xml.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.DataManager.ProjectFileStore
{
    /// <summary>
    /// ConfigObjectManifestEntry stores the object's information, like class code, instance ID, revision, uri and file flag.
    /// </summary>
    public class ConfigObjectManifestEntry : IConfigObjectManifestEntry
    {
        public ConfigObjectManifestEntry(IConfigObject configObject)
        {
            if (configObject == null) throw new ArgumentNullException("configObject");
            
            ClassCode  = configObject.ClassCode;
            InstanceId = configObject.InstanceId;
            IsCIPFile  = configObject is ICIPFile;
            // The revision is stored in its tile format, and that string is part of both equality
            // and the part URI.
            Revision   = new MajorMinorRevision(configObject.MajorRev, configObject.MinorRev).TileFormat();
        }

        ConfigObjectManifestEntry() { }

        #region IConfigObjectManifestEntry

        public int ClassCode { get; set; }

        public int InstanceId { get; set; }

        public bool IsCIPFile { get; set; }

        public string Revision { get; set; }

        public string StreamType { get; set; }

        [XmlIgnore]
        public Uri Uri
        {
            get
            {
                string uriPath = string.Format(CultureInfo.InvariantCulture,
                                                 "{0}\\{1}\\{2}",
                                                 ClassCode,
                                                 InstanceId,
                                                 Revision);

                // Yields a package part URI built from class code, instance ID and revision, so
                // two entries that are equal under EntryIsEqual map to the same part.
                Uri uri = PackUriHelper.CreatePartUri(new Uri(uriPath, UriKind.Relative));

                return uri;
            }
        }

        /// <summary>
        /// IsCIPFile and StreamType do not take part in equality; only class code, instance ID and
        /// revision count.
        /// </summary>
        public bool EntryIsEqual(IConfigObjectManifestEntry otherEntry)
        {
            if (otherEntry == null) return false;

            if (ReferenceEquals(this, otherEntry)) return true;

            return ClassCode == otherEntry.ClassCode &&
                   Revision == otherEntry.Revision &&
                   InstanceId == otherEntry.InstanceId;
        }

        #endregion
    }

    /// <summary>
    /// DeviceManifestEntry stores the device's information, like device type, catalog name, revision, CCW revision, LCSW revision and LC FW revision.
    /// </summary>
    public class DeviceManifestEntry : IDeviceManifestEntry
    {
        #region IDeviceManifestEntry
        public DeviceManifestEntry() { }

        /// <summary>
        /// Device catalog name.
        /// </summary>
        public string CatalogNumber { get; set; }

        /// <summary>
        /// Device product code.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// The device type, e.g. Scanner, VFD.
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// The revision types are skipped by XML serialisation and stored through the matching
        /// string properties instead; each get parses the string again.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// CCW revision.
        /// </summary>
        public MajorMinorRevision CCWRevision
        {
            get { return new MajorMinorRevision(CCWVersion); }
            set { CCWVersion = value.ToString(); }
        }

        [XmlIgnore]
        /// <summary>
        /// LC firmware revision. This is LC mod's firmware revision, not hardware revision. For 449 there is no LCM firmware but 
        /// a LC FW revision based on LC board revision.
        /// </summary>
        public MajorMinorRevision LcFwRevision 
        {
            get { return new MajorMinorRevision(LcFwVersion); }
            set { LcFwVersion = value.ToString(); }
        }

        [XmlIgnore]
        /// <summary>
        /// LC software revision. Needed for case when we make changes in LC SW and not in LCM firmware.
        /// </summary>
        public MajorMinorRevision LcSwRevision
        {
            get { return new MajorMinorRevision(LcSwVersion); }
            set { LcSwVersion = value.ToString(); }
        }

        /// <summary>
        /// This is to serialize LcFwRevision.
        /// </summary>
        public string LcFwVersion { get; set; }

        /// <summary>
        /// This is to serialize CCWRevision.
        /// </summary>
        public string CCWVersion { get; set; }

        /// <summary>
        /// This is to serialize LcSwRevision.
        /// </summary>
        public string LcSwVersion { get; set; }
        #endregion
    }

    /// <summary>
    /// Through the manifest, we know what config objects are in the project file, what revision they have and what their
    /// url and path is.
    /// </summary>
    [XmlRoot("DeviceManifest")]
    public class DeviceManifest : IObjectManifest
    {
        #region Construction
        public DeviceManifest() { }

        #endregion Construction

        #region Serialized Properties

        /// <summary>
        /// Contains the device instance's information, like type, Catalog name, LCSW version, LC FW version and CCW version.
        /// </summary>
        [XmlElement(Order=1)]
        public DeviceManifestEntry DevicesManifestEntry { get; set; }

        private List<ConfigObjectManifestEntry> configObjectManifestEntryList_ = new List<ConfigObjectManifestEntry>();

        /// <summary>
        /// Logical representation of config objects contained on the list, a concrete Config model, 
        /// this list ONLY contains configuration objects.
        /// </summary>
        [XmlArrayItem("ConfigObjectManifestEntry")]
        [XmlArray("ConfigObjectManifestEntryList", Order = 2)]
        public List<ConfigObjectManifestEntry> ConfigObjectManifestEntryList
        {
            get { return configObjectManifestEntryList_; }
            private set { configObjectManifestEntryList_ = value; }
        }

        #endregion Serialized Properties

        #region IObjectManifest

        public IEnumerable<IConfigObjectManifestEntry> ConfigObjectManifestEntries
        {
            get { return ConfigObjectManifestEntryList; }
        }

        /// <summary>
        /// Despite the name this returns the non-file entries, the complement of CIPFileManifests.
        /// </summary>
        public IEnumerable<IConfigObjectManifestEntry> CIPObjectManifest
        {
            get
            {
                return ConfigObjectManifestEntryList.Where(entry => entry.IsCIPFile == false);
            }
        }

        public IEnumerable<IConfigObjectManifestEntry> CIPFileManifests
        {
            get { return ConfigObjectManifestEntryList.Where(entry => entry.IsCIPFile == true); }
        }

        public IDeviceManifestEntry Device
        {
            get { return DevicesManifestEntry; }
        }

        public void AddOrReplaceDevice(IDeviceData device)
        {
            // A null device leaves the current device entry unchanged instead of clearing it.
            if (device == null) return;

            DevicesManifestEntry = new DeviceManifestEntry
                                   {
                                       CatalogNumber = device.CatalogName,
                                       ProductCode = device.ProductCode.ToString(),
                                       DeviceType = device.DeviceType,
                                       CCWRevision = new MajorMinorRevision(CCWRegUtilities.GetCCWProductVersion()),
                                       LcFwRevision = device.FirmwareRevision,
                                       LcSwRevision = new MajorMinorRevision(SoftwareConfig.LcSWVersion)
                                   };
        }

        public bool EntryExists(IConfigObjectManifestEntry entry)
        {
            var retVal = configObjectManifestEntryList_.FirstOrDefault(e => e.EntryIsEqual(entry));
            return retVal != null;
        }

        /// <summary>
        /// An entry that is not a ConfigObjectManifestEntry is passed on as null.
        /// </summary>
        public void AddOrUpdateManifestEntry(IConfigObjectManifestEntry entry)
        {
            // Find and Replace Entry
            configObjectManifestEntryList_.ReplaceOrAdd(e => e.EntryIsEqual(entry), entry as ConfigObjectManifestEntry);
        }

        /// <summary>
        /// Removes every matching entry, so duplicates are cleared too; nothing matching is a
        /// no-op.
        /// </summary>
        internal void RemoveManifestEntry(IConfigObjectManifestEntry entry)
        {
            configObjectManifestEntryList_.RemoveAll(e => e.EntryIsEqual(entry));
        }

        #endregion IObjectManifest
    }
}
