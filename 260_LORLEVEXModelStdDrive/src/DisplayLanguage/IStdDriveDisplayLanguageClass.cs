namespace LORLEVEX.Model.StdDrive.DisplayLanguage
{
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Core;
    using Parameters;
    using Utilities;

    /// <summary>
    /// Manages the display language information for the drive.
    /// </summary>
    [Guid("9CBA585F-B94F-4914-9257-314DE076DF9E")]
    public interface IStdDriveDisplayLanguageClass : IStdDriveModuleData
    {
        /// <summary>
        /// Loads display text as a subset for a particular language.
        /// </summary>
        /// <param name="language">The language to use for the display
        /// language values.</param>
        /// <returns>The result indicates whether the language was loaded or not.</returns>
        Result LoadLanguage(StdDriveLanguage language);

        /// <summary>
        /// The currently used display language.
        /// </summary>
        StdDriveLanguage CurrentLanguage { get; set; }

        /// <summary>
        /// The list of languages available from the device.
        /// </summary>
        ReadOnlyCollection<StdDriveLanguage> AvailableLanguages { get; }

        /// <summary>
        /// Used to get the lcid (language character id) for a given language.
        /// </summary>
        /// <param name="language">The language to evaluate.</param>
        /// <param name="lcid">The identifier for the language.</param>
        /// <returns>Indicates whether a language could be evaluated.</returns>
        bool TryGetLcid(StdDriveLanguage language, out int lcid);

        /// <summary>
        /// Gets a language based upon the lcid.
        /// </summary>
        /// <param name="lcid">The lcid to determine the language of.</param>
        /// <param name="language">The language for the lcid provided.</param>
        /// <returns>Indicates whether the language of the data could be obtained.</returns>
        bool TryGetLanguage(int lcid, out StdDriveLanguage language);

        /// <summary>
        /// Use to get the best language to use, by defaulting between language types (for
        /// instance, a en-US is a subset of en-CA, en-UK, etc.)
        /// </summary>
        /// <param name="desiredLanguage">The desired language to get.  If
        /// this language is not available, will return the best value available.</param>
        /// <returns>The most appropriate language given the one desired and the
        /// one that is available.</returns>
        StdDriveLanguage GetBestLanguage(StdDriveLanguage desiredLanguage);

        /// <summary>
        /// Accessor for the data of the parameters defining the language.
        /// Should not be held onto as a data access.
        /// </summary>
        CustomDefinitionData LanguageDataAccess { get; }

        /// <summary>
        /// Is used to safely obtain and use ManageModuleStoreClass objects for generating databases with.
        /// </summary>
        IManageModuleStore InitDriveLangDbManager { get; set; }
    }
}
