using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;

using Forms = System.Windows.Forms;

using TorvaZa.ActivationNotifier.Resources;
using Model = TorvaZa.FactoryTalk.FTACore.Model;

namespace TorvaZa.ActivationNotifier
{
    /// <summary>
    /// An interface to provide access to the FT Help system.
    /// </summary>
    public interface IHelp
    {
        /// <summary>
        /// Determines whether there is help available for the topic or file specified.
        /// </summary>
        /// <returns>True is there is help.</returns>
		bool IsHelpAvailable();
        /// <summary>
        /// Calls Topic.Show() on the FTHelp object.
        /// </summary>
		void Show();
    }

    /// <summary>
    /// Interface to registry functions
    /// </summary>
	public interface IRegistrySettings
	{
        /// <summary>
        /// Get the FactoryTalk registry subkey
        /// </summary>
		string FTAKey { get; }

        /// <summary>
        /// Gets a registry value as an integer.
        /// </summary>
        /// <param name="hklmSubKey">Subkey relative to HKLM\\Software</param>
        /// <param name="valueName">Value name</param>
        /// <param name="defaultValue">Value to be returned if nothing found</param>
        /// <returns>Registry value</returns>
		int GetHKLMValue(string hklmSubKey, string valueName, int defaultValue);
        /// <summary>
        /// Gets a registry value as a string.
        /// </summary>
        /// <param name="hklmSubKey">Subkey relative to HKLM\\Software</param>
        /// <param name="valueName">Value name</param>
        /// <param name="defaultValue">Value to be returned if nothing found</param>
        /// <returns>Registry value</returns>
		string GetHKLMValue(string hklmSubKey, string valueName, string defaultValue);
        /// <summary>
        /// Gets a registry value from HKEY_CURRENT_USER
        /// </summary>
        /// <param name="hkcuSubKey">Subkey to HKCU\\Software</param>
        /// <param name="valueName">Name of value to retrieve</param>
        /// <param name="defaultValue">Value to return if not found</param>
        /// <returns></returns>
		int GetHKCUValue(string hkcuSubKey, string valueName, int defaultValue);
	}

    /// <summary>
    /// View for the tray notification control.
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Only the bit needed for Window_Loaded is declared. 128 is 0x80.
        /// </summary>
        [Flags]
        public enum ExtendedWindowStyles : int
        {
            WS_EX_TOOLWINDOW = 128
        }

        public enum WindowLongFlags : int
        {
            /// <summary>
            /// A negative index selects the extended window style rather than window memory.
            /// </summary>
            GWL_EXSTYLE = -20,
        }

        #region Unmanaged code

