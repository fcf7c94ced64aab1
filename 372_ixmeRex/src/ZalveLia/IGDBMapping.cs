/*
 * Root of a mapping definition as serialized to XML. It holds name, version and kind attributes,
 * with the devices as repeated Device child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    /// <summary>
    /// XmlSerializer uses Mapping as the XML type name instead of the class name.
    /// </summary>
    [XmlType("Mapping")]
    public class IGDBMapping
    {
        private string name;
        private string version;
        private string kind;
        private List<IGDBDevice> devices;
        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        [XmlAttribute("Version")]
        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }
        [XmlAttribute("Kind")]
        public string Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }
        [XmlElement("Device")]
        public List<IGDBDevice> Devices
        {
            get
            {
                return this.devices;
            }
            set
            {
                this.devices = value;
            }
        }
        /// <summary>
        /// A new mapping is named IXMS_Proj1, of kind Hierarchical, with an empty version and no
        /// devices. Attributes missing from a loaded file keep these values.
        /// </summary>
        public IGDBMapping()
        {
            this.version = "";
            this.name = "IXMS_Proj1";
            this.kind = "Hierarchical";
            this.devices = new List<IGDBDevice>();
        }
    }
}
