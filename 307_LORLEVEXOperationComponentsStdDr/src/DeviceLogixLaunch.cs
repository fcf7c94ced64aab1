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
    /// Subroutine to launch the DeviceLogix editor
    /// </summary>
    public class DeviceLogixLaunch : Workflow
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
            token.Progress.Report(0, StdDrive.Properties.Resources.DeviceLogixLaunch);

            if (WorkflowConfiguration.BaseNode.IsNull())
            {
                throw new Exception("Cannot launch DeviceLogix - base node is null");
            }

            var classDlx = GetDeviceLogixClass(WorkflowConfiguration.BaseNode);
            if (classDlx.IsNull())
            {
                return;
            }

            // Trending stays paused only while the launch call is running.
            using (TrendManager.GetTrendPause(classDlx.Connection))
            {
                // The token is passed on so the launch can report its own progress or be
                // cancelled.
                classDlx.LaunchDeviceLogixEditor(token);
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
