using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Class which creates verifies active configured values between PRODUCT_DATA and CONFIGURED_PRODUCT_DATA
    /// match.  Will prompt user to either be dumped into Advanced Dialog, restart connection wizard, or 
    /// to abort.
    /// </summary>
    public class VerifyActiveConfiguredValues : Workflow
    {
        /// <summary>
        /// The display string: Actual is>configured
        /// </summary>
        private string m_displayString = OperationComponents.Properties.Resources.Subroutine_VeryConfiguredActual;

        /// <summary>
        /// The online node
        /// </summary>
        private IStdDriveNode m_onlineNode;

        /// <summary>
        /// Overrides the Workflow.GetProgressRatio.  Returns the ratio between the 
        /// amount of work the Subroutine requires and the amount of work of the 
        /// Workflow.Run method.  
        /// </summary>
        /// <returns>The work ratio of the subroutine vs the main workflow</returns>
        public override uint GetProgressRatio()
        {
            // The low ratio gives this check a small share of the progress.
            return 2;
        }

        /// <summary>
        /// Runs the specified token.
        /// </summary>
        /// <param name="token">The taskToken to control the workflow</param>
        public override void Run(TaskToken token)
        {
            token.Progress.Report(m_displayString);

            // Cast the node to a standard drive node
            m_onlineNode = WorkflowConfiguration.ConfiguredNode as IStdDriveNode;

            if (m_onlineNode.IsNull())
            {
                throw new Exception("Cannot verify connected address - online node is null");
            }

            // A null third argument is passed, so the mismatches are gathered for every port.
            var differences = WorkflowConfiguration.DeviceConfiguration
                .GetDeviceConfiguration<IActiveConfiguredValues>()
                .GetMismatchPortDifferences(token, m_onlineNode, null);
            var viewModel = new ConfigureActiveMismatchViewModel(new CompareViewModel(differences));

            // The dialog is shown only when at least one selection is not equal.
            if (
                differences.Any(x => x.DifferenceSelections.Any(y => !y.IsEqual)))
            {
                // This is a lazy query, so it is run again each time Any is called below.
                var activeOnlyDifferences =
                    differences.Where(d => d.DifferenceSelections.Any(c => c.ConfigIpAddressEmpty == true));

                // check if connected port is the only one that has mismatches
                var connectedModulePort = m_onlineNode.ConnectedModule?.PortNumber;
                var disableReset = false;
                // When the connected port is the only port with differences, Reset is turned off,
                // because resetting it would drop the link.
                if (activeOnlyDifferences.Any(p => p.Port == connectedModulePort) &&
                    differences.Count() == 1)
                {
                    viewModel.ResetMessage = OperationComponents.Properties.Resources.ConfigureActiveMismatch_Dialog_ResetDisabled;
                    viewModel.ResetEnabled = false;
                }
                // check if one of the mismatches is the connected port 
                else if (activeOnlyDifferences.Any(p => p.Port == connectedModulePort))
                {
                    viewModel.ResetMessage = OperationComponents.Properties.Resources.ConfigureActiveMismatch_Dialog_NonConnected;
                    disableReset = true;
                }

                // wait for the user to choose process
                token.AwaitUserInput(viewModel);

                // check user choice
                switch (viewModel.ConfigureChoice)
                {
                    case ConfigureCheck.Reset:
                        {
                            // Ask them to confirm the Reset
                            var confirmReset = new ConfigureActiveResetViewModel();
                            // Wait for user response
                            token.AwaitUserInput(confirmReset);
                            // If they confirmed
                            if (confirmReset.ConfigureChoice == ConfigureCheck.Reset)
                            {
                                // Figure out which ports to reset
                                var doNotResetPorts = (disableReset)
                                    ? differences.Where(p => p.Port != connectedModulePort).Select(p => p.Port)
                                    : differences.Select(p => p.Port);
                                // Reset the ports
                                ResetOperation(token, doNotResetPorts);

                                // Throws so the workflow is run again against the ports after
                                // their reset.
                                token.ThrowRetry();
                            }
                            else
                            {
                                // Otherwise it doesn't matter what they selected
                                Run(token);
                            }
                            break;
                        }
                    case ConfigureCheck.Retain:
                        {
                            // Marks every project selection as chosen and applies them all,
                            // keeping the configured values.
                            RetainValues(token, differences);

                            token.Progress.Report(1);
                            break;
                        }
                }
            }
            token.Progress.Report(1);
        }

        /// <summary>
        /// Performs the reset operation, and takes care of the non-connected module problem.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="ports">The ports to reset.</param>
        private void ResetOperation(TaskToken token, IEnumerable<byte> ports)
        {
            var local = m_onlineNode;
            if (local.IsNotNull())
            {
                local.PrimaryModule.DeviceInfo.PowerCycle.PowerCycleMultiplePorts(token, ports);
            }
        }

        /// <summary>
        /// Applies the differences to CPT
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="differences">The differences.</param>
        private void RetainValues(TaskToken token, List<IPortDifference> differences)
        {
            var numberOfTokens = 0;
            // One sub-token is made per selection, so each selection gets an equal share of
            // progress.
            differences.ForEach(x => { numberOfTokens += x.DifferenceSelections.Count; });

            IList<IDifferenceSelection> differenceSelections = new List<IDifferenceSelection>();
            differences.ForEach(x =>
            {
                x.DifferenceSelections.ForEach(y =>
                {
                    y.ProjectSelected = true;
                    differenceSelections.Add(y);
                });
            });

            // Zip pairs the sub-tokens with the selections in order; the two counts match because
            // both come from the same loops.
            token.Split(numberOfTokens)
                .Zip(differenceSelections)
                .ForEach(x => x.Item2.ApplySelection(x.Item1));
        }
    }
}
