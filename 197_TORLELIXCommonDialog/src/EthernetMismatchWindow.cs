/*
 * Shows a modal choice between updating from the relay, saving to the relay, or cancelling, and
 * returns that choice to the caller. ShowDialogue builds and shows the window on the UI
 * dispatcher, then reads the stored result once ShowDialog returns. While open, the window listens
 * to the session's device-state and online events and re-evaluates which buttons are enabled; it
 * stops listening when closed. The result starts as Cancel, so any close without a choice button
 * reports Cancel.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.CommonDialog
{
    /// <summary>
    /// Interaction logic for EthernetMismatchWindow
    /// </summary>
    public partial class EthernetMismatchWindow 
    {
        private readonly IOnlineSession onlineSession_;
        /// <summary>
        /// Stays Cancel unless an update or save button overwrites it, so both the Cancel button
        /// and closing the window by other means return Cancel.
        /// </summary>
        private ModelInterface.Common.MismatchDlgResult result_ = ModelInterface.Common.MismatchDlgResult.Cancel;
        public EthernetMismatchWindow(IOnlineSession session)
        {
            InitializeComponent();
            // Making the main window the owner keeps this dialog in front of it.
            Owner = System.Windows.Application.Current.MainWindow;

            // With a null session nothing is subscribed and the button states are never
            // recomputed.
            if (session != null)
            {
                this.onlineSession_ = session;
                this.onlineSession_.DeviceStateChanged += this.OnlineSession_DeviceStateChanged;
                this.onlineSession_.IsOnlineChanged += this.OnlineSession_IsOnlineChanged;
                UpdateButtonsStatus();
            }
        }

        public static Dispatcher UIDispatcher
        {
            // Resolved again on every access; the as-cast gives null if the registered service is
            // not a Dispatcher.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher; }
        }

        public static TORLELIX.ModelInterface.Common.MismatchDlgResult ShowDialogue(IOnlineSession session)
        {
            TORLELIX.ModelInterface.Common.MismatchDlgResult result = TORLELIX.ModelInterface.Common.MismatchDlgResult.Cancel;

            // Invoke blocks the caller until the lambda finishes, which includes the whole modal
            // ShowDialog, so result is filled before it is returned, even when called from a
            // non-UI thread.
            UIDispatcher.Invoke(new Action<IOnlineSession>
                  ((e) =>
                  {
                      EthernetMismatchWindow tagMismatchWindow =
                          new EthernetMismatchWindow(e);
                      tagMismatchWindow.ShowDialog();
                      result = tagMismatchWindow.result_;
                  }), session);
            return result;
        }

        private void UpdateFromRelayButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            result_ = TORLELIX.ModelInterface.Common.MismatchDlgResult.UpdateFromRelay;
            Close();
        }

        private void SaveToRelayButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            result_ = TORLELIX.ModelInterface.Common.MismatchDlgResult.SaveToRelay;
            Close();
        }

        private void CancelButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
         

        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.onlineSession_ != null)
            {
                // Detaching here stops the session from holding the closed window and from queuing
                // updates to its buttons.
                this.onlineSession_.DeviceStateChanged -= this.OnlineSession_DeviceStateChanged;
                this.onlineSession_.IsOnlineChanged -= this.OnlineSession_IsOnlineChanged;
            }
        }

        private void OnlineSession_DeviceStateChanged(object sender, TORLELIX.ModelInterface.Comms.StateChangedEventArgs e)
        {
            // BeginInvoke moves the refresh onto the UI thread without blocking the thread that
            // raised the event.
            UIDispatcher.BeginInvoke(new Action(this.UpdateButtonsStatus));
        }

        private void OnlineSession_IsOnlineChanged(object sender, TORLELIX.ModelInterface.Comms.OnlineChangeEventArgs e)
        {
            UIDispatcher.BeginInvoke(new Action(this.UpdateButtonsStatus));
        }

        private void UpdateButtonsStatus()
        {
            // Offline disables both buttons. Online always enables Update, but Save only while the
            // device is in Monitoring mode.
            if (this.onlineSession_ != null && this.onlineSession_.IsOnline)
            {
                 
                SaveToRelayButton.IsEnabled = this.onlineSession_.IsDeviceInMode(TORLELIX.ModelInterface.Common.SystemStatusValueConsts.DeviceModes.Monitoring);
                UpdateFromRelayButton.IsEnabled = true;
            }
            else
            {
                SaveToRelayButton.IsEnabled = false;
                UpdateFromRelayButton.IsEnabled = false;
            }
        }
       
    }

    public enum SelectionWinDialogResult
    {
        OK,
        Exit,
    }
}
