/*
 * Reading connector backed by a parsed XmlDocument. XML readers, XPath documents and
 * GetXmlDocument all come from that in-memory document, while the stream keeps a serialized copy
 * for text readers.
 */
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace XFormz
{
	public class ReadNodeConnector : ReadConnector
	{
		XmlDocument				m_xmlDocument;

		public ReadNodeConnector(XmlDocument xmlDocument) : base((Stream)null)
		{
			m_xmlDocument = xmlDocument;
			m_Stream = new MemoryStream(DefaultSize);
			m_xmlDocument.Save(m_Stream);
			// Rewound so stream-based readers see the saved document from its first byte.
			m_Stream.Seek(0, SeekOrigin.Begin);
		}
		public ReadNodeConnector(WriteConnector xwc) : base(xwc.BackingStream)
		{
			long	origSeek = xwc.BackingStream.Position;
			m_xmlDocument = new XmlDocument();
			m_xmlDocument.XmlResolver = null;
			m_xmlDocument.Load(xwc.BackingStream);
			// Parsing advances the shared stream; restoring the position leaves the writing side
			// where it was.
			xwc.BackingStream.Seek(origSeek, SeekOrigin.Begin);
		}

		public override XmlReader GetXmlReader()
		{
			return new XmlNodeReader(m_xmlDocument);
		}
		public override XmlDocument GetXmlDocument()
		{
			return m_xmlDocument;
		}
		public override XPathDocument GetXPathDocument()
		{
			return new XPathDocument(GetXmlReader());
		}

	}
}
