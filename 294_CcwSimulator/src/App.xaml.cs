/*
 * Starts the simulator and shuts it down again. Startup sets the UI culture from the registry,
 * builds the interface-file and wire-table managers and parses the command-line arguments. It then
 * starts the simulator service for the CCW process ID taken from those arguments, listens for
 * controller mode changes and creates the validation timers from the same arguments. A mode change
 * to 1 starts the run-mode timer and any other mode stops it. On exit the Optimus wrapper, the
 * service, the wire-table delay process and the interface-file refresh thread are stopped, in that
 * order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Ccw.Simulator.Utility;
using Ccw.Simulator.Service;
using log4net;
using OptimusWrapper;

namespace Ccw.Simulator
{
    public sealed partial class App : IDisposable
    {
        private readonly IRegistryManager registryManager = new RegistryManager();
        private IValidationTimers validationTimers;
        private ISimulatorServiceManager simulatorServiceManager;
        private IWireTableManager wireTableManager;
        private IInterfaceFileManager interfaceFileManager;

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // The culture is set first so that resource texts read later on this thread,
                // including the failure popup below, use the registry language.
                SetCultureInfo();
                interfaceFileManager = new InterfaceFileManager(Micro800ControllerModel.Instance);
                IApplicationManager applicationManager = new ApplicationManager();
                wireTableManager = WireTableManager.Instance;
                applicationManager.InitializeAppliaction(e.Args);
                // This must follow InitializeAppliaction, because CcwArgs is only read after the
                // arguments have been processed.
                StartService(applicationManager.CcwArgs.CcwProcessId);
                Micro800ControllerModel.Instance.OnModeChange += ControllerModeChange;
                validationTimers = new ValidationTimers(applicationManager.CcwArgs);
            }
            catch (Exception exception)
            {
                SimulatorLogger.GetLogger(typeof(App)).Error("Fail to start: " + exception);
                MessageManager.Instance.PopupMessage(ResourceTexts.ValidationManagerCcwArgsInvalid,
                    ResourceTexts.TitleMicro800Simulator, true);
                // Any startup failure ends the process with exit code 0, after the error is logged
                // and the user has seen the popup.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Update app language from registry language
        /// </summary>
        private void SetCultureInfo()
        {
            var language = registryManager.GetLanguage();
            // A registry value of 0 keeps the default UI culture; any other value is passed to
            // CultureInfo.GetCultureInfo as a culture identifier.
            if (language == 0)
                return;

            var cultureInfo = CultureInfo.GetCultureInfo(language);
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        private void ControllerModeChange(object sender, ModeChangeEventArgs e)
        {
            UpdateCcwEditionTimer(e);
        }

        private void UpdateCcwEditionTimer(ModeChangeEventArgs e)
        {
            // Starting the timer is marshalled onto the UI dispatcher, while stopping it runs
            // directly on whatever thread raised the mode event.
            if (e.NewMode == 1)
            {
                Application.Current.Dispatcher.Invoke(validationTimers.StartRunModeTimer);
            }
            else
            {
                validationTimers.StopRunModeTimer();
            }
        }

        private void StartService(int ccwProcessId)
        {
            simulatorServiceManager = new SimulatorServiceManager {CcwProcessId = ccwProcessId};
            simulatorServiceManager.Start();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The Optimus wrapper is stopped only when it reports power on, so exiting with a
            // stopped controller skips Optimus.Stop.
            StopWrapper();
            simulatorServiceManager.Stop();
            wireTableManager.StopDelayProcess();
            interfaceFileManager.StopRefreshThread();
            base.OnExit(e);
        }

        private void StopWrapper()
        {
            if (Optimus.IsPowerOn)
                Optimus.Stop();
        }

        public void Dispose()
        {
        }
    }
}