        /// <summary>
        /// On 32-bit processes only, these entry points read and write the style as a 32-bit value.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr GetWindowLongPtr32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        private static extern IntPtr SetWindowLongPtr64
        (IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        #endregion

        #region Properties

        /// Time in milliseconds that a balloon tip is shown.
        private const int BalloonTimeout = 10000;
        /// Default delay in minutes between the initial server check and the second server check.
        /// It is replaced by the first CheckServerMinutes value.
        /// This is just to get a server status ASAP while leaving time to start up services and all.
        private const int DefaultInitialCheckServerMinutes = 5;
        /// Default delay in minutes between server checks.
        private const int DefaultCheckServerMinutes = 240;
        /// Default delay in minutes between the initial renewal check and the second renewal check.
        /// It is replaced by the first CheckRenewalMinutes value.
        /// This is just to get a renewal ASAP while leaving time to start up services and all.
        private const int DefaultInitialCheckRenewalMinutes = 10;
        /// Default delay in minutes between renewal checks.
        private const int DefaultCheckRenewalMinutes = 1440;
        /// Default is to enable automatic renewals
        private const int DefaultEnableAutoRenewals = 1;

        /// <summary>
        /// Gets the delay in minutes between the initial server check and the second server check, based on the registry.
        /// </summary>
        private int InitialCheckServerMinutes
        {
            get
            {
                int checkServerMinsInit = reg.GetHKLMValue(reg.FTAKey, "CheckServerMinutesInit", DefaultInitialCheckServerMinutes);

                // checkServerMinsInit is minutes, treated the same as checkServerMins:
                // default at 0, else minimum 1.
                return (checkServerMinsInit == 0) ? DefaultInitialCheckServerMinutes : Math.Max(1, checkServerMinsInit);
            }
        }

        /// <summary>
        /// Gets the delay in minutes between server checks, based on the registry.
        /// </summary>
        private int CheckServerMinutes
        {
            get
            {
                int checkServerMins = reg.GetHKLMValue(reg.FTAKey, "CheckServerMinutes", DefaultCheckServerMinutes);

                // checkServerMins is minutes, so default at 0, else minimum 1.
                return (checkServerMins == 0) ? DefaultCheckServerMinutes : Math.Max(1, checkServerMins);
            }
        }

        private int InitialCheckRenewalMinutes
        {
            get
            {
                int checkRenewalMinsInit = reg.GetHKLMValue(reg.FTAKey, "CheckRenewalMinutesInit", DefaultInitialCheckRenewalMinutes);

                // checkRenewalMinsInit is minutes, treated the same as checkRenewalMinutes:
                // default at 0, else minimum 1.
                return (checkRenewalMinsInit == 0) ? DefaultInitialCheckRenewalMinutes : Math.Max(1, checkRenewalMinsInit);
            }
        }

        /// <summary>
        /// Gets the delay in minutes between renewal checks, based on the registry.
        /// If the registry value is invalid or too small, uses default.
        /// </summary>
        private int CheckRenewalMinutes
        {
            get
            {
                // FTA registry setting named checkRenewalMins is minutes.
                int checkRenewalMins = reg.GetHKLMValue(reg.FTAKey, "CheckRenewalMinutes", DefaultCheckRenewalMinutes);

                // Zero is treated as unset and falls back to the 1440-minute default before the
                // lower bound is applied.
                if (checkRenewalMins == 0)
                {
                    checkRenewalMins = DefaultCheckRenewalMinutes;
                }

                // never less than the server check interval.
                checkRenewalMins = Math.Max(DefaultCheckServerMinutes, checkRenewalMins);

                // The test setting may go below the server check interval (minimum 1 minute).
                // 1440 minutes (1 day) is the default.
                int checkRenewalMinsTest = reg.GetHKLMValue(reg.FTAKey, "CheckRenewalMinutesTest", DefaultCheckRenewalMinutes);

                if (checkRenewalMinsTest == 0)
                {
                    checkRenewalMinsTest = DefaultCheckRenewalMinutes;
                }

                // A test value below the server interval replaces the clamped value entirely. For
                // example, CheckRenewalMinutes 300 with CheckRenewalMinutesTest 30 gives 30, and a
                // test value of -5 gives 1. A test value of 240 or more is ignored.
                if (checkRenewalMinsTest < DefaultCheckServerMinutes)
                {
                    checkRenewalMins = checkRenewalMinsTest;
                    checkRenewalMins = Math.Max(1, checkRenewalMins);
                }

                return checkRenewalMins;
            }
        }

        /// <summary>
        /// Gets whether automatic renewals are enabled
        /// </summary>
        private bool IsAutoRenewalsEnabled
        {
            get
            {
                int enableAutoRenewals = reg.GetHKLMValue(reg.FTAKey, "AutoRenewalsEnabled", DefaultEnableAutoRenewals);
                // Any nonzero value, including negative ones, enables renewals. Only an explicit 0
                // turns them off.
                return !(enableAutoRenewals == 0);
            }
        }

        #endregion

        #region Member variables

        // icon in the system tray
        private Forms.NotifyIcon icon;
        private readonly IHelp checkServerHelp;
        private readonly IRegistrySettings reg;

        private MonitorRenewRegistryValues monitorRegistry;

        private ServerQuery periodicServerQuery;
        private DispatcherTimer periodicCheckServersTimer;

        private RenewQuery periodicRenewalQuery;
        private DispatcherTimer periodicCheckRenewalsTimer;

        private ServerStatusWindow serverStatusWindow;
        private RenewStatusWindow renewStatusWindow;

        // We keep a FT model object open so that
        // 1) we can maintain a FT activation client connection, keeping fasttimer warnings off and
        // 2) we can do type 2 renewals
        // FTAManager should also be running because it will close our connection for it's own type 2 renewals (as required)
        TorvaZa.FactoryTalk.FTACore.IToolModel model;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
		public MainWindow()
		{
			this.reg = new RegistrySettings();

            this.checkServerHelp = new Help("135499.htm");

            InitializeComponent();

            // add an icon to the system tray
            this.icon = new Forms.NotifyIcon();
            // The tray icon reuses the entry executable's own icon.
            this.icon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            this.icon.Text = ANStrings.IconToolTip;
            // MouseUp fires for any button, so both left and right clicks open the popup.
            this.icon.MouseUp += OnWinformsMouseUp;
            this.icon.Visible = true;
            this.icon.BalloonTipClicked += BalloonClick;

            // Start at startup, check server ASAP
            this.periodicCheckServersTimer = new DispatcherTimer();
            this.periodicCheckServersTimer.Tick += PeriodicServerCheck;
            // The first server check uses the short initial delay. Every later check uses
            // CheckServerMinutes, set when a query completes.
            this.periodicCheckServersTimer.Interval = new TimeSpan(0, this.InitialCheckServerMinutes, 0);
            this.periodicCheckServersTimer.Start();

            // Start at startup, check renewals ASAP
            this.periodicCheckRenewalsTimer = new DispatcherTimer();
            this.periodicCheckRenewalsTimer.Tick += this.PeriodicRenewalCheck;
            // This uses the same path as a registry change. If renewals are disabled, the timer is
            // created but never started.
            this.StartAutomaticRenewals(this.InitialCheckRenewalMinutes);

            // We need this either for type 2 server update or to prevent fasttimer
            model = new Model(false);

            // While alive, monitor the registry for changes to reflect in app behavior
            this.monitorRegistry = new MonitorRenewRegistryValues(this.RegistryChangeCallback);
            this.monitorRegistry.Start();
        }

        /// <summary>
        /// Starts automatic renewal checks.
        /// If automatic renewals are configured off, this will result in a stop.
        /// </summary>
        /// <param name="checkInterval">Desired interval in minutes for periodic refresh of renewal query</param>
        public void StartAutomaticRenewals(int checkInterval)
        {
            // Stopping first means a disabled setting leaves the timer stopped. It also restarts
            // the countdown from zero whenever the interval is changed.
            this.StopAutomaticRenewals();

            if (this.IsAutoRenewalsEnabled)
            {
                // TimeSpan(0, minutes, 0) accepts minute counts above 59. For example, 1440 gives
                // one day.
                this.periodicCheckRenewalsTimer.Interval = new TimeSpan(0, checkInterval, 0);
                this.periodicCheckRenewalsTimer.Start();
            }
        }

        /// <summary>
        /// Stops automatic renewal checks
        /// </summary>
        public void StopAutomaticRenewals()
        {
            this.periodicCheckRenewalsTimer.Stop();
        }

        /// <summary>
        /// Callback to respond to monitored registry change
        /// </summary>
        /// <param name="changedRegistryValue">The name of the registry value that changed</param>
        public void RegistryChangeCallback(string changedRegistryValue)
        {
            // The comparison is exact and case sensitive. A null value name throws here.
            if (changedRegistryValue.Equals("AutoRenewalsEnabled"))
            {
                if (this.IsAutoRenewalsEnabled)
                {
                    this.StartAutomaticRenewals(this.InitialCheckRenewalMinutes);
                }
                else
                {
                    this.StopAutomaticRenewals();
                }
            }
            else if (changedRegistryValue.Equals("CheckRenewalMinutesInit"))
            {
                this.StartAutomaticRenewals(this.InitialCheckRenewalMinutes);
            }
            else if (changedRegistryValue.Equals("CheckRenewalMinutes") || changedRegistryValue.Equals("CheckRenewalMinutesTest"))
            {
                // A change to either interval value restarts the renewal timer using the initial
                // delay rather than the regular interval. The regular interval is applied after
                // the next query completes.
                this.StartAutomaticRenewals(this.InitialCheckRenewalMinutes);
            }
        }


        /// <summary>
        /// Shows result of the server check
        /// </summary>
        /// <param name="text">What to show in balloon text box</param>
        private void ShowBalloonServerCheck(string text)
        {
            this.icon.ShowBalloonTip(
                BalloonTimeout,
                ANStrings.ServerNoticeBalloonCaption,
                text,
                Forms.ToolTipIcon.Warning);
        }

        /// <summary>
        /// Shows result of the renewal check
        /// </summary>
        /// <param name="text">What to show in balloon text box</param>
        private void ShowBalloonRenewalCheck(string text)
        {
            this.icon.ShowBalloonTip(
                BalloonTimeout,
                ANStrings.RenewalNoticeBalloonCaption,
                text,
                Forms.ToolTipIcon.Warning);
        }

        /// <summary>
        /// when the balloon message is clicked, show status window
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event arguments.</param>
        private void BalloonClick(object sender, EventArgs e)
        {
            // We show the server status window only if there are multiple servers with issues.
            // With a single server issue we go straight to the help page.
            if (this.periodicServerQuery != null)
            {
                // A click uses the most recent queries. With no server issues, nothing opens for
                // servers, and the renewal window still opens if any renewals are listed.
                if (this.periodicServerQuery.ServerStatus.Count > 1)
                {
                    this.ShowServerStatusWindow(this.periodicServerQuery);
                }
                else if (this.periodicServerQuery.ServerStatus.Count == 1)
                {
                    this.checkServerHelp.Show();
                }
            }

            // We show the renewal status window if there are any renewals
            if (this.periodicRenewalQuery != null && this.periodicRenewalQuery.RenewStatus.Count > 0)
            {
                this.ShowRenewStatusWindow(this.periodicRenewalQuery);
            }
        }

        /// <summary>
        /// This is called from the DispatcherTimer interval to perform the server query.
        /// </summary>
        /// <param name="sender">The DispatcherTimer.</param>
        /// <param name="e">Event Arguments</param>
        private void PeriodicServerCheck(object sender, EventArgs e)
        {
            // Don't want the user to be able to change this during check.
            this.periodicCheckServersTimer.Stop();

            this.periodicServerQuery = new ServerQuery();
            this.periodicServerQuery.PropertyChanged += this.QueryServerPropertyChanged;
            this.periodicServerQuery.BeginCheckServers();
        }

        /// <summary>
        /// Handles Property Change event for the server query.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void QueryServerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only OperationState changes matter. Other property notifications from the query are
            // ignored.
            if (e.PropertyName != "OperationState")
            {
                return;
            }

            // Intermediate states are ignored so that the handler is detached and the timer
            // restarted only once, when the query reaches a final state.
            if (ServerQuery.OpState.NotStarted == this.periodicServerQuery.OperationState)
            {
                return;
            }

            if (ServerQuery.OpState.Pending == this.periodicServerQuery.OperationState)
            {
                return;
            }

            // Detaching keeps a finished query from firing this handler again. A new ServerQuery
            // is created on each tick.
            this.periodicServerQuery.PropertyChanged -= this.QueryServerPropertyChanged;

            // Always reset the timer so we check later
            this.periodicCheckServersTimer.Interval = new TimeSpan(0, this.CheckServerMinutes, 0);
            this.periodicCheckServersTimer.Start();

            // Close runs the closing handler, which stops both timers and disposes the tray icon.
            // The code below still runs afterwards.
            if (ServerQuery.OpState.ShellFailed == this.periodicServerQuery.OperationState)
            {
                Close();
            }

            if (ServerQuery.OpState.AllGood == this.periodicServerQuery.OperationState)
            {
                return;
            }

            string text = null;

            // With no issues listed, text stays null and no balloon appears.
            if (this.periodicServerQuery.ServerStatus.Count > 1)
            {
                text = ANStrings.ServerNoticeBalloonTextMultipleIssues;
            }
            else if (this.periodicServerQuery.ServerStatus.Count == 1)
            {
                if (this.periodicServerQuery.ServerStatus[0].Status == ServerStatusItem.StatusValue.NeedsUpdate)
                {
                    text = string.Format(
                        ANStrings.ServerNoticeBalloonTextOneServerUpdateNeeded,
                        this.periodicServerQuery.ServerStatus[0].ServerName);
                }
                else
                {
                    text = string.Format(
                        ANStrings.ServerNoticeBalloonTextOneServerUnresponsive,
                        this.periodicServerQuery.ServerStatus[0].ServerName);
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                ShowBalloonServerCheck(text);
            }
        }

        /// <summary>
        /// This is called from the DispatcherTimer interval to perform the renewal query.
        /// </summary>
        /// <param name="sender">The DispatcherTimer.</param>
        /// <param name="e">Event Arguments</param>
        private void PeriodicRenewalCheck(object sender, EventArgs e)
        {
            // Don't want the user to be able to change this during renewal check
            // It is started in the query complete handler.
            this.StopAutomaticRenewals();

            // The shared model is passed in so the renewal can use the open activation client
            // connection.
            this.periodicRenewalQuery = new RenewQuery(this.model);
            this.periodicRenewalQuery.PropertyChanged += this.QueryRenewalPropertyChanged;
            this.periodicRenewalQuery.BeginCheckRenewals(false);
        }

        /// <summary>
        /// Handles Property Change event for the renewal query.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void QueryRenewalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "OperationState")
            {
                return;
            }

            // NotStarted, CheckingPending and RenewPending are all non-final. The handler waits
            // for a final state before rescheduling.
            if (RenewQuery.OpState.NotStarted == this.periodicRenewalQuery.OperationState)
            {
                return;
            }

            if (RenewQuery.OpState.CheckingPending == this.periodicRenewalQuery.OperationState)
            {
                return;
            }

            if (RenewQuery.OpState.RenewPending == this.periodicRenewalQuery.OperationState)
            {
                return;
            }

            this.periodicRenewalQuery.PropertyChanged -= this.QueryRenewalPropertyChanged;

            // Always reset the timer so we check later
            this.StartAutomaticRenewals(this.CheckRenewalMinutes);

            // NoRenewals produces no balloon. Every other final state falls through to build a
            // message.
            if (RenewQuery.OpState.NoRenewals == this.periodicRenewalQuery.OperationState)
            {
                return;
            }

            string text = null;

            // CheckingFailed takes priority over any per-item statuses, so the balloon shows only
            // the failure text.
            if (RenewQuery.OpState.CheckingFailed == this.periodicRenewalQuery.OperationState)
            {
                text = ANStrings.RenewalNoticeBalloonTextFailure;
            }
            else if (this.periodicRenewalQuery.RenewStatus.Count > 0)
            {
                if (1 == this.periodicRenewalQuery.RenewStatus.Count)
                {
                    text = ANStrings.RenewalNoticeBalloonTextOneRenewal;
                }
                else
                {
                    text = ANStrings.RenewalNoticeBalloonTextMultipleRenewals;
                }
                text = text + '\n';

                // Items with a status other than succeeded or failed add only a blank line to the
                // text.
                foreach (RenewStatusItem renewStatus in this.periodicRenewalQuery.RenewStatus)
                {
                    if (RenewStatusItem.StatusValue.RenewalSucceeded == renewStatus.Status)
                    {
                        text += string.Format(ANStrings.RenewalNoticeBalloonTextActivationRenewalSucceeded,
                            renewStatus.ActivationName,
                            renewStatus.ActivationSerialNumber,
                            renewStatus.RenewMessage);

                        // The model is told only about successful renewals, not failed ones.
                        this.model.AutomaticRenewalNotificationInfo(renewStatus.ActivationName,
                            renewStatus.ActivationSerialNumber);
                    }
                    else if (RenewStatusItem.StatusValue.RenewalFailed == renewStatus.Status)
                    {
                        text += string.Format(ANStrings.RenewalNoticeBalloonTextActivationRenewalFailed,
                            renewStatus.ActivationName,
                            renewStatus.ActivationSerialNumber,
                            renewStatus.RenewMessage);
                    }

                    text = text + '\n';
                }

            }

            if (!string.IsNullOrEmpty(text))
            {
                ShowBalloonRenewalCheck(text);
            }
        }

