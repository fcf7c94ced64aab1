using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;

using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Represents an object store - an OPC Core Complaint Package (OCCP).  The class supplies methods
    /// to read and write objects from/to the store.
    /// </summary>
    public class ObjectStore : IObjectStore, IDisposable
    {
        bool disposed;

        /// <summary>
        /// Closes the store (if open).
        /// </summary>
        ~ObjectStore()
        {
            // Finalizer is only called if the user does not close the store using the OpenFile/Close
            // or OpenFile/Dispose pattern - we don't bother to call Dispose on managed objects
            // since those will be called by the GC.
            this.Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (!this.disposed)
            {
                if (disposeManagedResources)
                    this.Close();
                this.disposed = true;
            }
        }

        // File info of the opened file
        private FileInfo FileInfo { get; set; }
        public bool IsOpen
        {
            get { return !disposed && this.FileInfo != null; }
        }

        const string versionPrefix = "CCW ObjectManifest version ";
        static readonly Uri manifestUri = PackUriHelper.CreatePartUri(new Uri("Manifest.xml", UriKind.Relative));

        static readonly XmlSerializer manifestSerializer = new XmlSerializer(typeof(ObjectManifest));

        // the open package object
        Package package;

        /// <summary>
        /// Gets the open package object or creates one if needed
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Package Package
        {
            get
            {
                if (this.package == null)
                    this.package = Package.Open(this.FileInfo.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                return this.package;
            }
        }

        private bool IsPackageOpen
        {
            get { return !this.disposed && this.package != null; }
        }

        // contents of the manifest
        ObjectManifest manifest;

        /// <summary>
        /// Gets the manifest for the opened object store.  This manifest is loaded the first time it is
        /// requested using LoadManifest.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectManifest Manifest
        {
            get
            {
                if (this.manifest == null)
                    this.LoadManifest();
                return this.manifest;
            }
            private set
            {
                this.manifest = value;
            }
        }

        /// <summary>
        /// Creates the manifest part in the opened object store package.  If the part exists
        /// already, it is replaced.
        /// </summary>
        private void CreateOrUpdateManifestPart()
        {
            if (this.Package.PartExists(manifestUri))
                this.Package.DeletePart(manifestUri);
            PackagePart manifestPart = this.Package.CreatePart(manifestUri, "text/xml");
            manifestSerializer.Serialize(manifestPart.GetStream(), this.Manifest);
            this.Package.PackageProperties.Version = versionPrefix + this.Manifest.GetTypeVersion().ToString();
            this.Package.Flush();
        }

        /// <summary>
        /// Loads the manifest from an opened object store package.  A ApplicationException is thrown if the
        /// manifest part is not found or there is a problem during deserializing the manifest.
        /// </summary>
        private void LoadManifest()
        {
            Version version = null;
            bool isNewFile = this.FileInfo.Exists;
            if (isNewFile)
            {
                string versionString = this.Package.PackageProperties.Version;
                if (string.IsNullOrEmpty(versionString) || !versionString.StartsWith(versionPrefix))
                    throw new ApplicationException("Package version did not have the correct prefix.");
                version = new Version(versionString.Substring(versionPrefix.Length));
            }

            if (version != null)
            {
                if (!ObjectManifest.IsCompatibleTypeVersion(version))
                {
                    var exc = new CCWTypeVersionException(typeof(ObjectManifest), version, CCWTypeVersionException.GUID_Manifest);
                    throw exc;
                }

                if (!Package.PartExists(manifestUri))
                {
                    throw new ApplicationException("Could not find the object manifest.");
                }
                PackagePart part = Package.GetPart(manifestUri);
                this.Manifest = manifestSerializer.Deserialize(part.GetStream()) as ObjectManifest;

                // verify versions we need in the manifest
                foreach (var entry in this.Manifest.AllObjects)
                {
                    if (entry.Type.GetVersion() < entry.TypeVersion)
                    {
                        var exc = new CCWTypeVersionException(entry.Type, entry.TypeVersion, entry.ClassID);
                        throw exc;
                    }
                }
            }
            else
            {
                this.Manifest = new ObjectManifest();
            }
        }

        #region IObjectStore Members

        /// <summary>
        /// Opens a file for IObjectStore operations and returns the store.
        /// </summary>
        public static IObjectStore Open(string path)
        {
            return new ObjectStore(path, false);
        }

        /// <summary>
        /// Opens a file for IObjectStore operations and returns the store.  Additionally it will
        /// attempt to delete any existing files if deleteExisting is true.
        /// </summary>
        public static IObjectStore Open(string path, bool deleteExisting)
        {
            return new ObjectStore(path, deleteExisting);
        }

        protected ObjectStore(string path, bool deleteExisting)
        {
            Utility.VerifyParamNotNullOrEmpty(path, "path");

            this.FileInfo = new FileInfo(path);

            if (deleteExisting && this.FileInfo.Exists)
            {
                this.FileInfo.Delete();
                this.FileInfo = new FileInfo(this.FileInfo.FullName);
            }
        }

        /// <summary>
        /// If the object store file is open, this method retrieves details on the controller
        /// from the manifest.
        /// </summary>
        /// <param name="controllerID">The controller ID to read.</param>
        /// <returns>The requested controller</returns>
        public IControllerManifestEntry GetController(string controllerID)
        {
            VerifyIsOpen();

            IControllerManifestEntry controller = null;

            if (IsPackageOpen || this.FileInfo.Exists)
                controller = this.Manifest.GetController(controllerID);

            return controller;
        }

        /// <summary>
        /// Writes controller data to the object store.  It will be either set up or overwritten
        /// depends on the controller's existence.
        /// </summary>
        public void Write(string controllerID, string catalogNumber,
                          int firmwareMajorRevision, int firmwareMinorRevision)
        {
            VerifyIsOpen();

            this.Manifest.AddOrModifyController(controllerID, catalogNumber,
                                                firmwareMajorRevision, firmwareMinorRevision);

            // write the manifest part at the end
            CreateOrUpdateManifestPart();
        }

        /// <summary>
        /// Deletes a controller from the object store package.
        /// </summary>
        public bool Remove(string controllerID)
        {
            VerifyIsOpen();

            bool removed = false;

            var controller = this.Manifest.GetController(controllerID);
            return removed;
        }

        /// <summary>
        /// Writes an object for a controller.
        /// </summary>
        public void Write(string controllerID, Guid classID, Version typeVersion, int instanceID,
            string streamType, object obj)
        {
            VerifyIsOpen();

            // if not a controller-specific object, controllerID should be null or the empty string
            if (!string.IsNullOrEmpty(controllerID))
                this.VerifyControllerExists(controllerID);

            var entry = new ObjectManifestEntry(controllerID, obj, classID,
                                        typeVersion, instanceID);
            entry.StreamType = string.IsNullOrEmpty(streamType) ? "application/octet-stream" : streamType;
            SerializeToPart(obj, entry);
        }

        /// <summary>
        /// Writes all objects for a controller to the object store.
        /// </summary>
        public void Write(string controllerID, params ICIPConfigObject[] objects)
        {
            VerifyIsOpen();
            Utility.VerifyParamNotNull(controllerID, "controllerID");
            Utility.VerifyParamNotNull(objects, "objects");

            this.VerifyControllerExists(controllerID);

            foreach (var cipObj in objects)
            {
                var entry = new ObjectManifestEntry(controllerID, cipObj);
                entry.StreamType = "text/xml";
                if (cipObj.GetType().IsSerializable)
                    SerializeToPart(cipObj, entry);
            }
        }

        /// <summary>
        /// Serializes the specified object to the object store im accordance with the entry.
        /// </summary>
        private void SerializeToPart(object obj, ObjectManifestEntry entry)
        {
            if (this.Manifest.EntryExists(entry))
            {
                this.Package.DeletePart(entry.URI());
            }
            var part = this.Package.CreatePart(entry.URI(), entry.StreamType);
            switch (entry.StreamType)
            {
                case "application/octet-stream":
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    binFormatter.Serialize(part.GetStream(), obj);
                    break;
                case "text/xml":
                    var configObj = obj as ICIPConfigObject;
                    if (configObj != null)
                        configObj.PreXmlSerialization();

                    var xmlFormatter = new XmlSerializer(entry.Type);
                    xmlFormatter.Serialize(part.GetStream(), obj);
                    break;
                default:
                    throw new ApplicationException("Unsupported stream type '" + entry.StreamType + "'.");
            }

            Manifest.AddOrUpdateManifestEntry(entry);
            this.CreateOrUpdateManifestPart();
        }

        /// <summary>
        /// Reads the data from the specified manifest entry.
        /// </summary>
        /// <param name="entry">The manifest entry</param>
        /// <returns>The object stored in the entry or null if no such object</returns>
        public object Read(IObjectManifestEntry entry)
        {
            object obj = null;
            VerifyIsOpen();
            Utility.VerifyParamNotNull(entry, "entry");

            if (this.IsPackageOpen)
            {
                var part = this.Package.GetPart(entry.URI());
                switch (entry.StreamType)
                {
                    case "application/octet-stream":
                        var binFormatter = new BinaryFormatter(new CcwSurrogateSelector(),
                                 new StreamingContext(StreamingContextStates.All));
                        binFormatter.Binder = new ObjectStoreBinder();
                        obj = binFormatter.Deserialize(part.GetStream());
                        break;
                    case "text/xml":
                        var xmlFormatter = new XmlSerializer(entry.Type);
                        var settings = new XmlReaderSettings();
                        settings.CheckCharacters = false;
                        using (var reader = XmlReader.Create(part.GetStream(), settings))
                        {
                            obj = xmlFormatter.Deserialize(reader);
                        }
                        var configObj = obj as ICIPConfigObject;
                        if (configObj != null)
                            configObj.PostXmlDeserialization();
                        break;
                    default:
                        throw new ApplicationException("Unsupported stream type '" + entry.StreamType + "'.");
                }
            }
            return obj;
        }

        /// <summary>
        /// Reads objects for a specified controller.
        /// </summary>
        public IEnumerable<object> Read(string controllerID)
        {
            foreach (var entry in this.Manifest.AllObjects.Where(e => e.ControllerID == controllerID))
                yield return this.Read(entry);
        }

        /// <summary>
        /// Reads objects for a specified controller.
        /// </summary>
        public IEnumerable<object> Read(string controllerID, bool includeCIPObjects, bool includeNonCIPObjects)
        {
            foreach (object obj in this.Read(controllerID))
            {
                bool isCIP = obj is ICIPConfigObject;
                if ((includeCIPObjects && isCIP) || (includeNonCIPObjects && !isCIP))
                    yield return obj;
            }
        }

        /// <summary>
        /// Reads a specified object.
        /// </summary>
        public object Read(string controllerID, Guid classID, Version typeVersion, int instanceID)
        {
            VerifyIsOpen();

            object obj = null;
            var entry =
                 this.Manifest.AllObjects.FirstOrDefault(
                   e => e.ControllerID == controllerID &&
                   e.ClassID == classID &&
                   e.TypeVersion == typeVersion &&
                   e.InstanceID == instanceID);
            if (entry != null)
                obj = this.Read(entry);
            return obj;
        }

        /// <summary>
        /// Reads a specified object.
        /// </summary>
        public object Read(string controllerID, Type type, Version typeVersion, int instanceID)
        {
            VerifyIsOpen();

            object obj = null;
            var entry =
                 Manifest.AllObjects.FirstOrDefault(
                   e => e.ControllerID == controllerID &&
                   e.Type == type &&
                   e.TypeVersion == typeVersion &&
                   e.InstanceID == instanceID);
            if (entry != null)
                obj = this.Read(entry);
            return obj;
        }

        /// <summary>
        /// Reads a specified object.
        /// </summary>
        public T Read<T>(string controllerID, Version typeVersion, int instanceID)
        {
            return (T)this.Read(controllerID, typeof(T), typeVersion, instanceID);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Closes the currently opened object store package.
        /// </summary>
        public void Close()
        {
            if (IsOpen)
            {
                if (package != null)
                {
                    this.package.Flush();
                    this.package.Close();
                }
                package = null;
                this.FileInfo = null;
            }
        }

        /// <summary>
        /// Checks that the class is not disposed and that a file is open.  Throws an
        /// ObjectDisposedException if it does.
        /// </summary>
        private void VerifyIsOpen()
        {
            if (!this.IsOpen)
                throw new ObjectDisposedException(string.Format("Tried to write to a closed {0} instance.",
                    this.GetType().Name));
        }

        /// <summary>
        /// Verifies that the specified controller exists
        /// </summary>
        private void VerifyControllerExists(string controllerID)
        {
            if (this.Manifest.GetController(controllerID) == null)
                throw new InvalidOperationException(
                    string.Format("No controller named '{0}' exists in the store.", controllerID));
        }

        /// <summary>
        /// Restricts the types read from an octet-stream part to the ones the program writes there:
        /// the serializable types of this assembly and of the program's assemblies built on it, the
        /// plain core library values and generic collections they hold, and the delegate holders
        /// that CcwSurrogateSelector rebinds.  Any other type makes deserialization throw.
        /// </summary>
        private sealed class ObjectStoreBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                    return type;
                throw new SerializationException("Unexpected type in object store: " + typeName);
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.Assembly == typeof(object).Assembly)
                {
                    if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                        type == typeof(Guid) || type == typeof(DateTime) || type == typeof(TimeSpan) ||
                        type == typeof(Version))
                        return true;
                    if ((type.Namespace == "System.Collections.Generic" &&
                         (type.Name == "List`1" || type.Name == "Dictionary`2" || type.Name == "KeyValuePair`2" ||
                          type.Name.Contains("EqualityComparer"))) || type.IsSubclassOf(typeof(Delegate)))
                        return type.GetGenericArguments().All(IsAllowed);
                    return type.FullName == "System.DelegateSerializationHolder" ||
                           type.FullName == "System.DelegateSerializationHolder+DelegateEntry" ||
                           type.FullName == "System.Reflection.MemberInfoSerializationHolder";
                }
                var storeAssembly = typeof(ObjectStore).Assembly;
                return type.IsSerializable &&
                       (type.Assembly == storeAssembly ||
                        type.Assembly.GetReferencedAssemblies().Any(a => a.Name == storeAssembly.GetName().Name)) &&
                       type.GetGenericArguments().All(IsAllowed);
            }
        }

        #endregion
    }
}
