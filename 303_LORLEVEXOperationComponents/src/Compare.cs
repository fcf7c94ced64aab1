/*
 * Runs a device comparison. It first checks that both the base node and the configured node exist.
 * If either connection is online, it refreshes their data by running an UploadDevice step. It then
 * takes port differences from the IMergeDifferenceData configuration and hands them to the user in
 * a CompareViewModel.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Compares two devices
    /// </summary>
    public class Compare : Workflow
    {
        public override uint GetProgressRatio()
        {
            // Weight relative to sibling subroutines, so this step takes 300 parts of the parent's
            // progress split.
            return 300;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(1.0, Resources.Subroutine_Compare);

            if (WorkflowConfiguration.BaseNode.IsNull() || WorkflowConfiguration.ConfiguredNode.IsNull())
            {
                throw new Exception("Cannot compare - either the base node or configured node is null");
            }

            // The nested UploadDevice shares this configuration and receives null XML, so it reads
            // no options of its own.
            if (WorkflowConfiguration.BaseNode.Connection.IsOnline() || WorkflowConfiguration.ConfiguredNode.Connection.IsOnline())
            {
                var uploadDevice = new UploadDevice();
                uploadDevice.Initialize(WorkflowConfiguration, null);
                uploadDevice.Run(token);
            }

            IMergeDifferenceData mergeData = WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>();

            // With both devices online only the stored configuration values are compared; with an
            // offline side the configuration metadata (names, descriptions) is compared as well.
            RecordTypes filteringSelection = IsBothDevicesOnline() ? RecordTypes.ConfigNvsData : RecordTypes.AllConfig;

            // The record filter chosen above decides which differences the view model receives.
            token.AwaitUserInput(new CompareViewModel(mergeData.GetPortDifferences(filteringSelection)));
        }

        private bool IsBothDevicesOnline()
        {
            return !WorkflowConfiguration.BaseNode.Connection.IsOffline() && !WorkflowConfiguration.ConfiguredNode.Connection.IsOffline();
        }
    }
}
