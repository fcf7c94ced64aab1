using ZalveLia.VisualStudio.Util;
using SELDALOR.Logger;
using SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference;
using SELDALOR.UI.Framework;
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Timers;
using System.Windows.Forms;
using PowerStatus = SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerStatus;

namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// The SimulatorCommandManager class holds and manages simulator attributes, state variables and communications operations
    /// </summary>
    public class SimulatorCommandManager : ISimulatorCommandManager, IDisposable
    {
        /// <summary>
        /// SimulatorCommandManager Logger
        /// </summary>
        private static CCWLogger _logger;
        /// <summary>
        /// Gets SimulatorCommandManager Logger
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created lazily on first use, and afterwards shared by all instances.
                return _logger ?? (_logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        /// <summary>
        /// SimulatorManagerUtilities instance
        /// </summary>
        private static ISimulatorManagerUtilities _simulatorUtilities;
        /// <summary>
        /// Gets SimulatorManagerUtilities instance
        /// </summary>
        private static ISimulatorManagerUtilities SimulatorUtilities
        {
            get
            {
                // Created lazily and shared by all instances through the static field.
                return _simulatorUtilities ?? (_simulatorUtilities = new SimulatorManagerUtilities());
            }
        }

        /// <summary>
        /// Instance of simulator process
        /// </summary>
        private readonly Process simulatorProcess = new Process();
        /// <summary>
        /// Instance of timer for interval getting simulator status
        /// </summary>
        private readonly System.Timers.Timer refreshSimulatorStatusTimer = new System.Timers.Timer();
        /// <summary>
        /// Instance of ICommandsManager, allowed to access to methods contained in Simulator.exe, such as PowerOn, SetModule, Reset and so on.
        /// </summary>
        private ICommandsManager _simulatorcommandsManager;
        /// <summary>
        /// Gets and sets simulator power status
        /// </summary>
        private SimulatorServiceReference.PowerStatus simulatorPowerStatus;
        /// <summary>
        /// Gets simulator power status
        /// </summary>
        public SimulatorServiceReference.PowerStatus SimulatorPowerStatus
        {
            get
            {
                return simulatorPowerStatus;
            }
        }
        /// <summary>
        /// Instance of bool value to indicate whether controller state machine has faulted, such as Major fault, Non Recoverable fault.
        /// </summary>
        private bool simulatorHasFault;
        /// <summary>
        /// Gets simulator whether has fault
        /// </summary>
        public bool SimulatorHasFault
        {
            get
            {
                return simulatorHasFault;
            }
        }
        /// <summary>
        /// Instance of bool value to indicate whether the simulator process is launched.
        /// </summary>
        private bool _isSimulatorLaunch;
        /// <summary>
        /// Gets whether the simulator process is launched
        /// </summary>
        public bool IsSimulatorLaunch
        {
            get { return _isSimulatorLaunch; }
        }

        /// <summary>
        /// Instance of bool value to indicate whether the launch simulator process is exited.
        /// </summary>
        private bool _isSimulatorExited;

        /// <summary>
        /// Event for simulator process proceeds Exit Simulator Process operation
        /// </summary>
        public event EventHandler SimulatorProcessExitedEvent;

        /// <summary>
        /// Event for simulator power status changed
        /// </summary>
        public event EventHandler SimulatorPowerStatusChangedEvent;

        /// <summary>
        /// Event for simulator has falut status changed
        /// </summary>
        public event EventHandler SimulatorHasFaultEvent;

        /// <summary>
        /// constructor of SimulatorCommandManager
        /// </summary>
        public SimulatorCommandManager()
        {
            simulatorHasFault = false;
            simulatorPowerStatus = PowerStatus.PowerOff;
            InitSimulatorTimer();
        }

        /// <summary>
        /// Inital simulator timer, set interval and attach handler command
        /// </summary>
        private void InitSimulatorTimer()
        {
            refreshSimulatorStatusTimer.Enabled = false;
            // The status is polled once per second while the simulator runs. The timer fires on a
            // thread-pool thread, not on the UI thread.
            refreshSimulatorStatusTimer.Interval = 1000;
            refreshSimulatorStatusTimer.AutoReset = true;
            refreshSimulatorStatusTimer.Elapsed += UpdateSimulatorStatusByTimer;
        }

        /// <summary>
        /// Get whether the simulator launch function button enable
        /// </summary>
        /// <returns>
        /// true:the launch function button is active
        /// false:the launch function button is not active
        /// </returns>
        public bool IsLaunchButtonEnable()
        {
            return SimulatorUtilities.IsSimulatorInstalled();
        }

        /// <summary>
        /// Get whether the simulator PowerOn function button enable
        /// </summary>
        /// <returns>
        /// true:the PowerOn function button is active
        /// false:the PowerOn function button is not active
        /// </returns>
        public bool IsPowerOnButtonEnable()
        {
            // PowerOn is offered only after a successful launch and while the cached status is
            // PowerOff.
            return _isSimulatorLaunch && simulatorPowerStatus == PowerStatus.PowerOff;
        }

        /// <summary>
        /// Get whether the simulator module sync function button enable
        /// </summary>
        /// <returns>
        /// true:the module sync function button is active
        /// false:the module sync function button is not active
        /// </returns>
        public bool IsSyncModulesButtonEnable()
        {
            // The module sync button needs a simulator project, a launched process and power off,
            // because modules are replaced only on an unpowered simulator.
            return SimulatorUtilities.IsSimulatorProjectCreated() && IsSimulatorLaunch && SimulatorPowerStatus == PowerStatus.PowerOff;
        }

        /// <summary>
        /// launch SELDALOR.Simulator.Vsx.exe process
        /// </summary>
        public void LaunchSimulatorProcess()
        {
            try
            {
                // Reset before starting so an exit flag left from an earlier simulator process
                // does not cut short the connection wait below.
                _isSimulatorExited = false;

                // get the communication objects of SELDALOR.Simulator.Vsx.exe by reading the configuration file
                _simulatorcommandsManager = SimulatorUtilities.GetCommandsManagerClient();

                // The client must be a ClientBase still in the Created state so the channel can be
                // opened later by TryConnectSimualtorService; a null result from the configuration
                // reader also fails this check.
                if ((_simulatorcommandsManager as ClientBase<ICommandsManager>) == null || ((_simulatorcommandsManager as ClientBase<ICommandsManager>).State != CommunicationState.Created))
                {
                    Logger.Info("CCW create commandManagerClient failed.");
                    CCWMessageBox.ShowInfo(Resources.LaunchSimulatorFailed, Resources.CcwCaption);
                    return;
                }
                // start the simulator by CCW
                if (!StartSimulatorProcess())
                {
                    Logger.Info("CCW call Start Simulator process method return false.");
                    CCWMessageBox.ShowInfo(Resources.LaunchSimulatorFailed, Resources.CcwCaption);
                    return;
                }

                if (!CheckSimulatorServiceChannelNormal())
                {
                    Logger.Info("CCW check Simulator service channel return false.");
                    CCWMessageBox.ShowInfo(Resources.LaunchSimulatorFailed, Resources.CcwCaption);
                    return;
                }

                // Start the timer
                refreshSimulatorStatusTimer.Start();

                // This is set last, so any failure above leaves the PowerOn and module sync
                // buttons disabled.
                _isSimulatorLaunch = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                CCWMessageBox.ShowInfo(Resources.LaunchSimulatorFailed, Resources.CcwCaption);
            }
        }

        /// <summary>
        /// execute SELDALOR.Simulator.Vsx.exe exit function 
        /// </summary>
        public void ExitSimulatorProcess()
        {
            // Without a client from a launch attempt there is nothing to send, so the call is
            // silently skipped.
            if (_simulatorcommandsManager == null)
                return;

            try
            {
                // the simulator port maybe has been closed
                _simulatorcommandsManager.SetExitSimulator();
            }
            catch (CommunicationException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                CCWMessageBox.ShowInfo(Resources.ExitSimulatorFailed, Resources.CcwCaption);
            }
        }
        
        /// <summary>
        /// execute SELDALOR.Simulator.Vsx.exe PowerOn function 
        /// </summary>
        public void SimulatorPowerOnAction()
        {
            if (_simulatorcommandsManager == null)
                return;

            try
            {
                // Only SuccessPowerOn updates the cached status. The other results leave it as it
                // was until the timer reads the real status, and no event is raised here.
                switch (_simulatorcommandsManager.PowerOn())
                {
                    case PowerOnFeedback.SuccessPowerOn:
                        simulatorPowerStatus = PowerStatus.PowerOn;
                        break;

                    case PowerOnFeedback.AlreadyPowerOn:
                        Logger.Error("Simulator process execute PowerOn action return AlreadyPowerOn.");
                        CCWMessageBox.ShowInfo(Resources.PowerOnActionFeedbackAlreadyPowerOn, Resources.CcwCaption);
                        break;

                    case PowerOnFeedback.FailPowerOn:
                        Logger.Error("Simulator process execute PowerOn action return FailPowerOn.");
                        CCWMessageBox.ShowInfo(Resources.PowerOnActionFeedbackException, Resources.CcwCaption);
                        break;
                    case PowerOnFeedback.Exception:
                        Logger.Error("Simulator process execute PowerOn action return Exception.");
                        CCWMessageBox.ShowInfo(Resources.PowerOnActionFeedbackException, Resources.CcwCaption);
                        break;
                    case PowerOnFeedback.MessageBlocked:
                        Logger.Error("Simulator process execute PowerOn action return MessageBlocked.");
                        CCWMessageBox.ShowInfo(Resources.PowerOnActionFeedbackException, Resources.CcwCaption);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                CCWMessageBox.ShowInfo(Resources.ExecutePowerOnActionFailed, Resources.CcwCaption);
            }
        }
        
        /// <summary>
        /// execute SELDALOR.Simulator.Vsx.exe perform ModuleSync action
        /// </summary>
        public void SimulatorModuleSyncAction()
        {
            if (_simulatorcommandsManager == null)
                return;

            // The continuity check runs before the overwrite confirmation, so the user is not
            // asked to replace modules with a list that has a gap.
            if (!SimulatorUtilities.ValidateExpansionMduleContinuity())
            {
                CCWMessageBox.ShowError(Resources.ExpansionModuleNotContiguousErrorMsg, Resources.CcwCaption);
                return;
            }

            DialogResult dr = CCWMessageBox.Show(Resources.ReplaceSimulatorModuleWarningMsg, Resources.CcwCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dr != DialogResult.Yes)
                return;

            // Plug-in modules come before expansion modules in the list that is sent.
            var isc = SimulatorUtilities.GetCurrentProjectIOModuleList();
            try
            {
                _simulatorcommandsManager.SimulatorSetModules(isc);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                CCWMessageBox.ShowInfo(Resources.ModuleSyncActionReturnException, Resources.CcwCaption);
            }
        }

        /// <summary>
        /// Set Simulator app front
        /// </summary>
        public void SetSimulatorToFront()
        {
            if (_simulatorcommandsManager == null)
                return;

            try
            {
                _simulatorcommandsManager.SetSimulatorFront(true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        
        /// <summary>
        /// get launch argument for launch simulator
        /// </summary>
        /// <returns>the vaule of startup argument</returns>
        private string GetLaunchSimulatorArgument()
        {
            var processIdHashCode = SimulatorUtilities.GetProcessIDHashCode();
            var timerCode = SimulatorUtilities.GetSimulatorTimerCode();
            // The six fields are encrypted one by one and separated by spaces. The order matters,
            // because the simulator reads them by position.
            return string.Format("{0} {1} {2} {3} {4} {5}",
                SimulatorUtilities.Encrypt(SimulatorUtilities.CcwShellProcessID.ToString()), //CCWLoader/VSX process id;
                SimulatorUtilities.Encrypt(SimulatorUtilities.CcwEditorMode), //CCW Edition, Standard or Developer
                SimulatorUtilities.Encrypt(SimulatorUtilities.CcwProductVersion), //CCW version
                SimulatorUtilities.Encrypt("NA"), // Simulator process use, not CCW use
                SimulatorUtilities.Encrypt(processIdHashCode), //LogCode
                SimulatorUtilities.Encrypt(timerCode)); //Timer Code
        }

        /// <summary>
        /// launch simulator process by cmd arugment
        /// </summary>
        private bool StartSimulatorProcess()
        {
            try
            {
                var arg = GetLaunchSimulatorArgument(); // get arugument for launch simulator
                var simulatorInstallPath = SimulatorUtilities.GetSimulatorInstallPath(); // get simulator exe path
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = simulatorInstallPath,
                    WindowStyle = ProcessWindowStyle.Normal,
                    Arguments = arg
                };
                simulatorProcess.StartInfo = processStartInfo;
                // Exited is raised only when EnableRaisingEvents is true.
                simulatorProcess.EnableRaisingEvents = true;
                // The handler is added on every launch and removed again in
                // SimulatorProcessExited, so each run of the process has one subscription, and an
                // exit does not raise the exit event more than once.
                simulatorProcess.Exited += SimulatorProcessExited;
                return simulatorProcess.Start();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                // Rethrown so the caller's catch in LaunchSimulatorProcess shows the launch-failed
                // message.
                throw;
            }
        }

        /// <summary>
        /// Executed when simulator exit process
        /// </summary>
        private void SimulatorProcessExited(object sender, EventArgs e)
        {
            // This runs on a thread-pool thread. The flag is set first so a
            // CheckSimulatorServiceChannelNormal loop still in progress stops at its next check.
            _isSimulatorExited = true;
            // The timer is stopped before the state is reset, so a poll cannot write power or
            // fault values back after the reset.
            refreshSimulatorStatusTimer.Stop();
            _isSimulatorLaunch = false;
            simulatorHasFault = false;
            simulatorPowerStatus = PowerStatus.PowerOff;
            // Subscribers see the state already reset to PowerOff with no fault.
            if (SimulatorProcessExitedEvent != null)
                SimulatorProcessExitedEvent(this, EventArgs.Empty);

            // if pipe channel has been create, abort the channel
            (_simulatorcommandsManager as ClientBase<ICommandsManager>)?.Abort();
            // The subscription is removed so a later launch that reuses the same Process object
            // adds exactly one handler.
            if (simulatorProcess != null)
                simulatorProcess.Exited -= SimulatorProcessExited;
        }

        /// <summary>
        /// Get controller power status by interval timer
        /// </summary>
        private void UpdateSimulatorStatusByTimer(object sender, ElapsedEventArgs e)
        {
            // Polling is skipped while there is no client or the channel is Faulted. A fault is
            // detected here, but the client is not replaced here.
            if ((_simulatorcommandsManager as ClientBase<ICommandsManager>) == null || (_simulatorcommandsManager as ClientBase<ICommandsManager>).State == CommunicationState.Faulted)
                return;

            // get controller fault status
            try
            {
                ushort faultCode = _simulatorcommandsManager.GetControllerFaultCode();
                // An event is raised only when the fault state changes, not on every tick. Any
                // nonzero code counts as a fault, and zero counts as no fault.
                if (simulatorHasFault != (faultCode > 0) )
                {
                    simulatorHasFault = faultCode > 0;
                    if (SimulatorHasFaultEvent != null) 
                        SimulatorHasFaultEvent(this, EventArgs.Empty);
                }


                // get controller power status
                PowerStatus powerStatus = _simulatorcommandsManager.GetControllerPowerStatus();
                // The event is raised only on a change; the first poll after launch raises it only
                // if the simulator is not PowerOff.
                if (simulatorPowerStatus != powerStatus)
                {
                    simulatorPowerStatus = powerStatus;
                    if (SimulatorPowerStatusChangedEvent != null) 
                        SimulatorPowerStatusChangedEvent(this, EventArgs.Empty);
                }
            }

            catch (Exception ex)
            {
                // Errors are logged only. This runs on the timer thread every second, so a message
                // box here would repeat.
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// try connect simualtor service
        /// </summary>
        /// <returns>return true when connection success</returns>
        private bool TryConnectSimualtorService()
        {
            if ((_simulatorcommandsManager as ClientBase<ICommandsManager>) == null)
                return false;

            try
            {
                (_simulatorcommandsManager as ClientBase<ICommandsManager>)?.InnerChannel.Open();
            }
            catch
            {
                // After a failed open, only a Faulted client is aborted and replaced with a fresh
                // one from configuration, because a faulted WCF channel cannot be opened again;
                // the next retry then uses the new client.
                if ((_simulatorcommandsManager as ClientBase<ICommandsManager>)?.State == CommunicationState.Faulted)
                {
                    (_simulatorcommandsManager as ClientBase<ICommandsManager>)?.InnerChannel.Abort();
                    _simulatorcommandsManager = SimulatorUtilities.GetCommandsManagerClient();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// check simulator service channel that can communication normal
        /// </summary>
        /// <returns></returns>
        private bool CheckSimulatorServiceChannelNormal()
        {
            int i = 0;
            // The loop runs for i = 0 through 10, so it makes up to 11 attempts about one second
            // apart, roughly 11 seconds in all, before launch is reported as failed.
            while (i <= 10)
            {
                // This flag is set by the Exited handler on another thread, so a simulator that
                // closes during startup ends the wait early instead of running out all attempts.
                if (_isSimulatorExited)
                    return false;

                // The sleep comes before the first attempt, which gives the new process at least a
                // second to open its service endpoint.
                System.Threading.Thread.Sleep(1000);
                if (TryConnectSimualtorService())
                    return true;

                i++;
            }
            return false;
        }

        #region IDisposable

        private bool disposed = false;

        /// <summary>
        /// Stops the timer and releases the Process object. It does not end the simulator process
        /// or close the WCF client.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of Dispose according to .NET Framwork.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Return if the object has already been disposed.
            if (disposed)
                return;

            // The finalizer passes false, so it never touches the timer or the Process object,
            // which may already have been finalized.
            if (disposing == true)
            {
                // Release the managed resource.
                if (refreshSimulatorStatusTimer != null)
                {
                    refreshSimulatorStatusTimer.Dispose();
                }
                if (simulatorProcess != null)
                {
                    simulatorProcess.Dispose();
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~SimulatorCommandManager() { Dispose(false); }

        #endregion
    }
}
