/*
 * Collects port entries found to be invalid and, once any are present, turns them into a warning
 * in two forms. A plain-text form is recorded through EventMgr. An HTML form is inserted into the
 * given XmlDocument as a faq Question and Answer at the start of the PortExceptionList element.
 * The only shared state is the _badPorts list. Identifier should be set before GenerateMarkup
 * because it prefixes both forms, and Clear resets the list between uses.
 */
using System;
using System.Collections;
using System.Security;
using System.Text;
using System.Xml;
using Microsoft.Win32;


namespace SolviTo.WFCU
{
	internal class PortWarnings
	{
		/// <summary>
		/// Holds PortInfo objects in the order AddPortWarning received them, which is the order
		/// they are listed in the markup.
		/// </summary>
		ArrayList _badPorts;
        private string _identifier;
        public string Identifier
        {
            get
            {
                return (_identifier);
            }
            set
            {
                _identifier = value;
            }
        }
		public PortWarnings()
		{
			_badPorts = new ArrayList();
		}
		public bool HaveWarnings()
		{
			return (_badPorts.Count > 0);
		}
		public void AddPortWarning(PortInfo port)
		{
			_badPorts.Add(port);
		}
		public void Clear()
		{
			_badPorts.Clear();
		}
		/// <summary>
		/// Builds two texts in step: sb is the one-line plain text for the event log, and sbAlert
		/// is the HTML for the document. Nothing is recorded or inserted when the list is empty.
		/// </summary>
		public void GenerateMarkup(XmlDocument doc)
		{
			XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
			String Base;
			XmlNode Section;
			XmlNode Question;
			XmlDocumentFragment frag;
			XmlNode Answer;
			StringBuilder sb = new StringBuilder();
			StringBuilder sbAlert = new StringBuilder();
			// Yields the XPath "//w:PortExceptionList". The prefix is needed because XPath has no
			// default namespace, so an unprefixed name would not match elements in the WFCU
			// namespace.
			Base = String.Format("//{0}:{1}", 
				"w", "PortExceptionList");
			mgr.AddNamespace("w", 
				WFCUHelpers.WFCUNamespaceURI);
			if (HaveWarnings())
			{
				sb.AppendFormat("{0}: ", Identifier);
				// The Identifier is escaped before it goes into sbAlert, because that text is
				// later parsed as XML through InnerXml.
				sbAlert.AppendFormat("<p>{0}</p>", SecurityElement.Escape(sb.ToString()));
				String warning = WFCUHelpers.GetStringFromResourceID(
					"PORTS_WARNING", // Resource ID from English resx file
					"GeneralStrings");
				sb.AppendFormat(warning);
				sbAlert.AppendFormat("<p>{0}</p>", warning);
				foreach(PortInfo port in _badPorts)
				{
					String PortName = WFCUHelpers.GetStringFromResourceID(
						"PORTNAME",  // Port Name from English resx file
						"GeneralStrings");
					String s = String.Format("{0}: {1}", PortName, port.PortName);
					sb.AppendFormat(" {0}", s);
					// Each port opens two ul elements and closes both at the end of the loop body.
					// This keeps the fragment well-formed, so the InnerXml assignment below can
					// parse it.
					sbAlert.AppendFormat("<ul type = \"disk\">{0}", SecurityElement.Escape(s));
					sbAlert.AppendFormat("<ul type = \"disk\">");
					// Only values from 1 to 65535 pass. For example, 0 or 70000 adds an "Invalid
					// port number" item.
					if (port.PortNumber < 1 || port.PortNumber > 65535)
					{
						String PortNumberString = WFCUHelpers.GetStringFromResourceID(
							"PORTNUNMBER",  // Port Number from English resx file
							"GeneralStrings");
						sb.AppendFormat(" {0} = {1}",
							PortNumberString, port.PortNumber.ToString());
						sbAlert.AppendFormat("<li>Invalid port number = {0}</li>", 
							port.PortNumber);
					}
					// The comparison is exact and case-sensitive, so "tcp" or "Tcp" is reported as
					// an invalid type just like any other string.
					if (port.PortType != "TCP" && port.PortType != "UDP")
					{
						String PortTypeString = WFCUHelpers.GetStringFromResourceID(
							"PORTTYPE",  // Port Type from English resx file
							"GeneralStrings");
						sb.AppendFormat(" {0} = {1}",
							PortTypeString, port.PortType);
						sbAlert.AppendFormat("<li>Invalid port type = {0}</li>",
							SecurityElement.Escape(port.PortType));
					}
					sbAlert.AppendFormat("</ul>");
					sbAlert.AppendFormat("</ul>");
				}
				// Audit the warning
				EventMgr.GlobalInstance.RecordEvent(sb.ToString(),	WFCUEventType.WARNING);
				// When the section is missing, the event has already been recorded but the
				// document is left unchanged.
				Section = doc.SelectSingleNode(Base, mgr);
				if (Section != null)
				{
					Question = doc.CreateElement(
						"faq", "Question", 
						WFCUHelpers.FAQNamespaceURI);
					Question.InnerText = String.Format("{0}: Questionable Input", Identifier);
					// Prepending puts this warning ahead of the section's existing children.
					Section.PrependChild(Question);
					frag = doc.CreateDocumentFragment();
					frag.InnerXml = sbAlert.ToString();
					Answer = doc.CreateElement(
						"faq", "Answer", 
						WFCUHelpers.FAQNamespaceURI);
					Answer.AppendChild(frag);
					// The Answer is nested inside the Question element rather than added as its
					// sibling.
					Question.AppendChild(Answer);
				}
			}
		}
	}
}
