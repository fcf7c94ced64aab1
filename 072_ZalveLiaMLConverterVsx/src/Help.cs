using System;
using System.ComponentModel;
using System.IO;
using ZalveLia.DotNet.Util;
using ZalveLia.Setup;
using System.Diagnostics;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// The Help class supplies methods to display the ConverterHelp Help file.
    /// </summary>
    internal static class Help
    {
        /// <summary>
        /// The name of the converter help F1 page.
        /// </summary>
        private const string F1Page = "index.htm";

        /// <summary>
        /// The name of the converter help button page.
        /// </summary>
        private const string HelpButtonPage = "188463.htm";

        /// <summary>
        /// Launches the converter help with the index page, ignoring any return values.
        /// </summary>
        internal static void LaunchF1Help()
        {
            LaunchHelp(F1Page);
        }

        /// <summary>
        /// Launches the converter help with the help button page, or the index page if
        /// the converter help button page is not available, ignoring any return
        /// values.
        /// </summary>
        internal static void LaunchHelpButton()
        {
            // Falls back to the index page when the button page is missing or cannot be started.
            if (!LaunchHelp(HelpButtonPage))
            {
                LaunchF1Help();
            }
        }

        /// <summary>
        /// Returns a value indicating whether the converter help button page
        /// is available.
        /// </summary>
        /// <returns>
        /// true if the converter help button page is available; otherwise false.
        /// </returns>
        internal static bool IsHelpAvailable()
        {
            // Only checks that the button page file exists. It does not try to start it.
            return (GetHelpUrl(HelpButtonPage) != null);
        }

        /// <summary>
        /// Attempts to launch the converter help page from the specified htm
        /// filename.
        /// </summary>
        /// <param name="helpFile">
        /// An htm filename in the converter help folder.
        /// </param>
        /// <returns>
        /// A value indicating whether the help file was launched.
        /// </returns>
        private static bool LaunchHelp(string helpFile)
        {
            // Start failures are swallowed and reported only as false, so the caller can try
            // another page.
            bool helpLaunched = false;
            string helpUrl = GetHelpUrl(helpFile);
            if (helpUrl != null)
            {
                try
                {
                    // Start help page
                    Process.Start(helpUrl);
                    helpLaunched = true;
                }
                catch (Win32Exception)
                {
                    // Do nothing
                }
                catch (ObjectDisposedException)
                {
                    // Do nothing
                }
                catch (FileNotFoundException)
                {
                    // Do nothing
                }
            }
            return helpLaunched;
        }

        /// <summary>
        /// Gets the help filepatg.
        /// </summary>
        /// <param name="helpFile">The help file.</param>
        /// <returns></returns>
        private static string GetHelpUrl(string helpFile)
        {
            string helpUrl = null;
            string folderPath = GetConverterHelpFolder();
            if (folderPath != null)
            {
                string helpPath = Path.Combine(folderPath, helpFile);
                if (File.Exists(helpPath))
                {
                    helpUrl = helpPath;
                }
            }
            return helpUrl;
        }

        /// <summary>
        /// Get the folder containing the converter help images, returning null if
        /// not found or some error occurred.
        /// </summary>
        /// <returns>A string containing the folder name or null.</returns>
        private static string GetConverterHelpFolder()
        {
            string ccwInstallDir = RegistryUtility.ReadRegistryString("SOFTWARE\\Fenlevio Automation\\Common\\Help", "CCWINSTALLDIR", "notfound!!!");
            // The sentinel is the default value passed in, meaning the value is absent. On 64-bit
            // Windows a 32-bit installer writes under Wow6432Node.
            if ("notfound!!!".Equals(ccwInstallDir)) //in x64 case we need to ...
            {
                //... check the proper key in the Wow6432Node key
                ccwInstallDir = RegistryUtility.ReadRegistryString("SOFTWARE\\Wow6432Node\\Fenlevio Automation\\Common\\Help", "CCWINSTALLDIR", "notfound!!!");
            }
            string imagesFolder = null;
            try
            {
                // If both registry reads fail, the sentinel text itself becomes the base folder.
                // File.Exists then fails, and help counts as unavailable.
                imagesFolder = Path.Combine(ccwInstallDir, "MicroLogixToMicro800Converter");
            }
            catch (ArgumentException)
            {
                //suppress exception if path combine fails.
            }
            return imagesFolder;
        }
    }
}
