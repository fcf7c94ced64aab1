using System.Collections.Generic;

namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// Where a module may be used: controller families, exceptions and slots.
    /// </summary>
    public interface IModuleLimit
    {
        int UISupport { get; }
        List<string> TargetFamilies { get; }
        List<string> TargetExceptions { get; }
        ushort SupportedSlots { get; }
        ushort MaxNumInSlots { get; }
    }
}
