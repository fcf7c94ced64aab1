/*
 * Holds a single read-write switch that enables the Enip TCP server port.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    public interface IEnipTcpServerSetting
    {
        bool EnableEnipTcpServerPort { get; set; }
    }   // interface IEnipTcpServerSetting
}
