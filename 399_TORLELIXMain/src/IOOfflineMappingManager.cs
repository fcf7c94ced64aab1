namespace TORLELIX.Main
{
    /// <summary>
    /// Maps the I/O of the devices in the offline configuration.
    /// </summary>
    public class IOOfflineMappingManager
    {
    }
}
