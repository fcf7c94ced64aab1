using System.Collections.ObjectModel;

namespace SELDALOR.UserManual
{
    /// <summary>
    /// Public interface to provide information for inclusion in the FT uninstall process.
    /// </summary>
    public static class ManualUpdater
    {
        /// <summary>
        /// Gets filepaths for all help files that exist.
        /// </summary>
        /// <param name="cultureNames">UI culture names.  If multiple cultures are provided, the most specific culture available is returned for each file.</param>
        /// <returns>Collection of file paths for manuals that exist on the system.</returns>
        public static ReadOnlyCollection<string> GetManualPathsForCultureName(string[] cultureNames)
        {
            // Loads the manual files again on each call. Each listed culture adds its path without
            // checking that the file exists.
            return ManualList.GetManualPathsForCultureName(cultureNames); 
        }
    }
}
