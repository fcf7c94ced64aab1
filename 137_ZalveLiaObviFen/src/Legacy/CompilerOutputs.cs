/*
 * Builds the paths of per-resource report files named after the resource and reads single values
 * from the RESULT section of the ini-format link report.
 */
namespace ZalveLia.ObviFen.Legacy
{
    using System.Runtime.InteropServices;
    using System.Text;
    using System.IO;

    public class CompilerOutputs
    {
        /// <summary>
        /// Reads one value from an ini-format report file; a missing file, section or key yields the
        /// supplied default. The Win32 call goes to its stand-in (stubs/Kernel32StandIn).
        /// </summary>
        private static uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName)
            => Kernel32StandIn.Kernel32.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);

        /// <summary>
        /// Prefers "&lt;name&gt;_MdfLinkReport.mtc" and falls back to the saved
        /// "&lt;name&gt;_MdfLinkReport.s.mtc"; the fallback is not checked, so a missing file
        /// yields the empty default.
        /// </summary>
        public static string GetResourceMdfLinkReportString(string resourcePath, string resourceName, string key)
        {
            StringBuilder sb = new StringBuilder(32);

            string mtcInFilename = string.Format("{0}_MdfLinkReport.mtc", resourceName);
            if (!File.Exists(Path.Combine(resourcePath, mtcInFilename)))
            {
                mtcInFilename = string.Format("{0}_MdfLinkReport.s.mtc", resourceName);
            }
            string mtcInPathFilename = Path.Combine(resourcePath, mtcInFilename);

            // The size passed matches the 32-character buffer capacity, so longer values do not
            // fit.
            GetPrivateProfileString("RESULT", key, string.Empty, sb, 32, mtcInPathFilename);

            return sb.ToString();
        }

        /// <summary>
        /// Always reads the saved ".s.mtc" report, whether or not the unsaved one exists.
        /// </summary>
        public static string GetResourceMdfLinkSavedReportString(string resourcePath, string resourceName, string key)
        {
            StringBuilder sb = new StringBuilder(32);

            string mtcInFilename = string.Format("{0}_MdfLinkReport.s.mtc", resourceName);
            string mtcInPathFilename = Path.Combine(resourcePath, mtcInFilename);

            GetPrivateProfileString("RESULT", key, string.Empty, sb, 32, mtcInPathFilename);

            return sb.ToString();
        }

        /// <summary>
        /// The file is not checked; callers test FileInfo.Exists themselves.
        /// </summary>
        public static FileInfo GetResourceSymbolsDebugFileInfo(string resourcePath, string resourceName)
        {
            string symbFilename = string.Format("{0}_SymbolsDebug.xws", resourceName);
            string symbPathFilename = Path.Combine(resourcePath, symbFilename);
            return new FileInfo(symbPathFilename);
        }
    }
}
