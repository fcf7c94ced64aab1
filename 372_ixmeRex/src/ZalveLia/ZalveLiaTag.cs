/*
 * Runtime form of a tag. It adds what the file form lacks: the parsed dimension list, member tags,
 * the owning resource name, a selection flag, a display value and a raw type.
 * IXMSEnronReport.Encode reads it to lay out a report: the Size of the first entry in Members
 * becomes the record size, and the first entry in Dimensions gives the start and end indexes. For
 * that use, the browser in IXMSEnronReportAddForm offers only structure tags with one dimension.
 * Nothing in this class keeps DimensionString and Dimensions in step; each is set on its own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    public class ZalveLiaTag
    {
        private string path;
        private ZalveLiaTagAccess access;
        private ZalveLiaTagDataType type;
        private string comment;
        /// <summary>
        /// Parsed dimensions in order; IXMSEnronReport.Encode reads only index 0.
        /// </summary>
        private List<ZalveLiaTagDimension> dimensions;
        private string dimensionString;
        private int size;
        /// <summary>
        /// Offset and LocalOffset are stored independently, and neither is derived from the other
        /// here.
        /// </summary>
        private uint offset;
        private uint localOffset;
        private string resource;
        /// <summary>
        /// Child tags of a structure. A tag without members keeps the empty list from the
        /// constructor.
        /// </summary>
        private List<ZalveLiaTag> members;
        private bool selected;
        private string valueString;
        private WorkBench.IsaType rawIsaType;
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
        /// Returns the text after the last dot of Path, or the whole path when there is no dot.
        /// Examples: Tank.Level gives Level, Pump gives Pump, and Tank. with a trailing dot gives
        /// an empty string.
        /// </summary>
        public string PathSuffix
        {
            get
            {
                int i = this.path.LastIndexOf(".");
                if (i < 0) return this.path;
                if (this.path.Length < i + 1) return this.path;
                return this.path.Substring(i + 1);
            }
        }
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
        public List<ZalveLiaTagDimension> Dimensions
        {
            get
            {
                return this.dimensions;
            }
            set
            {
                this.dimensions = value;
            }
        }
        public string DimensionString
        {
            get
            {
                return this.dimensionString;
            }
            set
            {
                this.dimensionString = value;
            }
        }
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
        public uint LocalOffset
        {
            get
            {
                return this.localOffset;
            }
            set
            {
                this.localOffset = value;
            }
        }
        public string Resource
        {
            get
            {
                return this.resource;
            }
            set
            {
                this.resource = value;
            }
        }
        public List<ZalveLiaTag> Members
        {
            get
            {
                return this.members;
            }
            set
            {
                this.members = value;
            }
        }
        /// <summary>
        /// Selected and ValueString are plain state holders that have no effect on the other
        /// members.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }
        public string ValueString
        {
            get { return this.valueString; }
            set { this.valueString = value; }
        }
        public WorkBench.IsaType RawIsaType
        {
            get
            {
                return this.rawIsaType;
            }
            set
            {
                this.rawIsaType = value;
            }
        }
        /// <summary>
        /// Every list and string is initialized, so Dimensions and Members are empty rather than
        /// null. LocalOffset and RawIsaType are the only fields not set here, and they keep their
        /// default values.
        /// </summary>
        public ZalveLiaTag()
        {
            this.path = "";
            this.access = ZalveLiaTagAccess.Read;
            this.type = ZalveLiaTagDataType.INT;
            this.comment = "";
            this.dimensions = new List<ZalveLiaTagDimension>();
            this.dimensionString = "";
            this.size = 0;
            this.offset = 0;
            this.resource = "";
            this.members = new List<ZalveLiaTag>();
            this.selected = false;
            this.valueString = "";
        }
    }
}
