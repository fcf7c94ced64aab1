/*
 * Reading end of a connector pair: hands out an XmlTextReader with external resolution off, or a
 * new StreamReader, over the shared stream at its current position.
 */
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace XFormz
{
	public class ReadConnector : Connector
	{
		public ReadConnector(Stream st) : base(st)
		{}
		public ReadConnector(WriteConnector xwc) : base(xwc.BackingStream)
		{}

		public override XmlReader	GetXmlReader()
		{
			XmlTextReader	xr = new XmlTextReader(m_Stream);
			xr.XmlResolver = null;
			return xr;
		}
		public override StreamReader	GetStreamReader()
		{
			StreamReader	sr = new StreamReader(m_Stream);
			return sr;
		}
	}
}
