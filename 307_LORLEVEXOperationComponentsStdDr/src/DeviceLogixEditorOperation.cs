using System;
using System.Linq;
using System.Threading;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;
using INode = LORLEVEX.Model.Core.INode;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Subroutine which waits for a DeviceLogix editor operation to finish
    /// </summary>
    public class DeviceLogixEditorOperation : Workflow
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
                throw new Exception("Cannot complete DeviceLogix operation - base node is null");
            }

            var classDlx = GetDeviceLogixClass(WorkflowConfiguration.BaseNode);
            if (classDlx.IsNull())
            {
                return;
            }

            // The event is disposed when the using block ends; a late event that arrives after
            // that is caught and ignored in the handler.
            using (var resetEvent = new ManualResetEventSlim())
            {
                EventHandler<EventArgs> replyEvent = (sender, e) =>
                {
                    try
                    {
                        resetEvent.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                    } // already closed
                };

                classDlx.EditorOperationFinishedEvent += replyEvent;

                // Waits with no timeout and no cancel check, so this step only ends when the
                // editor raises its finished event.
                resetEvent.Wait();

                // Unhooked before dispose so later editor events are not sent to a disposed
                // handle.
                classDlx.EditorOperationFinishedEvent -= replyEvent;

                token.Progress.Report(1, StdDrive.Properties.Resources.DeviceLogix);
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
