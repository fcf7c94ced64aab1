using System;
using System.Runtime.InteropServices;

namespace SELDALOR.ActivationPkg
{
    /// <summary>
    /// The service type under which ActivationPackage offers its IActivationService (162 asks for
    /// it by this type).
    /// </summary>
    [Guid("039f3b0d-af30-47ee-85f6-1e38c8ec6c74")]
    public interface SActivationService
    {
    }
}
