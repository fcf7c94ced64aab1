/*
 * Writes and reads the hard fault auto-restart setting, using one settings interface for both
 * directions.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.HardFault;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    public interface IHardFaultConfigurationManager
    {
        void SetupHardFaultAutoRestartSetting(IHardFaultSettings settings);

        IHardFaultSettings GetHardFaultAutoRestartSetting();
    }
}
