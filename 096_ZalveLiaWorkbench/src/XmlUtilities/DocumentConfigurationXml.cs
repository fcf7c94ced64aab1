/*
 * Writes trees of XmlNodeProvider as indented UTF-8 XML to a file or a MemoryStream, and parses
 * XML back into such trees. The save methods set up an XmlWriter and pass it to one of two
 * helpers. WriteDocumentToXml wraps the recursive WriteNodesToXml in the document's root element,
 * while a bare node list goes straight to WriteNodesToXml. The load methods open an XmlReader and
 * pass it to ReadDocumentFromXml or ReadFromXml, which find the root element and hand the reader
 * to the recursive ReadNodesFromXml. The string converters map one byte to one char and back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZalveLia.Workbench.XmlUtilities
{
    [Obsolete("Use XElement or XmlDocument from teh .net framework instead")]
    public static class DocumentConfigurationXml
    {
        /// <summary>
        /// Write all information from docRootNodeInfos into the xmlFilename
        /// </summary>
        public static void SaveDocumentToXml(XmlDocumentNodeProvider docRootNodeInfos, string xmlFilename)
        {
            // Every writer here indents its output and encodes it as UTF-8, which sets the bytes
            // written to the file or stream.
            XmlWriterSettings writerSetting = new XmlWriterSettings();
            writerSetting.Indent = true;
            writerSetting.Encoding = Encoding.UTF8;
            // Only FileNotFoundException is swallowed, leaving nothing written; other
            // IOExceptions, such as DirectoryNotFoundException, still reach the caller.
            try
            {
                // Disposing the writer at the end of the using block flushes it and closes the
                // file, so the document is complete when the method returns.
                using (XmlWriter writer = XmlWriter.Create(xmlFilename, writerSetting))
                {
                    WriteDocumentToXml(docRootNodeInfos, writer);
                }
            }
            catch (FileNotFoundException)
            {
                
            }
        }

        /// <summary>
        /// Write all the information from docRootNodeInfos into the memory stream
        /// </summary>
        public static MemoryStream SaveDocumentToMemoryXml(XmlDocumentNodeProvider docRootNodeInfos)
        {
            XmlWriterSettings writerSetting = new XmlWriterSettings();
            writerSetting.Indent = true;
            writerSetting.Encoding = Encoding.UTF8;
            MemoryStream memoryStream = new MemoryStream();
            // The writer is disposed before the stream is returned, which flushes all output into
            // it. CloseOutput defaults to false, so the stream itself stays open.
            using (XmlWriter writer = XmlWriter.Create(memoryStream, writerSetting))
            {
                WriteDocumentToXml(docRootNodeInfos, writer);
            }
            // Position is left at the end of the written data, so callers reading the stream
            // directly must rewind it first. The loaders below copy it with ToArray, which ignores
            // Position.
            return memoryStream;    
        }

        /// <summary>
        /// Write all information from docNodeInfos list into the memory stream
        /// </summary>
        public static MemoryStream SaveToMemoryXml(IEnumerable<XmlNodeProvider> docNodeInfos)
        {
            XmlWriterSettings writerSetting = new XmlWriterSettings();
            writerSetting.Indent = true;
            writerSetting.Encoding = Encoding.UTF8;
            MemoryStream memoryStream = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(memoryStream, writerSetting))
            {
                // Nothing calls WriteStartDocument here, so the output holds only the listed nodes
                // and their descendants, with no XML declaration.
                WriteNodesToXml(docNodeInfos, writer);
            }
            return memoryStream;    
        }

        /// <summary>
        /// Load the content from an Xml file
        /// </summary>
        public static IEnumerable<XmlNodeProvider> LoadFromXml(string xmlFilename)
        {
            // Stays null when the file is missing or holds no element.
            IEnumerable<XmlNodeProvider> xmlNodeList = null;
            XmlReaderSettings readerSetting = new XmlReaderSettings();
            try
            {
                using (XmlReader reader = XmlReader.Create(xmlFilename, readerSetting))
                {
                    xmlNodeList = ReadFromXml(reader);
                }
            }
            catch (FileNotFoundException)
            {
                
            }
            return xmlNodeList;    
        }

        /// <summary>
        /// Load the Xml content into a Xml document
        /// </summary>
        public static XmlDocumentNodeProvider LoadDocumentFromXml(string xmlFilename)
        {
            // Returns null when the file is missing, holds no element, or holds only empty
            // elements, because ReadDocumentFromXml skips empty ones.
            XmlReaderSettings readerSetting = new XmlReaderSettings();
            XmlDocumentNodeProvider docNodeObject = null;
            try
            {
                using (XmlReader reader = XmlReader.Create(xmlFilename, readerSetting))
                {
                    docNodeObject = ReadDocumentFromXml(reader);
                }
            }
            catch (FileNotFoundException)
            {
                
            }
            return docNodeObject;    
        }

        /// <summary>
        /// Like the overload above, except that elements before the first one named startingNode
        /// are skipped, comparing names without regard to case, so a nested element can serve as
        /// the document root.
        /// </summary>
        public static XmlDocumentNodeProvider LoadDocumentFromXml(string xmlFilename, string startingNode)
        {
            XmlReaderSettings readerSetting = new XmlReaderSettings();
            XmlDocumentNodeProvider docNodeObject = null;
            try
            {
                using (XmlReader reader = XmlReader.Create(xmlFilename, readerSetting))
                {
                    docNodeObject = ReadDocumentFromXml(reader, startingNode);
                }
            }
            catch (FileNotFoundException)
            {
                
            }
            return docNodeObject;    
        }
        
        /// <summary>
        /// Load the Xml content (from a memory stream) into a list of XmlNodeProvider
        /// </summary>
        public static IEnumerable<XmlNodeProvider> LoadFromMemoryXml(object memory)
        {
            IEnumerable<XmlNodeProvider> xmlNodeList = null;
            XmlReaderSettings readerSetting = new XmlReaderSettings();
            // memory must be a MemoryStream; anything else leaves memoryStream null, and ToArray
            // then throws NullReferenceException.
            MemoryStream memoryStream = memory as MemoryStream;
            // Reading from a byte copy starts at offset 0 whatever the caller's stream position
            // is, and leaves that stream untouched.
            MemoryStream clonedMemoryStream = new MemoryStream(memoryStream.ToArray());
            using (XmlReader reader = XmlReader.Create(clonedMemoryStream, readerSetting))
            {
                xmlNodeList = ReadFromXml(reader);
            }
            return xmlNodeList;
        }
        
        /// <summary>
        /// Load the Xml content (from a memory stream) into a document, as a root node + child nodes
        /// </summary>
        public static XmlDocumentNodeProvider LoadDocumentFromMemoryXml(object memory)
        {
            XmlDocumentNodeProvider docNodeObject = null;
            XmlReaderSettings readerSetting = new XmlReaderSettings();
            MemoryStream memoryStream = memory as MemoryStream;
            // The same copy as above, so a stream fresh from a save method can be passed in
            // without rewinding it.
            MemoryStream clonedMemoryStream = new MemoryStream(memoryStream.ToArray());
            using (XmlReader reader = XmlReader.Create(clonedMemoryStream, readerSetting))
            {
                docNodeObject = ReadDocumentFromXml(reader);
            }
            return docNodeObject;
        }

        public static string ConvertMemoryXmlToString(object memory)
        {
            MemoryStream memoryStream = memory as MemoryStream;
            // Each byte becomes the char with the same code, with no decoding: byte 0x41 gives
            // 'A', and each byte of a multi-byte UTF-8 sequence becomes its own char.
            byte[] b = memoryStream.ToArray();
            char[] c = new char[b.Length];
            for (int i = 0; i < b.Length; ++i)
            {
                c[i] = (char)b[i];
            }
            string theString = new string(c);
            return theString;
        }

        public static MemoryStream ConvertStringToMemoryXml(string xmlText)
        {
            // Count() on a string counts its chars, the same as Length; a null text throws
            // ArgumentNullException.
            byte[] b = new byte[xmlText.Count()];
            char[] c = xmlText.ToCharArray();
            for (int i = 0; i < c.Length; ++i)
            {
                // The cast keeps only the low 8 bits: U+00E9 stays 0xE9, but U+0141 becomes 0x41.
                b[i] = (byte)c[i];
            }
            return new MemoryStream(b);
        }

        #region Local_WriteMethods
        /// <summary>
        /// Writing method to write all information from docRootNodeInfos into the Xml Document
        /// </summary>
        private static void WriteDocumentToXml(XmlDocumentNodeProvider docRootNodeInfos, XmlWriter writer)
        {
            // Starts with an XML declaration, then writes the root element named by DocumentName,
            // with its attributes in the dictionary's enumeration order.
            writer.WriteStartDocument();
            writer.WriteStartElement(docRootNodeInfos.DocumentName);
            foreach (string attrName in docRootNodeInfos.Attributes.XmlAttributeColl.Keys)
            {
                writer.WriteAttributeString(attrName, docRootNodeInfos.Attributes.XmlAttributeColl[attrName]);
            }
            // Children are nested inside the root, so the root's end tag is written only after the
            // whole tree.
            WriteNodesToXml(docRootNodeInfos.XmlChildNodeList, writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
        
        private static void WriteNodesToXml(IEnumerable<XmlNodeProvider> docNodeInfos, XmlWriter writer)
        {
            foreach (XmlNodeProvider n in docNodeInfos)
            {
                // Each node becomes an element named NodeName; ParentNodeName is not written,
                // because the nesting already carries it.
                writer.WriteStartElement(n.NodeName);
                foreach (string attrName in n.Attributes.XmlAttributeColl.Keys)
                {
                    // A Value entry that ReadNodesFromXml took from text content is written back
                    // as an attribute named Value, not as text.
                    writer.WriteAttributeString(attrName, n.Attributes.XmlAttributeColl[attrName]);
                }
                // Without children no content is written, so WriteEndElement emits a self-closing
                // element.
                if (n.XmlChildNodeList != null &&
                    n.XmlChildNodeList.Count > 0)
                {
                    WriteNodesToXml(n.XmlChildNodeList, writer);
                }
                writer.WriteEndElement();
            }
        }

        #endregion

        #region Local_ReadMethods

        private static XmlDocumentNodeProvider ReadDocumentFromXml(XmlReader reader)
        {
            // An empty startingNode lets every node pass the gate below, so the first non-empty
            // element becomes the root.
            return ReadDocumentFromXml(reader, string.Empty);
        }

        private static XmlDocumentNodeProvider ReadDocumentFromXml(XmlReader reader, string startingNode)
        {
            string docName = string.Empty;
            XmlDocumentNodeProvider docNodeObject = null;
            while (reader.Read())
            {
                // Once docName is set every later node passes the gate. Only the Element case
                // acts, and it needs an empty docName, so everything after the root's subtree is
                // read and ignored.
                if (!string.IsNullOrEmpty(docName) ||
                    string.IsNullOrEmpty(startingNode) ||
                    reader.Name.Equals(startingNode, StringComparison.CurrentCultureIgnoreCase))
                {
                    var nt = reader.NodeType;
                    switch (nt)
                    {
                        case XmlNodeType.Element:
                            if (string.IsNullOrEmpty(docName))
                            {
                                // An empty element such as <Config/> is skipped and the search
                                // goes on, so a file whose only element is empty yields null.
                                if (!reader.IsEmptyElement)
                                {
                                    docName = reader.Name;
                                    docNodeObject = new XmlDocumentNodeProvider(docName);
                                    if (reader.HasAttributes)
                                    {
                                        while (reader.MoveToNextAttribute())
                                        {
                                            docNodeObject.Attributes.XmlAttributeColl.Add(reader.Name, reader.Value);
                                        }
                                        // MoveToElement takes the reader from the last attribute
                                        // back to the element, so the next Read moves into the
                                        // element's content.
                                        reader.MoveToElement();
                                    }
                                    // ReadNodesFromXml adds the children straight into
                                    // docNodeObject's child list; the copy made by ToList is
                                    // discarded.
                                    ReadNodesFromXml(docNodeObject, reader).ToList();
                                }
                            }
                            break;
                    }
                }
            }
            return docNodeObject;
        }

        // Read the content of Xml document and store them in the list
        private static IEnumerable<XmlNodeProvider> ReadFromXml(XmlReader reader)
        {
            // Unlike ReadDocumentFromXml, this returns only the root's children, drops the root's
            // name and attributes, and does not skip an empty root.
            IList<XmlNodeProvider> xmlNodeList = null;
            string docName = string.Empty;
            XmlDocumentNodeProvider docNodeObject = null;
            while (reader.Read())
            {
                XmlNodeType nt = reader.NodeType;
                switch (nt)
                {
                    case XmlNodeType.Element:
                        if (string.IsNullOrEmpty(docName))
                        {
                            docName = reader.Name;
                            docNodeObject = new XmlDocumentNodeProvider(docName);
                            if (reader.HasAttributes)
                            {
                                while (reader.MoveToNextAttribute())
                                {
                                    docNodeObject.Attributes.XmlAttributeColl.Add(reader.Name, reader.Value);
                                }
                                reader.MoveToElement();
                            }
                            // Null is returned when the input has no element at all.
                            xmlNodeList = ReadNodesFromXml(docNodeObject, reader).ToList();
                        }
                        break;
                }
            }

            return xmlNodeList;
        }

        /// <summary>
        /// Reads the content of docNodeInfo's element and adds each child element to its child
        /// list, recursing into non-empty children. It stops at the end tag that closes this level.
        /// Example: called on Root for &lt;Root&gt;&lt;A
        /// x="1"/&gt;&lt;B&gt;t&lt;/B&gt;&lt;/Root&gt;, A gets attribute x and no recursion. B
        /// recurses, stores t as its Value and stops at &lt;/B&gt;, and then &lt;/Root&gt; ends the
        /// Root call.
        /// </summary>
        private static IEnumerable<XmlNodeProvider> ReadNodesFromXml(XmlNodeProvider docNodeInfo, XmlReader reader)
        {
            IList<XmlNodeProvider> xmlNodeList = docNodeInfo.XmlChildNodeList;
            // Stays empty until a child element is read, and from then on holds docNodeInfo's
            // name.
            string parentNodeName = string.Empty;
            string nodeName = string.Empty;
            XmlNodeProvider nodeObject = null;
            bool nodeDone = false;
            while (!nodeDone && reader.Read())
            {
                var nt = reader.NodeType;
                switch (nt)
                {
                    case XmlNodeType.Element:
                        parentNodeName = docNodeInfo.NodeName;
                        nodeName = reader.Name;
                        nodeObject = new XmlNodeProvider(parentNodeName, nodeName);
                        if (reader.HasAttributes)
                        {
                            while (reader.MoveToNextAttribute())
                            {
                                nodeObject.Attributes.XmlAttributeColl.Add(reader.Name, reader.Value);
                            }
                            reader.MoveToElement();
                        }
                        if (!reader.IsEmptyElement)
                        {
                            // The recursive call consumes this child's end tag, so the loop here
                            // next sees the following sibling.
                            ReadNodesFromXml(nodeObject, reader).ToList();
                        }
                        // Each child is added after its subtree is read, but the children still
                        // appear in document order.
                        xmlNodeList.Add(nodeObject);
                        break;
                    // Only Text nodes are kept. With default reader settings, insignificant
                    // whitespace in indented files arrives as Whitespace nodes and is ignored, as
                    // are comments and CDATA.
                    case XmlNodeType.Text:
                        // Add throws ArgumentException if the element already has a Value
                        // attribute, or if its text is split into two Text nodes, for example by a
                        // comment.
                        docNodeInfo.Attributes.XmlAttributeColl.Add("Value", reader.Value);
                        break;
                    case XmlNodeType.EndElement:
                        // Before any child element is seen, any end tag ends this level; after
                        // that, only one whose name matches docNodeInfo's NodeName, ignoring case.
                        if (string.IsNullOrEmpty(parentNodeName) ||
                            parentNodeName.Equals(reader.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            nodeDone = true;
                            nodeObject = null;
                            parentNodeName = string.Empty;
                        }
                        break;
                }
            }
            return xmlNodeList;
        }
        #endregion
    }
}
