/*
 * Base for the connectors that wrap one Stream shared between two stages. Subclasses supply
 * readers or writers, and the base versions return null. It can parse the stream from its current
 * position into an XmlDocument or XPathDocument with external resolution off, and can trace the
 * remaining text without moving the position.
 */
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Diagnostics;

namespace XFormz
{
	public abstract class Connector
	{
		public	const int	DefaultSize	= 2048;
	
		protected	Stream		m_Stream;

		public Stream	BackingStream
		{
			get { return m_Stream; }
			set { m_Stream = value; }
		}

		public Connector(Stream st)
		{ m_Stream = st; }

		public void	ResetConnector()
		{
			m_Stream.Seek(0, SeekOrigin.Begin);
		}
		public void	CloseConnector()
		{ m_Stream.Close(); }

		public virtual XmlReader	GetXmlReader()
		{ return null; }
		public virtual XmlWriter	GetXmlWriter()
		{ return null; }
		public virtual StreamReader	GetStreamReader()
		{ return null; }
		public virtual StreamWriter	GetStreamWriter()
		{ return null; }
		public virtual XmlDocument	GetXmlDocument()
		{
			XmlDocument	xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.Load(m_Stream);
			return xmldoc;
		}
		public virtual XPathDocument	GetXPathDocument()
		{
			XmlTextReader	xr = new XmlTextReader(m_Stream);
			xr.XmlResolver = null;
			XPathDocument xpathdoc;
			try {
				xpathdoc = new XPathDocument(xr);
			} finally {
				xr.Close();
			}
			return xpathdoc;
		}

		public virtual void	TraceStream()
		{
			long	lLength		= m_Stream.Length;
			long	lPosition	= m_Stream.Position;
			// The reader buffers ahead, so the saved position is restored at the end; tracing
			// starts at the current position, not at the start.
			StreamReader	sr	= new StreamReader(m_Stream);
			string	sLine;

			if(lPosition < lLength) {
				while((sLine = sr.ReadLine()) != null) {
					Trace.WriteLine(sLine);
				}
			} else {
				Trace.WriteLine("[At end of stream]");
			}

			m_Stream.Seek(lPosition, SeekOrigin.Begin);
		}
	}
}
