/*
 * Holds the single read-write switch that enables the Modbus TCP server port.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    public interface IModbusTcpServerSetting
    {
        bool EnableModbusTcpServerPort { get; set; }
    }   // interface IModbusTcpServerSetting
}
