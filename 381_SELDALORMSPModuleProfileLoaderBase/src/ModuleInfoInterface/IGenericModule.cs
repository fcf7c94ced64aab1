namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A module configured from its profile alone.
    /// </summary>
    public interface IGenericModule : IModule
    {
        string ProductDescription { get; }
        string HelpFileName { get; }
        byte MaxConfigDataLen { get; }
        bool IsConfigToolSupported { get; }
    }
}
