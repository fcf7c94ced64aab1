/*
 * Compares the ports of two DPI nodes taken from a workflow configuration and moves chosen
 * settings between them. Initialize must run first, because it stores the base and configured
 * nodes that the other members read. GetPortDifferences builds its port entries from three passes
 * (ports on both nodes with compatible modules, ports only on the configured node, and base ports
 * that are missing or incompatible on the configured node), then stamps one shared header text on
 * every selection and sorts the result by port number. DownloadDifferences applies
 * project-selected entries and resets affected ports. UploadDifferences copies port-management
 * data and device-selected entries into the base node, then pushes whole modules for multi-port
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DpiPortDifferences : IMergeDifferenceData, IDeviceConfiguration
    {
        /// <summary>
        /// Base node: the project side of every comparison, and the node that uploads write into.
        /// </summary>
        private IDpiNode m_baseNode;
        /// <summary>
        /// Configured node: the compare target, and the node whose ports are reset after a
        /// download.
        /// </summary>
        private IDpiNode m_configuredNode;
        private IWorkflowConfiguration m_workflowConfiguration;
        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_baseNode = (IDpiNode)workflowConfiguration.BaseNode;
            m_configuredNode = (IDpiNode)workflowConfiguration.ConfiguredNode;
            m_workflowConfiguration = workflowConfiguration;
            // Until this runs, InitializeResult keeps the unstarted result from its initializer.
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        public void DownloadDifferences(TaskToken token, List<IPortDifference> differences, INode clonedNode)
        {
            token.Split(differences.Count);
            // One child token per port difference, each later split once per selection, so every
            // selection gets an equal share of its port's progress.
            List<TaskToken> tokenPortList = token.Split(differences.Count);
            for (int currentPortDifference = 0; currentPortDifference < differences.Count; currentPortDifference++)
            {
                List<TaskToken> currentTokenList = tokenPortList[currentPortDifference].Split(differences[currentPortDifference].DifferenceSelections.Count);
                for (int i = 0; i < currentTokenList.Count; i++)
                {
                    // Only selections the user marked for the project are applied; unselected ones
                    // leave their child token unreported, and the final report below still
                    // completes the task.
                    if (differences[currentPortDifference].DifferenceSelections[i].ProjectSelected)
                    {
                        differences[currentPortDifference].DifferenceSelections[i].ApplySelection(currentTokenList[i]);
                    }
                }
                // The reset is skipped when the configured node has no port with this number, for
                // example a port that was removed from it. It takes the zero child of the parent
                // token, not one of the port tokens.
                if (m_configuredNode.Ports.ContainsKey(differences[currentPortDifference].Port))
                    StdDriveHelper.ResetPortIfNeeded(token.GetZeroChild(), (IStdDriveDeviceInfoClass)m_configuredNode.Ports[differences[currentPortDifference].Port].DefaultModule.DeviceInfo);
            }
            // Marks the whole download complete, whatever selections were skipped.
            token.Progress.Report(1.0);
        }

        public List<IPortDifference> GetPortDifferences(RecordTypes recordTypes)
        {
            List<IPortDifference> toReturn = new List<IPortDifference>();
            // Pass order matters only until the sort below: matched ports, then ports only on the
            // configured node, then removed or incompatible base ports.
            toReturn.AddRange(AddTypeMatchPorts(recordTypes));
            toReturn.AddRange(AddTypeMismatchPorts());
            toReturn.AddRange(AddRemovePorts());
            string compareOptionsText = m_workflowConfiguration.WorkflowInfo.GetCompareTargetHeaderText();
            // Null entries are skipped. Every selection gets the same header text from the
            // workflow info.
            toReturn.Where(x => x != null).ForEach(x => x.DifferenceSelections.ForEach(y => y.SetCompareTargetHeaderText(compareOptionsText)));
            // Result is ordered by port number, e.g. entries for ports 3, 1 and 2 come back as 1,
            // 2, 3.
            return toReturn.Where(x => x != null).OrderBy(x => x.Port).ToList();
        }

        public void UploadDifferences(TaskToken token, List<IPortDifference> differences, INode clonedNode)
        {
            IDpiNode onlineNode = clonedNode as IDpiNode;
            // Port-management data from the online node is copied into the base node before any
            // selection is applied. The UpdatedDataSet scope covers only this SetData call.
            using (UpdatedDataSet modificationSet = new UpdatedDataSet(m_baseNode))
                m_baseNode.PortManagement.SetData(onlineNode.PortManagement.Data, modificationSet);
            List<TaskToken> tokenPortList = token.Split(differences.Count);
            for (int currentPortDifference = 0; currentPortDifference < differences.Count; currentPortDifference++)
            {
                List<TaskToken> currentTokenList = tokenPortList[currentPortDifference].Split(differences[currentPortDifference].DifferenceSelections.Count);
                for (int i = 0; i < currentTokenList.Count; i++)
                {
                    // Unlike a download, only selections marked for the device side are applied
                    // here.
                    if (differences[currentPortDifference].DifferenceSelections[i].DeviceSelected)
                    {
                        differences[currentPortDifference].DifferenceSelections[i].ApplySelection(currentTokenList[i]);
                    }
                }
            }
            // Runs after the per-selection pass, so whole-module pushes for multi-port selections
            // come after the individual records have been applied.
            UploadAdditionalPorts(differences, m_baseNode, m_configuredNode);
            token.Progress.Report(1.0);
        }

        public void UploadOnlineDevice(TaskToken token, INode nodeToUpload)
        {
            IDpiNode dpiNode = (IDpiNode)nodeToUpload;
            // One token per port, taken in the same dictionary order as the loop below, which
            // walks the tokens with portIndex.
            List<TaskToken> portTokens = SplitTaskToken(token, dpiNode);
            int portIndex = 0;
            foreach (KeyValuePair<byte, IDpiPort> configuredPorts in dpiNode.Ports)
            {
                // Port share split by weights 1:49:49 for the upload check, the real module read
                // and the virtual module read. With 99 units the check gets about 1 percent.
                List<TaskToken> upTokens = portTokens[portIndex].Split(new List<uint>() { 1, 49, 49 });
                IDpiDeviceInfoClass realModuleDeviceInfo = configuredPorts.Value.Real?.DeviceInfo;
                IDpiDeviceInfoClass virtualModuleDeviceInfo = configuredPorts.Value.Virtual?.DeviceInfo;
                // When the check says no upload is needed, both module reads are skipped.
                if (PortUploadNecessary(upTokens[0], m_baseNode, configuredPorts))
                {
                    if (realModuleDeviceInfo != null)
                    {
                        realModuleDeviceInfo.UploadPort.Read(upTokens[1], true, RecordTypes.AllConfig);
                    }
                    if (virtualModuleDeviceInfo != null)
                    {
                        virtualModuleDeviceInfo.UploadPort.Read(upTokens[2], true, RecordTypes.AllConfig);
                    }
                    // Reported even when a module is absent, so a port with no real or virtual
                    // module still completes its share.
                    upTokens[1].Progress.Report(1.0);
                    upTokens[2].Progress.Report(1.0);
                }
                upTokens[1].Progress.Report(1.0);
                portIndex++;
            }
        }

        /// <summary>
        /// Reads cached compare records for the real and virtual modules of both ports. The
        /// module's catalog view models then decide which differences exist, and fallback
        /// selections are added for each of the four record sets.
        /// </summary>
        private IList<IDifferenceSelection> AddDifferences(IDpiPort offlinePort, IDpiPort onlinePort, RecordTypes recordTypes)
        {
            List<IDifferenceSelection> toReturn = new List<IDifferenceSelection>();
            ModuleRecordInfo baseRealModuleRecords = ModuleCacheAdapter.Instance.GetCompareData(offlinePort.Real, recordTypes);
            ModuleRecordInfo configuredRealModuleRecords = ModuleCacheAdapter.Instance.GetCompareData(onlinePort.Real, recordTypes);
            ModuleRecordInfo baseVirtualModuleRecords = ModuleCacheAdapter.Instance.GetCompareData(offlinePort.Virtual, recordTypes);
            ModuleRecordInfo configuredVirtualModuleRecords = ModuleCacheAdapter.Instance.GetCompareData(onlinePort.Virtual, recordTypes);
            Response<List<IDifferenceSelection>> theViewModels = OperationsCatalog.GetDifferencesViewModels(ObjectCatalog.Default, offlinePort.DefaultModule.ModuleId);
            // A failed catalog lookup throws instead of returning a partial list.
            theViewModels.Result.ThrowIfNotSuccess();
            DpiCompareInfo baseDpiCompareInfo = new DpiCompareInfo(offlinePort, baseRealModuleRecords, baseVirtualModuleRecords);
            DpiCompareInfo configuredDpiCompareInfo = new DpiCompareInfo(onlinePort, configuredRealModuleRecords, configuredVirtualModuleRecords);
            foreach (IDpiDifferenceViewModel diff in theViewModels.Data.OfType<IDpiDifferenceViewModel>())
            {
                // A view model is kept only when InitializeCompare reports that it has something
                // to show.
                if (diff.InitializeCompare(baseDpiCompareInfo, configuredDpiCompareInfo))
                {
                    toReturn.Add(diff);
                }
            }
            // Each of the four record sets is scanned separately with no de-duplication, so a
            // record Guid present in several sets can produce several selections.
            toReturn.AddRange(AddFallThroughDifferences(baseDpiCompareInfo, configuredDpiCompareInfo, baseRealModuleRecords));
            toReturn.AddRange(AddFallThroughDifferences(baseDpiCompareInfo, configuredDpiCompareInfo, baseVirtualModuleRecords));
            toReturn.AddRange(AddFallThroughDifferences(baseDpiCompareInfo, configuredDpiCompareInfo, configuredRealModuleRecords));
            toReturn.AddRange(AddFallThroughDifferences(baseDpiCompareInfo, configuredDpiCompareInfo, configuredVirtualModuleRecords));
            return toReturn;
        }

        /// <summary>
        /// Builds one project-versus-device selection per record Guid in the given set, keeping
        /// those whose InitializeCompare returns true. A null set, or a null record dictionary,
        /// yields an empty list.
        /// </summary>
        private IList<IDifferenceSelection> AddFallThroughDifferences(DpiCompareInfo projectCompareInfo, DpiCompareInfo configuredCompareInfo, ModuleRecordInfo fallThroughRecords)
        {
            IList<IDifferenceSelection> toReturn = new List<IDifferenceSelection>();
            if (fallThroughRecords != null && fallThroughRecords.ModuleDataRecords.IsNotNull())
            {
                // Enumerates a copy of the record dictionary, so the loop does not depend on the
                // cached dictionary staying unchanged while comparisons run.
                foreach (KeyValuePair<Guid, RecordInfo> moduleDataRecord in new Dictionary<Guid, RecordInfo>(fallThroughRecords?.ModuleDataRecords))
                {
                    IDpiDifferenceViewModel fallThroughSelection = new DpiBaseDifferenceSelection(moduleDataRecord.Key, DeviceSources.Project, DeviceSources.Device);
                    if (fallThroughSelection.InitializeCompare(projectCompareInfo, configuredCompareInfo))
                    {
                        toReturn.Add(fallThroughSelection);
                    }
                }
            }
            return toReturn;
        }

        private IPortDifference AddPortDifferences(KeyValuePair<byte, IDpiPort> offlinePort, IDpiPort onlinePort, RecordTypes recordTypes)
        {
            var selections = AddDifferences(offlinePort.Value, onlinePort, recordTypes);
            // The entry is labelled with the base module's family text and keyed by port number.
            return new PortDifference(((IStdDriveDeviceInfoClass)offlinePort.Value.DefaultModule.DeviceInfo).FamilyText, offlinePort.Key, selections);
        }

        private IList<IPortDifference> AddTypeMatchPorts(RecordTypes recordTypes)
        {
            IList<IPortDifference> toReturn = new List<IPortDifference>();
            foreach (var offlinePort in m_baseNode.Ports)
            {
                // A port counts as matched only when the configured node has the same port number
                // and the base node judges both default modules compatible.
                if (m_configuredNode.Ports.ContainsKey(offlinePort.Key) && m_baseNode.AreModulesCompatible(m_baseNode.Ports[offlinePort.Key].DefaultModule, m_configuredNode.Ports[offlinePort.Key].DefaultModule))
                {
                    toReturn.Add(AddPortDifferences(offlinePort, m_configuredNode.Ports[offlinePort.Key], recordTypes));
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Yields one identity-only entry for each configured port number that the base node lacks,
        /// with no base side and labelled with the configured module's device description.
        /// </summary>
        private List<IPortDifference> AddTypeMismatchPorts()
        {
            List<IPortDifference> toReturn = new List<IPortDifference>();
            List<byte> configuredNodePortNumbers = m_configuredNode.Ports.Keys.ToList();
            foreach (var module in configuredNodePortNumbers)
            {
                if (!m_baseNode.Ports.ContainsKey(module))
                {
                    DpiIdentityViewModel compareTarget = new DpiIdentityViewModel();
                    // Empty record infos, so only module identity is compared and no record
                    // differences are produced.
                    compareTarget.InitializeCompare(null, new DpiCompareInfo(m_configuredNode.Ports[module], new ModuleRecordInfo(), new ModuleRecordInfo()));
                    toReturn.Add(new PortDifference(((IStdDriveDeviceInfoClass)m_configuredNode.Ports[module].DefaultModule.DeviceInfo).DeviceDescription, module, new List<IDifferenceSelection>() { compareTarget }));
                }
            }
            return toReturn;
        }

        /// <summary>
        /// For each identity selection flagged as an incompatible change that has a configured
        /// module, pushes all configuration from the online port's real and virtual modules into
        /// the offline port with the same number, inside one UpdatedDataSet. Each selection is cast
        /// to DpiIdentityViewModel, so any other selection type throws InvalidCastException.
        /// </summary>
        private static void ConfigureAdditionalPorts(IDpiNode offlineNode, IDpiNode onlineNode, IEnumerable<IDifferenceSelection> additionalPortSelections)
        {
            using (UpdatedDataSet modificationSet = new UpdatedDataSet(offlineNode))
            {
                foreach (DpiIdentityViewModel diff in additionalPortSelections)
                {
                    if (diff.IsIncompatibleChange && diff.ConfiguredModule.IsNotNull())
                    {
                        if (onlineNode.Ports[diff.ConfiguredModule.PortInfo.Number].Real.IsNotNull())
                        {
                            onlineNode.Ports[diff.ConfiguredModule.PortInfo.Number].Real.PushToModule(offlineNode.Ports[diff.ConfiguredModule.PortInfo.Number].Real, RecordTypes.AllConfig, modificationSet);
                        }
                        if (onlineNode.Ports[diff.ConfiguredModule.PortInfo.Number].Virtual.IsNotNull())
                        {
                            onlineNode.Ports[diff.ConfiguredModule.PortInfo.Number].Virtual.PushToModule(offlineNode.Ports[diff.ConfiguredModule.PortInfo.Number].Virtual, RecordTypes.AllConfig, modificationSet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Iterator, so this body runs only when GetPortDifferences enumerates it. It yields base
        /// ports that are missing from the configured node or hold an incompatible module, each
        /// with its own single-selection list.
        /// </summary>
        private IEnumerable<PortDifference> AddRemovePorts()
        {
            foreach (var offlinePort in m_baseNode.Ports)
            {
                List<IDifferenceSelection> selections = new List<IDifferenceSelection>();
                if (!m_configuredNode.Ports.ContainsKey(offlinePort.Key) || !m_baseNode.AreModulesCompatible(m_baseNode.Ports[offlinePort.Key].DefaultModule, m_configuredNode.Ports[offlinePort.Key].DefaultModule))
                {
                    DpiCompareInfo compareTargetInfo = null;
                    // Compare target stays null when the configured node has no such port, which
                    // marks the port as removed rather than changed.
                    if (m_configuredNode.Ports.ContainsKey(offlinePort.Key))
                    {
                        compareTargetInfo = new DpiCompareInfo(m_configuredNode.Ports[offlinePort.Key], new ModuleRecordInfo(), new ModuleRecordInfo());
                    }
                    DpiIdentityViewModel dpiIdCompare = new DpiIdentityViewModel();
                    dpiIdCompare.InitializeCompare(new DpiCompareInfo(offlinePort.Value, new ModuleRecordInfo(), new ModuleRecordInfo()), compareTargetInfo);
                    // Falls back to the workflow's header text only when InitializeCompare left
                    // none.
                    if (dpiIdCompare.CompareTargetHeaderText == null)
                    {
                        dpiIdCompare.SetCompareTargetHeaderText(m_workflowConfiguration.WorkflowInfo.GetCompareTargetHeaderText());
                    }
                    selections.Add((IDifferenceSelection)dpiIdCompare);
                    yield return new PortDifference(((IStdDriveDeviceInfoClass)offlinePort.Value.DefaultModule.DeviceInfo).FamilyText, offlinePort.Key, selections);
                }
            }
        }

        /// <summary>
        /// When the port's node connection is offline, nothing is uploaded and the token is
        /// completed. When it is online, an upload is needed if the base node lacks this port
        /// number, or holds this exact key and port pair. Otherwise it is needed only when the
        /// signature CRC check fails. On a match, the base settings are pushed onto the online port
        /// instead.
        /// </summary>
        private bool PortUploadNecessary(TaskToken token, IDpiNode offlineNode, KeyValuePair<byte, IDpiPort> onlinePort)
        {
            if (!onlinePort.Value.Node.Connection.IsOffline())
            {
                if (!offlineNode.Ports.Keys.Contains(onlinePort.Key) || offlineNode.Ports.Contains(onlinePort))
                {
                    token.Progress.Report(1.0);
                    return true;
                }
                else if (m_workflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<ISignatureCrcVerification>().Match(token, offlineNode.Ports[onlinePort.Key].DefaultModule, onlinePort.Value.DefaultModule))
                {
                    // Signatures match, so the base node's configuration is copied onto the online
                    // port in place of a device read.
                    PushOfflineToOnlineNode(offlineNode, onlinePort);
                    return false;
                }
                return true;
            }
            token.Progress.Report(1.0);
            return false;
        }

        /// <summary>
        /// Copies all configuration from the base node's real and virtual modules at this port
        /// number into the online port's modules, but only for modules the online port has.
        /// </summary>
        private void PushOfflineToOnlineNode(IDpiNode offlineNode, KeyValuePair<byte, IDpiPort> onlinePort)
        {
            using (UpdatedDataSet modificationSet = new UpdatedDataSet(onlinePort.Value.Node))
            {
                if (onlinePort.Value.Real.IsNotNull())
                    m_baseNode.Ports[onlinePort.Key].Real.PushToModule(onlinePort.Value.Real, RecordTypes.AllConfig, modificationSet);
                if (onlinePort.Value.Virtual.IsNotNull())
                    m_baseNode.Ports[onlinePort.Key].Virtual.PushToModule(onlinePort.Value.Virtual, RecordTypes.AllConfig, modificationSet);
            }
        }

        private static List<TaskToken> SplitTaskToken(TaskToken token, IDpiNode onlineNode)
        {
            return token.Split(onlineNode.Ports.Count);
        }

        /// <summary>
        /// Takes at most one device-selected IMultiPortApply per port difference, the first found.
        /// Whole ports are configured only when at least one such selection exists.
        /// </summary>
        private static void UploadAdditionalPorts(List<IPortDifference> differences, IDpiNode offlineNode, IDpiNode onlineNode)
        {
            IEnumerable<IDifferenceSelection> additionalPortSelections = from diff in differences
                                                                         let apply = diff.DifferenceSelections.OfType<IMultiPortApply>().FirstOrDefault(x => x.DeviceSelected)
                                                                         where apply.IsNotNull()
                                                                         select apply;
            if (!additionalPortSelections.IsNullOrEmpty())
            {
                ConfigureAdditionalPorts(offlineNode, onlineNode, additionalPortSelections);
            }
        }

        /// <summary>
        /// Kept only as a hidden alias that forwards to GetPortDifferences.
        /// </summary>
        [Obsolete]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public List<IPortDifference> GetConfigurationDifferences(RecordTypes recordTypes) => GetPortDifferences(recordTypes);
    }
}
