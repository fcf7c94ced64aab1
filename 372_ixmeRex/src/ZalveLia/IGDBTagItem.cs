/*
 * One tag as written in a mapping definition. Path, access, data type, dimension text, comment,
 * offset and size are XML attributes, and structure members nest as child Tag elements of the same
 * type, so a resource's tags form a tree of any depth. This class is the file form only;
 * ZalveLiaTag carries the runtime view with parsed dimensions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    public class IGDBTagItem
    {
        private string path;
        private ZalveLiaTagAccess access;
        private ZalveLiaTagDataType type;
        private string dim;
        private string comment;
        private uint offset;
        private int size;
        private List<IGDBTagItem> tags;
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
        /// Enum attributes are written by member name. A name not defined in ZalveLiaTagAccess
        /// makes deserialization fail, and the same holds for Type and ZalveLiaTagDataType.
        /// </summary>
        [XmlAttribute("Access")]
        public ZalveLiaTagAccess Access
        {
            get
            {
                return this.access;
            }
            set
            {
                this.access = value;
            }
        }
        [XmlAttribute("Type")]
        public ZalveLiaTagDataType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        /// <summary>
        /// Dimensions are kept here as an unparsed string. ZalveLiaTag holds the parsed list.
        /// </summary>
        [XmlAttribute("Dim")]
        public string Dim
        {
            get
            {
                return this.dim;
            }
            set
            {
                this.dim = value;
            }
        }
        [XmlAttribute("Comment")]
        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
            }
        }
        /// <summary>
        /// Offset is unsigned while Size is a signed int; ZalveLiaTag uses the same pairing.
        /// </summary>
        [XmlAttribute("Offset")]
        public uint Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }
        [XmlAttribute("Size")]
        public int Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }
        /// <summary>
        /// A recursive list: each nested item is a member of this tag, written as a Tag element
        /// inside this one.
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
        /// Missing Access and Type attributes read back as Read and INT, the defaults set here.
        /// </summary>
        public IGDBTagItem()
        {
            this.path = "";
            this.access = ZalveLiaTagAccess.Read;
            this.type = ZalveLiaTagDataType.INT;
            this.dim = "";
            this.comment = "";
            this.size = 0;
            this.offset = 0;
            this.tags = new List<IGDBTagItem>();
        } 
    }
}
