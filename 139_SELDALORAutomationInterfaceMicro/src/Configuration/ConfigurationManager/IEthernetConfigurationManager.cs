/*
 * Reads and writes the Modbus TCP server setting as a get and setup pair; no other Ethernet option
 * is exposed here.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    public interface IEthernetConfigurationManager
    {
        IModbusTcpServerSetting GetModbusTcpServerSettings();

        void SetupModbusTcpServerSettings(IModbusTcpServerSetting settings);
    }   // interface IEthernetConfigurationManager
}
