/*
 * Uploads the configured node in full, then spreads the data to other places. Every
 * IOfflineOnlyPushToOnline configuration is pushed online. If an INodePush configuration exists,
 * it copies the configured node onto the base node. Progress is then reported as complete.
 */
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
    public class FullUpload : Workflow
    {
        public override uint GetProgressRatio()
        {
            return 30;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Subroutine_Upload_Progress);

            // The configuration itself is checked first, so the node checks never dereference
            // null.
            if ((WorkflowConfiguration == null) || WorkflowConfiguration.BaseNode.IsNull() || WorkflowConfiguration.ConfiguredNode.IsNull())
            {
                throw new Exception("Cannot upload - online node or base node is null");
            }

            WorkflowConfiguration.ConfiguredNode.UploadFull(token);

            WorkflowConfiguration.DeviceConfiguration.GetAllDeviceConfiguration<IOfflineOnlyPushToOnline>().ForEach(a => a.PushToOnline());

            var pusher = WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<INodePush>();
            if (pusher != null)
            {
                // A zero-weight child token means the push adds no share to this step's progress.
                TaskToken pushToken = token.GetZeroChild();
                pusher.PushConfiguredNodeToBaseNode(pushToken);
            }

            token.Progress.Report(1);
        }
    }
    
}
