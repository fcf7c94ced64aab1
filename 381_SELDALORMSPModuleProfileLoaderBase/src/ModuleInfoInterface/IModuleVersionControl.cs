using System;

namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// The lowest workbench and firmware versions that a module needs.
    /// </summary>
    public interface IModuleVersionControl
    {
        Version MinCCWVersion { get; }
        Version MinFWOSVersion { get; }
    }
}
