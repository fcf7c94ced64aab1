/*
 * Commits a configured node's changes. It works out which config records differ from the project
 * node, pushes the configured node's config into the project node, and, when an online node
 * exists, writes and downloads only those differing records to it. It needs an
 * OnlineWorkflowConfiguration. The difference is taken before PushConfiguredNodeToProject changes
 * the project node, so it reflects the state before the commit.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DsiCommitProjectChanges : Workflow
    {
        public override uint GetProgressRatio()
        {
            // A fixed weight of 100 for this workflow step.
            return 100;
        }

        public override void Run(TaskToken token)
        {
            OnlineWorkflowConfiguration workflowConfig = WorkflowConfiguration as OnlineWorkflowConfiguration;
            if (workflowConfig.IsNull())
            {
                token.ThrowIfEnding(new Result("Use this subroutine if you are using a Online Workflow Configuration."));
            }

            // When the base node is a TempNode, the online node becomes the comparison baseline; a
            // TempNode base is also never pushed to.
            INode projectNode = WorkflowConfiguration.BaseNode is TempNode ? workflowConfig.OnlineNode : WorkflowConfiguration.BaseNode;
            NodeRecordInfo recordsToDownload = GetRecordsToDownload(projectNode, WorkflowConfiguration.ConfiguredNode);
            PushConfiguredNodeToProject(WorkflowConfiguration.BaseNode, WorkflowConfiguration.ConfiguredNode);

            if (workflowConfig.OnlineNode.IsNotNull())
            {
                DownloadChangesToDevice(token, workflowConfig.OnlineNode, recordsToDownload);
            }
        }

        private NodeRecordInfo GetRecordsToDownload(INode projectNode, INode configuredNode)
        {
            INodeIuxmlAdapter nodeIuxmlAdapter = IuxmlAdapters.IuuxNodeAdapters[configuredNode.DataGuid];
            NodeRecordInfo baseRecords = nodeIuxmlAdapter.GetData(projectNode, RecordTypes.AllConfig, GetLiveDataOptions.None);
            NodeRecordInfo configuredRecords = nodeIuxmlAdapter.GetData(configuredNode, RecordTypes.AllConfig, GetLiveDataOptions.None);

            // Strips from configuredRecords every entry identical to the baseline, so only the
            // changes are returned.
            nodeIuxmlAdapter.RemoveIdenticalInformation(configuredRecords, configuredNode, baseRecords, projectNode);
            return configuredRecords;
        }

        private void PushConfiguredNodeToProject(INode projectNode, INode configuredNode)
        {
            if (projectNode is TempNode)
            {
                return;
            }
            configuredNode.PushToNode(projectNode, RecordTypes.AllConfig);
        }

        private void DownloadChangesToDevice(TaskToken token, INode onlineNode, NodeRecordInfo recordInfo)
        {
            INodeIuxmlAdapter iuxmlAdapter = IuxmlAdapters.IuuxNodeAdapters[onlineNode.DataGuid];
            // The records are first set into the online node's data within an UpdatedDataSet
            // scope, then sent through the download adapter keyed by the node GUID and primary
            // connection type.
            using (UpdatedDataSet updatedDataSet = new UpdatedDataSet(onlineNode))
            {
                iuxmlAdapter.SetData(onlineNode, recordInfo, SetLiveDataOptions.None, System.DateTime.UtcNow, updatedDataSet);
            }
            DataToConnectionId id = new DataToConnectionId(onlineNode.DataGuid, onlineNode.Connection.PrimaryConnectionType);
            Adapters.RecordDownloadAdapters[id].Download(token, onlineNode, recordInfo);
        }
    }
}
