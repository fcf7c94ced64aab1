namespace ZalveLia.Workbench.PluginUtilities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using Acf.VsxBase.Utility;
    using Setup;

    /// <summary>
    /// base class with parsing methods
    /// </summary>
    public static class ParsingUtilities
    {
        /// <summary>
        /// Get the acf parameter from the configuration file
        /// </summary>
        /// <param name="nodeOptionName">node name from configuration file</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>The configured value, or the default value when it is not found.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static object GetConfigParameter(string nodeOptionName, object defaultValue)
        {
            try
            {
                var result = Persistence.VerifyIfConfigFileExists();
                // A missing configuration file is an expected case and returns the default without
                // reporting an error.
                if (!result)
                {
                    return defaultValue;
                }

                var configNodes = Persistence.ReadConfig();
                return configNodes.Contains(nodeOptionName) ? configNodes[nodeOptionName] : defaultValue;
            }
            catch (Exception ex)
            {
                // Every failure is reported and swallowed, so callers always get either the stored
                // value or the default and never an exception.
                Utilities.ReportLocalError(null, Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().Name, ex);
                return defaultValue;
            }
        }
    }
}
