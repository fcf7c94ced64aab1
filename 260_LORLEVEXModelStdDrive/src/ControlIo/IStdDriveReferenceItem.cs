namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// The interface for the reference item.  This is the item that
    /// the controller manipulates the drive with.  It contains the
    /// preload value (percent of time the System column of Reference/Feedback
    /// screen should be shown - if this is not available, and the FRn is not
    /// available, the screen shows the Int32Float (Internal/Drive) value).
    /// </summary>
    public interface IStdDriveReferenceItem :IStdDriveRefFdbkItem
    {
        /// <summary>
        /// The internal value with write capability.
        /// </summary>
        new IStdDriveReferenceValue<Utilities.Int32Float> InternalValue { get; }

        /// <summary>
        /// The scaled value, with writing capability.
        /// </summary>
        new IStdDriveReferenceValue<double> ScaledValue { get; }

        /// <summary>
        /// The preload (percent of time to show System column).
        /// </summary>
        IStdDriveRefFdbkDataValue<Utilities.Int32Float> PreloadInternalValue { get; }

        /// <summary>
        /// The scaled preload value (percent of time to show System column), only as scaled.
        /// </summary>
        IStdDriveRefFdbkDataValue<double> PreloadScaledValue { get; }
    }
}
