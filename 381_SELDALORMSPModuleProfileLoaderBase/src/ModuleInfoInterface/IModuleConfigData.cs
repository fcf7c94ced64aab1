using System.Collections.Generic;

namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A module's configuration data: its CIP classes and default bytes.
    /// </summary>
    public interface IModuleConfigData
    {
        List<ushort> CipClass { get; }
        byte NumOfConfigData { get; }
        List<byte> DefConfigData { get; }
    }
}
