using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Xml.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Logger;

namespace NORSAREX.Device.DataManager.ProjectFileStore
{
    /// <summary>
    /// Represents the data store for the light curtain device files.
    /// </summary>
    public class ObjectStore : IObjectStore
    {
        private static readonly Uri ManifestUri = PackUriHelper.CreatePartUri(new Uri("Manifest.xml", UriKind.Relative));
        private static readonly XmlSerializer ManifestSerializer = new XmlSerializer(typeof (DeviceManifest));

        private readonly string persistenceFileName_;

        #region Fields

        private Package package_;
        private bool disposed_;
        private IObjectManifest manifest_;

        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Creates object store instance for a given file.
        /// </summary>
        /// <param name="fileName">Light curtain Persistence file name.</param>
        /// <param name="deleteExisting">Delete/recreate light curtain device files if <c>true</c>.</param>
        public ObjectStore(string fileName, bool deleteExisting)
        {
            persistenceFileName_ = fileName;
            CreatePersistenceFileInfo(deleteExisting);
            PersistFile = new FileInfo(persistenceFileName_);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ObjectStore()
        {
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>Gets/sets the manifest.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IObjectManifest Manifest
        {
            get
            {
                if (manifest_ == null)
                {
                    LoadManifest();
                }

                return manifest_;
            }

            set
            {
                manifest_ = value;
            }
        }

        /// <summary>
        /// Says if the device files are open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return !disposed_ && PersistFile != null;
            }
        }

        /// <summary>Gets/sets the package.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Package Package {
            get {
                return package_ ?? (package_ = Package.Open(PersistFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite));
            }

            set
            {
                package_ = value;
            }
        }

        /// <summary>
        /// Gets/sets the path of the light curtain device file.
        /// </summary>
        protected FileInfo PersistFile
        {
            get;
            set;
        }

        /// <summary>
        /// Says if the package is open.
        /// </summary>
        private bool IsPackageOpen
        {
            get
            {
                return !disposed_ && package_ != null;
            }
        }

        #endregion

        #region Methods

        /// <summary>Closes an open package file.</summary>
        public void Close()
        {
            if (!IsOpen)
            {
                return;
            }

            if (package_ != null)
            {
                package_.Flush();
                package_.Close();
            }

            Package = null;
            PersistFile = null;

        }

        /// <summary>Dispose method of interface IDisposable.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Writes the given device config to file.
        /// </summary>
        /// <param name="deviceData">Light Curtain device data to write.</param>
        public void Write(IDeviceData deviceData)
        {
            if (deviceData == null)
            {
                throw new LcException(ToString(), "Failed to save solution.");
            }
            WriteDeviceData(deviceData);
            UpdateManifest();
        }

