/*
 * Runs two System.Timers.Timer instances whose ticks arrive on thread-pool threads. The first
 * starts in the constructor and checks every second that a CCW.Shell process with the id from
 * ccwArgs still exists; when none does, it stops itself, shows a timeout message box on the UI
 * thread and shuts the application down. The second is created stopped, with an interval chosen
 * from the edition and standard limit, and callers start and stop it; each tick flips the
 * controller switch to Program and then to Remote. Dispose releases both timers.
 */
using System;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;

namespace Ccw.Simulator
{
    /// <summary>
    /// Managed all validation timers.
    /// </summary>
    public sealed class ValidationTimers : IValidationTimers, IDisposable
    {
        #region Const Value
        private const int CcwProcessCheckInterval = 1000;
        /// <summary>
        /// All intervals are in milliseconds: 30 s, 1 h and 10 min for the standard limits, 10 s
        /// for the message box and 24 h for the developer edition.
        /// </summary>
        private const int CcwStandardFakeCheckInterval = 1000 * 30;
        private const int CcwStandardLongCheckInterval = 1000 * 3600;
        private const int CcwStandardShortCheckInterval = 1000 * 600;
        private const int CcwMessageBoxAutoCloseInterval = 10000;
        private const int CcwDevCheckInterval = 1000 * 86400;
        #endregion

        private readonly ICcwArgs ccwArgs;

        /// <summary>
        /// Validate CCW running by check its process every second.
        /// </summary>
        private Timer ccwProcessCheckTimer;
        private const string CcwProcessName = "CCW.Shell";

        /// <summary>
        /// Sim running x mins in Program or Run; then switch to Remote, finally auto switch back to Program or Run.
        /// </summary>
        private Timer runModeTimer;

        private readonly SimulatorLogger logger = SimulatorLogger.GetLogger(typeof(ValidationTimers));

        public ValidationTimers(ICcwArgs ccwArgsPara)
        {
            this.ccwArgs = ccwArgsPara;
            this.InitializeCcwProcessCheckTimer();
            this.InitializeRunModeTimer();
        }
        
        #region CCW Process Validation

        private void InitializeCcwProcessCheckTimer()
        {
            this.ccwProcessCheckTimer = new Timer(CcwProcessCheckInterval);
            this.ccwProcessCheckTimer.Elapsed += CcwProcessValidation;
            // AutoReset repeats the check every second, and enabling it here starts checking as
            // soon as the object is built.
            this.ccwProcessCheckTimer.AutoReset = true;
            this.ccwProcessCheckTimer.Enabled = true;
        }

        private void CcwProcessValidation(object source, ElapsedEventArgs e)
        {
            var ccwProcessId = this.ccwArgs.CcwProcessId;

            if (!IsCcwProcessAlive(ccwProcessId))
            {
                this.logger.Warn(Resources.ResourceTexts.ValidationManagerCcwExit);
                // This is disabled before the blocking Invoke so the ticks that would follow each
                // second do not open more dialogs while the first is still up.
                this.ccwProcessCheckTimer.Enabled = false;
                // Invoke is synchronous, so this thread-pool thread waits until the dialog closes
                // and Shutdown has been called.
                Application.Current.Dispatcher.Invoke(this.CcwProcessValidationPopupMessageByMainThread);
            }
        }

        private bool IsCcwProcessAlive(int ccwProcessID)
        {
            // Only a process whose name and id both match counts; a CCW.Shell with a different id
            // is ignored, and if none is running the result is false.
            var processes = Process.GetProcessesByName(CcwProcessName);

            foreach (var process in processes)
            {
                if (process.Id == ccwProcessID)
                {
                    return true;
                }
            }

            return false;
        }

        private void CcwProcessValidationPopupMessageByMainThread()
        {
            this.ShowTimeoutMessageBox(Resources.ResourceTexts.ValidationManagerCcwExit);
            Application.Current.Shutdown();
        }

        #endregion

        #region Controller Run Mode Validation

        private int CcwRunModeCheckInterval()
        {
            // The developer edition ignores the standard limit and gets the 24 h interval.
            if (this.ccwArgs.Edition == CcwEdition.Developer)
            {
                return CcwDevCheckInterval;
            }

            // Short gives 30 s, Mid gives 10 min and Long gives 1 h; any other value gives 0.
            switch (this.ccwArgs.CcwStandardTimerLimit)
            {
                case CcwStandardLimitation.Short:
                    return CcwStandardFakeCheckInterval;
                case CcwStandardLimitation.Mid:
                    return CcwStandardShortCheckInterval;
                case CcwStandardLimitation.Long:
                    return CcwStandardLongCheckInterval;
                default:    // No timer.
                    return 0;
            }
        }

        private void InitializeRunModeTimer()
        {
            // The interval is also stored on the shared controller model singleton before the
            // timer is built from it.
            Micro800ControllerModel.Instance.RunModeCheckTimerInterval = this.CcwRunModeCheckInterval();
            this.runModeTimer = new Timer(Micro800ControllerModel.Instance.RunModeCheckTimerInterval);
            this.runModeTimer.Elapsed += this.SwitchModeToProgram;
            this.runModeTimer.AutoReset = true;
            // The timer is created stopped, so no mode switching happens until StartRunModeTimer
            // is called.
            this.runModeTimer.Enabled = false;
        }

        public void StartRunModeTimer()
        {
            this.logger.Info("CCW run mode timer start.");
            this.runModeTimer.Enabled = true;
            this.runModeTimer.Start();
        }

        public void StopRunModeTimer()
        {
            this.logger.Info("CCW run mode timer stop.");
            this.runModeTimer.Enabled = false;
            this.runModeTimer.Stop();
        }

        private void SwitchModeToProgram(object source, ElapsedEventArgs e)
        {
            // Each tick sets Program, waits 400 ms on the timer's thread, then sets Remote, so
            // observers of SwitchMode see both changes in that order.
            Micro800ControllerModel.Instance.SwitchMode = ControllerSwitch.Program;
            System.Threading.Thread.Sleep(400);
            Micro800ControllerModel.Instance.SwitchMode = ControllerSwitch.Remote;
        }

        private void ShowTimeoutMessageBox(string message)
        {
            var vm = new TimeoutViewModel(message, CcwMessageBoxAutoCloseInterval);
            var messageBox = new TimeoutMessageBox(vm);
            // ShowDialog blocks, so Shutdown in the caller runs only after this box closes.
            messageBox.ShowDialog();
        }

        #endregion

        public void Dispose()
        {
            if (this.ccwProcessCheckTimer != null)
            {
                this.ccwProcessCheckTimer.Dispose();
            }

            if (this.runModeTimer != null)
            {
                this.runModeTimer.Dispose();
            }
        }
    }
}
