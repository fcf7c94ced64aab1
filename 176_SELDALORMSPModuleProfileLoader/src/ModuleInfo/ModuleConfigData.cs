/*
 * Config data of a module: its CIP class list and default config bytes. The loader sets
 * NumOfConfigData from the default list's count, or 0 when that list is null.
 */
using System.Collections.Generic;

using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleConfigData : IModuleConfigData
    {
        #region Constructors

        #endregion

        #region Properties
        
        public List<ushort> CipClass { get; internal set; }
        public byte NumOfConfigData { get; internal set; }
        public List<byte> DefConfigData { get; internal set; }

        #endregion
    }
}
