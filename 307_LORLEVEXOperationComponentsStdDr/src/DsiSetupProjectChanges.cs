using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using System;
using System.Linq;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// This class uploads all the necessary onlineData for a Workflow
    /// </summary>
    public class DsiSetupProjectChanges : Workflow
    {
        /// <inheritdoc />
        public override uint GetProgressRatio()
        {
            return 100;
        }

        /// <inheritdoc />
        public override void Run(TaskToken token)
        {
            OnlineWorkflowConfiguration onlineWorkflowConfiguration = WorkflowConfiguration as OnlineWorkflowConfiguration;

            if (onlineWorkflowConfiguration.IsNull())
            {
                // ThrowIfEnding is expected to end the run here, so the online node is never
                // dereferenced on a null configuration.
                token.ThrowIfEnding(new Result("Use this subroutine if you are using a Online Workflow Configuration."));
            }

            if (onlineWorkflowConfiguration.OnlineNode.IsNull())
            {
                // With no online device there is nothing to upload, so the whole share is reported
                // complete at once.
                token.Progress.Report(1);
                return;
            }

            var offlineNode = (IDsiNode)WorkflowConfiguration.ConfiguredNode;
            var onlineNode = (IDsiNode)onlineWorkflowConfiguration.OnlineNode;
            var uploadPortTokens = token.Split(onlineNode.Ports.Values.Count());
            IDsiRouterClass routerClass;

            // Zip to prevent unnecessary CountIf and to ensure matching indices
            foreach (var moduleToTokenBinding in onlineNode.Ports.Values.Zip(uploadPortTokens))
            {
                // Always upload module record for DPI extensions
                moduleToTokenBinding.Item1.DeviceInfo.UploadPort.Read(moduleToTokenBinding.Item2, typeof(IDsiDpiExtensionsClass).GUID, RecordTypes.AllConfig);

                if (moduleToTokenBinding.Item1.TryGetRouter(out routerClass))
                {
                    // Always upload the important module record
                    moduleToTokenBinding.Item1.DeviceInfo.UploadPort.Read(moduleToTokenBinding.Item2, routerClass.DataGuid, RecordTypes.AllConfig);
                }
            }

            // Push the online node data into the configured node
            onlineNode.PushToNode(offlineNode, RecordTypes.AllConfig);
        }
    }
}
