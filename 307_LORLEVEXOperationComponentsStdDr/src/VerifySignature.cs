using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Process portion of the "Verify Signature" workflow
    /// </summary>
    public class VerifySignature : Workflow
    {
        /// <summary>
        /// Handle to the base node
        /// </summary>
        private INode m_offlineNode;

        /// <summary>
        /// Handle to the configured node
        /// </summary>
        private INode m_onlineNode;

        /// <summary>
        /// resource to display for progress
        /// </summary>
        private string m_displayString = LORLEVEX.OperationComponents.Properties.Resources.VerifySignature;

        /// <inheritdoc/>
        public override uint GetProgressRatio()
        {
            return 1;
        }

        /// <inheritdoc/>
        public override void Run(TaskToken token)
        {
            token.Progress.Report(m_displayString);

            GetData();
            // The match result is stored rather than thrown, so later steps decide what a mismatch
            // means.
            WorkflowConfiguration.WorkflowInfo.SetSignatureMatch(new SignatureMatch(CheckSignatureNvsCrcMatch(token)));
        }

        /// <summary>
        /// Returns true only when every base node port exists on the configured node and passes the
        /// signature and NVS CRC check; ports only on the configured node are not checked, and an
        /// empty base node matches.
        /// </summary>
        private bool CheckSignatureNvsCrcMatch(TaskToken token)
        {
            var verification = WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<ISignatureCrcVerification>();
            var baseNode = WorkflowConfiguration.BaseNode as IStdDriveNode;
            var configuredNode = WorkflowConfiguration.ConfiguredNode as IStdDriveNode;

            // iterates through all ports on the base node and checks if the corresponding port on the configured node matches the port number and signature and nvs crc
            foreach (var modulePort in baseNode.Ports)
            {
                // The key check short-circuits before the indexer, so a missing port returns false
                // instead of throwing.
                if (!(configuredNode.Ports.ContainsKey(modulePort.Key) && verification.Match(token, modulePort.Value, configuredNode.Ports[modulePort.Key])))
                {
                    return false;
                }
            }

            return true;
        }

        private void GetData()
        {
            // Fails before the comparison, which casts both nodes and would otherwise hit a null
            // reference.
            if (WorkflowConfiguration.ConfiguredNode == null || WorkflowConfiguration.BaseNode == null)
            {
                throw new Exception("Cannot verify signature - needs both configured and base nodes");
            }

            m_onlineNode = WorkflowConfiguration.ConfiguredNode;
            m_offlineNode = WorkflowConfiguration.BaseNode;
        }
    }
}
