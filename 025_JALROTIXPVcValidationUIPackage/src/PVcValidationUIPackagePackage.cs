/*
 * Registers a Visual Studio package that loads automatically when no solution is open, offers a
 * validation UI service, and adds one menu command. The constructor builds the service object once
 * and registers a creator callback for it, so every request for SValidationUIService receives that
 * same instance. Initialize wires command 257 of the command set so that choosing it opens the
 * validation results through that global service. The command's query-status handler shows and
 * enables it only while the project organization service reports that an application is open.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcValidationUIPackage
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on VS Help/About screen
    [ProvideMenuResource("VSPackage.ctmenu", 1)]
    [ProvideService(typeof(SValidationUIService))]
    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    [ProvideToolWindow(typeof(ValidationToolWindow), MultiInstances = false, Transient = true, Style = VsDockStyle.Tabbed)]
    [Guid(GuidList.guidPVcValidationUIPackagePkgString)]
    public sealed class PVcValidationUIPackagePackage : Package
    {
        /// <summary>
        /// Created once in the constructor and returned on every request for the service type, so
        /// all callers share one instance.
        /// </summary>
        private ValidationUIService m_ValidationService;

        public PVcValidationUIPackagePackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));

            m_ValidationService = new ValidationUIService(this, new VisualStudioShellInstance());

            IServiceContainer serviceContainer = (IServiceContainer)this;
            ServiceCreatorCallback createService = new ServiceCreatorCallback(CreateService);
            // The final true promotes the service, so it is offered beyond this package's own
            // service container.
            serviceContainer.AddService(typeof(SValidationUIService), createService, true);
        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            if (typeof(SValidationUIService) == serviceType)
            {
                return m_ValidationService;
            }

            // Any other service type gets null, meaning this package does not provide it.
            return null;
        }

        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            // The base initialization runs before any service is looked up through GetService.
            base.Initialize();

            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            if (null != mcs)
            {
                // The command is identified by the package's command set plus ID 257, which must
                // match the entry in the menu resource.
                CommandID cmdId = new CommandID(GuidList.guidPVcValidationUIPackageCmdSet, 257);
                OleMenuCommand mnuItem = new OleMenuCommand(new EventHandler(OnShowValidationResults), cmdId);
                mnuItem.BeforeQueryStatus += new EventHandler(OnShowValidationResultsQueryStatus);

                mcs.AddCommand(mnuItem);
            }
        }

        private void OnShowValidationResults(object sender, EventArgs e)
        {
            IValidationUIService validationUIService = GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;

            if (validationUIService == null)
                return;

            validationUIService.OpenValidationResults();
        }

        private void OnShowValidationResultsQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // If the project organization service cannot be found, the command keeps its
                // previous state.
                IPVcPrjOrgService prjOrgService = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                if (prjOrgService != null)
                {
                    // Both properties use the same check, so the command is either visible and
                    // enabled, or hidden and disabled.
                    menuCommand.Enabled = prjOrgService.IsApplicationOpen();
                    menuCommand.Visible = prjOrgService.IsApplicationOpen();
                }
            }
        }
    }
}
