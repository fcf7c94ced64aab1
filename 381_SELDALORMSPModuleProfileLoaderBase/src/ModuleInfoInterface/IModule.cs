namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A loaded module: the parts that every loader fills from one profile entry.
    /// </summary>
    public interface IModule
    {
        IModuleChannel ChannelInfo { get; }
        IModuleConfigData ConfigDataInfo { get; }
        IModuleHelpTopic HelpTopicInfo { get; }
        IModuleIdentity IdentityInfo { get; }
        IModuleImageResource ImageResourceInfo { get; }
        IModuleLimit LimitInfo { get; }
        IModuleUDFB UDFBInfo { get; }
        IModuleVersionControl VersionControlInfo { get; }
    }
}
