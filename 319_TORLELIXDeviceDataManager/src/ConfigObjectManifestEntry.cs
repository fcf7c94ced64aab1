namespace TORLELIX.DeviceDataManager
{
    using System;
    using System.IO.Packaging;
    using System.Xml.Serialization;
    using TORLELIX.ModelInterface;

    /// <summary>
    /// A Class that represents a single entry in the Manifest file.  This class can be easily serialized with the DataContractSerializer or the XmlSerializer and
    /// written out to/read in from the actual Manifest.xml inside a single device entry.
    /// </summary>
    public class ConfigObjectManifestEntry : IConfigObjectManifestEntry
    {
        /// <summary>
        /// The device id
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// CIP Class Code for Object Definition
        /// </summary>
        public int ClassCode { get; set; }

        /// <summary>
        /// CIP Instance ID for Object Definition
        /// </summary>
        public int InstanceID { get; set; }

        /// <summary>
        /// If this object is tied to a CIP file
        /// </summary>
        public bool IsCipFile { get; set; }

        /// <summary>
        /// URI to the configuration object
        /// </summary>
        public Uri URI
        {
            get
            {
                // The path has the form DeviceID\ClassCode\InstanceID\Revision; for example device
                // "D1", class 5, instance 2 and revision 1.0 give D1\5\2\1.0 before conversion to
                // a part URI.
                string path = string.Format(@"{0}\{1}\{2}\{3}", DeviceID, ClassCode.ToString(), InstanceID.ToString(), Revision);
                Uri baseUri = new Uri(path, UriKind.Relative);
                // CreatePartUri needs a relative URI and adds a leading slash; a null Revision
                // leaves a trailing empty segment.
                return PackUriHelper.CreatePartUri(baseUri);
            }
        }

        /// <summary>
        /// Retrieves or Sets the partUri for this object (stream content type)
        /// </summary>
        public string StreamType { get; set; }

        /// <summary>
        /// The serializable revision
        /// </summary>
        public string revision;

        /// <summary>
        /// No read-only Version under .NET 4.0 so we need to ignore this property with the XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public Version Revision
        {
            get
            {
                // Do NULL Check
                return string.IsNullOrEmpty(revision) ? null : new Version(revision);
            }

            private set
            {
                if (value == null)
                {
                    revision = null;
                }
                else
                {
                    revision = value.ToString();
                }
            }
        }

        /// <summary>
        /// Determines if this entry refers to the same Config Object as another entry.  The packageURI is ignored.
        /// </summary>
        /// <param name="otherEntry">entry to compare against</param>
        /// <returns>true if both entries refer to the same object</returns>
        public bool ReferencesSameObjectAs(IConfigObjectManifestEntry otherEntry)
        {
            // Version equality compares values, so two separately parsed revisions match; two null
            // revisions also match.
            return this.DeviceID == otherEntry.DeviceID &&
                this.ClassCode == otherEntry.ClassCode &&
                this.Revision == otherEntry.Revision &&
                this.InstanceID == otherEntry.InstanceID;
        }

        /// <summary>
        /// Initializes a new instance of the ConfigObjectManifestEntry class with its default ctor
        /// </summary>
        private ConfigObjectManifestEntry()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConfigObjectManifestEntry class.
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        protected ConfigObjectManifestEntry(string deviceID)
            : this(deviceID, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConfigObjectManifestEntry class.
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="obj">The object.</param>
        public ConfigObjectManifestEntry(string deviceID, ModelInterface.Common.IConfigObject obj)
        {
            DeviceID = deviceID;

            // With no config object, class code, instance id and revision keep their defaults of
            // 0, 0 and null.
            if (obj != null)
            {
                ClassCode = obj.ClassCode;
                Revision = new Version(obj.MajorRev, obj.MinorRev);
                InstanceID = obj.InstanceID;
                IsCipFile = obj.IsCIPFile;
            }
        }
    }
}
