namespace TORLELIX.DeviceDataManager
{
    using TORLELIX.Utility;
    using TORLELIX.ModelInterface;
    using System.Xml.Serialization;

    /// <summary>
    /// A Class that represents a single entry in the Manifest file.
    /// This class can be easily serialized with the DataContractSerializer
    /// or the XmlSerializer and written out to/read in from the actual 
    /// Manifest.xml inside a single device entry.
    /// </summary>
    public class DeviceManifestEntry : IDeviceManifestEntry
    {
        /// <summary>
        /// device id for this device metadata
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// The Catalog Number
        /// </summary>
        public string CatalogNumber { get; set; }

        /// <summary>
        /// The firmware revision on device
        /// </summary>
        [XmlIgnore]
        public MajorMinorRevision GsrFWRevision
        {
            // Each get parses the stored string again, so changes to the returned object are not
            // saved back.
            get { return new MajorMinorRevision(GsrFWVersion); }
            // Assigning null throws, because ToString is called on the value.
            set { GsrFWVersion = value.ToString(); }
        }

        /// <summary>
        /// The CCW revision
        /// </summary>
        [XmlIgnore]
        public MajorMinorRevision CCWRevision
        {
            get { return new MajorMinorRevision(CCWVersion); }
            set { CCWVersion = value.ToString(); }
        }

        /// <summary>
        /// The GSR software revision
        /// </summary>
        [XmlIgnore]
        public MajorMinorRevision GsrSWRevision
        {
            get { return new MajorMinorRevision(GsrSWVersion); }
            set { GsrSWVersion = value.ToString(); }
        }

        /// <summary>
        /// serializable version string (of major and minor)
        /// </summary>
        public string GsrFWVersion { get; set; }

        /// <summary>
        /// ccw version string (of major and minor)
        /// </summary>
        public string CCWVersion { get; set; }

        /// <summary>
        /// gsr version string (of major and minor)
        /// </summary>
        public string GsrSWVersion { get; set; }

        /// <summary>
        /// Initializes a new instance of the DeviceManifestEntry class
        /// </summary>
        public DeviceManifestEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManifestEntry"/> class.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="catalogNumber">The catalog number.</param>
        /// <param name="firmwareMajorRevision">The firmware major revision.</param>
        /// <param name="firmwareMinorRevision">The firmware minor revision.</param>
        public DeviceManifestEntry(string deviceId, string catalogNumber, ushort firmwareMajorRevision, ushort firmwareMinorRevision)
        {
            DeviceId = deviceId;
            CatalogNumber = catalogNumber;
            // Only the firmware revision is set here; the CCW and software version strings stay
            // null until they are assigned.
            GsrFWRevision = new MajorMinorRevision(firmwareMajorRevision, firmwareMinorRevision); 
        }
    }
}
