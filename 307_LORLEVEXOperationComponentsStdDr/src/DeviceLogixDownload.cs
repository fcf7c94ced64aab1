using System;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using DataExtensions = LORLEVEX.Model.Core.DataExtensions;
using INode = LORLEVEX.Model.Core.INode;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Node;
using TrendManager = LORLEVEX.Model.Core.TrendManager;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Runs a DeviceLogix download
    /// </summary>
    public class DeviceLogixDownload : Workflow
    {
        /// <summary>
        /// Key to look for configprops in workflow
        /// </summary>
        public const string s_ConfigProperties = "ConfigProperties";

        /// <summary>
        /// Overrides the Workflow.GetProgressRatio.  Returns the ratio between the 
        /// amount of work the Subroutine requires and the amount of work of the 
        /// Workflow.Run method.  
        /// </summary>
        /// <returns>The work ratio of the subroutine vs the main workflow</returns>
        public override uint GetProgressRatio()
        {
            return 100;
        }

        /// <summary>
        /// Runs the specified token.
        /// </summary>
        /// <param name="token">The taskToken to control the workflow</param>
        public override void Run(TaskToken token)
        {
            token.Progress.Report(0, StdDrive.Properties.Resources.DeviceLogix);

            if (WorkflowConfiguration.BaseNode.IsNull())
            {
                throw new Exception("Cannot complete DeviceLogix download - base node is null");
            }

            // Returns null when the node is not a DPI node or no port offers DeviceLogix; in that
            // case the step ends quietly.
            var classDlx = GetDeviceLogixClass(WorkflowConfiguration.BaseNode);
            if (classDlx.IsNull())
            {
                return;
            }

            // Retrieve the possible stored config properties
            object data;
            // TryGetValue leaves data null when no config properties were stored, and the write of
            // them is then skipped.
            WorkflowConfiguration.WorkflowInfo.ValueSet.TryGetValue(s_ConfigProperties, out data);

            // Trending is paused for the whole write sequence so it does not share the connection
            // with the download.
            using (TrendManager.GetTrendPause(classDlx.Connection))
            {
                // If DeviceLogix is enabled, need to take more steps
                if (classDlx.LogicEnable.Data.Value.Equals(LogicEnabledStatus.LogicEnabled_Status))
                {
                    var confirmationMessage = new ImageStringMessage(
                        StdDrive.Properties.Resources.DeviceLogix_ConfirmationHeader,
                        StdDrive.Properties.Resources.DeviceLogix_ConfirmationMessage,
                        MessageInputButtonData.GetYesNo());
                    // An enabled logic program is stopped before download, so the user must agree
                    // first.
                    token.UserInput.RequestInput(confirmationMessage);

                    if (confirmationMessage.Response.Equals(MessageInputButtons.Yes))
                    {
                        // Overwrite device with config file contents
                        if (data.IsNotNull())
                        {
                            // The as cast gives null if the stored object is of another type, and
                            // that null is what gets written.
                            DataExtensions.SynchronousWrite(classDlx.ConfigProperties, data as ConfigProperties);
                        }

                        // Disable DeviceLogix
                        DataExtensions.SynchronousWrite(classDlx.LogicEnable, LogicEnabledStatus.LogicDisabled_Status);

                        // try to download
                        //  Unless cancelled, the drive will end with logic disabled
                        var downTest = DataExtensions.SynchronousWrite(classDlx.HlpData,
                            classDlx.HlpData.Data.Value);
                        // If the download fails or is cancelled this throws before the re-enable
                        // below, which leaves logic disabled on the drive.
                        token.ThrowIfEnding(downTest);

                        // re-enable
                        DataExtensions.SynchronousWrite(classDlx.LogicEnable, LogicEnabledStatus.LogicEnabled_Status);
                    }
                    else
                    {
                        // Saying No cancels the whole workflow, not just this step.
                        token.ThrowCancel();
                    }
                }
                // DeviceLogix isn't enabled, things are simpler
                else
                {
                    // Overwrite device with config file contents
                    if (data.IsNotNull())
                    {
                        DataExtensions.SynchronousWrite(classDlx.ConfigProperties, data as ConfigProperties);
                    }

                    // Perform the actual download
                    var downTest = DataExtensions.SynchronousWrite(classDlx.HlpData, classDlx.HlpData.Data.Value);
                    token.ThrowIfEnding(downTest);
                }
            }
        }

        /// <summary>
        /// Gets the device logix class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private IDpiDeviceLogixClass GetDeviceLogixClass(INode node)
        {
            var dpiNode = node as IDpiNode;

            if (dpiNode.IsNull())
            {
                return null;
            }

            // Takes the first port whose default module supports DeviceLogix; the order depends on
            // the Ports dictionary.
            return dpiNode.Ports.Values.Select(a => a.DefaultModule.DeviceLogix).FirstOrDefault(dlx => dlx.IsSupported);
        }
    }
}
