namespace PVcBridgePackage.Interfaces
{
    /// <summary>
    /// The Locale Manager Interface provides editing capabilities for the application
    /// language.
    /// </summary>
    public interface IPVcLocaleManager
    {
    }
}
