/*
 * Exposes the Setting Manager options page to other code as an ILdSettingManagerService.
 * Initialize registers a creator callback. The first matching request runs CreateService, which
 * gets the page through GetDialogPage and caches it in a static field, so later requests get the
 * same page object.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;

using SELDALOR.ILdSettingManager;

namespace SELDALOR.MLGE.LD.SettingManager
{
    /// <summary>
    /// Keeps the package GUID as a const string because the Guid attribute on the package class
    /// accepts only constants.
    /// </summary>
    static class GuidList
    {
        public const string GuidSeldaLorMlgeLdSettingManagerPkgString = "98202732-0674-45d1-ba72-878eda719513";
        private const string GuidSeldaLorMlgeLdSettingManagerCmdSetString = "b83af9af-f23f-4b72-aeaf-4ace218b5b07";
        public static readonly Guid GuidSeldaLorMlgeLdSettingManagerCmdSet = new Guid(GuidSeldaLorMlgeLdSettingManagerCmdSetString);
    };
}

namespace SELDALOR.MLGE.LD.SettingManager
{
    // This attribute tells the registration utility (regpkg.exe) that this class needs
    // to be registered as package.
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // This attribute is used to register the informations needed to show the this package
    // in the Help/About dialog of Visual Studio.
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [ProvideProfile(typeof(SettingManagerOptionsPage), "Setting Manager", "Setting Manager", 113, 114, true)]
    [ProvideService(typeof(ILdSettingManagerService))]
    [Guid(GuidList.GuidSeldaLorMlgeLdSettingManagerPkgString)]
    public sealed class SeldaLorMlgeLdSettingManagerPackage : Package
    {
        private readonly object syncroObj;
        /// <summary>
        /// Static, so one cached page is shared by all package instances; null until the first
        /// service request reaches the getter below.
        /// </summary>
        private static ILdSettingManagerService iLdSettingManagerService;

        private ILdSettingManagerService LdSettingManagerService
        {
            get
            {
                lock (this.syncroObj)
                {
                    // If GetDialogPage's result is not a SettingManagerOptionsPage, the cast
                    // yields null, nothing is cached, and the next call tries again.
                    return iLdSettingManagerService ?? (iLdSettingManagerService = this.GetDialogPage(typeof(SettingManagerOptionsPage)) as SettingManagerOptionsPage);
                }
            }
        }

        public SeldaLorMlgeLdSettingManagerPackage()
        {
            this.syncroObj = new object();
        }

        /// <summary>
        /// The true argument promotes the service to the parent container, so other packages can
        /// request it; the callback delays fetching the page until then.
        /// </summary>
        protected override void Initialize()
        {
            ((IServiceContainer)this).AddService(typeof (ILdSettingManagerService), CreateService, true);
            base.Initialize();
        }

        /// <summary>
        /// Answers only requests made to this package's own container for ILdSettingManagerService;
        /// any other container or type gets null.
        /// </summary>
        private object CreateService( IServiceContainer container, Type servicetype )
        {
            if (container != this)
            {
                return null;
            }

            if (typeof(ILdSettingManagerService) != servicetype)
            {
                return null;
            }

            return LdSettingManagerService;

        }

    }
}
