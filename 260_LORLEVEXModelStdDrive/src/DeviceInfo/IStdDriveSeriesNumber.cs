namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using Core;

    /// <summary>
    /// An interface used for handling series information.  The drive's configuration
    /// files can have up to 26 series for legacy devices (and possibly some new ones).
    /// </summary>
    public interface IStdDriveSeriesNumber : IChangingData<byte>, ITrendData
    {
        /// <summary>
        /// The object that gives access to the drive informatoin attached for
        /// this Series Number.
        /// </summary>
        IStdDriveDeviceInfoClass Manager { get; }

        /// <summary>
        /// Initialize this object with a current series.
        /// </summary>
        /// <param name="defaultSeriesNumber">The series number 1 = A, 2 = B, ...
        /// 26 = Z.</param>
        void Initialize(byte defaultSeriesNumber);
    }
}
