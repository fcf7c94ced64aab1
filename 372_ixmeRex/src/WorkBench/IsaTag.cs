/*
 * Models one tag with a path, offset, data type, size and access string, and writes it out as a
 * single XML Tag element whose attributes carry those values.
 */
using System;
using System.Xml;

namespace ixmeRex.WorkBench
{
    public class IsaTag
    {
        /// <summary>
        /// Tag path
        /// </summary>
        public string Path { get; private set; }
        /// <summary>
        /// Offset
        /// </summary>
        public int Address { get; private set; }
        /// <summary>
        /// Data type
        /// </summary>
        public IsaType TagType { get; private set; }
        /// <summary>
        /// Size
        /// </summary>
        public int Size { get; private set; }
        /// <summary>
        /// Allowed access
        /// </summary>
        public string Access { get; private set; }

        public string Comment { get; set; }

        public IsaTag()
        {
            // The default access is read-only, the same start value the full constructor uses.
            Path = "";
            Address = 0;
            Size = 0;
            TagType = null;
            Access = "Read";
            Comment = "";
        }

        /// <summary>
        /// Access starts as "Read" and becomes "ReadWrite" when bReadWrite is true. A size of zero
        /// takes the type's own size, so type must be non-null in that case.
        /// </summary>
        public IsaTag(string path, int address, IsaType type, bool bReadWrite, int size, string comment)
        {
            Path = path;
            Address = address;
            TagType = type;
            Access = "Read";
            if (bReadWrite)
            {
                Access = Access + "Write";
            }
            if (size == 0)
            {
                Size = type.Size;
            }
            else
            {
                Size = size;
            }
            Comment = comment;
        }

        /// <summary>
        /// TagType and Comment must be non-null. Offset and Size are written as decimal text, and
        /// the Comment attribute is left out when the comment is empty.
        /// </summary>
        public void WriteXml(XmlWriter wr)
        {
            wr.WriteStartElement("Tag");

            wr.WriteAttributeString("Path", Path);
            wr.WriteAttributeString("Offset", Address.ToString());
            wr.WriteAttributeString("Access", Access);
            wr.WriteAttributeString("Type", TagType.Name);
            wr.WriteAttributeString("Size", Size.ToString());
            if (Comment.Length > 0)
            {
                wr.WriteAttributeString("Comment", Comment);
            }
            wr.WriteEndElement();
        }
    }
}
