using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// Defines the methods and properties that are unique to the commands that can be executed by the drive.
    /// </summary>
    public interface IStdDriveCommandValue : IWritableData<uint>
    {
        /// <summary>
        /// The owning manager for this command value.
        /// </summary>
        IStdDriveControlIoClass Manager { get; }
    }
}
