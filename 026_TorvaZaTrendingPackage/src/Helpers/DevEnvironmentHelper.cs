/*
 * Reads developer switches from a per-user registry key. They decide whether the dev tools button
 * shows and whether the frontend comes through the file protocol rather than an HTTP server.
 */
using Microsoft.Win32;

namespace TorvaZa.TrendingPackage.Helpers
{
    public static class DevEnvironmentHelper
    {
        public static bool IsDevToolsButtonVisible()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\TorvaZa\Trend\DeveloperMachine"))
            {
                // Only an int equal to 1 enables the button. A missing key or value, another
                // number, or a non-int value gives false.
                var value = key?.GetValue("ShowDeveloperTools", 0);
                if (value is int val)
                {
                    if (val == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public static bool IsUsingFileProtocol()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\TorvaZa\Trend\DeveloperMachine"))
            {
                // A nonzero int, or any non-int value such as the string "0", returns false.
                var value = key?.GetValue("FrontendFromHttpServer");
                // if no value in registry, we default to file protocol
                if (value == null || (value is int val && val == 0))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
