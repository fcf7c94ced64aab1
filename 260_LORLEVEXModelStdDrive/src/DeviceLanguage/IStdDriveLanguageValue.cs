namespace LORLEVEX.Model.StdDrive.DeviceLanguage
{
    using System.Collections.Generic;
    using Core;
    using Parameters;

    /// <summary>
    /// The value for a language in a drive.
    /// </summary>
    public interface IStdDriveLanguageValue : IWritableData<StdDriveLanguage>, 
                                              IValidateData<StdDriveLanguage>,
                                              ITrendData
    {
        /// <summary>
        /// The manager for the language data.
        /// </summary>
        IStdDriveDeviceLanguageClass Manager { get; }

        /// <summary>
        /// The parameter that connects to the language.
        /// </summary>
        IStdDriveParameterItem Parameter { get; }

        /// <summary>
        /// The list of languages avaiable through parameter selection.
        /// </summary>
        IEnumerable<StdDriveLanguage> AvailableLanguages { get; }

        /// <summary>
        /// Get a list of module ports that need power cycling in order to apply changes to parameters.
        /// </summary>
        /// <returns>Port numbers of modules that need power cycling.</returns>
        List<byte> GetPortsToResetToApplyLanguage();
    }
}
