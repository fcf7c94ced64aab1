/*
 * XML shape of a provider entry. Name, path, numeric version and signature are attributes, and the
 * tags are repeated Tag child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    public class IGDBProvider
    {
        private string name;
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
        /// Serialized as an unsigned integer attribute, so a non-numeric or negative value makes
        /// deserialization fail.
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
        /// Items sit directly under the provider element as Tag elements, and each one may nest
        /// further Tag elements of its own.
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
        /// <summary>
        /// All strings start empty and the tag list starts empty, so absent attributes read back as
        /// empty strings and 0.
        /// </summary>
        public IGDBProvider()
        {
            this.name = "";
            this.path = "";
            this.version = 0;
            this.signature = "";
            this.tags = new List<IGDBTagItem>();
        }
    }
}
