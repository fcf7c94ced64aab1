using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// Defines the methods and properties that are unique to the common status value.
    /// </summary>
    public interface IStdDriveCommonStatusValue : IChangingData<StdDriveCommonStatuses>, ITrendData, ISetReadSource
    {
        /// <summary>
        /// The owning manager for this common status value.
        /// </summary>
        /// <value>The manager.</value>
        IStdDriveControlIoClass Manager { get; }
    }
}
