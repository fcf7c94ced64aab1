/*
 * Numbers here differ from ControllerInputType: DC_24 and B are 1, AC and A are 2, and D and
 * DC_12_24 are separate values.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration indicating what the power supply type of the controller could be 
    /// </summary>
    public enum ControllerPowerSupplyType
    {
        // DontCare = 0
        DontCare = 0,

        // DC_24 = B = 1
        DC_24 = 1,
        B = 1,

        // AC = A = 2
        AC = 2,
        A = 2,

        // D = 3
        D = 3,

        // DC_12_24 = 4
        DC_12_24 = 4
    }
}
