using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;


using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using System.Windows.Forms;

using ZalveLia.Acf.Core.Rights;
using EnvDTE;


namespace SELDALOR.ActivationPkg
{
    // This attribute is used to register the informations needed to show the this package
    // in the Help/About dialog of Visual Studio.
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]

    // This attribute is used to ask VS to autoload the package as soon as the UI context
    // rule is satisfied (see below)
    [ProvideAutoLoad(Microsoft.VisualStudio.Shell.Interop.UIContextGuids80.NoSolution)]

    // This attribute registers the package with the shell.
    [PackageRegistration(UseManagedResourcesOnly = true)]

    [ProvideService(typeof(SActivationService))]

    [Guid(GuidList.guidActivationPkgString)]
    public sealed class ActivationPackage : Package, IVsShellPropertyEvents
    {
        /// <summary>
        /// Guards lazy creation of activationSrv.
        /// </summary>
        private object m_syncroObj;

        /// <summary>
        /// Cookie from AdviseShellPropertyChanges; it is needed later to unadvise.
        /// </summary>
        private uint m_pwdCookie;

        /// <summary>
        /// Set by FTAInit in Initialize; null here means FTA did not initialize, which forces the
        /// standard edition.
        /// </summary>
        private object ftaLoader;
        private IActivationService activationSrv;

        private bool isDisposed;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private extern static bool ShowWindow(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern int SetWindowText(IntPtr hWnd, string text);

        #region Constructors

        public ActivationPackage()
        {
            m_pwdCookie = 0;

            activationSrv = null;

            m_syncroObj = new object();
            ftaLoader = null;
            isDisposed = false;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Creates the service lazily and only once, whether Initialize or CreateService asks for
        /// it first.
        /// </summary>
        private IActivationService ActivationSrv
        {
            get
            {
                lock (m_syncroObj)
                {
                    if (activationSrv == null)
                    {
                        activationSrv = new ActivationService(this);
                    }
                    return activationSrv;
                }
            }
        }

        /// <summary>
        /// Creates the activation service when it is requested from this package's service container
        /// </summary>
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // The service is supplied only to this package's own container.
            if (container != this) return null;
            if (typeof(SActivationService) == serviceType)
            {
                return ActivationSrv;
            }

            return null;
        }

        private void RefreshAppTitle(string appName)
        {
            string projName = null;

            IVsSolution solutionService = GetService(typeof(SVsSolution)) as IVsSolution;
            if (solutionService != null)
            {
                object name = null;

                // The return code is ignored; a failure leaves projName null and the title without
                // a prefix.
                solutionService.GetProperty((int)__VSPROPID.VSPROPID_SolutionBaseName, out name);
                projName = name as string;
            }

            // Example: solution "Line1" and the developer edition give "Line1 - Connected
            // Components Workbench Developer Edition".
            string applicationCaption = String.IsNullOrEmpty(projName) ? "" : projName + " - ";
            applicationCaption += appName;

            // GetCurrentProcess does not return null here, so the title is always set; this throws
            // if there is no WPF application or main window.
            if (System.Diagnostics.Process.GetCurrentProcess() != null)
            {
                System.Windows.Application.Current.MainWindow.Title = applicationCaption;
            }
        }

        #endregion

        #region Package Members

        protected override void Initialize()
        {
            // Must run before AddService and GetService, which depend on the base package being
            // set up.
            base.Initialize();

            // Add our services to the service container
            ((IServiceContainer)this).AddService(typeof(SActivationService), new ServiceCreatorCallback(this.CreateService), true);

            // Get the System shell so that we can be informed of when user interface becomes initialized

            IVsShell shellService = GetService(typeof(SVsShell)) as IVsShell;

            if (shellService != null)
            {
                // Activation is deferred to OnShellPropertyChange, where it waits for the shell to
                // leave the zombie state.
                shellService.AdviseShellPropertyChanges(this, out m_pwdCookie);
            }

            string errMsg = string.Empty;
            // The error message and return value are ignored; only a null ftaLoader is checked
            // later.
            ActivationSrv.FTAInit(out ftaLoader, null, out errMsg);
        }

        protected override int QueryClose(out bool canClose)
        {
            canClose = true;
            return VSConstants.S_OK;
        }

        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing, so the FTA loader is released at most once.
            if (isDisposed) return;
            if (disposing)
            {
                Activation.FTADispose(ftaLoader);
            }

            base.Dispose(disposing);
            isDisposed = true;
        }
        #endregion

        #region IVsShellPropertyEvents Members

        /// <summary>
        /// This method is called shell sets an event that invokes this method. 
        /// </summary>
        /// <param name="propid">The shell sets the propid to a value when propid is an integer contained in the __VSSPROPID enum.</param>
        /// <param name="var">The shell will set this to the new value of the property. The com type will be based on the value type in the __VSSPROPID enum.</param>
        public int OnShellPropertyChange(int propid, object var)
        {
            //
            // -9014 is VSSPROPID_Zombie.
            // Wait until the shell has left the zombie state.
            //
            if ((int)__VSSPROPID.VSSPROPID_Zombie == propid)
            {
                // Acts only on the change to false, meaning the shell has become usable.
                if (false == (bool)var)
                {
                    // Unadvise from sink after activation is completed to avoid multiple calls.
                    IVsShell shellService = GetService(typeof(SVsShell)) as IVsShell;
                    if (shellService != null)
                    {
                        // Unadvises before activating so that later property changes do not repeat
                        // activation.
                        shellService.UnadviseShellPropertyChanges(m_pwdCookie);
                    }
                    //----------------------------------------------------------------
                    ActivationRecord activationRec = new ActivationRecord();
                    IAcfFeatureMatrix fm = this.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
                    //----------------------------------------------------------------

                    if (activationRec != null && !activationRec.IsStandEdition())
                    {
                        DTE dte = ((DTE)this.GetService(typeof(DTE)));
                        if (dte == null)
                        {
                            // On the developer path a missing DTE aborts activation, and the title
                            // is not refreshed.
                            throw new ApplicationException("Can't locate the main application!");
                        }

                        IntPtr hwnd = dte.MainWindow.HWnd;
                        //----------------------------------------------------------------
                        //Bring the VS windows on front (SW_RESTORE). 
                        //----------------------------------------------------------------
                        ShowWindow(hwnd, 9);
                        // Explicitly register window handle
                        int rc = Activation.Flex_GraceRegHwnd(hwnd);

                        // A failure to initialize FTA or to register the window handle skips
                        // checkout and falls back to standard.
                        if (ftaLoader == null || rc != 0)
                        {                            
                            //FAT Activation failed, Attempt to set Standard License
                            MessageBox.Show(Resources.ActivationRes.ActivationFactoryTalkInitFailedMessage, "Connected Components Workbench", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            FeatureMatrix.ChangeLicenseToStandard(fm);
                        }
                        else
                        {
                            // A successful checkout in CheckActivation also sets the product name
                            // used by RefreshAppTitle.
                            if (this.ActivationSrv.CheckActivation() == true)
                            {
                                // Developer edition
                                FeatureMatrix.ChangeLicenseToDeveloper(fm);
                            }
                            else
                            {
                                //FAT Activation Failed, Standard License
                                MessageBox.Show(Resources.ActivationRes.ActivationFactoryTalkLicenceCheckFailedMessage, "Connected Components Workbench", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                FeatureMatrix.ChangeLicenseToStandard(fm);
                            }
                        }
                    }
                    else
                    {
                        // Standard edition shouldn't activate license
                        FeatureMatrix.ChangeLicenseToStandard(fm);
                    }
                    // Runs on every branch; on the standard paths GetProductName still gives the
                    // standard edition name.
                    RefreshAppTitle(this.ActivationSrv.GetProductName());
                }
            }
            return VSConstants.S_OK;
        }

        #endregion
    }
}
