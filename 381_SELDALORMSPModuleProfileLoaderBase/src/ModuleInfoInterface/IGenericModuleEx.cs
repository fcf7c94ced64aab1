namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A generic module with an external configuration tool (the profile's module and the I/O
    /// framework's module built from it both have one).
    /// </summary>
    public interface IGenericModuleEx
    {
        bool IsConfigToolSupported { get; }

        string ConfigToolPath { get; set; }
    }
}
