namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    using Core;
    using Parameters;
    using StdDrive.DeviceLanguage;

    /// <summary>
    /// Value object that knows how to take a current parameter and
    /// translate it to the current language.
    /// </summary>
    public interface IDsiLanguageValue : IStdDriveLanguageValue
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceLanguageClass Manager { get; }

        /// <summary>
        /// Parameter this holds the value for.
        /// </summary>
        IDsiParameterItem Parameter { get; }
    }
}
