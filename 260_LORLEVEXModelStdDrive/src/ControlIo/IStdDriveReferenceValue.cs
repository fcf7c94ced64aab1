namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using Core;

    /// <summary>
    /// A reference value (internal or scaled) that the controlling client can also write.
    /// </summary>
    public interface IStdDriveReferenceValue<TValue> : IStdDriveRefFdbkDataValue<TValue>, IWritableData<TValue>
    {
    }
}
