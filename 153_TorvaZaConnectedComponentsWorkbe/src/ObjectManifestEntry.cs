/*
 * Describes one stored object by controller ID, class ID, type, type version and instance ID, plus
 * its stream type and whether it is a CIP object. Its public members are what XmlSerializer writes
 * into the manifest: Type and TypeVersion are ignored for xml and backed by the TypeName and
 * typeVersion strings, which are turned back into objects on read. The internal constructors fill
 * an entry from a live object when ObjectStore writes it; the protected one serves
 * deserialization. ReferencesSameObjectAs defines the key that ObjectManifest and ObjectStore use
 * to find and replace entries.
 */
using System;
using System.IO.Packaging;
using System.Xml.Serialization;

using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Represents information about an object stored in an object store.  This class is in an
    /// xml serializable format since it is used to build an object manifest.
    /// </summary>
    public class ObjectManifestEntry : IObjectManifestEntry
    {
        /// <summary>
        /// Cache for the resolved Type; after deserialization it stays null until Type is first
        /// read.
        /// </summary>
        private Type type;
        /// <summary>
        /// Kept in step with the type field by the Type setter.
        /// </summary>
        public string TypeName;     // fully-qualified type name (System.Type.FullName)
        /// <summary>
        /// String form of TypeVersion, so the version survives xml serialization.
        /// </summary>
        public string typeVersion;

        /// <summary>
        /// Called by xml serializer only
        /// </summary>
        protected ObjectManifestEntry()
        {
            // Defaults to non-CIP; only the constructors that see a CIP object set it to true.
            this.IsCIPObject = false;
        }

        /// <summary>
        /// controllerID is not checked, so null marks a global object. An explicit typeVersion
        /// takes priority over the object's own type version, and with both null TypeVersion stays
        /// null. IsCIPObject follows the object's runtime type.
        /// </summary>
        internal ObjectManifestEntry(string controllerID, object obj,
            Guid classID, Version typeVersion, int instanceID)
            : this()
        {
            Utility.VerifyParamNotNull(obj, "obj");

            this.ControllerID = controllerID;
            this.ClassID = classID;
            this.Type = obj.GetType();
            // Starts null so that an object with no version at all is stored without one.
            this.TypeVersion = null;
            if (typeVersion != null)
            {
                this.TypeVersion = typeVersion;
            }
            else if (obj.GetTypeVersion() != null)
            {
                this.TypeVersion = obj.GetTypeVersion();
            }
            this.InstanceID = instanceID;
            this.IsCIPObject = obj is ICIPConfigObject;
        }

        /// <summary>
        /// CIP form: the class ID comes from GetGuid, the version from the object's type and the
        /// instance from CIPInstance, and controllerID must not be null.
        /// </summary>
        internal ObjectManifestEntry(string controllerID, ICIPConfigObject cipObj)
            : this()
        {
            Utility.VerifyParamNotNull(controllerID, "controllerID");
            Utility.VerifyParamNotNull(cipObj, "cipObj");

            this.ControllerID = controllerID;
            this.ClassID = cipObj.GetGuid();
            this.Type = cipObj.GetType();
            this.TypeVersion = cipObj.GetTypeVersion();
            this.InstanceID = cipObj.CIPInstance();
            this.IsCIPObject = true;
        }

        /// <summary>
        /// Gets and sets the controller ID.  A global controller uses a special controller
        /// ID string.  This field should not be null.
        /// </summary>
        public string ControllerID { get; set; }

        /// <summary>
        /// Gets and sets the class ID of this object.
        /// </summary>
        public Guid ClassID { get; set; }

        /// <summary>
        /// The System.Type of this object (read-only after it is set)
        /// </summary>
        [XmlIgnore]
        public Type Type
        {
            get
            {
                // Resolves lazily by name; if no loaded assembly has the type, null is returned
                // and the search is repeated on every later read.
                if (this.type == null && this.TypeName != null)
                    this.type = FindType(this.TypeName);
                return this.type;
            }
            // Private, so only the constructors set it, always from a live object's GetType, and
            // TypeName follows it.
            private set
            {
                this.type = value;
                this.TypeName = this.type.FullName;
            }
        }

        /// <summary>
        /// Provides the TypeVersion attribute version of the object type (in a serializable manner;
        /// read-only after it is set)
        /// </summary>
        [XmlIgnore]
        public Version TypeVersion
        {
            // A new Version is parsed on every read; Version's == compares values, which the
            // comparisons in ReferencesSameObjectAs and ObjectStore depend on.
            get { return (this.typeVersion == null) ? null : new Version(this.typeVersion); }
            // Stores the version text, for example "2.0", or null when there is no version.
            private set { this.typeVersion = value == null ? null : value.ToString(); }
        }

        /// <summary>
        /// Gets and sets the instance ID of the object.  If there is no instance ID this value
        /// should be -1.
        /// </summary>
        public int InstanceID { get; set; }

        /// <summary>
        /// Returns a MIME type representing the format of the stream that the object is stored in.
        /// </summary>
        public string StreamType { get; set; }

        /// <summary>
        /// Returns a bool indicating whether the object was a CIP object and thus created by
        /// DCS directly.
        /// </summary>
        public bool IsCIPObject { get; set; }

        /// <summary>
        /// Returns whether this entry and otherEntry reference the same object in the object store
        /// (i.e. same controller, same class, same type version, same instance).
        /// </summary>
        /// <param name="otherEntry">Entry to compare against</param>
        public bool ReferencesSameObjectAs(IObjectManifestEntry otherEntry)
        {
            Utility.VerifyParamNotNull(otherEntry, "otherEntry");

            // Entries match when all four keys are equal, e.g. controller "C1", the same class
            // GUID, version 2.0 and instance 3 on both; type name, stream type and IsCIPObject are
            // not compared.
            return this.ControllerID == otherEntry.ControllerID &&
                    this.ClassID == otherEntry.ClassID &&
                    this.TypeVersion == otherEntry.TypeVersion &&
                    this.InstanceID == otherEntry.InstanceID;
        }

        /// <summary>
        /// Scans assemblies in the order the app domain returns them and takes the first match;
        /// GetType with false returns null instead of throwing when absent.
        /// </summary>
        private static Type FindType(string typeName)
        {
            Type type = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = asm.GetType(typeName, false);
                if (type != null)
                {
                    break;
                }
            }
            return type;
        }
    }
}
