// Stands in for the logic engine's transfer of a resource's data values to a Micro800 controller: one
// CIP file (file object, class 0x37), moved with the requests the configuration download uses, that
// holds the values as text, a line "name=value" a variable.
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace LogicEngineStandIn
{
    /// <summary>The controller's data values file.</summary>
    public sealed class DataValuesFile : CIPFile
    {
        // No file gives the data values' file instance: 0x201, beside the logic image's.
        private const ushort ValuesInstance = 0x201;

        /// <summary>A file to send (content), or to read back (null).</summary>
        public DataValuesFile(byte[] content) : base(ValuesInstance, content == null ? 0u : (uint)content.Length, null)
        {
            Content = content;
        }

        /// <summary>The file as sent or as read back; null when nothing was read.</summary>
        public byte[] Content { get; private set; }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            return Content;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            Content = data;
        }
    }
}
