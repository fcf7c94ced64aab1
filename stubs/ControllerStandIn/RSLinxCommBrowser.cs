// Stand-in for the RSLinx Classic driver's communication browser under the type name by which the
// controller connection (074's ConnectToDevice) asks the communication server for it: the
// stand-in's own browser, reaching the controllers of ControllerStandIn.xml.
namespace LORLEVEX.Comm.RSLinx
{
    public class RSLinxCommBrowser : ControllerStandIn.StandInCommBrowser
    {
    }
}
