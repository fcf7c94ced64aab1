using System;
using System.Collections;
using System.Xml;

namespace SolviTo.WFCU
{
	/// <summary>
	/// Merges the validated control files of the installed products into one master document: one
	/// list each of programs, ports and ICMP commands under FirewallConfig, every entry marked with
	/// the product (DisplayName) that asked for it.
	/// </summary>
	public class FormMasterControlFile
	{
		private readonly ArrayList m_ValidatedLocalizedList;
		private XmlDocument m_MasterFile;
		private bool m_bDCOMConfig;
		private bool m_bIISOpen;

		public FormMasterControlFile(ArrayList validatedLocalizedList)
		{
			m_ValidatedLocalizedList = validatedLocalizedList;
		}

		public XmlDocument MasterFile { get { return m_MasterFile; } }

		/// <summary>
		/// True if a control file asks for the DCOM anonymous-access limits (Limits enableAnon).
		/// </summary>
		public bool bDCOMConfig { get { return m_bDCOMConfig; } }

		/// <summary>
		/// True if a control file has an IIS web service configuration.
		/// </summary>
		public bool bIISOpen { get { return m_bIISOpen; } }

		public bool FormFile()
		{
			try
			{
				XmlDocument master = new XmlDocument();
				XmlElement root = master.CreateElement(WFCUHelpers.WFCUNamespacePrefix, WFCUHelpers.tagFirewallConfig, WFCUHelpers.WFCUNamespaceURI);
				master.AppendChild(root);
				string[] lists = { WFCUHelpers.tagProcessExceptionList, WFCUHelpers.tagPortExceptionList, WFCUHelpers.tagICMPExceptionList };
				foreach (string list in lists)
				{
					root.AppendChild(master.CreateElement(WFCUHelpers.WFCUNamespacePrefix, list, WFCUHelpers.WFCUNamespaceURI));
				}

				foreach (XmlDocument doc in m_ValidatedLocalizedList)
				{
					XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
					nsm.AddNamespace(WFCUHelpers.WFCUNamespacePrefix, WFCUHelpers.WFCUNamespaceURI);
					XmlNode name = doc.SelectSingleNode("/w:FirewallConfig/w:DisplayName", nsm);
					string product = name == null ? String.Empty : name.InnerText.Trim();
					for (int i = 0; i < lists.Length; i++)
					{
						foreach (XmlNode source in doc.SelectNodes(WFCUHelpers.PrependNamespacePrefix(lists[i]), nsm))
						{
							foreach (XmlNode entry in source.ChildNodes)
							{
								if (entry.NodeType != XmlNodeType.Element)
									continue;
								XmlElement copy = (XmlElement)master.ImportNode(entry, true);
								if (copy.NamespaceURI == WFCUHelpers.WFCUNamespaceURI)
									copy.SetAttribute("product", product);
								root.ChildNodes[i].AppendChild(copy);
							}
						}
					}
					foreach (XmlElement limits in doc.SelectNodes(WFCUHelpers.PrependNamespacePrefix(WFCUHelpers.tagLimits), nsm))
					{
						m_bDCOMConfig |= XmlConvert.ToBoolean(limits.GetAttribute(WFCUHelpers.attrenableAnon).Length == 0 ? "false" : limits.GetAttribute(WFCUHelpers.attrenableAnon));
					}
					m_bIISOpen |= doc.SelectSingleNode(WFCUHelpers.PrependNamespacePrefix(WFCUHelpers.tagIISWebService), nsm) != null;
				}
				m_MasterFile = master;
				WFCUHelpers.SaveToFile(master, "WFCUResultMasterControlFile.xml");
				return true;
			}
			catch (Exception e)
			{
				EventMgr.GlobalInstance.RecordEvent("ERR_MASTERFILE", WFCUEventType.ERROR, e.Message);
				m_MasterFile = null;
				return false;
			}
		}
	}
}
