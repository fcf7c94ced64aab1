using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.CommMenuPackage
{
    /// <summary>
    /// Exposes the stored communication software choice as a service. It derives from
    /// IProfileManager so the value can take part in profile save and load.
    /// </summary>
    public interface ICommSoftwareSwitchService : IProfileManager
    {
        string CommunicationSoftware { get; set; }
    }

    [ProvideService(typeof(ISCommSoftwareSwitchService))]
    public class CommSoftwareOptionPage : DialogPage, ICommSoftwareSwitchService
    {
        #region Properties

        /// <summary>
        /// This is hidden from the options grid but still serialized, so the value persists with
        /// the profile. The code writes only "RSLC" or "FTL". Any other value, including null, is
        /// read as RSLC.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CommunicationSoftware { get; set; }

        #endregion
    }

    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideProfile(typeof(CommSoftwareOptionPage), "Communication Software", "Communication Software", 113, 114, true)]
    [Guid(GuidList.GuidCommMenuPackagePkgString)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    public sealed class CommMenuPackage : Package
    {
        #region Fields

        private const string CcwTitleText = "Connected Components Workbench";
        CommSoftwareOptionPage commSoftwareOptionPage;

        #endregion

        public CommMenuPackage()
        {
        }

        #region Package Members

        /// <summary>
        /// The option page is fetched before the stored choice is applied, because that step
        /// returns early without it. The service and commands are registered afterwards.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // For calling the menu commands
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            // OptionPage for RSLinx and FactoryTalk Linx option
            commSoftwareOptionPage = GetDialogPage(typeof(CommSoftwareOptionPage)) as CommSoftwareOptionPage;

            // Applies the saved choice at load, so the edition is set before any menu command
            // runs.
            InitializePreferencesRsLinxEdition();

            // Register the service implemented by the package itself.
            ((IServiceContainer)this).AddService(typeof(ISCommSoftwareSwitchService), CreateService, true);

            // Without a command service no menu items are added, but the saved edition has already
            // been applied.
            if (null != mcs)
            {
                // Create the command for the menu item.
                CommandID menuCommandDefId = new CommandID(GuidList.GuidCommMenuPackageCmdSet, (int)PkgCmdIDList.CmdidCommMeun);
                MenuCommand menuDefCommandItem = new MenuCommand(DrivesConfigCallback, menuCommandDefId);
                mcs.AddCommand(menuDefCommandItem);

                CommandID menuCommSoftwareCommand = new CommandID(GuidList.GuidCommMenuPackageCmdSet, (int)PkgCmdIDList.CmdidSelectComm);
                OleMenuCommand menuCommSoftwareCommandItem = new OleMenuCommand(SelectCommSoftwareItemCallback, menuCommSoftwareCommand);
                // Only OleMenuCommand raises BeforeQueryStatus. Enablement is rechecked each time
                // the menu is shown, so installing or removing a server takes effect without
                // reloading.
                menuCommSoftwareCommandItem.BeforeQueryStatus += SelectCommSoftwareItemCmd_BeforeQueryStatus;
                mcs.AddCommand(menuCommSoftwareCommandItem);
            }
        }

        /// <summary>
        /// Applies the stored communication software setting to the current RSLinx edition.
        /// </summary>
        private void InitializePreferencesRsLinxEdition()
        {
            if (commSoftwareOptionPage == null) { return; }

            bool actIsInstalled = ShellInterop.PreferencesRSLinxEdition.IsRSLCInstalled;
            bool actlIsInstalled = ShellInterop.PreferencesRSLinxEdition.IsFTLInstalled;

            // The saved value matters only when both servers are installed. If just one is
            // installed, that one is used whatever was saved. If neither is installed, the current
            // edition is left unchanged.
            if (actIsInstalled && actlIsInstalled)
            {
                switch (commSoftwareOptionPage.CommunicationSoftware)
                {
                    case "RSLC":
                        ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                        break;
                    case "FTL":
                        ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.FTL);
                        break;
                    // An empty, missing or unknown saved value falls back to RSLC.
                    default:
                        ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                        break;
                }
            }
            else
            {
                if (actIsInstalled)
                {
                    ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                }
                if (actlIsInstalled)
                {
                    ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.FTL);
                }
            }
        }

        /// <summary>
        /// Enables the Communication Software menu item only when both communication servers are installed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectCommSoftwareItemCmd_BeforeQueryStatus(object sender, EventArgs e)
        {
            bool actIsInstalled = ShellInterop.PreferencesRSLinxEdition.IsRSLCInstalled;
            bool actlIsInstalled = ShellInterop.PreferencesRSLinxEdition.IsFTLInstalled;

            var menuCommandDef = (OleMenuCommand)sender;
           
            menuCommandDef.Enabled = actIsInstalled && actlIsInstalled;
        }

        /// <summary>
        /// This function is the callback used to execute a command when the Drives Config
        /// menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to
        /// this function using the OleMenuCommandService service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrivesConfigCallback(object sender, EventArgs e)
        {
            // Reapplies the saved choice so the edition test below matches the stored setting.
            InitializePreferencesRsLinxEdition();
            var browserList = LORLEVEX.Comm.CommBrowser.GetBrowserList();
            // The first browser that matches the current edition decides the outcome. The RSLC
            // branch ends the search, while the FTL branch only warns.
            foreach (var browser in browserList)
            {
                // RSLinx Browser
                if (string.CompareOrdinal(browser.ToString(), "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser") == 0 &&
                    ShellInterop.PreferencesRSLinxEdition.CurrentRSLinxEdition == ShellInterop.RSLinxEdition.RSLC)
                {
                    LORLEVEX.Comm.IConfigure configure = browser as LORLEVEX.Comm.IConfigure;
                    if (configure != null)
                    {
                        configure.LaunchConfig(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow.Handle);
                    }
                    // Returns even when the browser does not implement IConfigure, so no other
                    // browser is tried.
                    return;
                }

                // RSLinx Enterprise Browser
                if (string.CompareOrdinal(browser.ToString(), "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser") == 0 &&
                    ShellInterop.PreferencesRSLinxEdition.CurrentRSLinxEdition == ShellInterop.RSLinxEdition.FTL)
                {
                    // For FTL no setup UI is launched from here. The user is pointed to the
                    // operating system control panel instead.
                    MessageBox.Show(Resources.ConfigureDriversWarning, CcwTitleText,
                                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// This function is the callback used to execute a command when the Communication Software
        /// menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to
        /// this function using the OleMenuCommandService service.
        /// </summary>
        private void SelectCommSoftwareItemCallback(object sender, EventArgs e)
        {
            // Checks for any open apps before opening the dialog
            if (ShellInterop.PreferencesRSLinxEdition.GetSolutionOpenStatus())
            {
                MessageBox.Show(Resources.SelectCommSoftwareDigWarning, Resources.SelectCommSoftwareDigTitle,
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return;
            }

            // This service is override by the package to return an instance upon request.
            var commSoftwareSwitchService = GetGlobalService(typeof(ISCommSoftwareSwitchService)) as ICommSoftwareSwitchService;
            // The service lookup only gates showing the dialog. The dialog itself receives the
            // option page field directly.
            if (commSoftwareSwitchService != null)
            {
                var selectCommSoftwareDig = new SelectCommSoftwareDig(commSoftwareOptionPage);
                EnvDTE80.DTE2 applicationObject = Utility.GetApplicationObject();

                EnvDTE.Window mainWindow = applicationObject.MainWindow;
                if (mainWindow != null)
                {
                    // The owner is set so WindowStartupLocation="CenterOwner" can center the
                    // dialog on the main window. If the root visual is not a WPF Window, Owner is
                    // set to null.
                    var mWindow = System.Windows.Interop.HwndSource.FromHwnd((IntPtr)mainWindow.HWnd).RootVisual as Window;
                    selectCommSoftwareDig.Owner = mWindow;
                }

                selectCommSoftwareDig.ShowDialog();
            }
        }

        /// <summary>
        /// Callback that provides instance of the service.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="servicetype"></param>
        /// <returns></returns>
        private object CreateService(IServiceContainer container, Type servicetype)
        {
            // Hands out the option page only to this package's own container and only for this
            // service type. Any other request gets null.
            if (container != this)
            {
                return null;
            }

            if (typeof(ISCommSoftwareSwitchService) != servicetype)
            {
                return null;
            }
            return commSoftwareOptionPage;
        }

        #endregion
    }
}
