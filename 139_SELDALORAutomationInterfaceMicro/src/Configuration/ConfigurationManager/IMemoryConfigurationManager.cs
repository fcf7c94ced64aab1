namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    /// <summary>
    /// Narrower manager for the memory settings, beside the Get/SetupMemory calls of
    /// IMicro800ConfigurationManager. No file calls a member of it, so it declares none.
    /// </summary>
    public interface IMemoryConfigurationManager
    {
    }
}
