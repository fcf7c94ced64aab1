namespace PVcBridgePackage.Interfaces
{
    /// <summary>
    /// Settings Manager Interface provides the means to control the Settings of the application
    /// </summary>
    public interface IPVcSettingsManager
    {
        
    }
}
