using System.Runtime.InteropServices;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    /// <summary>
    /// Service type under which the project organizer package offers IPVcPrjOrgService in the shell.
    /// The shell finds a service by the GUID of its type.
    /// </summary>
    [Guid("a5d90c05-9123-4091-aafa-092820d06bb2")]
    public interface SPVcPrjOrgService
    {
    }
}
