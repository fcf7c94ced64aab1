/*
 * The four Modbus data tables, numbered 0 to 3 from coils to holding registers.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum ModbusServerRegisterType
    {
        COILS = 0,
        DISCRETES_INPUTS = 1,
        INPUT_REGISTERS = 2,
        HOLDING_REGISTERS = 3,
    }
}
