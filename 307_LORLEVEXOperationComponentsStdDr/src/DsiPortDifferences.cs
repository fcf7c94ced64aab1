using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Class that provides all of the differences between a given node and the node stored in the store
    /// </summary>
    public class DsiPortDifferences : IMergeDifferenceData, IDeviceConfiguration
    {
        /// <summary>
        /// Base node with which to compare
        /// </summary>
        private IDsiNode m_baseNode;

        /// <summary>
        /// Configured node of the device
        /// </summary>
        private IDsiNode m_configuredNode;

        /// <summary>
        /// Contains information to classify a workflow and determine next and previous workflows
        /// </summary>
        private IWorkflowConfiguration m_workflowConfiguration;

        /// <summary>
        /// Stores the base and configured nodes of the workflow configuration.
        /// </summary>
        /// <param name="workflowConfiguration">Contains information to classify a workflow and determine next and previous workflows</param>
        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_workflowConfiguration = workflowConfiguration;
            m_baseNode = (IDsiNode)workflowConfiguration.BaseNode;
            m_configuredNode = (IDsiNode)workflowConfiguration.ConfiguredNode;
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        /// <summary>
        /// Performs all the steps necessary to download the <see cref="IPortDifference" />.
        /// </summary>
        /// <param name="token">Provided to monitor progress</param>
        /// <param name="differences">The list of <see cref="IPortDifference" /> to download</param>
        /// <param name="clonedNode">The cloned node of the DSI node that is being merged</param>
        public void DownloadDifferences(TaskToken token, List<IPortDifference> differences, INode clonedNode)
        {
            // Progress is divided first evenly across the ports and then across each port's
            // selections. A port with no selections gets no inner tokens and applies nothing.
            var portTokens = token.Split(differences.Count);

            for (int i = 0; i < differences.Count; i++)
            {
                var differenceTokens = portTokens[i].Split(differences[i].DifferenceSelections.Count);

                for (int j = 0; j < differenceTokens.Count; j++)
                {
                    // Apply the difference selections to the cloned node
                    differences[i].DifferenceSelections[j].ApplySelection(differenceTokens[j]);
                }
            }

            // This reports the whole task as complete, even when the list is empty and no
            // sub-token was used.
            token.Progress.Report(1);
        }

        /// <summary>
        /// Returns <see cref="IPortDifference" /> for all ports in the list if the recordType exists in the RecordTypes passed in.
        /// </summary>
        /// <param name="recordTypes">Contains information about the types of records to view</param>
        public List<IPortDifference> GetPortDifferences(RecordTypes recordTypes)
        {
            var portDifferences = new List<IPortDifference>();

            portDifferences.AddRange(AddTypeMatchPorts(recordTypes));
            portDifferences.AddRange(AddTypeMismatchPorts());
            portDifferences.AddRange(AddRemovePorts());

            string compareOptionsText = m_workflowConfiguration.WorkflowInfo.GetCompareTargetHeaderText();
            // Every selection receives the same compare target header text from the workflow.
            portDifferences.Where(x => x != null).ForEach(x => x.DifferenceSelections.ForEach(y => y.SetCompareTargetHeaderText(compareOptionsText)));
            // Null entries are dropped and the rest are sorted by port number, whichever of the
            // three sources produced them.
            return portDifferences.Where(x => x != null).OrderBy(x => x.Port).ToList();
        }

        /// <summary>
        /// Updates the device (retrieved from the store) with the values from the node.
        /// </summary>
        /// <param name="token">Provided to monitor progress</param>
        /// <param name="differences">The differences from a previous compare</param>
        /// <param name="clonedNode">The cloned node of the DSI node that is being merged</param>
        public void UploadDifferences(TaskToken token, List<IPortDifference> differences, INode clonedNode)
        {
            var clonedDsiNode = clonedNode as IDsiNode;

            // The cloned node's port arrangement is copied into the base node before any selection
            // is applied, so the selections act on the arranged ports.
            using (var updates = new UpdatedDataSet(m_baseNode))
            {
                ((IChangingData)m_baseNode.PortManagement).SetData(((IChangingData<FullPortArrangement>)clonedDsiNode.PortManagement).Data, updates);
            }

            var portTokens = token.Split(differences.Count);

            for (int i = 0; i < differences.Count; i++)
            {
                var differenceTokens = portTokens[i].Split(differences[i].DifferenceSelections.Count);

                for (int j = 0; j < differenceTokens.Count; j++)
                {
                    // Apply the difference selections to the upload from device node
                    differences[i].DifferenceSelections[j].ApplySelection(differenceTokens[j]);
                }
            }

            // This runs after the per-selection apply, so pushes for incompatible ports overwrite
            // whatever those selections wrote for the same port.
            UploadAdditionalPorts(differences, m_baseNode, m_configuredNode);
            token.Progress.Report(1);
        }

        /// <summary>
        /// Performs uploads for the online device to get the differences and update the base node.
        /// Does not update the online device with anything from the base node.
        /// </summary>
        /// <param name="token">Provided to monitor progress</param>
        /// <param name="nodeToUpload">The device (online) node</param>
        public void UploadOnlineDevice(TaskToken token, INode nodeToUpload)
        {
            // Get the differences of the online device and module differences
            IDsiNode onlineDsiNode = (IDsiNode)nodeToUpload;

            // Split the token across the ports of the online node
            List<TaskToken> portTokens = SplitTaskToken(token, onlineDsiNode);

            // Track node count for token
            int count = 0;

            // Get the modules where differences exist
            foreach (var port in onlineDsiNode.Ports)
            {
                // Each port's share is split 1 to 99, so the check gets about one percent and the
                // read gets the rest. For example, 4 ports with 25 percent each give 0.25 percent
                // for the check and 24.75 percent for the read.
                var portTokenArray = portTokens[count].Split(new List<uint>() { 1, 99 });

                // The token list comes from the same port collection, so count lines up with the
                // foreach order only while Ports is not changed during the loop.
                if (PortUploadNecessary(portTokenArray[0], m_baseNode, port))
                {
                    port.Value.DeviceInfo.UploadPort.Read(portTokenArray[1], RecordTypes.AllConfig);
                }

                // This completes the read share even when no read took place, so progress still
                // reaches the end of that port.
                portTokenArray[1].Progress.Report(1);

                count++;
            }
        }

        /// <summary>
        /// Gets the list of <see cref="IDifferenceSelection" /> information from the given offline and online modules
        /// </summary>
        /// <param name="offlineModule">The offline module to get the differences from</param>
        /// <param name="onlineModule">The online modules to get the differences from</param>
        /// <param name="recordTypes">The record types to get the differences from</param>
        private List<IDifferenceSelection> GetDifferences(IDsiModule offlineModule, IDsiModule onlineModule, RecordTypes recordTypes)
        {
            // Add the module differences
            List<IDifferenceSelection> differences = new List<IDifferenceSelection>();

            // Compare data for both modules is fetched with the same record types, so both sides
            // of the comparison cover the same records.
            var compareData1 = ModuleCacheAdapter.Instance.GetCompareData(offlineModule, recordTypes);
            var compareData2 = ModuleCacheAdapter.Instance.GetCompareData(onlineModule, recordTypes);

            // Get all of the view models for this type of module
            var totalDifferences = OperationsCatalog.GetDifferencesViewModels(ObjectCatalog.Default, offlineModule.ModuleId);
            totalDifferences.Result.ThrowIfNotSuccess();

            foreach (var viewModel in totalDifferences.Data.OfType<IDsiDifferenceViewModel>())
            {
                // Initialize the compare and get only the view models where differences exist
                if (viewModel.InitializeCompare(compareData1, compareData2, offlineModule, onlineModule))
                {
                    differences.Add(viewModel);
                }
            }

            // Look for unclassified records
            foreach (var record1 in new Dictionary<Guid, RecordInfo>(compareData1.ModuleDataRecords))
            {
                DsiBaseDifferenceSelection viewModel = new DsiBaseDifferenceSelection(record1.Key, DeviceSources.Project, DeviceSources.Device);

                // Initialize the compare and get only the view models where differences exist
                if (viewModel.InitializeCompare(compareData1, compareData2, offlineModule, onlineModule))
                {
                    differences.Add(viewModel);
                }
            }

            // Records that exist only on the online side are caught here. A record present on both
            // sides is normally handled in the previous loop.
            foreach (var record2 in new Dictionary<Guid, RecordInfo>(compareData2.ModuleDataRecords))
            {
                DsiBaseDifferenceSelection viewModel = new DsiBaseDifferenceSelection(record2.Key, DeviceSources.Project, DeviceSources.Device);

                // Initialize the compare and get only the view models where differences exist
                if (viewModel.InitializeCompare(compareData1, compareData2, offlineModule, onlineModule))
                {
                    differences.Add(viewModel);
                }
            }

            return differences;
        }

        /// <summary>
        /// Configures the additional ports in the case that this scenario is being uploaded
        /// </summary>
        /// <param name="offlineNode">The offline node to upload to</param>
        /// <param name="onlineNode">The online node to get the ports from</param>
        /// <param name="additionalPortSelections">The list of selected additional port scenarios</param>
        private static void ConfigureAdditionalPorts(IDsiNode offlineNode, IDsiNode onlineNode, IEnumerable<IDifferenceSelection> additionalPortSelections)
        {
            using (var updates = new UpdatedDataSet(offlineNode))
            {
                // The foreach cast throws if a selection is not a DsiIdentityViewModel. Callers
                // pass only IMultiPortApply selections that the device side has chosen.
                foreach (DsiIdentityViewModel portSelection in additionalPortSelections)
                {
                    // Only incompatible changes are pushed, and only for ports that have a
                    // configured module. The online module's hardware and unclassified records are
                    // written into the offline port with the same number.
                    if (portSelection.IsIncompatibleChange && portSelection.ConfiguredModule.IsNotNull())
                    {
                        onlineNode.Ports[portSelection.ConfiguredModule.PortNumber].PushToModule(
                            offlineNode.Ports[portSelection.ConfiguredModule.PortNumber], RecordTypes.AllConfig, updates);
                    }
                }
            }
        }

        /// <summary>
        /// Add port difference
        /// </summary>
        /// <param name="offlinePort">Offline port</param>
        /// <param name="onlinePort">Online port</param>
        /// <param name="recordTypes">The record types to get the differences from</param>
        private IPortDifference AddPortDifferences(KeyValuePair<byte, IDsiModule> offlinePort, IDsiModule onlinePort, RecordTypes recordTypes)
        {
            List<IDifferenceSelection> differences = GetDifferences(offlinePort.Value, onlinePort, recordTypes);
            return new PortDifference(offlinePort.Value.DeviceInfo.FamilyText, offlinePort.Key, differences);
        }

        /// <summary>
        /// Add ports in which the offline node and online node module types match
        /// </summary>
        /// <param name="recordTypes">Contains information about the types of records to view</param>
        private List<IPortDifference> AddTypeMatchPorts(RecordTypes recordTypes)
        {
            var portDifferences = new List<IPortDifference>();

            foreach (var port in m_baseNode.Ports)
            {
                // A port counts as a match only if it exists on both nodes and its modules are
                // compatible. Everything else is reported by AddTypeMismatchPorts or
                // AddRemovePorts, so no port appears twice.
                if (m_configuredNode.Ports.ContainsKey(port.Key) && m_baseNode.AreModulesCompatible(port.Value, m_configuredNode.Ports[port.Key]))
                {
                    portDifferences.Add(AddPortDifferences(port, m_configuredNode.Ports[port.Key], recordTypes));
                }
            }

            return portDifferences;
        }

        /// <summary>
        /// Add ports which exist only in the online node
        /// </summary>
        private List<IPortDifference> AddTypeMismatchPorts()
        {
            var onlinePorts = m_configuredNode.Ports.Keys.ToList();
            var portDifferences = new List<IPortDifference>();

            foreach (var port in onlinePorts)
            {
                if (!m_baseNode.Ports.ContainsKey(port))
                {
                    DsiIdentityViewModel identitySelection = new DsiIdentityViewModel();

                    // The empty record infos and the null offline module mark a port that exists
                    // only on the device, so the comparison covers identity only.
                    identitySelection.InitializeCompare(new ModuleRecordInfo(), new ModuleRecordInfo(), null, m_configuredNode.Ports[port]);
                    portDifferences.Add(new PortDifference(m_configuredNode.Ports[port].DeviceInfo.FamilyText, port, new List<IDifferenceSelection>() { identitySelection }));
                }
            }

            return portDifferences;
        }

        [Obsolete]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<IPortDifference> GetConfigurationDifferences(RecordTypes recordTypes)
        {
            return GetPortDifferences(recordTypes);
        }

        /// <summary>
        /// Optimization for determining if a port upload is necessary. Based on import/export connected status, port upload necessity, and compatibilities.
        /// </summary>
        /// <param name="token">The task token for this operation</param>
        /// <param name="offlineNode">The offline node</param>
        /// <param name="onlinePort">The online port</param>
        /// <returns>If the port can be uploaded</returns>
        private bool PortUploadNecessary(TaskToken token, IDsiNode offlineNode, KeyValuePair<byte, IDsiModule> onlinePort)
        {
            // Port cannot be uploaded if offline
            if (!onlinePort.Value.Node.Connection.IsOffline())
            {
                // If the offline node is missing this port or already holds this same module, port is ready to push
                if (!offlineNode.Ports.Keys.Contains(onlinePort.Key) || offlineNode.Ports.Contains(onlinePort))
                {
                    token.Progress.Report(1);
                    return true;
                }
                else
                {
                    // If the signatures match, push the offline port to the online module instead of uploading
                    if (m_workflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<ISignatureCrcVerification>().Match(token, offlineNode.Ports[onlinePort.Key], onlinePort.Value))
                    {
                        using (var updates = new UpdatedDataSet(onlinePort.Value.Node))
                        {
                            m_baseNode.Ports[onlinePort.Key].PushToModule(onlinePort.Value, RecordTypes.AllConfig, updates);
                        }

                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                // For a disconnected online node, the check share is completed so the progress
                // total still adds up.
                token.Progress.Report(1);
                return false;
            }
        }

        /// <summary>
        /// Split task token according to port count
        /// </summary>
        /// <param name="token">The task token for this operation</param>
        /// <param name="onlineNode">The online node</param>
        private static List<TaskToken> SplitTaskToken(TaskToken token, IDsiNode onlineNode)
        {
            return token.Split(onlineNode.Ports.Count);
        }

        /// <summary>
        /// Uploads/Downloads ports based on the provided port selections.
        /// </summary>
        /// <param name="differences">The port difference list</param>
        /// <param name="offlineNode">The offline node</param>
        /// <param name="onlineNode">The online node</param>
        private static void UploadAdditionalPorts(List<IPortDifference> differences, IDsiNode offlineNode, IDsiNode onlineNode)
        {
            // For each port, only the first device-selected multi-port selection is taken. Ports
            // without one drop out.
            var portSelections = differences.Select(x => x.DifferenceSelections.OfType<IMultiPortApply>().FirstOrDefault(y => y.DeviceSelected)).Where(x => x.IsNotNull());

            if (!portSelections.IsNullOrEmpty())
            {
                ConfigureAdditionalPorts(offlineNode, onlineNode, portSelections);
            }
        }

        private IEnumerable<PortDifference> AddRemovePorts()
        {
            foreach (var offlinePort in m_baseNode.Ports)
            {
                // This yields ports that exist only offline, or whose modules are incompatible
                // with the online ones. The family text comes from the online module when the port
                // exists there.
                if (!m_configuredNode.Ports.ContainsKey(offlinePort.Key) || !m_baseNode.AreModulesCompatible(m_baseNode.Ports[offlinePort.Key], m_configuredNode.Ports[offlinePort.Key]))
                {
                    DsiIdentityViewModel identityViewModel = new DsiIdentityViewModel();

                    if (m_configuredNode.Ports.ContainsKey(offlinePort.Key))
                    {
                        identityViewModel.InitializeCompare(new ModuleRecordInfo(),
                            new ModuleRecordInfo(),
                            m_baseNode.Ports[offlinePort.Key],
                            m_configuredNode.Ports[offlinePort.Key]);

                        yield return new PortDifference(m_configuredNode.Ports[offlinePort.Key].DeviceInfo.FamilyText, offlinePort.Key, new List<IDifferenceSelection>() { identityViewModel });
                    }
                    else
                    {
                        identityViewModel.InitializeCompare(new ModuleRecordInfo(),
                            new ModuleRecordInfo(),
                            m_baseNode.Ports[offlinePort.Key],
                            null);

                        yield return new PortDifference(offlinePort.Value.DeviceInfo.FamilyText, offlinePort.Key, new List<IDifferenceSelection>() { identityViewModel });
                    }
                }
            }
        }

        /// <inheritdoc />
        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();
    }
}
