namespace LORLEVEX.WpfDriveViews.Operations
{
    using System;
    using Model.StdDrive.Node;
    using OperationComponents;
    using Properties;
    using Utilities;
    using ViewModels;

    /// <summary>
    /// Operation used to stop control bar control when Drive selection is changed in Utility window.
    /// </summary>
    public class CloseControlBar : Workflow
    {
        /// <summary>
        /// Gets the Progress of running this workflow
        /// </summary>
        /// <returns> Returns 0 because we do not want this as part of a large operation</returns>
        public override uint GetProgressRatio()
        {
            return 0;
        }

        /// <summary>
        /// Runs Workflow's specifics on <paramref name="token"/>.
        /// </summary>
        /// <param name="token">Contains information about the configuration of this Workflow</param>
        public override void Run(TaskToken token)
        {
            // The header is reported before any checks, so progress shows this step even when
            // nothing needs stopping.
            token.Progress.Report(Resources.ControlBarCloseWarningHeader);

            var driveNode = WorkflowConfiguration.ConfiguredNode as IStdDriveNode;

            // A node that is not an IStdDriveNode is logged and skipped without prompting the
            // user.
            if (driveNode.IsNull())
            {
                Logger.Instance.Warn("Close ControlBar workflow run where the ConfiguredNode isn't an IStdDriveNode");
                return;
            }
            else if (!driveNode.Control.IsControlling)
            {
                // If the drive is not under manual control, nothing needs stopping and no prompt
                // is shown.
                return;
            }
            else
            {
                var keySendMessage = new ImageStringMessage(
                    Resources.ControlBarCloseWarningHeader, 
                    Resources.ControlBarCloseWarning, 
                    MessageInputButtonData.GetYesNo());
                keySendMessage.Image = ControlBarSetViewModel.s_WarningIcon;
                token.UserInput.RequestInput(keySendMessage);
                // Any answer other than Yes cancels the token. ThrowIfCancellationRequested then
                // throws OperationCanceledException, so StopControl is never reached.
                if (keySendMessage.Response != MessageInputButtons.Yes)
                {
                    token.Cancel();
                    token.CancellationToken.ThrowIfCancellationRequested();
                }

                // Control stops only on an explicit Yes.
                driveNode.Control.StopControl(token);
            }
        }
    }
}
