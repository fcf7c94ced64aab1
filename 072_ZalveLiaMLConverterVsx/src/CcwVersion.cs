/*
 * Reads and caches the CCW product version from the registry, trying the 64-bit key path first and
 * the Wow6432Node path second, and rejects any value that System.Version cannot parse by throwing
 * NotSupportedException.
 */
using System;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.Setup;

namespace ZalveLia.MLConverter.Vsx
{
    public class CcwVersion
    {
        public const string CompatibleCcwVersion = "12"; // the supported CCW version number
        private string _currentCcwVersion;

        public string CurrentCcwVersion
        {
            get
            {
                // Filled lazily on first read; if the read throws, the field stays null and the
                // next get tries the registry again.
                if(_currentCcwVersion == null)
                {
                    _currentCcwVersion = ReadCcwProductVersion();
                }
                return _currentCcwVersion;
            }
            internal set { _currentCcwVersion = value; }
        }

        private static string ReadCcwProductVersion()
        {
            string value = RegistryUtility.ReadRegistryString(@"SOFTWARE\Fenlevio Automation\CCW", @"Version", @"notfound!!!");
            // The sentinel default means the first key gave no value, so the 32-bit registry view
            // is tried next.
            if ("notfound!!!".Equals(value))
            {
                value = RegistryUtility.ReadRegistryString(@"SOFTWARE\Wow6432Node\Fenlevio Automation\CCW",
                    @"Version", @"notfound!!!");
            }

            try
            {
                // Parsed only to validate the text; the sentinel left after two missing keys fails
                // here and becomes NotSupportedException.
                new Version(value);
            }
            catch (Exception e)
            {
                if (e is ArgumentException || e is FormatException || e is OverflowException)
                {
                    throw new NotSupportedException(ConversionReportResource.UnsupportedCCWVersion, e);
                }
                else
                {
                    throw;
                }
            }

            return value;
        }
    }
}
