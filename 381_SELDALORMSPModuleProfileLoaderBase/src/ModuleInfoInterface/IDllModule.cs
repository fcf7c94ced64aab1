using System;

namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A module whose configuration pages come from an assembly.
    /// </summary>
    public interface IDllModule : IModule
    {
        string ProductDescription { get; }
        Version ModuleVersion { get; }
    }
}
