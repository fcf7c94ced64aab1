using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcRecipePackage
{
    /// <summary>
    /// The recipe package: offers the recipe service, which other packages call to open and close
    /// the recipe editor, and the editor's tool window.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideToolWindow(typeof(RecipeToolWindow), MultiInstances = false, Transient = true, Style = VsDockStyle.MDI)]
    [ProvideService(typeof(SRecipeService))]
    [Guid(GuidList.guidPVcRecipePackagePkgString)]
    public sealed class PVcRecipePackagePackage : Package
    {
        private readonly RecipeService m_RecipeSvc;

        public PVcRecipePackagePackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
            m_RecipeSvc = new RecipeService(this);
            ((IServiceContainer)this).AddService(typeof(SRecipeService), CreateService, true);
        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            return typeof(SRecipeService) == serviceType ? m_RecipeSvc : null;
        }

        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();
        }
    }

    static class GuidList
    {
        public const string guidPVcRecipePackagePkgString = "461aa35e-cee8-4840-9cc8-76c24d68d35f";
        public const string guidPVcRecipePackageCmdSetString = "aee7d145-6d00-4325-82f7-1349e8ac22bc";
        public const string guidToolWindowPersistanceString = "7a736b81-4599-4251-9092-c04a8a5be61c";

        public static readonly Guid guidPVcRecipePackageCmdSet = new Guid(guidPVcRecipePackageCmdSetString);
    }
}
