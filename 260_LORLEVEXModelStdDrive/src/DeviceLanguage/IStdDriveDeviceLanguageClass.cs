namespace LORLEVEX.Model.StdDrive.DeviceLanguage
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The language associated with a drive.
    /// </summary>
    [Guid("44FBE3F2-CE8D-4D32-8F02-D589E575CBAB")]
    public interface IStdDriveDeviceLanguageClass : IStdDriveModuleData
    {
        /// <summary>
        /// The language manager for the current drive.
        /// </summary>
        IStdDriveLanguageValue Language { get; }
    }
}
