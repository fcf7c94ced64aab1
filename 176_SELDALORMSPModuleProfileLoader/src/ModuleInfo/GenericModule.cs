/*
 * Module built by the generic loader; it adds a description, a help file name, the maximum config
 * data length, and config tool support and path. Only ConfigToolPath has a public setter.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class GenericModule : ModuleBase, IGenericModule, IGenericModuleEx
    {
        #region Constructors

        #endregion

        #region properties

        public string ProductDescription { get; internal set; }
        public string HelpFileName { get; internal set; }
        public byte MaxConfigDataLen { get; internal set; }
        public bool IsConfigToolSupported { get; internal set; }
        public string ConfigToolPath { get; set; }

        #endregion
    }
}
