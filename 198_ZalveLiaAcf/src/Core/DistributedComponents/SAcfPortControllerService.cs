using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    /// <summary>
    /// Service type under which the shell registers the IAcfPortControllerService.
    /// </summary>
    [Guid("5c0b7e52-0f2e-4f4e-9c3e-6a2b9d1f4e21")]
    public interface SAcfPortControllerService
    {
    }
}
