using System.Runtime.InteropServices;

namespace SELDALOR.Framework.AutoRenamePackage
{
    /// <summary>
    /// The service type under which AutoRenamePackage offers its IAutoRenameService.
    /// </summary>
    [Guid("8d3c1f0e-5b7a-4c62-9e0d-3a1b6f2c7e45")]
    public interface SAutoRenameService
    {
    }
}
