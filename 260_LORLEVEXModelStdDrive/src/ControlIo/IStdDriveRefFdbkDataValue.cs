namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using Core;

    /// <summary>
    /// The data value for the Reference or Feedback value available in
    /// the IO.
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public interface IStdDriveRefFdbkDataValue<TValue> : IChangingData<TValue>, ITrendData
    {
        /// <summary>
        /// Access to the item that holds this value.
        /// </summary>
        IStdDriveRefFdbkItem Item { get; }

        /// <summary>
        /// Access to the object that manages the reference.
        /// </summary>
        IStdDriveControlIoClass Manager { get; }
    }
}
