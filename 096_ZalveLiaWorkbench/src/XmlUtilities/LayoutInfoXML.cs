/*
 * Static helpers that keep lists of key/value entries grouped by XmlRootNodeProvider, edit those
 * lists in place, and move them to and from XML. Find, get-or-create, remove and move all locate
 * an entry by one exact key/value pair through FindXmlAttributeNode. Writing goes through
 * WriteLayoutToXml under a GridLayoutOptions root, either to a file or to a MemoryStream. Reading
 * goes through ReadLayoutFromXml, either from a file or from a copy of a MemoryStream. The memory
 * helpers read buffers through ToArray or WriteTo, so a stream's position does not matter, and the
 * string converters map one byte to one char and back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZalveLia.Workbench.XmlUtilities
{
    [Obsolete("Use XElement or XmlDocument from teh .net framework instead")]
    public static class LayoutInfoXML
    {
        /// <summary>
        /// Find node provider
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static XmlAttributeNodeProvider FindXmlAttributeNode(XmlRootNodeProvider layoutInfo, string property, string text)
        {
            // Every exception becomes null, so callers get the same result in three cases: no
            // match, a null layoutInfo, or more than one match (SingleOrDefault throws
            // InvalidOperationException on a duplicate).
            try
            {
                IList<XmlAttributeNodeProvider> xmlRootNodeList = layoutInfo.XmlRootNodeList;

                // An entry matches when its collection holds the pair property/text with both key
                // and value equal; for example, searching for (Name, A) skips an entry holding
                // (Name, B).
                XmlAttributeNodeProvider r = xmlRootNodeList.SingleOrDefault(
                    node => node.XmlAttributeColl.Contains(new KeyValuePair<string, string>(property, text)));

                return r;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get or create node provider
        /// </summary>
        public static XmlAttributeNodeProvider GetLayoutAttributeNode(XmlRootNodeProvider layoutInfo, string attributeProperty,
            string text)
        {
            // When no single entry holds the pair, a new entry is named by NewNodeName, holds only
            // that pair, and is appended to the end of the group's list, so later finds and writes
            // see it.
            XmlAttributeNodeProvider xmlAttributeNode = FindXmlAttributeNode(layoutInfo, attributeProperty, text);
            if (xmlAttributeNode == null)
            {
                xmlAttributeNode = new XmlAttributeNodeProvider(layoutInfo.NewNodeName);
                xmlAttributeNode.XmlAttributeColl[attributeProperty] = text;

                layoutInfo.XmlRootNodeList.Add(xmlAttributeNode);
            }
            return xmlAttributeNode;
        }

        /// <summary>
        /// Remove node provider
        /// </summary>
        public static XmlAttributeNodeProvider RemoveLayoutAttributeNode(XmlRootNodeProvider layoutInfo,
            string attributeProperty, string text)
        {
            // Returns the removed entry, or null when nothing matched and the list is unchanged.
            XmlAttributeNodeProvider xmlAttributeNode = FindXmlAttributeNode(layoutInfo, attributeProperty, text);
            if (xmlAttributeNode != null)
            {
                layoutInfo.XmlRootNodeList.Remove(xmlAttributeNode);
            }

            return xmlAttributeNode;
        }

        /// <summary>
        /// Move node provider
        /// </summary>
        public static XmlAttributeNodeProvider MoveLayoutAttributeNode(XmlRootNodeProvider layoutInfo,
            string attributeProperty, string text, int toIndex)
        {
            XmlAttributeNodeProvider xmlAttributeNode = FindXmlAttributeNode(layoutInfo, attributeProperty, text);
            if (xmlAttributeNode != null)
            {
                // fist remove then insert
                layoutInfo.XmlRootNodeList.Remove(xmlAttributeNode);

                // toIndex counts positions in the list once the entry has been removed, and a
                // value past the end is clamped so the entry is appended. For example, in [A,B,C],
                // moving A to index 5 leaves [B,C] with Count 2, so toIndex becomes 2 and the
                // result is [B,C,A].
                if (layoutInfo.XmlRootNodeList.Count < toIndex)
                {
                    toIndex = layoutInfo.XmlRootNodeList.Count;
                }

                // Only the upper bound is clamped, so toIndex must be zero or more for
                // List<T>.Insert to accept it.
                layoutInfo.XmlRootNodeList.Insert(toIndex, xmlAttributeNode);
            }
            return xmlAttributeNode;
        }

        /// <summary>
        /// Write .grd.xml node provider
        /// </summary>
        public static void SaveLayoutToXml(IEnumerable<XmlRootNodeProvider> layoutInfos, string xmlFilename)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;
            try
            {
                using (XmlWriter writer = XmlWriter.Create(xmlFilename, settings))
                {
                    WriteLayoutToXml(layoutInfos, writer, "GridLayoutOptions");
                }
            }
            catch (FileNotFoundException)
            {
                // Only FileNotFoundException is silenced; other I/O errors, such as a missing
                // directory, reach the caller.
                return;
            }
        }

        /// <summary>
        /// Write.grd.xml node provider
        /// </summary>
        /// <returns>memory</returns>
        public static MemoryStream SaveLayoutToMemoryXml(IEnumerable<XmlRootNodeProvider> layoutInfos)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;
            // The writer leaves this stream open (CloseOutput defaults to false), so it stays
            // usable after the using block. It is positioned at the end of the XML, so readers
            // should use ToArray or WriteTo, or reset Position first.
            MemoryStream memory = new MemoryStream();

            using (XmlWriter writer = XmlWriter.Create(memory, settings))
            {
                WriteLayoutToXml(layoutInfos, writer, "GridLayoutOptions");
            }
            ConvertMemoryXmlToString(memory);

            return memory;
        }

        /// <summary>
        /// Save MemoryXml to file
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static MemoryStream SaveMemoryXmlToFile(object memory, string xmlFilename)
        {
            // Any argument that is not a MemoryStream, null included, makes memoryStream null, and
            // the WriteTo call then throws a NullReferenceException that the rethrow passes on.
            MemoryStream memoryStream = memory as MemoryStream;
            FileStream file = null;

            try
            {
                // FileMode.Create truncates an existing file before the copy.
                file = new FileStream(xmlFilename, FileMode.Create, FileAccess.Write);
                // WriteTo copies the whole buffer whatever the stream's position is. Any failure
                // reaches the caller and the file may be partial.
                memoryStream.WriteTo(file);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
            return memoryStream;
        }


        /// <summary>
        /// Emits a documentName element holding one RootNodeName element per group, which holds one
        /// NewNodeName element per entry, with each pair written as &lt;key&gt;value&lt;/key&gt;.
        /// For example, group R/N with entry {P: v} yields
        /// &lt;GridLayoutOptions&gt;&lt;R&gt;&lt;N&gt;&lt;P&gt;v&lt;/P&gt;&lt;/N&gt;&lt;/R&gt;&lt;/GridLayoutOptions&gt;.
        /// </summary>
        private static void WriteLayoutToXml(IEnumerable<XmlRootNodeProvider> layoutInfos, XmlWriter writer, string documentName)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement(documentName);

            foreach (XmlRootNodeProvider layout in layoutInfos)
            {
                // Groups with no entries are skipped, so they are absent after a reload.
                if (layout.XmlRootNodeList != null && layout.XmlRootNodeList.Count > 0)
                {
                    writer.WriteStartElement(layout.RootNodeName);

                    foreach (XmlAttributeNodeProvider node in layout.XmlRootNodeList)
                    {
                        // Entries with no pairs are skipped too, and every entry element takes the
                        // group's NewNodeName.
                        if (node.XmlAttributeColl != null && node.XmlAttributeColl.Count > 0)
                        {
                            writer.WriteStartElement(layout.NewNodeName);
                            foreach (string property in node.XmlAttributeColl.Keys)
                            {
                                // Each key becomes an element name, so keys must be valid XML
                                // names; the writer escapes values as text.
                                writer.WriteElementString(property, node.XmlAttributeColl[property]);
                            }

                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Rebuilds groups from the order in which elements appear, not from their depth. Tracing
        /// &lt;D&gt;&lt;R&gt;&lt;N&gt;&lt;P&gt;v&lt;/P&gt;&lt;/N&gt;&lt;N&gt;&lt;P&gt;x&lt;/P&gt;&lt;/N&gt;&lt;/R&gt;&lt;/D&gt;:
        /// D, R and the first N set the names, and N creates the group. P creates the first entry
        /// and v fills it. The first &lt;/N&gt; stores that entry, and the second N creates the
        /// next entry. &lt;/R&gt; stores group R and clears the names.
        /// </summary>
        private static IEnumerable<XmlRootNodeProvider> ReadLayoutFromXml(XmlReader reader)
        {
            IList<XmlRootNodeProvider> layoutInfos = new List<XmlRootNodeProvider>();
            string propertyName = string.Empty;
            string rootNodeName = string.Empty;
            string findNodeName = string.Empty;
            string newNodeName = string.Empty;

            XmlRootNodeProvider rootNode = null;
            XmlAttributeNodeProvider newXmlAttributeNode = null;

            // With default settings, indentation is reported as Whitespace nodes, not Text, so the
            // switch ignores it.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        // Text is stored under the most recently started element's name.
                        propertyName = reader.Name;

                        if (string.IsNullOrEmpty(rootNodeName))
                        {
                            // This is set once from the document element and never cleared, so
                            // later groups skip this branch.
                            rootNodeName = reader.Name;
                        }
                        else if (string.IsNullOrEmpty(findNodeName))
                        {
                            // This is empty again after a group closes, so the next element names
                            // a new group.
                            findNodeName = reader.Name;
                        }
                        else if (rootNode == null)
                        {
                            newNodeName = reader.Name;
                            rootNode = new XmlRootNodeProvider(findNodeName, newNodeName);
                        }
                        else if (newXmlAttributeNode == null && rootNode != null)
                        {
                            // Reached by the first key of a group's first entry or by each later
                            // entry element, so one entry is created per entry element.
                            newXmlAttributeNode = new XmlAttributeNodeProvider(rootNode.NewNodeName);
                        }

                        break;

                    case XmlNodeType.Text:
                        // An element with no content, such as <P /> (which the writer emits for an
                        // empty value), produces no Text node, so that key is missing after
                        // reading.
                        newXmlAttributeNode.XmlAttributeColl.Add(propertyName, reader.Value);
                        break;

                    case XmlNodeType.EndElement:
                        // Names are compared case-insensitively under the current culture, so </n>
                        // also closes an entry named N.
                        if (newNodeName.Equals(reader.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            rootNode.XmlRootNodeList.Add(newXmlAttributeNode);
                            newXmlAttributeNode = null;
                        }
                        if (findNodeName.Equals(reader.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            layoutInfos.Add(rootNode);
                            rootNode = null;
                            findNodeName = string.Empty;
                            newNodeName = string.Empty;
                        }
                        break;
                }
            }

            // Returns a filled List, so the reader can be disposed right after the call.
            return layoutInfos;
        }

        /// <summary>
        /// Load .grd.xml node provider
        /// </summary>
        /// <returns>layout node providers</returns>
        public static IEnumerable<XmlRootNodeProvider> LoadLayoutFromXml(string xmlFilename)
        {
            // This stays null when the file does not exist; malformed XML or a missing directory
            // throws to the caller.
            IEnumerable<XmlRootNodeProvider> layoutInfo = null;

            XmlReaderSettings settings = new XmlReaderSettings();
            try
            {
                using (XmlReader reader = XmlReader.Create(xmlFilename, settings))
                {
                    layoutInfo = ReadLayoutFromXml(reader);
                }
            }
            catch (FileNotFoundException)
            {
            }

            return layoutInfo;
        }

        /// <summary>
        /// Load memory xml
        /// </summary>
        /// <returns>layout node providers</returns>
        public static IEnumerable<XmlRootNodeProvider> LoadLayoutFromMemoryXml(object memory)
        {
            IEnumerable<XmlRootNodeProvider> layoutInfo = null;

            XmlReaderSettings settings = new XmlReaderSettings();
            MemoryStream memoryStream = memory as MemoryStream;
            // Reading from a copy of the whole buffer starts at byte 0 whatever the source's
            // position is, and leaves the source stream's position unchanged.
            MemoryStream readerStream = new MemoryStream(memoryStream.ToArray());

            using (XmlReader reader = XmlReader.Create(readerStream, settings))
            {
                layoutInfo = ReadLayoutFromXml(reader);
            }
            ConvertMemoryXmlToString(memoryStream);

            return layoutInfo;
        }

        /// <summary>
        /// Load memory xml from file
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static MemoryStream LoadMemoryXmlFromFile(string xmlFilename)
        {
            // The stream is returned positioned after the copied bytes; LoadLayoutFromMemoryXml
            // and ConvertMemoryXmlToString read it through ToArray, so they need no rewind.
            MemoryStream memoryStream = new MemoryStream();
            FileStream file = null;

            // Any failure, including a missing file, is swallowed, and the result then holds the
            // bytes copied so far (empty if the file never opened).
            try
            {
                file = new FileStream(xmlFilename, FileMode.Open, FileAccess.Read);
                int value = file.ReadByte();
                while (value != -1)
                {
                    memoryStream.WriteByte((byte)value);
                    value = file.ReadByte();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
            return memoryStream;
        }

        /// <summary>
        /// Convert memory xml to string
        /// </summary>
        /// <returns>text</returns>
        public static string ConvertMemoryXmlToString(object memory)
        {
            MemoryStream memoryStream = memory as MemoryStream;
            // ToArray takes the whole content regardless of Position, and each byte becomes the
            // char with the same code; for example, 0x41 gives 'A' and 0xC3 gives U+00C3.
            byte[] buffer = memoryStream.ToArray();
            char[] cbuffer = new char[buffer.Length];

            for (int i = 0; i < buffer.Length; i++)
            {
                cbuffer[i] = (char)buffer[i];
            }

            string text = new string(cbuffer);

            return text;
        }

        /// <summary>
        /// Convert String to memory xml
        /// </summary>
        /// <returns>memory</returns>
        public static MemoryStream ConvertStringToMemoryXml(string xmlText)
        {
            // Count<char>() equals the string length, giving one byte per char.
            byte[] buffer = new byte[xmlText.Count<char>()];
            char[] cbuffer = xmlText.ToCharArray();

            for (int i = 0; i < cbuffer.Length; i++)
            {
                // The cast keeps the low 8 bits of each char, so chars 0 to 255 round-trip exactly
                // with ConvertMemoryXmlToString; for example, 'A' (65) becomes 0x41.
                buffer[i] = (byte)cbuffer[i];
            }

            // The stream wraps buffer directly at position 0 and cannot grow beyond its length.
            MemoryStream memory = new MemoryStream(buffer);
            return memory;
        }
    }
}
