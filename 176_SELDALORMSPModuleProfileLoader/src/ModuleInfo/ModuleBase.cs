/*
 * Common part of every module kind: holds the eight info sections that each loader copies from
 * ModuleBasicInfo. The setters are internal, so code outside this assembly can read the sections
 * but not replace them.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    abstract class ModuleBase : IModule
    {
        #region Constructors

        protected ModuleBase()
        {
        }

        #endregion

        #region Properties
        
        public IModuleChannel ChannelInfo { get; internal set; }
        public IModuleConfigData ConfigDataInfo { get; internal set; }
        public IModuleHelpTopic HelpTopicInfo { get; internal set; }
        public IModuleIdentity IdentityInfo { get; internal set; }
        public IModuleImageResource ImageResourceInfo { get; internal set; }
        public IModuleLimit LimitInfo { get; internal set; }
        public IModuleUDFB UDFBInfo { get; internal set; }
        public IModuleVersionControl VersionControlInfo { get; internal set; }

        #endregion
    }
}
