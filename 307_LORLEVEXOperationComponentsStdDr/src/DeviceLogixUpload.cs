using System;
using System.Linq;
using LORLEVEX.Utilities;
using DataExtensions = LORLEVEX.Model.Core.DataExtensions;
using INode = LORLEVEX.Model.Core.INode;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Node;
using TrendManager = LORLEVEX.Model.Core.TrendManager;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Subroutine which uploads the DeviceLogix program
    /// </summary>
    public class DeviceLogixUpload : Workflow
    {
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

            var classDlx = GetDeviceLogixClass(WorkflowConfiguration.BaseNode);
            if (classDlx.IsNull())
            {
                return;
            }

            using (TrendManager.GetTrendPause(classDlx.Connection))
            {
                // Reads HlpData again with retries, which brings the program from the drive into
                // the model; the last argument is passed as true.
                DataExtensions.ReadRetry(classDlx.HlpData, token, true);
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

            return dpiNode.Ports.Values.Select(a => a.DefaultModule.DeviceLogix).FirstOrDefault(dlx => dlx.IsSupported);
        }
    }
}
