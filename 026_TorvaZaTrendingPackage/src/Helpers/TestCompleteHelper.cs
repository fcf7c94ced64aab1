using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace TorvaZa.TrendingPackage.Helpers
{
    /// <summary>
    /// Loads and frees the library whose path is read from the developer registry key, for unit
    /// test automation.
    /// </summary>
    internal static class TestCompleteHelper
    {
        private static IntPtr testCompleteAutomationLibrary;
        
        // This is used to enable dynamic loading of DLL in test complete so that Test complete
        // cna track the symbols to determine leaving off the interesting execution points on the
        // compiler.  We can only have  one dll that is entered for a unit test
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FreeLibrary(IntPtr hModule);
        internal static void LoadTestCompleteDLLs()
        {
            // The handle is kept so FreeTestCompleteDLLs can release it. It stays IntPtr.Zero if
            // loading fails.
            testCompleteAutomationLibrary = LoadLibrary(GetTestCompleteDLLPath());
        }
        internal static void FreeTestCompleteDLLs()
        {
            // Skips freeing when nothing was loaded.
            if (testCompleteAutomationLibrary != IntPtr.Zero)
            {
                FreeLibrary(testCompleteAutomationLibrary);
            }
        }
        
        /// <summary>
        /// - Returns the value of the TestCompleteMode registry key that is set to determine 
        ///   if we need to attach the test complete or not for unit tests
        /// - This method will not allow to set the Unit Testing mode in Application
        /// </summary>
        internal static Boolean IsTestCompleteMode()
        {
            // The key is under the current user. A missing key gives null, which falls through to
            // false.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\TorvaZa\Trend\DeveloperMachine"))
            {
                var value = key?.GetValue("TestCompleteMode", 0);
                // Only a DWORD value of exactly 1 turns the mode on. A string "1" or any other
                // number yields false.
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
        
        /// <summary>
        /// - Returns Value of TestCompleteDLLPath key in the registry that would be 
        ///   required for automation of Unit test
        /// - This method will not allow to set the Unit Testing mode in Application
        /// </summary>
        private static String GetTestCompleteDLLPath()
        {
            // A missing key returns null. An existing key without the value returns "0", because
            // the default 0 is converted to a string.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\TorvaZa\Trend\DeveloperMachine"))
            {
                return key?.GetValue("TestCompleteDLLPath", 0).ToString();
            }
        }
    }
}
