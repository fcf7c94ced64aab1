using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A helper class used to parse xml based WorldMaps
    /// </summary>
    public class XmlReaderEx : XmlReader
    {
        XmlReader m_reader;
        /// <summary>
        /// Counts Read calls made through this wrapper, so an enumerator can tell whether the
        /// caller moved the reader between items.
        /// </summary>
        Int32 m_readCount;

        #region XmlReaderEx Helpers
        class XmlSubNodeEnum : IEnumerable<string>
        {
            XmlReaderEx m_reader = null;
            int m_depth;
            bool m_includeCurrent;

            /// <summary>
            /// Constructor for when a new xml search is starting
            /// </summary>
            /// <param name="reader"></param>
            public XmlSubNodeEnum(XmlReaderEx reader)
            {
                // A fresh reader is first advanced to its first node.
                if (reader.NodeType == XmlNodeType.None)
                {
                    if (!reader.Read()) { throw new System.InvalidOperationException(); }
                }

                // Typically would be
                //  <?xml:version="1.0" ... ?> <- XmlDeclaration - None
                //   <root> <- Element - None - <- It is important to know where we are
                if (reader.NodeType == XmlNodeType.XmlDeclaration && !reader.Read()) { throw new System.InvalidOperationException(); }

                // Now removing Whitespace, comments, doctype and processing instructions before the content
                while (reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.Comment || reader.NodeType == XmlNodeType.DocumentType || reader.NodeType == XmlNodeType.ProcessingInstruction) { if (!reader.Read()) { throw new System.InvalidOperationException(); } }

                // And, then handling elements (opening elements, declarations etc.) that aren't actually part of the content
                if (reader.NodeType != XmlNodeType.Element && !reader.MoveToElement()) { throw new System.InvalidOperationException(); }

                m_reader = reader;
                // Children are one level below the current element; for example, the root is at
                // depth 0, so its children are at depth 1.
                m_depth = reader.Depth + 1; 
                // Because they gave us depth relative to the root node: <root>...<element> for the root element, it is depth 1,
                // for it's sub elements is depth 2)
            }

            /// <summary>
            /// Continued versions of enumeration from a partial traversal (used by XPathNodes)
            /// </summary>
            /// <param name="reader"></param>
            /// <param name="p"></param>
            public XmlSubNodeEnum(XmlReaderEx reader, int p)
            {
                // We are in the middle of processing
                if(p != 1)
                {
                    return;
                }

                bool atStart = reader.NodeType == XmlNodeType.None || reader.NodeType == XmlNodeType.XmlDeclaration;

                if (reader.NodeType == XmlNodeType.None && !reader.Read()) { throw new System.InvalidOperationException(); }

                // We can be entering in a document anywhere, or partially completed in our iteration of the elements
                if (reader.NodeType == XmlNodeType.XmlDeclaration && !reader.Read()) { throw new System.InvalidOperationException(); }

                // Typically would be
                //  <?xml:version="1.0" ... ?> <- XmlDeclaration - None
                //   <root> <- Element - None - <- It is important to know where we are
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Positioned on an element, its children are enumerated; otherwise siblings at
                    // the current depth are. At the start of the document the root itself is included.
                    if (atStart)
                    {
                        m_depth = reader.Depth;
                        m_includeCurrent = true;
                    }
                    else
                    {
                        m_depth = reader.Depth + 1;
                    }
                }
                else
                {
                    m_depth = reader.Depth;
                }
                
                // Because they gave us depth relative to the root node: <root>...<element> for the root element, it is depth 1,
                // for it's sub elements is depth 2)

                m_reader = reader;
            }

            #region IForwarding Reader Members

            public IEnumerator<string> GetEnumerator()
            {
                // An empty element has no child nodes to enumerate
                if (!m_includeCurrent && m_reader.IsEmptyElement)
                {
                    yield break;
                }

                // Move forward to the first node at the depth we are enumerating
                while (!m_includeCurrent && m_reader.Read())
                {
                    // An end tag above the target depth means the element had no child elements.
                    if (m_reader.Depth < m_depth && m_reader.NodeType == XmlNodeType.EndElement)
                    {
                        yield break;
                    }
                    if (m_reader.Depth == m_depth)
                    {
                        break;
                    }
                }

                while (true)
                {
                    if (m_reader.Depth > m_depth)
                    {
                        // Skip anything below the level we are enumerating
                        m_reader.Skip();
                    }
                    else
                    {
                        if (m_reader.Depth < m_depth)
                        {
                            // We have left the sub-structure we were enumerating
                            yield break;
                        }

                        // Captured before yielding so any Read by the caller during the yield is
                        // detected.
                        int readCount = m_reader.m_readCount;
                        if (m_reader.NodeType == XmlNodeType.Element)
                        {
                            yield return m_reader.Name;

                            // If the caller moved the reader, continue from where it was left
                            if (readCount != m_reader.m_readCount)
                            {
                                // The caller has already advanced the reader, so reading again
                                // here would skip a sibling.
                                continue;
                            }
                        }

                        if (!m_reader.Read())
                        {
                            break;
                        }
                    }
                }
            }

            [System.Diagnostics.DebuggerStepThrough]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            #endregion
        }

        class XmlAttribEnum : IEnumerable<string>
        {
            XmlReader m_reader;
            public XmlAttribEnum(XmlReader reader)
            {
                if (reader.NodeType == XmlNodeType.None)
                {
                    if (!reader.Read()) { throw new System.InvalidOperationException(); }
                }
                if (reader.NodeType != XmlNodeType.Element && !reader.MoveToElement()) { throw new System.InvalidOperationException(); }
                m_reader = reader;
            }

            #region IForwarding Reader Members

            public IEnumerator<string> GetEnumerator()
            {
                // The finally returns the reader to the element even if enumeration stops early,
                // so later reads continue from the element.
                try
                {
                    if (m_reader.MoveToFirstAttribute())
                    {
                        yield return m_reader.Name;
                        while (m_reader.MoveToNextAttribute())
                        {
                            yield return m_reader.Name;
                        }
                    }
                }
                finally
                {
                    m_reader.MoveToElement();
                }
            }

            [System.Diagnostics.DebuggerStepThrough]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            #endregion
        }


        /// <summary>
        /// Basic constructor for reading xml document
        /// </summary>
        /// <param name="reader"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public XmlReaderEx(XmlReader reader)
        {
            m_reader = reader;
        }

        /// <summary>
        /// This basically makes sure that whitespace and comments are ignored.
        /// </summary>
        public override XmlReader ReadSubtree()
        {
            // Whitespace and comments are skipped so the subtree starts on real content; running
            // out of nodes throws.
            while (m_reader.NodeType == XmlNodeType.Whitespace || m_reader.NodeType == XmlNodeType.Comment)
            {
                if (!m_reader.Read())
                {
                    throw new System.InvalidOperationException(); // No child nodes in this node
                }
            }

            return base.ReadSubtree();
        }

        #endregion

        #region XmlReader Implementation

        public override int AttributeCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.AttributeCount; }
        }
        public override string BaseURI
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.BaseURI; }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override void Close()
        {
            m_reader.Close();
        }
        public override int Depth
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.Depth; }
        }
        public override bool EOF
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.EOF; }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override string GetAttribute(int i)
        {
            return m_reader.GetAttribute(i);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override string GetAttribute(string name, string namespaceURI)
        {
            return m_reader.GetAttribute(name, namespaceURI);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override string GetAttribute(string name)
        {
            return m_reader.GetAttribute(name);
        }
        public override bool HasValue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.HasValue; }
        }
        public override bool IsEmptyElement
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.IsEmptyElement; }
        }
        public override string LocalName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.LocalName; }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override string LookupNamespace(string prefix)
        {
            return m_reader.LookupNamespace(prefix);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool MoveToAttribute(string name, string ns)
        {
            return m_reader.MoveToAttribute(name, ns);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool MoveToAttribute(string name)
        {
            return m_reader.MoveToAttribute(name);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool MoveToElement()
        {
            return m_reader.MoveToElement();
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool MoveToFirstAttribute()
        {
            return m_reader.MoveToFirstAttribute();
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool MoveToNextAttribute()
        {
            return m_reader.MoveToNextAttribute();
        }
        public override XmlNameTable NameTable
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.NameTable; }
        }
        public override string NamespaceURI
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.NamespaceURI; }
        }
        public override XmlNodeType NodeType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.NodeType; }
        }
        public override string Prefix
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.Prefix; }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool Read()
        {
            // Every Read through the wrapper advances the counter that child enumeration uses to
            // detect caller movement.
            Interlocked.Increment(ref m_readCount);
            return m_reader.Read();
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override bool ReadAttributeValue()
        {
            return m_reader.ReadAttributeValue();
        }
        public override ReadState ReadState
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.ReadState; }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public override void ResolveEntity()
        {
            m_reader.ResolveEntity();
        }
        public override string Value
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_reader.Value; }
        }
        public override bool CanReadValueChunk
        {
            get { return m_reader.CanReadValueChunk; }
        }

        #endregion

        #region XmlReader Not-Implemented

        public override bool CanReadBinaryContent { get { return m_reader.CanReadBinaryContent; } }
        public override bool CanResolveEntity { get { return m_reader.CanResolveEntity; } }

        #region XmlReader Not-Implemented

        public override int ReadValueChunk(char[] buffer, int index, int count)
        {
            return m_reader.ReadValueChunk(buffer, index, count);
        }

        public override int ReadContentAsBase64(byte[] buffer, int index, int count)
        {
            return m_reader.ReadContentAsBase64(buffer, index, count);
        }
        public override int ReadContentAsBinHex(byte[] buffer, int index, int count)
        {
            return m_reader.ReadContentAsBinHex(buffer, index, count);
        }
        public override int ReadElementContentAsBase64(byte[] buffer, int index, int count)
        {
            return m_reader.ReadElementContentAsBase64(buffer, index, count);
        }
        public override int ReadElementContentAsBinHex(byte[] buffer, int index, int count)
        {
            return m_reader.ReadElementContentAsBinHex(buffer, index, count);
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets a list of child nodes
        /// </summary>
        public IEnumerable<string> ChildNodes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Each access creates a new enumeration starting from the reader's current
                // position, which it advances.
                return new XmlSubNodeEnum(this);
            }
        }

        /// <summary>
        /// Gets a list of xpath sub nodes (both elements of subnodes and parameters)
        /// </summary>
        IEnumerable<string> XPathNodes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return new XmlSubNodeEnum(this, 1);
            }
        }

        /// <summary>
        /// Gets a list of all attributes of a node
        /// </summary>
        public IEnumerable<string> Attributes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return new XmlAttribEnum(this);
            }
        }

        /// <summary>
        /// Reads ahead until a matching xpath is found.
        /// </summary>
        /// <returns></returns>
        public bool ReadToFirstNode(string xPath)
        {
            // Split the XPath into substrings divided by "/"
            string[] xPaths = xPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            // An empty path or one made only of slashes matches at once without moving the reader.
            if (xPaths.Length == 0)
            {
                return true;
            }

            return ReadToFirstNode(xPaths, 0);
        }

        /// <summary>
        /// Reads ahead until a matching xpath is found (Recursive)
        /// </summary>
        /// <param name="parts"></param>
        /// <param name="partIndex"></param>
        /// <returns></returns>
        private bool ReadToFirstNode(string[] parts, int partIndex)
        {
            bool isLastPart = (partIndex == parts.Length - 1);
            string partToFind = parts[partIndex];

            // Each level searches the children of the node found at the previous level; the reader
            // is left on the match.
            foreach (string part in XPathNodes)
            {
                if (part == partToFind)
                {
                    if (isLastPart)
                    {
                        return true;
                    }

                    // On the first name match the search descends and does not return to try later
                    // siblings with the same name.
                    return ReadToFirstNode(parts, partIndex + 1);
                }
            }

            return false;
        }
    }
}
