namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// The names of a module's picture and icon.
    /// </summary>
    public interface IModuleImageResource
    {
        string ModuleImageName { get; }
        string ModuleIconName { get; }
    }
}
