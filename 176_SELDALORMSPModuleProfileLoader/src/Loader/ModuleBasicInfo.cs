/*
 * Carries the sections the base loader builds for one instance to the subclass's LoadModuleInfo,
 * which copies them onto the module it creates. Only LimitInfo has a public getter; the others are
 * internal.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.Loader
{
    class ModuleBasicInfo
    {
        #region Constructors

        public ModuleBasicInfo()
        {
        }

        #endregion

        #region Properties

        internal IModuleChannel ChannelInfo { get; set; }
        internal IModuleConfigData ConfigDataInfo { get; set; }
        internal IModuleHelpTopic HelpTopicInfo { get; set; }
        internal IModuleIdentity IdentifyInfo { get; set; }
        internal IModuleImageResource ImageResource { get; set; }
        public IModuleLimit LimitInfo { get; internal set; }
        internal IModuleUDFB UDFBInfo { get; set; }
        internal IModuleVersionControl VersionControlInfo { get; set; }

        #endregion
    }
}
