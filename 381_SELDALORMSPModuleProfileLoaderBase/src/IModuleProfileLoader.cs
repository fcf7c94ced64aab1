using System.Collections.Generic;
using System.Xml.Linq;
using SELDALOR.Logger;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// Loads the modules that a module profile of one version describes.
    /// </summary>
    public interface IModuleProfileLoader
    {
        string ModuleProfileDirectory { get; set; }
        
        List<IModule> GetModuleProfiles(XElement profileRoot);
        
        void SetCCWLogger(ICCWLogger logger);
    }
}
