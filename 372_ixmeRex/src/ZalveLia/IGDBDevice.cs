/*
 * XML shape of one device in a mapping definition. The name and target are attributes, and the
 * resources are repeated Resource child elements placed directly under the device element, without
 * a wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    public class IGDBDevice
    {
        private string name;
        private string target;
        private List<IGDBResource> resources;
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
        [XmlAttribute("Target")]
        public string Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
            }
        }
        [XmlElement("Resource")]
        public List<IGDBResource> Resources
        {
            get
            {
                return this.resources;
            }
            set
            {
                this.resources = value;
            }
        }
        public IGDBDevice()
        {
            this.name = "";
            this.target = "";
            // Starts as an empty list rather than null, so code iterating Resources does not meet
            // null for a device read without Resource elements.
            this.resources = new List<IGDBResource>();
        }
    }
}
