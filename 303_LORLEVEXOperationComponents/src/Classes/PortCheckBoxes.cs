/*
 * Holds an optional port number and an enabled flag, both fixed at construction;
 * IDevice.DeviceRunning passes one to its handlers.
 */
namespace LORLEVEX.OperationComponents.Classes
{
    public class PortCheckBoxes
    {
        public bool IsEnabled { get; private set; }
        public byte? Port { get; private set; }


        public PortCheckBoxes(byte? port, bool isEnabled)
        {
            Port = port;
            IsEnabled = isEnabled;
        }

    }
}
