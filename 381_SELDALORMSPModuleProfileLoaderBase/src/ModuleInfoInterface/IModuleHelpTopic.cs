namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A module's help topic.
    /// </summary>
    public interface IModuleHelpTopic
    {
        string HelpTopic { get; }
    }
}
