/*
 * Builds the list of firewall changes still needed from an input configuration document. It
 * removes every requested process, port and ICMP exception that the firewall already allows, then
 * saves what is left to a results file. The same XmlDocument serves as both master and changes
 * file, so a removal is visible through either field. FormFile must run first: it creates the
 * namespace managers, runs the three comparisons in a fixed order and then computes bChangesExist
 * and bQuestionableInput. Comparison failures are recorded through EventMgr and returned as false
 * rather than thrown.
 */
using System;
using System.Xml;

using NetFwPublicTypeLib;

namespace SolviTo.WFCU
{
    public class FormChangesFile
    {
        /// <summary>
        /// Both document fields point to the same object given to the constructor. Nodes selected
        /// from the master can therefore be removed through the changes-file lookups.
        /// </summary>
        private XmlDocument m_MasterFile;
        private XmlDocument m_ChangesFile;
        private XmlNamespaceManager m_nsmgrMaster;
        private XmlNamespaceManager m_nsmgrChanges;
        private FWWrapper m_FWWrapper;
        private bool m_bChangesExist = false;
        /// <summary>
        /// Set by ChangesExist when an exception list has child nodes but none of them is an
        /// element of the expected kind.
        /// </summary>
        private bool m_bQuestionableInput = false;

        public FormChangesFile(XmlDocument MasterFile)
        {
            m_MasterFile = MasterFile;
            m_ChangesFile = MasterFile;
            m_FWWrapper = FWWrapper.GlobalInstance;
        }

        public XmlDocument ChangesFile
        {
            get
            {
                return m_ChangesFile;
            }
        }

        public bool bChangesExist
        {
            // True if there are changes to be made, false if none
            get
            {
                return m_bChangesExist;
            }
        }

        /// <summary>
        /// True if there is a problem with file configuration inputs from the product installation
        /// </summary>
        public bool bQuestionableInput
        {
            get
            {
                return m_bQuestionableInput;
            }
        }

        /// <summary>
        /// Compares input against the firewall and returns changes
        /// </summary>
        /// <returns>true if  successful , false if not</returns>
        public bool FormFile()
        {
            bool bSuccess = true;
            bool bPortCompareSuccessful = true;
            bool bIcmpSuccessful = true;

            try
            {
                // Both managers bind prefix "w" to the same fixed namespace URI.
                // WFCUHelpers.PrependNamespacePrefix builds the XPath expressions that these
                // managers resolve.
                m_nsmgrMaster = new XmlNamespaceManager(m_MasterFile.NameTable);
                m_nsmgrMaster.AddNamespace("w", "urn://www.factorytalk.net/schema/2004/WFCU");

                m_nsmgrChanges = new XmlNamespaceManager(m_ChangesFile.NameTable);
                m_nsmgrChanges.AddNamespace("w", "urn://www.factorytalk.net/schema/2004/WFCU");

                // Each comparison catches its own errors, so all three always run even if an
                // earlier one fails.
                bool bAppsSuccessful = CompareAuthorizedApps();
                bPortCompareSuccessful = ComparePorts();
                bIcmpSuccessful = CompareICMPSettings();
                bSuccess = bAppsSuccessful && bPortCompareSuccessful && bIcmpSuccessful;
            }
            catch (Exception e)
            {
                EventMgr.GlobalInstance.RecordEvent("ERR_CHANGESFILE", WFCUEventType.ERROR, e);
                bSuccess = false;
            }
            // The remaining document is saved even when a comparison failed, so a partly reduced
            // file can be written.
            if(m_ChangesFile != null)
            {
                WFCUHelpers.SaveToFile(m_ChangesFile, "WFCUResultChangesControlFile.xml");
            }
                        
            // Runs after the comparisons so it sees the lists after already-satisfied entries were
            // removed.
            ChangesExist();

            return bSuccess;
        }