        /// <summary>
        /// Reads from light curtain device file.
        /// </summary>
        /// <param name="deviceId">Device Id.</param>
        /// <returns>Device data extracted from light curtain device file.</returns>
        public IDeviceData Read(int deviceId)
        {
            IDeviceData retVal;
            
            var deviceData = ReadDevice(deviceId) as DeviceData;
            if (deviceData == null)
            {
                throw new LcException(ToString(),string.Format(CultureInfo.InvariantCulture, "Cannot load Light Curtain Persistence file: {0}.", persistenceFileName_));
            }
            var confiselmeBex = ReadConfiselmeBex();
            if (confiselmeBex == null)
            {
                throw new LcException(ToString(), string.Format(CultureInfo.InvariantCulture, "No configuration objects found in Persistence file: {0}.", persistenceFileName_));
            }
            foreach (IConfigObject configObject in confiselmeBex)
            {
                deviceData.DeviceConfiguration.AddConfigObject(configObject);
            }
            retVal = deviceData;

            return retVal;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Virtual method to cleanup any managed resources. To be overridden in derived classes.
        /// </summary>
        /// <param name="disposeManagedResources">True if it is requested to cleanup managed resources.</param>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (disposed_)
            {
                return;
            }
            if (disposeManagedResources)
            {
                Close();
            }
            disposed_ = true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the device file's manifest.
        /// </summary>
        private void LoadManifest()
        {
            Version storeVersion = null;
            if (PersistFile.Exists)
            {
                var version = Package.PackageProperties.Version;
                if (string.IsNullOrEmpty(version) || !version.StartsWith("Lc DeviceManifest version ", StringComparison.Ordinal))
                {
                    throw new LcException(ToString(), "Package version did not have the correct prefix.");
                }
                storeVersion = new Version(version.Substring("Lc DeviceManifest version ".Length));
            }

            if (storeVersion != null)
            {
                if (!Package.PartExists(ManifestUri))
                {
                    throw new LcException(ToString(), "Could not find the object manifest.");
                }
                var manifestPart = Package.GetPart(ManifestUri);
                Manifest = ManifestSerializer.Deserialize(manifestPart.GetStream()) as DeviceManifest;
            }
            else
            {
                Manifest = new DeviceManifest();
            }
        }

        /// <summary>
        /// Serializes an object to a Package part with the given URI.
        /// </summary>
        /// <param name="obj">Object to be serialized.</param>
        /// <param name="entry">Entry to create a part from.</param>
        /// <param name="catalogName">The given device's catalog name.</param>
        /// <param name="deviceCode">The given device's product code.</param>
        /// <param name="firmwareRevision">The firmware revision of the given device.</param>
        /// <exception cref="ArgumentNullException"><paramref name="entry"/> <c>null</c>.</exception>
        /// <exception cref="LcException"><paramref name="entry"/> has unexpected stream type.</exception>
        private void SerializeToPart(IConfigObject obj, IConfigObjectManifestEntry entry, string catalogName, ushort deviceCode, MajorMinorRevision firmwareRevision)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            if (Manifest.EntryExists(entry))
            {
                Package.DeletePart(entry.Uri);
            }

            var part = Package.CreatePart(entry.Uri, entry.StreamType);
            switch (entry.StreamType)
            {
                case "application/octet-stream":
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    var helper = new SerializerHelper(obj, catalogName, deviceCode, firmwareRevision);
                    if (part != null)
                    {
                        formatter.Serialize(part.GetStream(), helper);
                    }
                    break;
                default:
                    throw new LcException(ToString(),
                        string.Format(CultureInfo.InvariantCulture, "Unsupported stream type '{0}'.", entry.StreamType));
            }
            Manifest.AddOrUpdateManifestEntry(entry);
        }

        /// <summary>
        /// Asserts the light curtain Persistence file is open.
        /// </summary>
        /// <exception cref="LcException">Device file is not open.</exception>
        private void VerifyIsOpen()
        {
            if (!IsOpen)
            {
                throw new LcException(ToString(),
                    string.Format(CultureInfo.InvariantCulture, "Tried to write to a closed {0} instance.", GetType().Name));
            }
        }

        /// <summary>
        /// Updates the device manifest.
        /// </summary>
        private void UpdateManifest()
        {
            if (Package.PartExists(ManifestUri))
            {
                Package.DeletePart(ManifestUri);
            }
            var manifestPart = Package.CreatePart(ManifestUri, "text/xml");
            if (manifestPart != null)
            {
                ManifestSerializer.Serialize(manifestPart.GetStream(), Manifest);
            }
            Package.PackageProperties.Version = "Lc DeviceManifest version 1.0";
            Package.Flush();
        }