        /// <summary>
        /// Handles the mouse up event over the icon.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void OnWinformsMouseUp(object sender, Forms.MouseEventArgs e)
        {
            this.popup.IsOpen = true;
            this.popup.Placement = PlacementMode.MousePoint;
            // The offsets use the size from the last layout. They are set after IsOpen, so the
            // content has a size on later openings.
            this.popup.HorizontalOffset = this.popupContent.ActualWidth / 2.0;
            // This shifts the popup up by its own height plus 10 pixels, so it appears above the
            // pointer.
            this.popup.VerticalOffset = -1.0 * this.popupContent.ActualHeight - 10.0;
            this.Activate();
            // Capturing the mouse lets clicks outside the popup reach it so it can close.
            this.popup.CaptureMouse();
        }

        /// <summary>
        /// Executed on closing event.  Stops the check timers and removes
        /// the tray icon.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            this.periodicCheckServersTimer.Stop();
            this.StopAutomaticRenewals();

            // remove the icon
            this.icon.Dispose();
            // Clearing the reference keeps the icon from being used after disposal. Any balloon
            // call made after closing would throw.
            this.icon = null;
        }

        /// <summary>
        /// Determines if the exit command can be executed.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void ExitAppCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so the menu item is never greyed out.
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// This function is bound to the ExitApp command.
        /// This will terminate the application.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void ExitAppExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Window close failures are swallowed so that the model shutdown and registry monitor
            // stop still run before exit.
            try
            {
                if (this.serverStatusWindow != null) { this.serverStatusWindow.Close(); }
                if (this.renewStatusWindow != null) { this.renewStatusWindow.Close(); }
            }
            catch
            {
            }

            // The model is shut down and cleared before Close. The closing handler only stops
            // timers and removes the icon.
            if (this.model != null)
            {
                this.model.Shutdown();
                this.model = null;
            }

            // Stopping the monitor prevents registry callbacks from restarting the renewal timer
            // after the window has closed.
            this.monitorRegistry.Stop();

            this.Close();
            e.Handled = true;
        }

        /// <summary>
        /// Opens or focus server status dialog.
        /// </summary>
        /// <param name="query">the server query that produced the interesting results.</param>
        private void ShowServerStatusWindow(ServerQuery query)
        {
            // Multi-use so that user can check progress or look again at previous status, or bring up a new query
            if (this.serverStatusWindow == null)
            {
                // ShowDialog blocks until the window closes. The timer is paused for that time so
                // no periodic check starts underneath the dialog.
                this.periodicCheckServersTimer.Stop();   // pause timer until window is closed
                this.serverStatusWindow = new ServerStatusWindow(this.checkServerHelp, query);
                this.serverStatusWindow.ShowDialog();
                // Clearing the field lets the next request open a new window instead of focusing a
                // closed one.
                this.serverStatusWindow = null;
                // Restarting keeps the current Interval. A stopped-and-started DispatcherTimer
                // counts the full interval again from this point.
                this.periodicCheckServersTimer.Start();  // only restart after window is closed
            }
            else
            {
                this.serverStatusWindow.Focus();
            }
        }

        /// <summary>
        /// Determines if the ShowServerStatus command can be executed.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void ShowServerStatusCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// This function is bound to the ShowServerStatus command.
        /// This will open server status dialog.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void ShowServerStatusExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // A null query lets the status window run its own query rather than show earlier
            // results.
            this.ShowServerStatusWindow(null);
            e.Handled = true;
        }

        /// <summary>
        /// Opens or focus renew status dialog.
        /// </summary>
        /// <param name="query">the renewal query that produced the interesting results.</param>
        private void ShowRenewStatusWindow(RenewQuery query)
        {
            // Multi-use so that user can check progress or look again at previous status, or bring up a new query
            if (this.renewStatusWindow == null)
            {
                // The renewal timer is paused while the modal window is open. Afterwards it
                // restarts with the regular interval, unless renewals are disabled.
                this.StopAutomaticRenewals(); // pause timer until window is closed
                // The window receives the shared model, so renewals started from it use the same
                // connection as the periodic checks.
                this.renewStatusWindow = new RenewStatusWindow(new Help("299525.htm"), query, this.model);
                this.renewStatusWindow.ShowDialog();
                this.renewStatusWindow = null;
                this.StartAutomaticRenewals(this.CheckRenewalMinutes);
            }
            else
            {
                this.renewStatusWindow.Focus();
            }
        }

        /// <summary>
        /// Determines if the ShowRenewStatus command can be executed.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void ShowRenewStatusCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// This function is bound to the ShowRenewStatus command.
        /// This will open renewal status dialog.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void ShowRenewStatusExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.ShowRenewStatusWindow(null);
            e.Handled = true;
        }

        /// <summary>
        /// Determines if the StartFTAM command can be executed.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void StartFTAMCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// This function is bound to the StartFTAM command.
        /// This will open FactoryTalk Activation Manager.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void StartFTAMExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            string error = LaunchFTAManager();
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(this, error, ANStrings.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Uses the FTAManager.exe in the same directory as ActivationNotifier.exe.
        /// </summary>
        public string LaunchFTAManager()
        {
            // An empty string means success. The caller shows a message box only for a non-empty
            // result.
            string error = string.Empty;

            try
            {
                Process manager = new Process();

                // Should always be in same folder as the executing binary (ActivationNotifier.exe)
                string fullpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                manager.StartInfo.FileName = Path.Combine(fullpath, "FTAManager.exe");

                manager.Start();
            }
            catch (System.ComponentModel.Win32Exception we)
            {
                // Native error 2 means the file was not found. It is mapped to a localized
                // message, and other Win32 errors pass their own text.
                if (2 == we.NativeErrorCode)
                {
                    error = ANStrings.ErrorFTAMNotFound;
                }
                else
                {
                    error = we.Message;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return error;
        }

        /// <summary>
        /// Disables the ALT-F4 close option for taskbar popup window.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event Arguments</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper wndHelper = new WindowInteropHelper(this);

            // On 64-bit processes GetWindowLongPtr returns a pointer-sized value. The style bits
            // fit in the low 32 bits, so the int cast keeps them.
            int exStyle = (int)MainWindow.GetWindowLong(wndHelper.Handle, (int)MainWindow.WindowLongFlags.GWL_EXSTYLE);

            // WS_EX_TOOLWINDOW keeps the window off the taskbar and out of the Alt+Tab list.
            exStyle |= (int)ExtendedWindowStyles.WS_EX_TOOLWINDOW;
            MainWindow.SetWindowLong(wndHelper.Handle, (int)MainWindow.WindowLongFlags.GWL_EXSTYLE, (IntPtr)exStyle);
        }

        /// <summary>
        /// Gets a window long value, using the 32 or 64 bit entry point of the process.
        /// </summary>
        /// <param name="hWnd">Window handle.</param>
        /// <param name="nIndex">Index of window long.</param>
        /// <returns>The window long value.</returns>
        public static IntPtr GetWindowLong(IntPtr hWnd, int nIndex)
        {
            // user32 exports GetWindowLongPtr only in 64-bit builds. 32-bit processes must call
            // GetWindowLong instead.
            if (IntPtr.Size == 8)
            {
                return GetWindowLongPtr64(hWnd, nIndex);
            }

            return GetWindowLongPtr32(hWnd, nIndex);
        }

        /// <summary>
        /// Sets a window long value, using the 32 or 64 bit entry point of the process.
        /// </summary>
        /// <param name="hWnd">Window handle.</param>
        /// <param name="nIndex">Index of window long.</param>
        /// <param name="dwNewLong">New long value to be set.</param>
        /// <returns>The previous window long value.</returns>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            // SetWindowLongPtr likewise exists only for 64-bit processes. The 32-bit path narrows
            // the value with ToInt32.
            if (IntPtr.Size == 8)
            {
                return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
            }

            // ToInt32 throws on a 64-bit value that does not fit. That cannot happen on this
            // branch, because IntPtr is 4 bytes here.
            int result = SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32());
            return new IntPtr(result);
        }

    }

}
