/*
 * Uploads the merge selections stored by an earlier difference check, using the cloned node stored
 * with them. It then copies the configured node's saved connection onto the base node. When there
 * is no merge data, or its list is empty, the upload is skipped but the connection is still saved.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class UploadSelections : Workflow
    {
        private INode m_clonedNode;

        public override uint GetProgressRatio()
        {
            return 1;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Uploading);
            GetData();
            var differenceData = WorkflowConfiguration.WorkflowInfo.GetMergeDataInfo();
            List<IPortDifference> portDifferences = differenceData?.PortDifferences;
            // Covers both a missing merge data entry and an empty difference list.
            if (!portDifferences.IsNullOrEmpty())
            {
                WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>()
                    .UploadDifferences(token, portDifferences, m_clonedNode);
            }

            SaveConnection();
            // Drops the reference so that the clone is not kept after the run.
            m_clonedNode = null;

            token.Progress.Report(1);
        }

        /// <summary>
        /// Reads the clone first, then throws if either node is missing.
        /// </summary>
        private void GetData()
        {
            var differenceData = WorkflowConfiguration.WorkflowInfo.GetMergeDataInfo();
            m_clonedNode = differenceData?.ClonedNode;

            if (WorkflowConfiguration.ConfiguredNode.IsNull() || WorkflowConfiguration.BaseNode.IsNull())
            {
                throw new Exception("Cannot upload section - need both configured and base nodes");
            }
        }

        private void SaveConnection()
        {
            // The connection data is written through an UpdatedDataSet on the base node, which is
            // disposed when the block ends.
            using (UpdatedDataSet dataSet = new UpdatedDataSet(WorkflowConfiguration.BaseNode))
            {
                ((IChangingData)WorkflowConfiguration.BaseNode.SavedConnection).SetData(
                    ((IChangingData<ConnectionInfo>)WorkflowConfiguration.ConfiguredNode.SavedConnection).Data, dataSet);
            }
        }
    }
}