        /// <summary>
        /// Reads the device configuration.
        /// </summary>
        /// <param name="entry">The given config object manifest</param>
        /// <returns>Device configuration.</returns>
        /// <exception cref="LcException">Device configuration is null objects cannot be found in the manifest entry.</exception>
        private IConfigObject Read(IConfigObjectManifestEntry entry)
        {
            VerifyIsOpen();
            IConfigObject retVal = null;
            if (IsPackageOpen)
            {
                if (!Package.PartExists(entry.Uri))
                {
                    throw new LcException(ToString(), string.Format(CultureInfo.InvariantCulture, "The configuration object {0} of the manifest is not in the file.", entry.Uri));
                }
                var part = Package.GetPart(entry.Uri);
                switch (entry.StreamType)
                {
                    case "application/octet-stream":
                        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ProjectFileBinder() };
                        var obj = formatter.Deserialize(part.GetStream());
                        var helper = obj as SerializerHelper;
                        if (helper == null)
                        {
                            throw new LcException(ToString(), String.Format(CultureInfo.InvariantCulture, "Unsupported object type '{0}'", obj.GetType()));
                        }
                        retVal = helper.ConfigObj;
                        break;
                    default:
                    throw new LcException(ToString(),
                        string.Format(CultureInfo.InvariantCulture, "Unsupported stream type '{0}'.", entry.StreamType));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Writes the device configuration, assumes that the data store is open.
        /// </summary>
        /// <param name="deviceData">The given device's data.</param>
        /// <exception cref="LcException">Data store is closed.</exception>
        private void WriteDeviceData(IDeviceData deviceData)
        {
            VerifyIsOpen();
            Manifest.AddOrReplaceDevice(deviceData);
            WriteConfiguration(deviceData.DeviceConfiguration, deviceData.CatalogName, deviceData.ProductCode, deviceData.FirmwareRevision);
        }

        /// <summary>
        /// Wrties the light device configuration file.
        /// </summary>
        /// <param name="deviceConfig">The given device's configuration</param>
        /// <param name="catalogName">The given device's catalog name.</param>
        /// <param name="deviceCode">The given device's product code.</param>
        /// <param name="firmwareRevision">The firmware revision of the given device.</param>
        /// <exception cref="LcException">Device configuration is not serializable.</exception>
        private void WriteConfiguration(IDeviceConfiguration deviceConfig, string catalogName, ushort deviceCode, MajorMinorRevision firmwareRevision)
        {
            foreach (IConfigObject config in deviceConfig)
            {
                var entry = new ConfigObjectManifestEntry(config)
                {
                    StreamType = "application/octet-stream",
                };
                if (!config.GetType().IsSerializable)
                {

                    continue;
                }
                SerializeToPart(config, entry, catalogName, deviceCode, firmwareRevision);
            }
        }

        /// <summary>
        /// Reads the light curtain device.
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>Device instance loaded from persistence files.</returns>
        /// <exception cref="LcException">Device cannot be created from persistence files.</exception>
        private IDeviceData ReadDevice(int deviceId)
        {
            var retVal = new DeviceData(deviceId, Manifest.Device.CatalogNumber,Convert.ToUInt16(Manifest.Device.ProductCode), Manifest.Device.LcFwRevision, Manifest.Device.LcSwRevision);
            retVal.InitDataModel(true);
            return retVal;
        }

        /// <summary>
        /// Reads the light curtain device configuration.
        /// </summary>
        /// <returns>Enumeration of light curtain device configuration</returns>
        /// <exception cref="LcException">Device cannot be created from persistence files.</exception>
        private IEnumerable<IConfigObject> ReadConfiselmeBex()
        {
            var list = new List<IConfigObject>();
            foreach (var entry in Manifest.ConfigObjectManifestEntries)
            {
                var obj = Read(entry);
                if (obj != null)
                {
                    list.Add(obj);
                }
            }

            return list;
        }

        /// <summary>
        /// Creates the Light Curtain file.
        /// </summary>
        /// <param name="deleteExisting">Delete/recreate device files if <c>true</c>.</param>
        /// <exception cref="LcException">Device files cannot be created.</exception>
        private void CreatePersistenceFileInfo(bool deleteExisting)
        {
            try
            {
                if (File.Exists(persistenceFileName_))
                { 
                    if (deleteExisting)
                    {
                        File.Delete(persistenceFileName_);
                    }
                }
            }
            catch (Exception)
            {
                throw new LcException(ToString(), "Failed to open Light Curtain device files.");
            }
        }
                
        /// <summary>
        /// Restricts the types read from a config object part to the one SerializeToPart writes: a
        /// SerializerHelper, whose values (strings, the config object's revisions and packet) are
        /// primitives and byte arrays that need no binding.  Any other type stops deserialisation.
        /// </summary>
        private sealed class ProjectFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(SerializerHelper).FullName)
                {
                    return typeof(SerializerHelper);
                }
                throw new System.Runtime.Serialization.SerializationException(string.Format(CultureInfo.InvariantCulture, "Unexpected type in Light Curtain Persistence file: {0}", typeName));
            }
        }

        #endregion

    }
}
