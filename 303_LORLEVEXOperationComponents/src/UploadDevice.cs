/*
 * Uploads device data into the IMergeDifferenceData configuration before a comparison. When the
 * base node is offline, only the configured node is uploaded, and even that is skipped if a
 * signature match was recorded. Otherwise both nodes upload concurrently, each with half of the
 * token, and Run waits for both.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Threading.Tasks;

namespace LORLEVEX.OperationComponents
{
    public class UploadDevice : Workflow
    {
        public override uint GetProgressRatio()
        {
            return 50;
        }

        private void GetData()
        {
            // Only validates; it throws when either node is missing and fetches nothing.
            if(this.WorkflowConfiguration.ConfiguredNode == null || this.WorkflowConfiguration.BaseNode == null)
            {
                throw new Exception("Cannot upload - need both configured and base nodes");
            }
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Uploading);
            GetData();

            if (this.WorkflowConfiguration.BaseNode.Connection.IsOffline())
            {
                // The comparison with true treats a missing match result the same as a match that
                // was not found.
                if (WorkflowConfiguration.WorkflowInfo.GetSignatureMatch()?.SignatureMatchFound != true)
                {
                    this.WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>()
                        .UploadOnlineDevice(token, this.WorkflowConfiguration.ConfiguredNode);
                }

                return;
            }

            // Two equal shares, one for each upload task.
            var tokens = token.Split(2);

            Task firstTaskDownloadBaseNode = Task.Factory.StartNew(() =>
            {
                this.WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>()
                    .UploadOnlineDevice(tokens[0], this.WorkflowConfiguration.BaseNode);
            });

            Task secondTaskDownloadConfigNode = Task.Factory.StartNew(() =>
            {
                this.WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>()
                    .UploadOnlineDevice(tokens[1], this.WorkflowConfiguration.ConfiguredNode);
            });

            // Blocks until both uploads finish; an exception from either task is rethrown by Wait
            // as an AggregateException.
            Task.WhenAll(firstTaskDownloadBaseNode, secondTaskDownloadConfigNode).Wait();
        }
    }
    
    
}