        /// <summary>
        /// Compares "ProcessException" nodes in the input file with the authorized applications
        /// in the Windows firewall and removes those that are already enabled in the Windows firewall.
        /// </summary>
        /// <returns></returns>
        private bool CompareAuthorizedApps()
        {
            bool bAppsSuccessful = true;

            string sAppName = "";

            try
            {
                // An exception thrown by one node ends the loop, so later nodes are not checked.
                // sAppName still holds the failing path for the logged event.
                XmlNodeList ndAppsToEnable = m_MasterFile.SelectNodes(WFCUHelpers.PrependNamespacePrefix("ProcessException"), m_nsmgrMaster);

                if (ndAppsToEnable.Count != 0)
                {
                    foreach (XmlNode appNode in ndAppsToEnable)
                    {
                        sAppName = appNode.Attributes.GetNamedItem("pathName").Value;

                        // Check to see if the OS is 32-bit or 64-bit and that the pathName contails "OPCenum.xe"
                        // if all those conditions are true then us SysWOW64 instead of system32
                        if (Wow64RedirectionHelper.Is64BitOS() && sAppName.Contains("OPCEnum.exe"))
                        {
                            // On a 64-bit OS the path is redirected for this one executable. For
                            // example, "C:\Windows\system32\OPCEnum.exe" becomes
                            // "C:\Windows\SysWOW64\OPCEnum.exe". Both the Contains and the Replace
                            // are case-sensitive, so "System32" is left as it is.
                            sAppName = sAppName.Replace("system32", "SysWOW64");
                        }

                        INetFwAuthorizedApplication authApp = m_FWWrapper.GetAuthorizedApp(sAppName);
                        // Only an application that is listed and enabled counts as satisfied.
                        // Missing or disabled ones stay in the file as pending changes.
                        if (authApp != null && authApp.Enabled)
                        {
                            // If the node is not a direct child of ProcessExceptionList,
                            // RemoveChild throws and the whole comparison reports failure.
                            m_ChangesFile.SelectSingleNode(WFCUHelpers.PrependNamespacePrefix("ProcessExceptionList"), m_nsmgrChanges).RemoveChild(appNode);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                EventMgr.GlobalInstance.RecordEvent("ERR_FW_GETAPP", WFCUEventType.ERROR, sAppName, e);
                bAppsSuccessful = false;
            }
            return bAppsSuccessful;
        }

        /// <summary>
        /// Compares "PortException" nodes in the input file with the open ports
        /// in the Windows firewall and removes those that are
        /// already enabled in the Windows firewall.
        /// </summary>
        /// <returns></returns>
        private bool ComparePorts()
        {
            bool bPortCompareSuccessful = true;

            string sPort = "";
            string sType = "";

            try
            {
                XmlNodeList ndPortList = m_MasterFile.SelectNodes(WFCUHelpers.PrependNamespacePrefix("PortException"), m_nsmgrMaster);

                if (ndPortList.Count != 0)
                {
                    foreach (XmlNode portNode in ndPortList)
                    {

                        sPort = portNode.Attributes.GetNamedItem("portNumber").Value;
                        sType = portNode.Attributes.GetNamedItem("portType").Value;

                        // A portNumber value that is not numeric throws here and ends the
                        // comparison as failed.
                        int iPort = Convert.ToInt32(sPort);
                        NET_FW_IP_PROTOCOL_ protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                        // Only the exact text "UDP" selects UDP. Any other value, including "udp",
                        // is treated as TCP.
                        if (sType == "UDP")
                        {
                            protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
                        }
                        INetFwOpenPort openPort = m_FWWrapper.GetOpenPort(iPort, protocol);

                        // A port that is listed but disabled stays in the file, so it will still
                        // be applied.
                        if (openPort != null && openPort.Enabled)
                        {
                            m_ChangesFile.SelectSingleNode(WFCUHelpers.PrependNamespacePrefix("PortExceptionList"), m_nsmgrChanges).RemoveChild(portNode);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                EventMgr.GlobalInstance.RecordEvent("ERR_FW_GETPORT", WFCUEventType.ERROR, sPort, sType, e);
                bPortCompareSuccessful = false;
            }
            return bPortCompareSuccessful;
        }

        /// <summary>
        /// Compares "ICMPException" nodes in the input file with the Windows firewall
        /// Icmp settings and removes those that are
        /// already enabled in the Windows firewall.
        /// </summary>
        private bool CompareICMPSettings()
        {
            bool bIcmpSuccessful = true;

            string sICMPSetting = "";

            try
            {
                XmlNodeList ndIcmpToEnable = m_MasterFile.SelectNodes(WFCUHelpers.PrependNamespacePrefix("ICMPException"), m_nsmgrMaster);

                if (ndIcmpToEnable.Count != 0)
                {
                    foreach (XmlNode icmpNode in ndIcmpToEnable)
                    {
                        sICMPSetting = icmpNode.Attributes.GetNamedItem("command").Value;

                        // An unrecognized command marks the comparison as failed but does not stop
                        // the loop. Its node also stays in the file.
                        if (!ValidICMP(sICMPSetting))
                        {
                            bIcmpSuccessful = false;
                        }
                        else
                        {
                            // Enabled ICMP options are dropped from the file. Disabled ones remain
                            // as changes to apply.
                            bool bIcmpValue = m_FWWrapper.GetICMPCommandSetting(sICMPSetting);
                            if (bIcmpValue)
                            {
                                m_ChangesFile.SelectSingleNode(WFCUHelpers.PrependNamespacePrefix("ICMPExceptionList"), m_nsmgrChanges).RemoveChild(icmpNode);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                EventMgr.GlobalInstance.RecordEvent("ERR_FW_GETICMP", WFCUEventType.ERROR, sICMPSetting, e);
                bIcmpSuccessful = false;
            }
            return bIcmpSuccessful;
        }

        /// <summary>
        /// Validates input against known ICMP settings.
        /// </summary>
        private bool ValidICMP(string sICMPCommand)
        {
            bool bValid = false;
            // These are the same ten exact, case-sensitive names that
            // FWWrapper.GetICMPCommandSetting recognizes.
            if (sICMPCommand == "Echo" || sICMPCommand == "SourceQuench" || sICMPCommand == "Redirect" ||
								 sICMPCommand == "DestinationUnreachable" || sICMPCommand == "RouterRequest" ||
								 sICMPCommand == "Time Exceeded" || sICMPCommand == "ParameterProblem" ||
								 sICMPCommand == "MaskRequest" || sICMPCommand == "TimestampRequest" ||
                                 sICMPCommand == "PacketToBig")
            {
                bValid = true;
            }

            if (!bValid)
            {
                EventMgr.GlobalInstance.RecordEvent("ERR_INVALIDICMP", WFCUEventType.ERROR, sICMPCommand);
            }

            return bValid;
        }

        /// <summary>
        /// Runs through the changes file to see if there are changes to be made
        /// </summary>
        private void ChangesExist()
        {

            // The list names and the element names are parallel arrays. Index i pairs each list
            // with the exception element it should contain.
            String[] masterNodeExceptions = new String[] {WFCUHelpers.PrependNamespacePrefix("ProcessExceptionList"),
                            WFCUHelpers.PrependNamespacePrefix("PortExceptionList"),
                            WFCUHelpers.PrependNamespacePrefix("ICMPExceptionList")};
            String[] exceptions = new String[] {WFCUHelpers.PrependNamespacePrefix("ProcessException"),
                           WFCUHelpers.PrependNamespacePrefix("PortException"),
                           WFCUHelpers.PrependNamespacePrefix("ICMPException")};

            for (int i = 0; i < masterNodeExceptions.Length; i++)
            {
                // A list that is absent from the document is skipped and changes neither flag.
                XmlNode masterNodeValid = m_MasterFile.SelectSingleNode(
                    masterNodeExceptions[i], m_nsmgrMaster);

                if(masterNodeValid != null)
                {
                    // An empty list, whether it started empty or had all its entries removed as
                    // already satisfied, is removed from the FirewallConfig node.
                    if (!masterNodeValid.HasChildNodes)
                    {
                        // HasChildNodes also counts whitespace or comment nodes. A list holding
                        // only those is not removed here and falls through to the
                        // questionable-input branch.
                        m_ChangesFile.SelectSingleNode(WFCUHelpers.PrependNamespacePrefix("FirewallConfig"),
                            m_nsmgrChanges).RemoveChild(masterNodeValid);
                    }
                    else if (masterNodeValid.SelectSingleNode(exceptions[i], m_nsmgrMaster) != null)
                    {
                        // One remaining exception in any list is enough to report changes, and the
                        // flag is never cleared back to false.
                        m_bChangesExist = true;
                    }
                    else
                    {
                        m_bQuestionableInput = true;
                    }
                }
            }
        }
    }
}
