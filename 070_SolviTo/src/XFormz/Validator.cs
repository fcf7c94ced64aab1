/*
 * Stage that loads its input through a validating reader against a schema collection built at
 * construction, then writes the document to its output and rewinds it. Handlers added via
 * ValidationHandlers receive every message. If none were added, a local handler traces each
 * message, turns errors into an XmlSchemaException and only traces warnings.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace XFormz
{
	public class Validator : Base
	{
		// members and accessors
		protected XmlSchemaCollection		m_XmlSchemas;
		public XmlSchemaCollection XmlSchemas
		{
			get { return m_XmlSchemas; }
		}
		protected ValidationEventHandler	m_vCallbacks;
		public ValidationEventHandler ValidationHandlers
		{
			// Each assignment adds a handler to the chain rather than replacing it, and there is
			// no getter.
			set { m_vCallbacks += value; }
		}

		public Validator(string sXmlns, string sSchemaURI) : base(null, null)
		{
			m_XmlSchemas = new XmlSchemaCollection();
			m_XmlSchemas.Add(sXmlns, sSchemaURI);
			m_vCallbacks = null;
		}
		public Validator(string sSchemaURI) : this(null, sSchemaURI)
		{}
		public Validator(string stringXmlns, Stream streamXsd) : base(null, null)
		{
			XmlTextReader tr = new XmlTextReader(streamXsd);
			m_XmlSchemas = new XmlSchemaCollection();
			m_XmlSchemas.Add(stringXmlns, tr);
			m_vCallbacks		 = null;
		}
		public Validator(Stream streamXsd) : this(null, streamXsd)
		{}

		private void Setup()
		{

			// Base.SetUp()
			base.SetUp();
		}
		public override void Process()
		{
		    base.Process();
			XmlValidatingReader vr = new XmlValidatingReader(m_xcIn.GetXmlReader());
			vr.XmlResolver = null;
			XmlDocument xd = new XmlDocument();
			xd.XmlResolver = null;
			vr.Schemas.Add(m_XmlSchemas);
			vr.ValidationType = ValidationType.Auto;
			vr.ValidationEventHandler += m_vCallbacks;
			// When caller handlers are attached, errors go to them and loading continues; only the
			// local handler stops the load on an error.
			if (m_vCallbacks == null)
				vr.ValidationEventHandler += new ValidationEventHandler(LocalValidationCallBack);
			xd.Load(vr);
			// Ok go
			xd.Save(m_xcOut.GetXmlWriter());
			m_xcOut.ResetConnector();
		}
		private void LocalValidationCallBack(Object sender, ValidationEventArgs args)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.AppendFormat("\nValidation {0}: {1}",
				args.Severity.ToString(),
				args.Message);
			System.Diagnostics.Trace.Write(sb.ToString());
			// Throwing here aborts xd.Load, so an invalid document never reaches the output.
			if(args.Severity == XmlSeverityType.Error) {
				throw new XmlSchemaException(sb.ToString(), args.Exception);
			}
		}
	}
}
