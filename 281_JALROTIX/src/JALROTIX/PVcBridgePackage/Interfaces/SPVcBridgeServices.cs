using System.Runtime.InteropServices;

namespace JALROTIX.PVcBridgePackage.Interfaces
{
    /// <summary>
    /// Service type under which the bridge package offers its managers (application, screen, tag,
    /// alarm, locale, security, settings, recipe, system information, panel devices, events).
    /// The shell finds a service by the GUID of its type.
    /// </summary>
    [Guid("9462a079-48c7-4667-a426-3b473a1b5ae2")]
    public interface SPVcBridgeServices
    {
    }

    /// <summary>
    /// Service type under which the bridge package offers IPVcLocalServices, the connection to
    /// the designer runtime.
    /// </summary>
    [Guid("896bf0d6-b347-49ac-879a-cf8a2a871961")]
    public interface SPVcBridgeServicesLocal
    {
    }
}
