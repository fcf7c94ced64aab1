/*
 * Sets up a Visual Studio package that, when loaded, adds a fixed set of services to its own
 * service container and exposes the Online options page. The constructor stores the instance in a
 * static field. Initialize then runs the base setup, registers the services and starts
 * property-change monitoring, in that order. Any failure is passed to the UI shell service. The
 * registration attribute at the end writes and removes a font-and-colors category key when the
 * package is installed or uninstalled.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Workbench.Aam;
using ZalveLia.Workbench.Aam.BlockSelector;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Aam.Core.Menu;
using ZalveLia.Workbench.Core.Authoring;
using ZalveLia.Workbench.Core.Menu;
using ZalveLia.Workbench.Internal.LogicalValues;
using ZalveLia.Workbench.Vsx.ToolsOptions;
using ZalveLia.Acf.Core.Shell;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Workbench.Controls.BlockSelector;

namespace ZalveLia.Workbench.Vsx
{
    [ProvideOptionPage(typeof (WbOptionsPageOnline), "Projects", "Online", 114, 115, true)]
    [ProvideOptionPage(typeof(InterruptsSettingsPage), "Projects", "Interrupts", 114, 117, true)]
    [ProvideMenuResource("VSPackage.ctmenu", 3)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [Guid("b791bab6-b9b6-4173-a4e8-b0e4517497ba")]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
    [PackageRegistration(UseManagedResourcesOnly = true)]
	[ProvideService(typeof (IWbMainDataTemplateManager))]
	[ProvideService(typeof (IWbMainUISourceManager))]
	[ProvideService(typeof (IWbMainLanguageKindEditorManager))]
    [ProvideService(typeof(IWbBlockSelectorManager))]
    [ProvideService(typeof(ZalveLia.Workbench.Aam.Dictionary.IWbVariableSelectorManager))]
	[ProvideLoadKey("Standard", "1.0", "WorkbenchPackage", "ZalveLia", 1)]
	[ProvideProfile(typeof (ToolsOptions.InterruptsSettingsPage), "ACP Settings", "Projects", 114, 117, true, DescriptionResourceID = 118)]
    [ProvideProfile(typeof(WbOptionsPageOnline), "Projects", "Online", 114, 115, true, DescriptionResourceID = 116)]
    [ProvideService(typeof(SVsFontAndColors))]
    [WorkBenchPackageRegistration]
    [ProvideService(typeof(SWbFormatOptions))]
    [ProvideService(typeof(IWbGlobalMenuService))]
    [ProvideService(typeof(SLogicalValues))]
    [ProvideService(typeof(ZalveLia.Workbench.Aam.SpyList.SWbSpyListService))]
    [ComVisible(false)]
    public sealed class WorkbenchPackage : AcfPackage
    {
        // Holds the most recently constructed package. OptionsOnline dereferences it, so reading
        // OptionsOnline before any package is constructed throws a NullReferenceException.
        public static WorkbenchPackage PackageInstance;

        // Created along with the package and handed to the container as the IWbGlobalMenuService
        // instance, so every consumer of that service gets this same object.
        private readonly WbGlobalMenuService _globalMenuService = new WbGlobalMenuService();

        public WorkbenchPackage()
        {
            // Assigned before anything else so that static members relying on PackageInstance work
            // as soon as construction has happened.
            PackageInstance = this;
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", ToString()));
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", ToString()));
            // All three steps share one catch, so a throw stops the remaining steps. If
            // RegisterServices fails partway, the services added before the failure stay
            // registered, the later ones are missing and monitoring never starts.
            try
            {
                // Runs first so the package's service container and dialog-page support are ready
                // before RegisterServices calls AddService and GetDialogPage.
                base.Initialize();
                RegisterServices();
                StartVsShellPropertyChangesMonitoring();
            }
            catch (Exception err)
            {
                // If the shell service cannot be obtained, the exception is dropped and only the
                // entry trace line remains.
                var dbgService = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (dbgService != null)
                {
                    dbgService.ReportFatalError("WorkbenchPackage", err, GetType(), string.Empty);
                }
            }
        }

        /// <summary>
        /// Registers the new services provided by this package
        /// </summary>
        private void RegisterServices()
        {
            IServiceContainer container = this;
            // The promote argument true proffers each service to the global service provider,
            // matching the ProvideService attributes on the class. Without it, the services would
            // be visible only through this package.
            container.AddService(typeof(SLogicalValues), new LogicalValueProvider(this), true);
            container.AddService(typeof(ZalveLia.Workbench.Aam.SpyList.SWbSpyListService), new ZalveLia.Workbench.SpyList.WbSpyListService(), true);
            container.AddService(typeof (IWbMainLanguageKindEditorManager),
                                 new WbMainLanguageKindEditorManager(this), true);
            container.AddService(typeof (IWbMainDataTemplateManager),
                                 new WbMainDataTemplateManager(this), true);
            container.AddService(typeof (IWbMainUISourceManager),
                                 new WbMainUISourceManager(this), true);
            container.AddService(typeof (SVsFontAndColors),
                                 new OnlineFontAndColorDefaultsProvider(), true);
            container.AddService(typeof (IWbGlobalMenuService),
                                 _globalMenuService, true);
            container.AddService(typeof (IWbBlockSelectorManager),
                                 new BlockSelectorDialogService(this), true);
            container.AddService(typeof(ZalveLia.Workbench.Aam.Dictionary.IWbVariableSelectorManager),
                                 new ZalveLia.Workbench.Controls.VariableSelector.VariableSelectorDialogService(this), true);
            // OptionsOnline calls GetDialogPage, which returns the page instance the package
            // caches. The same page is registered under its own type and also passed to
            // WbFormatOptions below, so both share its settings.
            container.AddService(typeof(WbOptionsPageOnline),
                                 OptionsOnline, true);
            container.AddService(typeof(SWbFormatOptions),
                                 new WbFormatOptions(this, OptionsOnline), true);                                 
        }

        public static WbOptionsPageOnline OptionsOnline
        {
            get {
                // Goes through the static PackageInstance rather than this, so the property can be
                // read without holding a package reference.
                WbOptionsPageOnline dlgPage = (WbOptionsPageOnline) (PackageInstance.GetDialogPage(typeof (WbOptionsPageOnline)));
                return dlgPage;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
		
    }

    /// <summary>
    /// Applied to the package as [WorkBenchPackageRegistration]. Registration tools call Register
    /// at install and Unregister at uninstall, with keys created under the context's registry root.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    class WorkBenchPackageRegistration : RegistrationAttribute
    {
        //http://msdn.microsoft.com/en-us/library/bb166493.aspx

        public override void Register(RegistrationContext context)
        {
            RegistrationAttribute.Key fontAndColorsKey = null;

            // Create our category with its guid and name
            fontAndColorsKey = context.CreateKey(@"FontAndColors\Online");
            // Both values are GUID strings written exactly as given, naming the category and the
            // package that supplies it.
            fontAndColorsKey.SetValue("Category", "{5A8665AA-9CD3-4bf5-A1CA-9BCD2DEB3A4E}");
            fontAndColorsKey.SetValue("Package", "{84DB2435-9881-4233-967E-55F046FE0632}");
        }

        /// <summary>
        /// Removes the same path that Register creates, so the two key paths must be kept
        /// identical.
        /// </summary>
        public override void Unregister(RegistrationContext context)
        {
            // Remove our key on uninstallation
            context.RemoveKey(@"FontAndColors\Online");
        }
    }
}
