/*
 * Shows the differences between the base and configured nodes and lets the user choose which port
 * configuration to keep. The differences come from the device's IMergeDifferenceData helper. The
 * view model validates through ConfigurationCheck, which clones the base node and writes the
 * selections into the clone. If any difference exists, the differences and clone are stored as
 * merge data for UploadSelections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents
{
    public class TargetDifferenceCheck : Workflow
    {
        private INode m_offlineNode;
        private INode m_onlineNode;
        private List<IPortDifference> m_portDifferences;
        /// <summary>
        /// Kept so that ConfigurationCheck, called from the view model, can pass the task token on.
        /// </summary>
        private TaskToken m_token;

        /// <summary>
        /// Stays null if the view model never calls ConfigurationCheck, and the merge data then
        /// carries a null clone.
        /// </summary>
        public INode ClonedNode { get; private set; }

        public virtual List<IPortDifference> GetConfigurationDifferences()
        {
            return WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>()
                .GetPortDifferences(RecordTypes.AllConfig);
        }

        public override uint GetProgressRatio()
        {
            return 1;
        }

        public override void Run(TaskToken token)
        {
            m_token = token;

            // The title is the one set by ImportNode before its import.
            token.Progress.Report(WorkflowConfiguration.WorkflowInfo.GetTargetDifferencesTitle());
            if (WorkflowConfiguration.ConfiguredNode.IsNull() || WorkflowConfiguration.BaseNode.IsNull())
            {
                throw new Exception("Cannot test differences - need both configured and base nodes");
            }

            m_onlineNode = WorkflowConfiguration.ConfiguredNode;
            m_offlineNode = WorkflowConfiguration.BaseNode;
            m_portDifferences = GetConfigurationDifferences();

            // Merge data is stored only when at least one selection differs.
            if (m_portDifferences.Any(x => x.DifferenceSelections.Any(y => !y.IsEqual)))
            {
                token.AwaitUserInput(new MergeDifferencesViewModel(m_portDifferences, () => ConfigurationCheck()));
                WorkflowConfiguration.WorkflowInfo.SetMergeDataInfo(new MergeDataInfo(m_portDifferences, ClonedNode));
            }

            token.Progress.Report(1);
        }

        /// <summary>
        /// Every call builds a new clone of the offline node with all config pushed in, then writes
        /// the port differences into it.
        /// </summary>
        public virtual Result ConfigurationCheck()
        {
            ClonedNode = ((Node)m_offlineNode).CloneAndInitOffline(x => { });
            m_offlineNode.PushToNode(ClonedNode, RecordTypes.AllConfig);

            return
                WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IValidateConfiguration>()
                    .WritePortConfiguration(m_portDifferences, ClonedNode, m_token);
        }
    }
}
