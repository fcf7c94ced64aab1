/*
 * Holds the id and the new name of a renamed device; unlike DeviceMonitorEventArgs, it does not
 * derive from EventArgs.
 */
namespace TorvaZa.TrendingPackage
{
    public class DeviceNodeRenamedEventArgs
    {
        public DeviceNodeRenamedEventArgs(string deviceId, string name)
        {
            this.DeviceId = deviceId;
            this.Name = name;
        }

        public string DeviceId { get; set; }

        public string Name { get; set; }
    }
}
