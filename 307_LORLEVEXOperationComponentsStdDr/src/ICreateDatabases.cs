using System.Collections.Generic;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    ///     Interface for creating the language databases of the StdDrive.
    /// </summary>
    public interface ICreateDatabases : IDeviceConfiguration
    {
        /// <summary>
        ///     The language currently in use.
        /// </summary>
        StdDriveLanguage CurrentLanguage { get; }

        /// <summary>
        ///     The languages currently available.
        /// </summary>
        IEnumerable<StdDriveLanguage> AvailableLanguages { get; }

        /// <summary>
        ///     The default languages.
        /// </summary>
        IList<StdDriveLanguage> DefaultLanguages { get; }

        /// <summary>
        ///     True if a reset is required.
        /// </summary>
        bool IsResetRequired { get; }

        /// <summary>
        ///     Creates the language databases for the given languages.
        /// </summary>
        /// <param name="token">Task token for giving feedback on task status.</param>
        /// <param name="desiredLanguages">The desired languages.</param>
        void CreateLanguageDatabases(TaskToken token, IList<StdDriveLanguage> desiredLanguages);

        /// <summary>
        ///     Determines if the given port contains the given language.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="language">The language to look for.</param>
        /// <returns>True if the port contains the language.</returns>
        bool DoesPortContainLanguage(byte portNumber, StdDriveLanguage language);
    }
}
