namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    using System.Runtime.InteropServices;
    using StdDrive.DeviceLanguage;

    /// <summary>
    /// Defines properties and methods specific to the
    /// <see cref="IDsiDeviceLanguageClass"/>.
    /// </summary>
    [Guid("56D4ECDB-C73D-493F-9946-0B0F834E4938")]
    public interface IDsiDeviceLanguageClass
        : IDsiModuleData, IStdDriveDeviceLanguageClass
    {
        /// <summary>
        /// Holds the language value object that listens to related
        /// parameters and detects when the language should be updated.
        /// </summary>
        IDsiLanguageValue Language { get; }
    }
}
