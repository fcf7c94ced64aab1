/*
 * Compares the base (offline) node with the configured (online) node and lets the user pick, port
 * by port, which differences to merge. If the stored signature matches, that step is skipped.
 * Otherwise the code clones the offline node and subscribes to the device-running event, which
 * turns project check boxes on and off while the differences screen is open. The screen repeats
 * around power-cycle prompts, and the chosen differences and clone are stored as merge data for
 * later upload. Run stores the token and GetData loads the nodes before any callback can use them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;


namespace LORLEVEX.OperationComponents
{
    public class MergeDifferenceCheck : Workflow
    {
        /// <summary>
        /// Filled in Run. It can shrink in ShowDifferencesScreen, and the check-box handlers change
        /// its selections while the screen is open.
        /// </summary>
        private List<IPortDifference> m_differences;
        private INode m_offlineNode;
        private INode m_onlineNode;
        private SignatureMatch m_signatureMatch;
        /// <summary>
        /// Kept because the view model calls IsValidPortConfiguration with no token of its own.
        /// </summary>
        private TaskToken m_token;

        /// <summary>
        /// Replaced by every validation call; the last clone is the one stored in the merge data.
        /// </summary>
        public INode ClonedNode { get; private set; }

        public override uint GetProgressRatio()
        {
            return 1;
        }

        public override void Run(TaskToken token)
        {
            m_token = token;

            token.Progress.Report(Resources.Subroutine_Merge);
            GetData();
            // Runs even when a signature match is found and the difference check is skipped.
            WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IValidateConfiguration>().VerifyConfiguration(token);

            // On a signature match no merge data is set here, so UploadSelections finds no
            // differences from this step.
            if (!m_signatureMatch.SignatureMatchFound)
            {
                m_differences = GetPortDifferences(token);
                // The screen opens only if at least one selection on any port differs; if all are
                // equal, the task just finishes.
                if (m_differences.Any(x => x.DifferenceSelections.Any(y => !y.IsEqual)))
                {
                    // A clone exists before the screen opens, so the merge data has a node even
                    // when validation is never called.
                    ClonedNode = ((Node)m_offlineNode).CloneAndInitOffline(x => { });
                    m_offlineNode.PushToNode(ClonedNode, RecordTypes.AllConfig);
                    // The handler is attached only while the screen is shown and is removed right
                    // after it returns.
                    WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IDevice>().DeviceRunning +=
                        PropertyChanged_DriveRunning;

                    ShowDifferencesScreen(token.GetZeroChild());
                    WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IDevice>().DeviceRunning -=
                        PropertyChanged_DriveRunning;
                    WorkflowConfiguration.WorkflowInfo.SetMergeDataInfo(new MergeDataInfo(m_differences, ClonedNode));
                }
            }

            token.Progress.Report(1);
        }

        /// <summary>
        /// Loops until the user accepts a power-cycle prompt with OK. Choosing Cancel there shows
        /// the differences screen again. If no power cycle is needed after a pass, the method
        /// returns at once.
        /// </summary>
        private void ShowDifferencesScreen(TaskToken token)
        {
            MessageInputButtons response;
            do
            {
                token.AwaitUserInput(new MergeDifferencesViewModel(m_differences, ValidateConfiguration));
                if (!m_differences.IsPowerCycleRequired())
                {
                    return;
                }

                // Port differences where any selection reports an empty configured IP address.
                IEnumerable<IPortDifference> differences =
                    m_differences.Where(
                        d => d.DifferenceSelections.Any(c => c.ConfigIpAddressEmpty == true));
                // Null when the online node has no connected module.
                byte? connectedModulePort = ((IStdDriveModule)m_onlineNode.ConnectedModule)?.PortNumber;
                bool nonConnectedPortMsg = false;

                // Example: a single difference, on the connected port, with an empty IP. The reset
                // is refused, the user gets a message and the task is cancelled.
                if (differences.Any(p => p.Port == connectedModulePort) &&
                    m_differences.Count() == 1)
                {
                    ImageStringMessage failureMessage =
                        new ImageStringMessage(Resources.MergeDifferences_PreventReset_Header,
                            Resources.MergeDifferences_PreventReset_Message,
                            MessageInputButtonData.GetOk());
                    token.UserInput.RequestInput(failureMessage);
                    token.Cancel();
                    return;
                }

                // Example: differences on ports 1 and 2, connected on port 1 with an empty IP.
                // Port 1 is removed from the list and the prompt uses the non-connected wording.
                if (differences.Any(p => p.Port == connectedModulePort))
                {
                    nonConnectedPortMsg = true;
                    m_differences =
                        m_differences.Except(differences.Where(p => p.Port == connectedModulePort))
                            .ToList();
                }

                response = ShowPowerCycleMessage(token, nonConnectedPortMsg);
            } while (response != MessageInputButtons.OK);
        }

        /// <summary>
        /// Returns the button the user chose, read from the message after RequestInput returns.
        /// </summary>
        private MessageInputButtons ShowPowerCycleMessage(TaskToken token, bool showNonConnectedPortMsg)
        {
            ImageStringMessage powerCycleMesage =
                new ImageStringMessage(
                    Resources.PowerCycle_Header,
                    showNonConnectedPortMsg
                        ? Resources.PowerCycle_MessageNonConnected
                        : Resources.PowerCycle_Message,
                    MessageInputButtonData.GetOkCancel());
            token.UserInput.RequestInput(powerCycleMesage);
            return powerCycleMesage.Response;
        }

        /// <summary>
        /// Throws unless the configured node, base node and workflow info are all present. The
        /// configured node is treated as online and the base node as offline.
        /// </summary>
        private void GetData()
        {
            if (WorkflowConfiguration.ConfiguredNode.IsNull() || WorkflowConfiguration.BaseNode.IsNull() ||
                WorkflowConfiguration.WorkflowInfo.IsNull())
            {
                throw new Exception("Cannot merge - need both config and base nodes");
            }

            m_onlineNode = WorkflowConfiguration.ConfiguredNode;
            m_offlineNode = WorkflowConfiguration.BaseNode;

            m_signatureMatch = WorkflowConfiguration.WorkflowInfo.GetSignatureMatch();
        }

        /// <summary>
        /// Virtual hook for the validation the view model runs; by default it writes the port
        /// configuration into a fresh clone.
        /// </summary>
        public virtual Result ConfigurationCheck()
        {
            return IsValidPortConfiguration();
        }

        /// <summary>
        /// Passed to the view model as its validation delegate.
        /// </summary>
        private Result ValidateConfiguration()
        {
            return ConfigurationCheck();
        }

        /// <summary>
        /// Virtual so that subclasses can supply their own differences. By default the device's
        /// IMergeDifferenceData helper is asked for all configuration records.
        /// </summary>
        public virtual List<IPortDifference> GetPortDifferences(TaskToken token)
        {
            return WorkflowConfiguration.DeviceConfiguration
                .GetDeviceConfiguration<IMergeDifferenceData>().GetPortDifferences(RecordTypes.AllConfig);
        }

        /// <summary>
        /// Each call starts from a fresh clone of the offline node with all config pushed into it.
        /// The current differences are then written into that clone, and the helper's Result goes
        /// back to the view model.
        /// </summary>
        public virtual Result IsValidPortConfiguration()
        {
            ClonedNode = ((Node)m_offlineNode).CloneAndInitOffline(x => { });
            m_offlineNode.PushToNode(ClonedNode, RecordTypes.AllConfig);
            return
                WorkflowConfiguration.DeviceConfiguration
                    .GetDeviceConfiguration<IValidateConfiguration>()
                    .WritePortConfiguration(m_differences, ClonedNode, m_token);
        }

        /// <summary>
        /// Flattens the selections of every port into a single list.
        /// </summary>
        private List<IDifferenceSelection> RetrieveDifferenceSelections()
        {
            List<IDifferenceSelection> listWithProjectSelections = new List<IDifferenceSelection>();
            foreach (PortDifference portDifference in m_differences)
            {
                foreach (var differenceSelection in portDifference.DifferenceSelections)
                {
                    listWithProjectSelections.Add(differenceSelection);
                }
            }

            return listWithProjectSelections;
        }

        /// <summary>
        /// Clears and disables every selection of the given port; nothing happens if no difference
        /// has that port.
        /// </summary>
        private void DisableAllProjectCheckBoxes(byte? port)
        {
            var portDifference = m_differences.FirstOrDefault(x => x.Port == port);
            if (!portDifference.IsNull())
            {
                foreach (var differenceSelection in portDifference.DifferenceSelections)
                {
                    differenceSelection.ProjectSelected = false;
                    differenceSelection.ProjectEnabled = false;
                }
            }
        }

        private void DisableAllProjectCheckBoxes()
        {
            var listWithProjectSelections = RetrieveDifferenceSelections();
            foreach (var selections in listWithProjectSelections)
            {
                selections.ProjectSelected = false;
                selections.ProjectEnabled = false;
            }
        }

        /// <summary>
        /// Clears and disables every selection of the port, then re-enables all but the one titled
        /// Identity, which stays disabled.
        /// </summary>
        private void EnableProjectCheckBoxes(byte? port)
        {
            var portDifference = m_differences.FirstOrDefault(x => x.Port == port);
            if (!portDifference.IsNull())
            {
                foreach (var differenceSelection in portDifference.DifferenceSelections)
                {
                    differenceSelection.ProjectSelected = false;
                    differenceSelection.ProjectEnabled = false;

                    if (differenceSelection.Title != Resources.Identity)
                    {
                        differenceSelection.ProjectEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// All-ports variant: clears every selection and enables those not titled Identity.
        /// Identity rows keep their current enabled state.
        /// </summary>
        private void EnableProjectCheckBoxes()
        {
            var listWithProjectSelections = RetrieveDifferenceSelections();
            foreach (var selections in listWithProjectSelections)
            {
                selections.ProjectSelected = false;
                if (selections.Title != Resources.Identity)
                {
                    selections.ProjectEnabled = true;
                }
            }
        }

        /// <summary>
        /// Raised by the device while the screen is open; a null port means the change applies to
        /// all ports.
        /// </summary>
        private void PropertyChanged_DriveRunning(object sender, Classes.PortCheckBoxes checkBoxInfo)                           
        {
            if (checkBoxInfo.Port != null)
            {
                UpdatePortCheckBoxes(checkBoxInfo);
            }
            else
            {
                UpdateAllCheckboxes(checkBoxInfo);
            }
        }

        private void UpdateAllCheckboxes(Classes.PortCheckBoxes checkBoxInfo)
        {
            if (checkBoxInfo.IsEnabled)
            {
                EnableProjectCheckBoxes();
            }
            else
            {
                DisableAllProjectCheckBoxes();
            }
        }

        private void UpdatePortCheckBoxes(Classes.PortCheckBoxes checkBoxInfo)
        {
            if (checkBoxInfo.IsEnabled)
            {
                EnableProjectCheckBoxes(checkBoxInfo.Port);
            }
            else
            {
                DisableAllProjectCheckBoxes(checkBoxInfo.Port);
            }
        }
    }
}
