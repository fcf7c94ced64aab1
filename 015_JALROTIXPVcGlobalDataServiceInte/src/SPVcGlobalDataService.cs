using System.Runtime.InteropServices;

namespace JALROTIX.PVcGlobalDataService.Interfaces
{
    /// <summary>
    /// Service type under which the panel bridge package offers IPVcGlobalDataService in the shell.
    /// The shell finds a service by the GUID of its type.
    /// </summary>
    [Guid("2e3a0826-a6aa-4cf7-a4db-4e807e8015f6")]
    public interface SPVcGlobalDataService
    {
    }
}
