/*
 * Builds the list of per-port differences between the base node and the configured node that is
 * shown before a download. Initialize must run first to set both nodes. Ports listed as dynamic
 * peripherals on a DPI base node are skipped. A port that exists only on the base node gives a
 * single line against an empty entry. Any other port gives one line for each difference returned
 * by ComparePorts.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class StdDriveDownloadDifferences : IDownloadDifferences
    {
        private IStdDriveNode m_baseNode;
        private IStdDriveNode m_configuredNode;

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        /// <summary>
        /// Both casts are direct, so the nodes supplied by the workflow configuration must be
        /// standard drive nodes.
        /// </summary>
        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_baseNode = (IStdDriveNode)workflowConfiguration.BaseNode;
            m_configuredNode = (IStdDriveNode)workflowConfiguration.ConfiguredNode;

            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        public List<IDownloadDifference> GetDownloadDifferences()
        {
            var dynamicPorts = new List<byte>();
            var dpiBaseNode = m_baseNode as IDpiNode;
            // This is null when the base node is not a DPI node, and then no port is skipped.
            var accumulatedPorts = dpiBaseNode?.PrimaryModule.DynamicPeripheral.Items.Select(a => a.PortNumber);

            if (accumulatedPorts.IsNotNull())
            {
                dynamicPorts.AddRange(accumulatedPorts);
            }

            var lines = new List<IDownloadDifference>();
            foreach (var port in m_baseNode.Ports)
            {
                // Dynamic peripheral ports never produce a line, even when they are absent from
                // the configured node.
                if (dynamicPorts.Contains(port.Key))
                {
                    continue;
                }

                if (!m_configuredNode.Ports.ContainsKey(port.Key))
                {
                    // For example, if port 4 exists only on the base node, the line reads (4, type
                    // caption, base family text, empty text).
                    lines.Add(new DownloadDifference(
                        port.Key,
                        Model.StdDrive.Properties.Resources.Compare_Type,
                        port.Value.DeviceInfo.FamilyText,
                        Properties.Resources.Download_Empty));
                }
                else
                {
                    DetermineDifferences(lines, port);
                }
            }

            return lines;
        }

        private void DetermineDifferences(List<IDownloadDifference> differences, KeyValuePair<byte,
            IStdDriveModule> port)
        {
            // The same port number is used on both sides, so a port is only ever compared against
            // its counterpart.
            var result = m_baseNode.ComparePorts(m_configuredNode, port.Key, port.Key);

            // The rating table is read only after ComparePorts has already produced its result.
            UploadRatingTableInformation(m_configuredNode.Ports[port.Key]);

            foreach (var pair in result.CompareDifferences)
            {
                // Each entry pairs a difference key, shown by its localized description, with the
                // two values in Item1 and Item2.
                differences.Add(new DownloadDifference(
                    port.Key,
                    pair.Key.GetLocalizedDescription(),
                    pair.Value.Item1,
                    pair.Value.Item2));
            }
        }

        private void UploadRatingTableInformation(IStdDriveModule port)
        {
            // Only DPI modules that support a rating table are read; any other module is left
            // untouched.
            if (port is IDpiModule module && module.RatingTable.IsSupported)
            {
                // A new token is created for this read and disposed after it, so the read is not
                // tied to a caller's token.
                using (var token = new TaskToken())
                {
                    port.DeviceInfo.UploadPort.Read(token, typeof(IDpiRatingTableClass).GUID, RecordTypes.AllLiveData);
                }
            }
        }
    }
}
