namespace LORLEVEX.Model.StdDrive.Parameters
{
    using Core;
    using Utilities;

    /// <summary>
    /// Represents text for a parameter (things like the units, the parameter name, etc.
    /// </summary>
    public interface IStdDriveParameterTextValue : IChangingData<string>, ITrendData
    {
        /// <summary>
        /// The parameter that this text is based off of.
        /// </summary>
        IStdDriveParameterItem ParameterItem { get; }

        /// <summary>
        /// The parameter manager for the drive.
        /// </summary>
        IStdDriveParameterClass Manager { get; }

        /// <summary>
        /// Used for device select when a new device is coming on line, for the 
        /// display units/units.
        /// </summary>
        Datum<string> OfflineValue { get; set; }
    }
}
