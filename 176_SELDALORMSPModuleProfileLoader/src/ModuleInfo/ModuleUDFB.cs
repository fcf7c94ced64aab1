/*
 * Holds the UDFB library name, copied unchanged from the parsed instance.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleUDFB : IModuleUDFB
    {
        #region Constructors

        #endregion

        #region Properties

        public string UDFBLibrary { get; internal set; }
        #endregion
    }
}
