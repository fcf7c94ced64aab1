namespace LORLEVEX.Model.StdDrive.Parameters
{
    using Utilities;

    /// <summary>
    /// The manager responsible for managing all of the drive's parameters.
    /// </summary>
    public interface IStdDriveParameterClass : IStdDriveModuleData
    {
        /// <summary>
        /// The list of parameters in the drive.
        /// </summary>
        ReadOnlySortedList<ushort, IStdDriveParameterItem> Items { get; }
    }
}
