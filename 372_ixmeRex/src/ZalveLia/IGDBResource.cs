/*
 * XML shape of one resource within a device, carrying its identity attributes and the tree of tag
 * items that belong to it. IGDBDevice lists these as Resource elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    public class IGDBResource
    {
        private string name;
        private uint id;
        private string path;
        private uint version;
        private string signature;
        private List<IGDBTagItem> tags;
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
        /// <summary>
        /// Not set in the constructor, so a resource read without an Id attribute keeps 0.
        /// </summary>
        [XmlAttribute("Id")]
        public uint Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        [XmlAttribute("Path")]
        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }
        /// <summary>
        /// An unsigned numeric attribute. A non-numeric or negative value makes XmlSerializer fail,
        /// which LoadZalveLiaDefinition reports through its status string.
        /// </summary>
        [XmlAttribute("Version")]
        public uint Version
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
        [XmlAttribute("Signature")]
        public string Signature
        {
            get
            {
                return this.signature;
            }
            set
            {
                this.signature = value;
            }
        }
        /// <summary>
        /// Top-level tag items of the resource, written as direct Tag children; structure members
        /// nest inside each item's own Tags.
        /// </summary>
        [XmlElement("Tag")]
        public List<IGDBTagItem> Tags
        {
            get
            {
                return this.tags;
            }
            set
            {
                this.tags = value;
            }
        }
        public IGDBResource()
        {
            this.name = "";
            this.path = "";
            this.version = 0;
            this.signature = "";
            this.tags = new List<IGDBTagItem>();
        }
    }
}
