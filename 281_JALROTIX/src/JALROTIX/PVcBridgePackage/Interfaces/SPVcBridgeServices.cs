namespace JALROTIX.PVcBridgePackage.Interfaces
{
    /// <summary>
    /// Service type under which the bridge package offers its managers (application, screen, tag,
    /// alarm, locale, security, settings, recipe, system information, panel devices, events).
    /// </summary>
    public interface SPVcBridgeServices
    {
    }

    /// <summary>
    /// Service type under which the bridge package offers IPVcLocalServices, the connection to
    /// the designer runtime.
    /// </summary>
    public interface SPVcBridgeServicesLocal
    {
    }
}
