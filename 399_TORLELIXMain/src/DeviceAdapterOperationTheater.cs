namespace TORLELIX.Main
{
    /// <summary>
    /// Where the operations of the device adapters run.
    /// </summary>
    public class DeviceAdapterOperationTheater
    {
    }
}
