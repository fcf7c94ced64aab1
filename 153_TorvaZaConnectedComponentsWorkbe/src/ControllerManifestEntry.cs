/*
 * Describes one controller in a manifest by ID, catalog number and firmware revision, with the
 * revision stored as a string so XML serialization can carry it.
 */
using System;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Manifest Entry
    /// </summary>
    public class ControllerManifestEntry : IControllerManifestEntry
    {
        //Used by IManifest interface.
        public String FWVersion;

        public ControllerManifestEntry()
        {
            // Required for Serialization
        }

        internal ControllerManifestEntry(string controllerID,
                                         string catalogNumber,
                                         int firmwareMajorRevision,
                                         int firmwareMinorRevision)
        {
            this.ControllerID = controllerID;
            this.CatalogNumber = catalogNumber;
            this.FirmwareRevision = new Version(firmwareMajorRevision, firmwareMinorRevision);
        }

        public String ControllerID { get; set; }

        public String CatalogNumber { get; set; }

        /// <summary>
        /// Excluded from XML, so only FWVersion is persisted; each read parses FWVersion into a new
        /// Version, and the private setter writes it back as text, so 3 and 2 become "3.2".
        /// </summary>
        [XmlIgnore]
        public Version FirmwareRevision
        {
            get { return new Version(FWVersion); }
            private set { FWVersion = value.ToString(); }
        }
    }
}
