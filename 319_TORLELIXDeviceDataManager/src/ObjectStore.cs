/*
 * Keeps device metadata and configuration objects in a single OPC package file, with an XML
 * manifest part that records the devices and config object parts it holds. The package is opened
 * lazily on first use of Package, and the manifest is loaded lazily on first use of Manifest,
 * either from the existing file or as a new empty manifest. Each write updates the in-memory
 * manifest, then rewrites the whole manifest part and flushes, so the file's manifest matches
 * every part written so far. Reads rebuild device metadata through the device profile service, or
 * binary-deserialize config parts through a restricted binder. Close flushes and releases the
 * package and clears PersistFile, after which IsOpen is false.
 */
namespace TORLELIX.DeviceDataManager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Serialization;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Utility;

    /// <summary>
    /// A .NET object store in OPC format with embedded metadata manifest.
    /// </summary>
    public class ObjectStore : IObjectStore, IDisposable
    {
        /// <summary>
        /// Prefix of the package Version property; LoadManifest requires it on any existing file
        /// and parses the rest as a System.Version, e.g. the prefix followed by "1.0" gives version
        /// 1.0.
        /// </summary>
        private const string versionPrefix = "GSR ObjectManifest version ";

        /// <summary>
        /// Fixed part URI of the manifest; PackUriHelper normalizes it to "/Manifest.xml".
        /// </summary>
        private static readonly Uri manifestUri = PackUriHelper.CreatePartUri(new Uri("Manifest.xml", UriKind.Relative));
        /// <summary>
        /// One serializer shared by all instances, used both to load and to rewrite the manifest
        /// part; it is built for the concrete ObjectManifest type.
        /// </summary>
        private static readonly XmlSerializer manifestSerializer = new XmlSerializer(typeof(ObjectManifest));
        /// <summary>
        /// Backing field; null until the Package getter opens the file, and again after Close.
        /// </summary>
        private Package package;
        private IObjectManifest manifest;
        private bool disposed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Package Package
        {
            get
            {
                // OpenOrCreate means the first access creates an empty package file when none
                // exists.
                if (package == null)
                {
                    package = Package.Open(this.PersistFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
                return package;
            }
            set
            {
                package = value;
            }
        }

        private bool IsPackageOpen
        {
            // Unlike IsOpen, this is false until something has opened the package, and reading it
            // never opens the file.
            get { return !this.disposed && this.package != null; }
        }

        protected FileInfo PersistFile { get; set; }

        public IDeviceProfileManager DeviceProfileMgr
        {
            get
            {
                // Looked up from the global services provider on each access; the as-cast yields
                // null when what the provider returns is not an IDeviceProfileManager.
                return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager))) as IDeviceProfileManager;
            }
        }

        /// <summary>
        /// Only records the file; nothing is opened here. With deleteExisting the old file is
        /// removed, so the next Package access creates a fresh one.
        /// </summary>
        protected ObjectStore(string fileName, bool deleteExisting)
        {
            try
            {
                PersistFile = new FileInfo(fileName);

                if (deleteExisting && PersistFile.Exists)
                {
                    PersistFile.Delete();
                    // A fresh FileInfo rereads the file state, so Exists reports false afterwards
                    // and LoadManifest starts with an empty manifest.
                    PersistFile = new FileInfo(PersistFile.FullName);
                }
            }
            catch (ArgumentException)
            {
                throw;
            }
        }

        /// <summary>
        /// The finalizer passes false, so Close is not called from here and the package is not
        /// flushed.
        /// </summary>
        ~ObjectStore()
        {
            Dispose(false);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IObjectManifest Manifest
        {
            get
            {
                if (this.manifest == null)
                {
                    LoadManifest();
                }

                return this.manifest;
            }
            private set
            {
                this.manifest = value;
            }
        }

        /// <summary>
        /// An existing file must carry the version prefix and a manifest part, otherwise
        /// ApplicationException is thrown; a missing file gives an empty ObjectManifest. Reading
        /// PackageProperties opens the package through the Package getter.
        /// </summary>
        private void LoadManifest()
        {
            Version packageVersion = null;

            if (PersistFile.Exists)
            {
                string version = this.Package.PackageProperties.Version;

                if (string.IsNullOrEmpty(version) || !version.StartsWith(versionPrefix))
                {
                    throw new ApplicationException("Package version did not have the correct prefix.");
                }

                // The parsed value only marks the file as an object store; any version that parses
                // is accepted, and a suffix that is not a valid version string makes the Version
                // constructor throw.
                packageVersion = new Version(version.Substring(versionPrefix.Length));
            }

            if (packageVersion != null)
            {
                if (!this.Package.PartExists(ObjectStore.manifestUri))
                {
                    throw new ApplicationException("Could not find the object manifest.");
                }

                PackagePart part = this.Package.GetPart(ObjectStore.manifestUri);
                this.Manifest = ObjectStore.manifestSerializer.Deserialize(part.GetStream()) as ObjectManifest;
            }
            else
            {
                this.Manifest = new ObjectManifest();
            }
        }

        public bool IsOpen
        {
            // True from construction until Close or Dispose; it checks only that a file is
            // recorded, not that the package has been opened.
            get { return !disposed && (this.PersistFile != null); }
        }

        /// <summary>
        /// Adds or updates the device's manifest entry and persists the manifest immediately;
        /// throws InvalidOperationException after Close or Dispose.
        /// </summary>
        public void Write(IDeviceMetaData device)
        {
            VerifyIsOpen();
            Manifest.AddOrModifyDevice(device);
            CreateOrUpdateManifestPart();
        }

        /// <summary>
        /// Stores each config object of the device as its own binary part keyed by its manifest
        /// entry. Objects whose runtime type is not marked serializable are skipped and get no
        /// entry, and each stored object rewrites the manifest part once.
        /// </summary>
        public void Write(string deviceID, IDeviceConfiguration deviceConfig)
        {
            // Write the meta data to the package.
            foreach (IConfigObject obj in  deviceConfig)
            {
                ConfigObjectManifestEntry entry = new ConfigObjectManifestEntry(deviceID, obj);
                // This is the only stream type that SerializeToPart and Read handle; any other
                // value throws there.
                entry.StreamType = "application/octet-stream";

                if (obj.GetType().IsSerializable)
                {
                    SerializeToPart(obj, entry);
                }
            }
        }

        /// <summary>
        /// Removes any part already recorded for the same entry before creating it again, because
        /// CreatePart throws when the URI already exists.
        /// </summary>
        private void SerializeToPart(object obj, ConfigObjectManifestEntry entry)
        {
            if (this.Manifest.EntryExists(entry))
            {
                this.Package.DeletePart(entry.URI);
            }

            PackagePart part = this.Package.CreatePart(entry.URI, entry.StreamType);

            switch (entry.StreamType)
            {
                case "application/octet-stream":
                    BinaryFormatter bf = new BinaryFormatter();
                    // The object is wrapped in SerializerHelper, the type Read expects at the top
                    // of the stream and one that ObjectStoreBinder accepts.
                    SerializerHelper objHelper = new SerializerHelper(obj as IConfigObject);
                    bf.Serialize(part.GetStream(), objHelper);
                    break;
                default:
                    throw new ApplicationException(string.Format("Unsupported stream type '{0}'.", entry.StreamType));
            }

            // The entry is recorded only after the part is written, so a failed serialization
            // leaves it out of the manifest.
            this.Manifest.AddOrUpdateManifestEntry(entry);

            this.CreateOrUpdateManifestPart();
        }

        /// <summary>
        /// Linear search by exact, case-sensitive device ID; the metadata is rebuilt by the profile
        /// manager from catalog number, ID and firmware revision, and null is returned when no
        /// entry matches.
        /// </summary>
        public IDeviceMetaData Read(string deviceID)
        {
            foreach(IDeviceManifestEntry device in Manifest.Devices)
            {
                if(string.Compare(device.DeviceId, deviceID, StringComparison.Ordinal) == 0)
                {
                    MajorMinorRevision revision = new MajorMinorRevision(device.GsrFWRevision.MajorRev, device.GsrFWRevision.MinorRev);
                    IDeviceMetaData deviceMetaData = this.DeviceProfileMgr.CreateMetaData(device.CatalogNumber, device.DeviceId, revision);
                    return deviceMetaData;
                }
            }
            return null;
        }

        public List<IDeviceMetaData> ReadDevices()
        {
            List<IDeviceMetaData> deviceMetaDataList = new List<IDeviceMetaData>();
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                MajorMinorRevision revision = new MajorMinorRevision(device.GsrFWRevision.MajorRev, device.GsrFWRevision.MinorRev);
                IDeviceMetaData deviceMetaData = this.DeviceProfileMgr.CreateMetaData(device.CatalogNumber, device.DeviceId, revision);
                // Entries for which the profile manager returns null are left out, so the list can
                // be shorter than Manifest.Devices.
                if( deviceMetaData != null)
                {
                    deviceMetaDataList.Add(deviceMetaData);
                }
            }
            return deviceMetaDataList;
        }

        public List<MajorMinorRevision> ReadFWRevision()
        {
            List<MajorMinorRevision> fwRevision = new List<MajorMinorRevision>();
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                fwRevision.Add(device.GsrFWRevision);
            }
            return fwRevision;
        }

        /// <summary>
        /// Returns the CCW revision of the first entry whose ID matches, or null when none does.
        /// </summary>
        public MajorMinorRevision ReadCCWRevision(string deviceID)
        {
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                if (device.DeviceId.EqualsOrdinal(deviceID))
                {
                    return device.CCWRevision;
                }
            }
            return null;
        }

        public List<MajorMinorRevision> ReadCCWRevision()
        {
            List<MajorMinorRevision> ccwRevision = new List<MajorMinorRevision>();
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                // Null entries are skipped, so the list may hold fewer items than
                // Manifest.Devices; a null revision on a non-null entry is still added.
                if (device != null)
                    ccwRevision.Add(device.CCWRevision);
            }
            return ccwRevision;
        }

        public MajorMinorRevision ReadGsrSWRevision(string deviceID)
        {
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                if (device.DeviceId.EqualsOrdinal(deviceID))
                {
                    return device.GsrSWRevision;
                }
            }
            return null;
        }

        public List<MajorMinorRevision> ReadGsrSWRevision()
        {
            List<MajorMinorRevision> gsrSwRevision = new List<MajorMinorRevision>();
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                if (device != null)
                    gsrSwRevision.Add(device.GsrSWRevision);
            }
            return gsrSwRevision;
        }

        /// <summary>
        /// One catalog number per manifest device, in manifest order, duplicates included.
        /// </summary>
        public List<string> ReadCatalogId()
        {
            List<string> catalogNumber = new List<string>();
            foreach (IDeviceManifestEntry device in Manifest.Devices)
            {
                catalogNumber.Add(device.CatalogNumber);
            }
            return catalogNumber;
        }

        /// <summary>
        /// Each config entry of the device is read in turn, so a part that fails to deserialize
        /// throws out of the loop.
        /// </summary>
        public void ReadConfiselmeBex(string deviceID)
        {
            foreach (IConfigObjectManifestEntry currentEntry in this.Manifest.AllConfiselmeBex.Where(e => e.DeviceID.EqualsOrdinal(deviceID, true)))
            {
                this.Read(currentEntry);
            }
        }

        private object Read(IConfigObjectManifestEntry entry)
        {
            VerifyIsOpen();

            object obj = null;

            // When the package has not been opened yet, nothing is read and null is returned.
            if (IsPackageOpen)
            {
                PackagePart part = this.Package.GetPart(entry.URI);

                switch (entry.StreamType)
                {
                    case "application/octet-stream":
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            // The binder limits which types the stream may create; see
                            // ObjectStoreBinder.
                            bf.Binder = new ObjectStoreBinder();
                            obj = bf.Deserialize(part.GetStream());
                            SerializerHelper objHelper = obj as SerializerHelper;
                            // A stream whose top object is not a SerializerHelper is rejected with
                            // an exception.
                            if (objHelper == null)
                            {
                                throw new Exception(string.Format("Unsupported object type '{0}'", obj.GetType()));
                            }
                            obj = objHelper.ConfigObj;
                        }
                        break;
                    default:
                        throw new ApplicationException(string.Format("Unsupported stream type '{0}'.", entry.StreamType));
                }
            }
            return obj;
        }

        /// <summary>
        /// Flushes and closes the package only if it was actually opened, then clears PersistFile
        /// so that IsOpen turns false and VerifyIsOpen rejects later calls. A second call finds
        /// IsOpen false and does nothing.
        /// </summary>
        public void Close()
        {
            if (this.IsOpen)
            {
                if (this.package != null)
                {
                    this.package.Flush();
                    this.package.Close();
                }

                this.Package = null;
                this.PersistFile = null;
            }

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once, since disposed stays true afterwards; setting disposed also makes IsOpen and
        /// IsPackageOpen false even when Close was skipped.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (!this.disposed)
            {
                if (disposeManagedResources)
                {
                    this.Close();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Throws InvalidOperationException once the store is closed or disposed.
        /// </summary>
        private void VerifyIsOpen()
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(string.Format("Tried to write to a closed {0} instance.",
                    this.GetType().Name));
            }
        }

        

        /// <summary>
        /// The manifest part is deleted and recreated rather than overwritten, so it always holds
        /// the full current manifest. The Version property is then set to the prefix plus "1.0",
        /// which LoadManifest checks on the next open, and Flush writes the changes to the file.
        /// </summary>
        private void CreateOrUpdateManifestPart()
        {
            if (this.Package.PartExists(ObjectStore.manifestUri))
            {
                this.Package.DeletePart(ObjectStore.manifestUri);
            }

            PackagePart part = this.Package.CreatePart(ObjectStore.manifestUri, "text/xml");
            ObjectStore.manifestSerializer.Serialize(part.GetStream(), this.Manifest);

            this.Package.PackageProperties.Version = ObjectStore.versionPrefix + "1.0";
            this.Package.Flush();
        }

        /// <summary>
        /// Opens or creates the store at fileName, keeping any existing content.
        /// </summary>
        public static IObjectStore Open(string fileName)
        {
            return new ObjectStore(fileName, false);
        }

        /// <summary>
        /// With deleteExisting true, an existing file is deleted first and the store starts empty.
        /// </summary>
        public static IObjectStore Open(string fileName, bool deleteExisting)
        {
            return new ObjectStore(fileName, deleteExisting);
        }

        /// <summary>
        /// Restricts the types read from a config object part to the ones SerializeToPart writes: a
        /// SerializerHelper, and the enums that a safety config file adds to it.  Its other values
        /// (key, data type values and data blocks) are strings and byte arrays that need no binding.
        /// Any other type makes deserialization throw.
        /// </summary>
        private sealed class ObjectStoreBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Matches on the full type name only; the assembly name is ignored, so a type with the
            /// same full name from any assembly binds to the local type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(SerializerHelper).FullName)
                    return typeof(SerializerHelper);
                if (typeName == typeof(eProcessorType).FullName)
                    return typeof(eProcessorType);
                if (typeName == typeof(SafetyFileKind).FullName)
                    return typeof(SafetyFileKind);
                throw new System.Runtime.Serialization.SerializationException(string.Format("Unexpected type in object store: {0}", typeName));
            }
        }
    }
}
