/*
 * Holds a module's help topic string; the generic loader overwrites it after creation.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleHelpTopic : IModuleHelpTopic
    {
        #region Constructors

        #endregion

        #region Properties

        public string HelpTopic { get; internal set; }

        #endregion
    }
}
