namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// The user-defined function block library that goes with a module.
    /// </summary>
    public interface IModuleUDFB
    {
        string UDFBLibrary { get; }
    }
}
