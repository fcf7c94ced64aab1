using System.Runtime.InteropServices;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Service type under which the settings package offers ISettingsService in the shell.
    /// </summary>
    [Guid("639179F8-F2F4-4FD2-B7F4-C5DDBC433280")]
    public interface SSettingsService
    {
    }
}
