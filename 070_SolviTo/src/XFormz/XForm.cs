/*
 * Stage that applies an XSLT stylesheet to its whole input and writes the result to its output.
 * The stylesheet is loaded at construction from a path, a navigable document or a stream. Args is
 * created on first read and passed to the transform, and stays null if it is never read.
 * EscapeOutput, true by default, chooses between writing through an indented XmlWriter and writing
 * straight to the output stream.
 */
namespace XFormz
{
	using System.Xml;
	using System.Xml.XPath;
	using System.Xml.Xsl;
	using System.IO;
	using System.Security.Policy;
	using System.Diagnostics;

	public class XForm : Base
	{
		protected XslTransform		m_xslt;
		protected	string			m_sTransform;

		protected XsltArgumentList	m_xaltArgs;
		public XsltArgumentList Args
		{
			get {
				if (m_xaltArgs == null)
					m_xaltArgs = new XsltArgumentList();
				return m_xaltArgs;
			}
			set {
				m_xaltArgs = value;
			}
		}

		public bool EscapeOutput
		{
			get {
				return this.m_escapeOutput;
			}
			set {
				this.m_escapeOutput = value;
			}
		}

		protected	bool	m_escapeOutput	= true;

		public XForm(ReadConnector xcIn, WriteConnector xcOut,
			string sTransform) : base(xcIn, xcOut)
		{
			m_xslt = new XslTransform();
			m_xslt.Load(sTransform);
			m_sTransform = sTransform;
		}
		public XForm(string sTransform) : base(null, null)
		{
			m_xslt = new XslTransform();
			m_xslt.Load(sTransform);
			m_sTransform = sTransform;
		}
		public XForm(IXPathNavigable xsltSource) : base(null, null)
		{
			m_xslt = new XslTransform();
			// The resolver handles xsl:import and xsl:include that the stylesheet references.
			m_xslt.Load(xsltSource, new XmlUrlResolver(), this.GetType().Assembly.Evidence);
			m_sTransform = "unspecified IXPathNavigable";
		}

		public XForm(Stream stream) : base(null, null) 
		{
			m_xslt = new XslTransform();
			XmlTextReader	r		= new XmlTextReader(stream);
			XmlResolver		resolver= new XmlUrlResolver();
			Evidence		evidence= this.GetType().Assembly.Evidence;
			m_xslt.Load(r, resolver, evidence);
			m_sTransform = "unspecified Stream";
		}

		public override void Process()
		{
			base.Process();

			XPathDocument	xpdoc = m_xcIn.GetXPathDocument();

			// Through the XmlWriter the result is serialized as indented XML; written straight to
			// the stream, the stylesheet's xsl:output settings decide the format, for example
			// method="text".
			if(m_escapeOutput) {
				XmlWriter		xw = m_xcOut.GetXmlWriter();
				m_xslt.Transform(xpdoc, m_xaltArgs, xw, null);
				xw.Flush();
			} else {
				Stream sw = m_xcOut.BackingStream;
				m_xslt.Transform(xpdoc, m_xaltArgs, sw, null);
				sw.Flush();
			}

			// Rewound so the next stage reads the result from its start.
			m_xcOut.ResetConnector();
		}
	}
}
