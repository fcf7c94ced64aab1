namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A generic module with an external configuration tool.
    /// </summary>
    public interface IGenericModuleEx : IGenericModule
    {
        string ConfigToolPath { get; set; }
    }
}
