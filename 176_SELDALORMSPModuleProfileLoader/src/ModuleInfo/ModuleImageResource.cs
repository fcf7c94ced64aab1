/*
 * Names of a module's image and icon, copied unchanged from the parsed instance.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleImageResource : IModuleImageResource
    {
        #region Constructors

        #endregion

        #region Properties

        public string ModuleImageName { get; internal set; }
        public string ModuleIconName { get; internal set; }

        #endregion
    }
}
