using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Framework;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.WpfUtilities;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// A viewmodel of a set of control bars; there is only ever one set of control bars in UDC.  The underline model
    /// is the std drive control io.  Each control io data set is associated with a different module, each of which
    /// will then have its own control bar with its own control.  However, the user interface only every allows one
    /// full set of control bar controls to be used at a time.  So, that single interface is represented by this model.
    /// </summary>
    /// <remarks>
    /// Other than mapping from the control io data model to a view model, this class also must deal with the coordination
    /// between the different module control bars.  For example, when controlling is started or stopped, the Control I/O flag
    /// needs to be sent through out all modules.
    /// </remarks>
    public class ControlBarSetViewModel : NotifyPropertyChanged, IDisposable, ISubscriber<ControlIoRequestEventArgs>
    {
        /// <summary>
        /// Cached from the working node in Initialize; every other member dereferences it, so
        /// Initialize must run before any control request or lost-control event arrives.
        /// </summary>
        private IStdDriveControl m_control;
        /// <summary>
        /// Left empty when the node is offline, because Initialize returns before any control bar is built;
        /// it is null only until Initialize has run.
        /// </summary>
        private List<ControlBarViewModel> m_controlBars;
        /// <summary>
        /// This view model's own claim on control, distinct from m_control.IsControlling, which
        /// also turns true when other software takes control.
        /// </summary>
        private bool m_isControling;

        /// <summary>
        /// This is the collection of control bars that are being managed by this viewmodel.  Though, actually they
        /// are not controlled by this control bar; but there does exist other control bars which presently allow
        /// or disallow the user from controlling the drive.
        /// </summary>
        /// <remarks>
        /// We use a notify property changed task here because the control bar needs to be initialized with data to
        /// get the control bar I/O logic to work, and so it takes a little bit of time to initialize the control *after*
        /// the window is initially launched.  Without the list being bound in a way which notifies the control to refresh
        /// when the control bar list is ready, the control works fine, except that there is no data in the control bar.
        /// </remarks>
        public NotifyTaskChanged<IEnumerable<ControlBarViewModel>> ControlBars { get; private set; }

        /// <summary>
        /// Gets whether the presentation model is controlling the drive.
        /// </summary>
        /// <remarks>
        /// This is used to change the logic on the GUI image so that it changes color.
        /// </remarks>
        public bool IsControlActive
        {
            get => m_control?.IsControlling ?? false;
        }

        /// <summary>
        /// Gets whether or not the object being viewed is controlling the drive.
        /// </summary>
        /// <remarks>
        /// This is similar to <see cref="IsControlActive"/>, only it does not change when other parts of the software
        /// (such as SMC tool) are controlling the drive.
        /// </remarks>
        public bool IsThisViewModelControlling { [System.Diagnostics.DebuggerStepThrough] get => m_isControling; }

        /// <summary>
        /// Initialize the view model.
        /// </summary>
        // <remarks>
        // This takes the typical model repository which is used to share data between UDC view models.  This one needs
        // these two pieces of information because it stores references to the control classes in the underlined data
        // model.
        // </remarks>
        public void Initialize(ModelRepository modelRepository)
        {
            // Get the common model data.
            var dataModelNode = modelRepository.Get<DataModelNodeModel>()?.WorkingNode as IStdDriveNode;

            // Subscribe to the request event message which this model reacts on.
            modelRepository.EventAggregator.Subscribe(this);

            // Store a cache of the control model.
            m_control = dataModelNode.Control;

            // Create the control bar model collection.
            var controlBars = new List<ControlBarViewModel>();

            // When offline, no control bars are built, m_controlBars is left empty and the
            // lost-control handler is never attached.
            if (dataModelNode.Connection.IsOffline())
            {
                m_controlBars = controlBars;
                return;
            }

            // Register with the loss of control event.
            m_control.LostControl += ControlInfo_LostControl;

            // Create a control bar model for each drive module which is attached to the device.
            foreach (var module in dataModelNode.Ports.Values)
            {
                // Skip any drives which are in boot mode.
                if (module.DeviceInfo.IsInBootMode)
                {
                    // Modules in boot mode get no control bar at all.
                    continue;
                }

                // Create and Attempt to initialize this control bar view model.
                var controlBar = new ControlBarViewModel();

                // Initialize the control bar view model; if the module does not support a control bar - this step is skipped.
                if (controlBar.Initialize(module))
                {
                    // Only modules whose control bar was read and reported present are kept, so
                    // the list may be empty even when modules exist.
                    controlBars.Add(controlBar);
                }
            }

            // Now hold the control bars that we just created.
            m_controlBars = controlBars;

            // If the logical controlling flag has already been checked, then we need to resume any live updates
            // running on each control bar.
            m_isControling = m_control.IsControlling;

            // Respond to any pre-existing control state.
            if (m_isControling)
            {
                // Tell each control bar to begin live updates.
                m_controlBars.ForEach(a => a.ResumeControl());

                // Cause the control bars view models to make it into the view - because the UI is already
                // configured to display a control bar.
                ControlBars = new NotifyTaskChanged<IEnumerable<ControlBarViewModel>>(t => m_controlBars, true);

                // Raised after ControlBars is replaced, so a view bound during startup picks up
                // control that was already active.
                RaisePropertyChanged(nameof(IsControlActive));
                RaisePropertyChanged(nameof(IsThisViewModelControlling));
            }
        }

        // This logic is common to the instance method for beginning control.
        private void StartControl()
        {
            // The start work runs inside the task, and the task's result becomes the ControlBars
            // list, so the view fills in only once every bar has started.
            ControlBars = new NotifyTaskChanged<IEnumerable<ControlBarViewModel>>(StartControlThread, true);
        }

        // This method performs the logic to begin controlling.
        private IEnumerable<ControlBarViewModel> StartControlThread(TaskToken token)
        {
            // Cause the UI to change appearance to indicate that the drive is being controlled
            RaisePropertyChanged(nameof(IsControlActive));

            // Record that this view model has control.
            m_isControling = true;
            // Raised before the bars have started, so the binding sees the pending task rather
            // than the previous value.
            RaisePropertyChanged(nameof(ControlBars));
            RaisePropertyChanged(nameof(IsThisViewModelControlling));

            // Start Control on the individual control bars.
            var tokens = token.Split(m_controlBars.Count);
            // Each bar gets its own child token from the split, so a reference read that fails or
            // is cancelled on one module ends that bar's start under its own token.
            m_controlBars.Zip(tokens).ForEach(a => a.Item1.StartControl(a.Item2));

            // Issue the control bar start control.
            m_control.StartControl(token.GetZeroChild());
            // Raised again after the drive-level start, because IsControlActive reads the drive's
            // live state, which changes only once m_control.StartControl has run.
            RaisePropertyChanged(nameof(IsControlActive));

            // This becomes the task result that ControlBars exposes to the view.
            return m_controlBars;
        }

        /// <summary>
        /// Cease Control, and restore the UI to its usual appearance.
        /// </summary>
        /// <remarks>
        /// This method will block while the control i/o is written.  However, it is also careful about how it writes the data,
        /// so if the comm link is broken, it will not block for an extended period of time.
        /// </remarks>
        public void StopControl(TaskToken token)
        {
            // Stop all the Live Updates for the control.
            ((NotifyTaskChanged)ControlBars)?.Token.Cancel();

            // Stop Live Updates.
            m_isControling = false;
            // Live updates on the bars stop before the drive-level stop is written, so no polling
            // runs while control is being released.
            m_controlBars.ForEach(a => a.StopControl());
            m_control.StopControl(token);

            // Update the UI.
            RaisePropertyChanged(nameof(IsControlActive));
            // m_isControling is already false at this point, so bindings see the released state.
            RaisePropertyChanged(nameof(IsThisViewModelControlling));

            // Remove the control bars.
            ControlBars = null;
            // ControlBars is set back to null, which ConfirmThenStart treats as "no start in
            // progress".
            RaisePropertyChanged(nameof(ControlBars));
        }

        // If the others (such as DriveExpert) make a successful logical controlling change, then we
        // need to ensure that this control bar tells the UI to reset back to the unselected state.
        private void ControlInfo_LostControl(object sender, Result e)
        {
            // Always raised, because control may have been lost to other software even when this
            // view model never held it.
            RaisePropertyChanged(nameof(IsControlActive));

            if (!m_isControling)
            {
                // Without a claim held here, there is no state to reset and no message to show.
                return;
            }

            m_isControling = false;
            RaisePropertyChanged(nameof(IsThisViewModelControlling));

            // Do not interfere with non-fault or other faults.
            if (e.IsSuccess())
            {
                // A successful result counts as an orderly release, so no warning is shown.
                return;
            }

            // Notify the user that logical control was lost for some reason; an example reason is that DriveExpert
            // made *and did not relinquish* control.
            ImageStringMessage info;

            // If the comm link failed someone made the question about control.
            if (m_control.Manager.Node.Connection.Status != StatusConnection.Online)
            {
                // A connection that is not online is reported as comm loss instead of control
                // being taken.
                info = new ImageStringMessage(Properties.Resources.CommLossWarning, MessageInputButtonData.GetOk())
                {
                    Header = Properties.Resources.CommLossWarningHeader,
                    Image = s_ExclamationImage
                };
            }

            // Control was taken and not released by software.
            else
            {
                // The connection is still up, so control was taken by other software.
                info = new ImageStringMessage(Properties.Resources.ControlLostWarning, MessageInputButtonData.GetOk())
                {
                    Header = Properties.Resources.ControlLostWarningHeader,
                    Message = Properties.Resources.ControlLostWarningMessage,
                    Image = s_ExclamationImage
                };
            }

            // Show the message without waiting for the response.
            m_control.Manager.Node.UserConfirmation.RequestInputTask(info).ObserveException();
        }

        #region IDispose

        /// <summary>
        /// This method is called by Windows when the window for this control bar's view gets closed, so that the control bar
        /// can gracefully dispose of any objects it contains.
        /// </summary>
        public void Dispose()
        {
            // Null when Initialize has not run.
            if (m_controlBars == null)
            {
                return;
            }

            foreach (ControlBarViewModel child in m_controlBars)
            {
                // Each bar disposes only its own items that implement IDisposable.
                child.Dispose();
            }
        }

        #endregion

        #region SubscribeEvents

        // Icons shown in the control request messages.
        internal static readonly System.Drawing.Image s_WarningIcon = SystemIcons.Warning.ToBitmap();
        /// <summary>
        /// Both images are converted once per process and shared by every instance.
        /// </summary>
        private static readonly Image s_ExclamationImage = SystemIcons.Exclamation.ToBitmap();

        /// <summary>
        /// This event handler is called when the control bar event is issued from the other part of the control bar;
        /// there must be logic in-place such that control can be started from a context *other* than the control bar
        /// window.
        /// </summary>
        /// <remarks>
        /// This version of the handler *blocks* and is used for the shutdown context.  It is expected that the shutdown
        /// context occurs in some back-end (though perhaps activated by a user) and that the user interface should expect to
        /// see the popup even though this is unexpected.
        /// </remarks>
        public async void OnEvent(ControlIoRequestEventArgs e)
        {
            // Allow the user to decide whether the request should occur.
            var result = Result.GetSuccessResult();

            // Determine whether to start or stop controlling.
            var startControl = e.ControlRequested ?? !IsThisViewModelControlling;

            // See if we need to do any action.
            if (startControl == IsThisViewModelControlling)
            {
                // Already in the requested state.
                return;
            }

            // A null ControlRequested toggles the current state; a request for the state already
            // held was already ignored above.
            if (startControl)
            {
                // Start the control
                result = await ConfirmThenStart(e);
                if (!result.IsSuccess())
                {
                    // Tell the user and release whatever part of control did start.
                    ControlInfo_LostControl(this, result);
                    using (var token = new TaskToken())
                    {
                        await LongTask.StartAction(StopControl, token).AsResult(true);
                    }
                }
            }
            else
            {
                await ConfirmThenStop(e);
            }
        }

        /// <summary>
        /// Returns success when the user cancels; the cancellation is signalled only through
        /// e.Cancel.
        /// </summary>
        private async Task<Result> ConfirmThenStart(ControlIoRequestEventArgs e)
        {
            // Leave if this is not allowed.
            var selectionMessage = new ImageStringMessage(Properties.Resources.ControlBarLaunchWarningHeader, Properties.Resources.ControlBarLaunchWarning, MessageInputButtonData.GetOkCancel())
            {
                Image = s_WarningIcon,
            };

            // Shown modally; the response is read only after the box closes.
            BasicMessageHelper.ShowMessageBox(selectionMessage);

            if (selectionMessage.Response != MessageInputButtons.OK)
            {
                e.Cancel = true;
                // Declining is not an error, so e.Cancel tells the requester instead.
                return Result.GetSuccessResult();
            }

            // Send a message to start controlling.
            StartControl();

            // Re-verify that the logic of starting the control was successful; because there are situations such as *principal* control
            // being a factor, control may or may not actually be able to be controlled by one module.
            NotifyTaskChanged controlBars = ControlBars;
            // ControlBars is null only if StartControl did not assign it.
            if (controlBars.IsNull())
            {
                return Result.GetSuccessResult();
            }

            // The task's outcome, including a failed start on any module, becomes the result of
            // this request.
            return await controlBars.Task.AsResult(false);
        }

        /// <summary>
        /// Skips the confirmation when no control is active, so stopping after a loss happens
        /// without asking.
        /// </summary>
        private async Task<Result> ConfirmThenStop(ControlIoRequestEventArgs e)
        {
            // Ask for confirmation only while control is active.
            if (IsControlActive)
            {
                // Allow the user to cancel this request.
                var deactivationMessage = new ImageStringMessage(Properties.Resources.ControlBarCloseWarningHeader, Properties.Resources.ControlBarCloseWarning, MessageInputButtonData.GetYesNo())
                {
                    Image = s_WarningIcon,
                };

                BasicMessageHelper.ShowMessageBox(deactivationMessage);

                if (deactivationMessage.Response != MessageInputButtons.Yes)
                {
                    // Declining is not an error, so e.Cancel tells the requester instead.
                    e.Cancel = true;
                    return Result.GetSuccessResult();
                }
            }

            // There is nothing to do, other than to check that control has been stopped for all devices, drop the flag, and signal an event.
            using (var token = new TaskToken())
            {
                // The token is disposed only after the awaited stop has finished, because the
                // await happens inside the using block.
                return await LongTask.StartAction(StopControl, token).AsResult(true);
            }
        }
        #endregion
    }
}
