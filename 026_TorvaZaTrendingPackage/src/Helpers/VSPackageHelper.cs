/*
 * Locates shell objects through Visual Studio's global service provider: the IAcfSolution service,
 * the loaded TrendingPackage, and its TrendWindow tool windows.
 */
using System;
using ZalveLia.Acf.Core.Authoring;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorvaZa.TrendingPackage.Helpers
{
    public static class VSPackageHelper
    {
        internal static IAcfSolution GetSolution()
        {
            var service = Package.GetGlobalService(typeof (IAcfSolution));
            return service as IAcfSolution;
        }

        internal static TrendingPackage GetTrendingPackage()
        {
            var shell = Package.GetGlobalService(typeof (SVsShell)) as IVsShell;
            var ourId = new Guid("ae4832bc-0ccf-477d-90be-38c4f6344138");
            // IsPackageLoaded only reports a package that is already loaded under this GUID.
            // Otherwise package stays null and null is returned.
            shell.IsPackageLoaded(ref ourId, out var package);
            return package as TrendingPackage;
        }

        internal static TrendWindow FindTrendWindow(int id, bool create)
        {
            // Gives null when the package isn't loaded. The id picks the window instance, and
            // create asks for the window to be made if it is absent.
            return GetTrendingPackage()?.FindToolWindow(typeof (TrendWindow), id, create) as TrendWindow;
        }
    }
}
