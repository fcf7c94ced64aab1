namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using Core;
    using Utilities;

    /// <summary>
    /// A status value.  This is a read-only UInt32 value that
    /// indicates the drive status.
    /// </summary>
    public interface IStdDriveStatusValue : IChangingData<uint>, ITrendData, ISetReadSource
    {
        /// <summary>
        /// The manager (area) for this object.
        /// </summary>
        IStdDriveControlIoClass Manager { get; }
    }
}
