using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using ZalveLia.VisualStudio.Util;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    ///
    /// To get loaded into VS, the package must be referred by &lt;Asset Type=&quot;Microsoft.VisualStudio.VsPackage&quot; ...&gt; in .vsixmanifest file.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [Microsoft.VisualStudio.Shell.InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [Microsoft.VisualStudio.Shell.ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [Guid(GuidList.GuidSeldaLorSimulatorManagerVsxPkgString)]
    public sealed class SeldaLorSimulatorManagerVsxPackage : Package, IDisposable
    {
        /// <summary>
        /// Stays null until Initialize finds the menu command service; every handler checks for
        /// null before using it.
        /// </summary>
        private ISimulatorCommandManager simulatorCommandManager;

        #region call back functions to perform corresponding actions
        private OleMenuCommand launchSimulatorCommand;
        private OleMenuCommand powerOnSimulatorCommand;
        private OleMenuCommand simulatorFaultStatusCommand;
        private OleMenuCommand simulatorModuleSyncCommand;
        private OleMenuCommand micro800SimulatorCommand;
        #endregion
        private bool disposed;
        /// <summary>
        /// Icons are converted once, when the package is built; UpdateButtonAttributes compares
        /// against these same references.
        /// </summary>
        private readonly stdole.IPictureDisp launchPicture = RmdIconConverter.GetIPictureDispFromImage(Resources.Launch);
        private readonly stdole.IPictureDisp exitPicture = RmdIconConverter.GetIPictureDispFromImage(Resources.Exit);
        private readonly stdole.IPictureDisp powerOnPicture = RmdIconConverter.GetIPictureDispFromImage(Resources.PowerOn);
        private readonly stdole.IPictureDisp powerOffPicture = RmdIconConverter.GetIPictureDispFromImage(Resources.PowerOff);
        public SeldaLorSimulatorManagerVsxPackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", ToString()));
        }
        /////////////////////////////////////////////////////////////////////////////
        // Overridden Package Implementation

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", ToString()));

            base.Initialize();

            // When the shell offers no OleMenuCommandService, no commands are registered and the
            // manager is never created.
            if (GetService(typeof(IMenuCommandService)) is OleMenuCommandService mcs)
            {
                #region Add command handlers for menu (menu items have already been added in the .vsct file)

                //add command handler for Simulator Launch menu item
                var launchButton = new CommandID(GuidList.GuidSeldaLorSimulatorManagerVsxCmdSet,
                    (int)SeldaLorSimulatorManagerVsxCmdIdList.LaunchToolbarCtrlPackageId);
                launchSimulatorCommand = new OleMenuCommand(SimulatorAppManagerCallback, launchButton);
                launchSimulatorCommand.BeforeQueryStatus += QueryLaunchOrExitButtonStatus;
                mcs.AddCommand(launchSimulatorCommand);

                //add command handler for power on simulator menu item
                var powerOnButton = new CommandID(GuidList.GuidSeldaLorSimulatorManagerVsxCmdSet,
                    (int)SeldaLorSimulatorManagerVsxCmdIdList.PowerOnCtrlPackageId);
                powerOnSimulatorCommand = new OleMenuCommand(SimulatorPowerManagerCallback, powerOnButton);
                powerOnSimulatorCommand.BeforeQueryStatus += QueryPowerOnOrOffButtonStatus;
                mcs.AddCommand(powerOnSimulatorCommand);

                //add command handler for simulator fault status menu item
                var fault = new CommandID(GuidList.GuidSeldaLorSimulatorManagerVsxCmdSet,
                    (int)SeldaLorSimulatorManagerVsxCmdIdList.StatusCtrlPackageId);
                simulatorFaultStatusCommand = new OleMenuCommand(SimulatorFaultStatusCallback, fault);
                simulatorFaultStatusCommand.BeforeQueryStatus += QuerySimulatorFaultStatus;
                mcs.AddCommand(simulatorFaultStatusCommand);

                //add command handler for update modules status in simulator menu item
                var syncModules = new CommandID(GuidList.GuidSeldaLorSimulatorManagerVsxCmdSet,
                    (int)SeldaLorSimulatorManagerVsxCmdIdList.SyncModulesCtrlPackageId);
                simulatorModuleSyncCommand = new OleMenuCommand(SimulatorModuleSyncCallback, syncModules);
                simulatorModuleSyncCommand.BeforeQueryStatus += QuerySimulatorModuleSyncButtonStatus;
                mcs.AddCommand(simulatorModuleSyncCommand);

                //add command handler for Micro800 Simulator menu item
                var micro800SimulatorButton = new CommandID(GuidList.GuidSeldaLorMicro800SimulatorVsxCmdSet, (int)SeldaLorSimulatorManagerVsxCmdIdList.Micro800SimulatorCtrlPackageId);
                micro800SimulatorCommand = new OleMenuCommand(StartMicro800SimulatorFromMenuCallback, micro800SimulatorButton);
                // This command has no BeforeQueryStatus handler, so its enabled state is never
                // updated here.
                mcs.AddCommand(micro800SimulatorCommand);
                #endregion

                //init instance of managers
                simulatorCommandManager = new SimulatorCommandManager();
                // Events are subscribed only after all commands exist, because the handlers write
                // to every command field.
                simulatorCommandManager.SimulatorProcessExitedEvent += SimulatorProcessExitedEventHandle;
                simulatorCommandManager.SimulatorPowerStatusChangedEvent += SimulatorPowerStatusChangedEventEventHandle;
                simulatorCommandManager.SimulatorHasFaultEvent += SimulatorHasFaultEventHandle;
            }
        }
        // call back function implementation for menu items
        private void StartMicro800SimulatorFromMenuCallback(object sender, EventArgs e)
        {
            // An already running simulator is brought to the front instead of being launched a
            // second time.
            if (simulatorCommandManager == null) return;
            if (simulatorCommandManager.IsSimulatorLaunch)
            {
                simulatorCommandManager.SetSimulatorToFront();
                return;
            }
            simulatorCommandManager.LaunchSimulatorProcess();
            // The icon is switched to Exit only when the launch really produced a running
            // simulator.
            if(simulatorCommandManager.IsSimulatorLaunch)
                UpdateButtonAttributes(exitPicture, Resources.ExitButtonToolTip, (int)SeldaLorSimulatorManagerVsxCmdIdList.LaunchToolbarCtrlPackageId);
        }

        private void SimulatorAppManagerCallback(object sender, EventArgs e)
        {
            if (simulatorCommandManager == null) return;
            // The same button toggles between launch and exit. The icon goes back to Launch only
            // through SimulatorProcessExitedEventHandle.
            if (simulatorCommandManager.IsSimulatorLaunch)
            {
                simulatorCommandManager.ExitSimulatorProcess();
                return;
            }
            simulatorCommandManager.LaunchSimulatorProcess();
            if(simulatorCommandManager.IsSimulatorLaunch)
                UpdateButtonAttributes(exitPicture, Resources.ExitButtonToolTip, (int)SeldaLorSimulatorManagerVsxCmdIdList.LaunchToolbarCtrlPackageId);
        }

        private void QueryLaunchOrExitButtonStatus(object sender, EventArgs e)
        {
            // BeforeQueryStatus always passes the command as sender, so any other sender is
            // treated as a hard error.
            if (!(sender is OleMenuCommand cmd))
                throw new ArgumentNullException();

            if (simulatorCommandManager == null) return;
            cmd.Enabled = simulatorCommandManager.IsLaunchButtonEnable();
        }

        private void SimulatorPowerManagerCallback(object sender, EventArgs e)
        {
            if (simulatorCommandManager == null) return;
            // Power on is ignored while the simulator is already powered on.
            if (simulatorCommandManager.SimulatorPowerStatus == SimulatorServiceReference.PowerStatus.PowerOn) return;
            simulatorCommandManager.SimulatorPowerOnAction();
            UpdateButtonAttributes(powerOffPicture, Resources.AlreadyPowerOnStatusToolTip,
                (int) SeldaLorSimulatorManagerVsxCmdIdList.PowerOnCtrlPackageId);
            }

        private void QueryPowerOnOrOffButtonStatus(object sender, EventArgs e)
        {
            if (!(sender is OleMenuCommand cmd))
                throw new ArgumentNullException();

            if (simulatorCommandManager == null) return;
            // Power on is available only while a simulator process is running.
            cmd.Enabled = simulatorCommandManager.IsSimulatorLaunch;
        }

        private void QuerySimulatorFaultStatus(object sender, EventArgs e)
        {
            if (!(sender is OleMenuCommand cmd))
                throw new ArgumentNullException();

            if (simulatorCommandManager == null) return;
            cmd.Enabled = simulatorCommandManager.SimulatorHasFault;
        }

        /// <summary>
        /// The fault command does nothing when run; it only shows, through its enabled state,
        /// whether a fault exists.
        /// </summary>
        private void SimulatorFaultStatusCallback(object sender, EventArgs e) { }

        private void QuerySimulatorModuleSyncButtonStatus(object sender, EventArgs e)
        {
            if (!(sender is OleMenuCommand cmd))
                throw new ArgumentNullException();

            if (simulatorCommandManager == null) return;
            cmd.Enabled = simulatorCommandManager.IsSyncModulesButtonEnable();
        }

        private void SimulatorModuleSyncCallback(object sender, EventArgs e)
        {
            if (simulatorCommandManager == null) return;
            simulatorCommandManager.SimulatorModuleSyncAction();
        }

        // event handling implementation for 3 events which may be triggered by the simulator command manager
        private void SimulatorProcessExitedEventHandle(object sender, EventArgs e)
        {
            // set "launchtoolbar" UI picture to "Launch" and its tooltip to "Launch Simulator"
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() =>
                {
                    UpdateButtonAttributes(launchPicture, Resources.LaunchButtonToolTip, 
                        (int)SeldaLorSimulatorManagerVsxCmdIdList.LaunchToolbarCtrlPackageId);
                }));

            // set "poweronoff" UI picture to "PowerOn" and its tooltip to "Power On"
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() =>
                {
                    UpdateButtonAttributes(powerOnPicture, Resources.PowerOnButtonToolTip,
                        (int)SeldaLorSimulatorManagerVsxCmdIdList.PowerOnCtrlPackageId);
                }));

            // These assignments run on the thread that raised the event, after both UI updates
            // have finished on the dispatcher.
            launchSimulatorCommand.Enabled = true;
            powerOnSimulatorCommand.Enabled = false;
            simulatorFaultStatusCommand.Enabled = false;
            simulatorModuleSyncCommand.Enabled = false;
        }
        
        private void SimulatorPowerStatusChangedEventEventHandle(object sender, EventArgs e)
        {
            stdole.IPictureDisp picture;
            string powerButtonToolTip;

            // Power on disables module sync; power off leaves sync untouched; any other status
            // changes nothing.
            if (simulatorCommandManager.SimulatorPowerStatus == SimulatorServiceReference.PowerStatus.PowerOn)
            {
                picture = powerOffPicture;
                powerButtonToolTip = Resources.AlreadyPowerOnStatusToolTip;
                simulatorModuleSyncCommand.Enabled = false;
            }
            else if (simulatorCommandManager.SimulatorPowerStatus == SimulatorServiceReference.PowerStatus.PowerOff)
            {
                picture = powerOnPicture;
                powerButtonToolTip = Resources.PowerOnButtonToolTip;
            }
            else return;

            // The closure captures the locals picked above; Invoke blocks until the UI thread has
            // applied them.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() =>
                {
                    UpdateButtonAttributes(picture, powerButtonToolTip, (int)SeldaLorSimulatorManagerVsxCmdIdList.PowerOnCtrlPackageId);
                }));
        }

        private void SimulatorHasFaultEventHandle(object sender, EventArgs e)
        {
            simulatorFaultStatusCommand.Enabled = simulatorCommandManager.SimulatorHasFault;
        }

        /// <summary>
        /// The tooltip is only updated when the picture changes, so a call that passes the current
        /// picture leaves the tooltip as it is.
        /// </summary>
        private void UpdateButtonAttributes(stdole.IPictureDisp buttonPic, string toolTip, uint commandID)
        {
            if (GetRmdCommandButton(commandID) is CommandBarButton cmdBarButton)
            {
                // This compares references, which works only because callers pass the cached
                // picture fields.
                if (cmdBarButton.Picture != buttonPic)
                {
                    cmdBarButton.Picture = buttonPic as stdole.StdPicture;
                    cmdBarButton.TooltipText = toolTip;
                }
            }
        }

        /// <summary>
        /// Get the command bar button with the given command id
        /// </summary>
        private CommandBarButton GetRmdCommandButton(uint commandID)
        {
            var bar = GetTargetCommandBar();
            if (bar == null) return null;
            var dte = (DTE)VsServiceUtils.GetGlobalService(typeof(DTE));

            foreach (CommandBarControl ctrl in bar.Controls)
            {
                // CommandInfo turns each control back into its command group GUID and id, so the
                // matching button can be found.
                dte.Commands.CommandInfo(ctrl, out var groupID, out var id);
                // Only buttons from this package's command set are matched; a Micro800 command id
                // would never be found here.
                if (new Guid(groupID) == GuidList.GuidSeldaLorSimulatorManagerVsxCmdSet && id == commandID)
                    return ctrl as CommandBarButton;
            }

            // A null result makes UpdateButtonAttributes do nothing, for example when the toolbar
            // has no such button.
            return null;
        }

        /// <summary>
        /// Get the commandbar that the command belongs to 
        /// </summary>
        private CommandBar GetTargetCommandBar()
        {
            var guid = new Guid(GuidList.GuidSeldaLorSimulatorManagerVsxCmdSetString);

            if (!(VsServiceUtils.GetGlobalService(typeof(EnvDTE.IVsProfferCommands)) is EnvDTE.IVsProfferCommands ip))
                throw new ArgumentNullException();

            // The toolbar is looked up by command set GUID and the RuntimeCommands menu id; the
            // result may be null.
            var bar = ip.FindCommandBar(IntPtr.Zero, ref guid, (uint)MenuGroupID.RuntimeCommands) as CommandBar;
            return bar;
        }
        #region IDispose
        //Implement IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls safe; the manager is released only
            // once and only when disposing.
            if (!disposed)
            {
                if (disposing)
                {
                    if (simulatorCommandManager != null)
                        simulatorCommandManager.Dispose();
                }

                disposed = true;
            }
            //call the Dispose() method of  the base class
            base.Dispose(disposing);
        }

        ~SeldaLorSimulatorManagerVsxPackage()
        {
            // The finalizer path never touches the managed command manager.
            Dispose(false);
        }
        #endregion
    }
}
