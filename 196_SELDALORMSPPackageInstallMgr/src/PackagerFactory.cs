/*
 * Static factory handing out one installer and one uninstaller, each created once with the class,
 * so every caller shares the same two objects.
 */
namespace SELDALOR.MSP.PackageInstallMgr
{
    public static class PackagerFactory
    {
        private static IPackageInstaller installer = new MSPPackageInstaller();

        private static IPackageUninstaller uninstaller = new MSPPackageUninstaller();

        public static IPackageInstaller GetInstaller()
        {
            return installer;
        }

        public static IPackageUninstaller GetUninstaller()
        {
            return uninstaller;
        }
    }
}
