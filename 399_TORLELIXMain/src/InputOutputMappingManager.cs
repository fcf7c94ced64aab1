namespace TORLELIX.Main
{
    /// <summary>
    /// Maps the I/O of the devices while online.
    /// </summary>
    public class InputOutputMappingManager
    {
    }
}
