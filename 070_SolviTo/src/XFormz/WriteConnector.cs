/*
 * Writing end of a connector pair: gives an auto-flushing StreamWriter, so writes reach the stream
 * without an explicit flush, or an indented XmlTextWriter whose null encoding writes UTF-8.
 */
using System.IO;
using System.Xml;

namespace XFormz
{
	public class WriteConnector : Connector
	{
		public WriteConnector(Stream st) : base(st)
		{}
		public WriteConnector(ReadConnector xrc) : base(xrc.BackingStream)
		{}

		public override StreamWriter	GetStreamWriter()
		{
			StreamWriter	sw = new StreamWriter(m_Stream);
			sw.AutoFlush = true;
			return sw;
		}
		public override XmlWriter GetXmlWriter()
		{
			XmlWriter	xw = new XmlTextWriter(m_Stream, null);
			((XmlTextWriter) xw).Formatting = Formatting.Indented;
			return xw;
		}
	}
}
