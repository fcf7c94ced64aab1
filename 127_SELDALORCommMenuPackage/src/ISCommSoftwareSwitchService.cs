using System.Runtime.InteropServices;

namespace SELDALOR.CommMenuPackage
{
    /// <summary>
    /// Service type under which CommMenuPackage registers its option page as the
    /// ICommSoftwareSwitchService and under which it is fetched again
    /// (GetGlobalService(typeof(ISCommSoftwareSwitchService))). No file gives its GUID, so a fresh
    /// one is chosen.
    /// </summary>
    [Guid("79200B11-02D8-440C-AE8E-6CC9513E8651")]
    public interface ISCommSoftwareSwitchService
    {
    }
}
