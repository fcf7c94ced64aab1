using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using System;
using CR = LORLEVEX.OperationComponents.Properties.Resources;

namespace SELDALOR.DeviceManager.DeviceObjects
{
    /// <summary>
    /// Uploads a temporary online device and makes an offline copy of it the device's root node.
    /// </summary>
    public class HostAddToProject : Workflow
    {
        private RADeviceNodeInfo m_nodeInfo;

        public HostAddToProject(RADeviceNodeInfo nodeInfo)
        {
            m_nodeInfo = nodeInfo;
        }
        
        /// <summary>
        /// Weight of this step in overall progress.
        /// </summary>
        public override uint GetProgressRatio()
        {
            return 20;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(CR.Subroutine_Upload_Progress);

            // Needs the configuration, the base node and the configured online node.
            if (WorkflowConfiguration.IsNull() || WorkflowConfiguration.BaseNode.IsNull() || WorkflowConfiguration.ConfiguredNode.IsNull())
            {
                throw new Exception("Cannot upload - online node or base node is null");
            }

            //upload pieces that need to happen online, other stuff like online/offline peripheral screens will fail
            WorkflowConfiguration.ConfiguredNode.UploadFull(token);

            var targetNode = (IStdDriveNode)WorkflowConfiguration.ConfiguredNode.CloneAndInitOffline();

            // The description write completes before the data is pushed to
            // the copy.
            WorkflowConfiguration.ConfiguredNode.Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().DeviceDescription.WriteAsync(m_nodeInfo.Description).GetAwaiter().GetResult();

            // Only the volatile (runtime) data is pushed into the offline copy.
            WorkflowConfiguration.ConfiguredNode.PushToNode(targetNode, RecordTypes.VolatileData);

            //point the temporary node info class at our new online node            
            m_nodeInfo.RootNode = targetNode;       

            token.Progress.Report(1);
        }
    }
}
