/*
 * Explicit values 0 to 6 keep the port-type numbers fixed if members are reordered;
 * EthernetProtocolType numbers implicitly, General 0 and Sockets 1, so inserting a member would
 * shift them.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration indicating what the diagnose port Type it is. The APIs will call different methods according to the port type.
    /// </summary>
    public enum DiagnosePortType
    {
        None = 0,
        EthernetDiagnose = 1,
        SerialPortDiagnose = 2,
        USBPortDiagnose = 3,
        FaultDiagnose = 4,
        ControllerDiagnose = 5,
        DeviceNetDiagnose = 6
    }

    /// <summary>
    /// Enumeration indicating what the Ethernet protocol type it is.
    /// </summary>
    public enum EthernetProtocolType
    {
        General = 0,
        Sockets
    }
}
