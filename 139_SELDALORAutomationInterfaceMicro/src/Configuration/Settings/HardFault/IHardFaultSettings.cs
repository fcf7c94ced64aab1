/*
 * Holds one read-write flag for restarting the controller after a hard fault.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.HardFault
{
    public interface IHardFaultSettings
    {
        bool RestartController { get; set; }
    }   // interface IHardFaultSettings
}
