/*
 * Root tree node for a device. Only its constructors can set the device type and the virtual-group
 * flag.
 */
using Trending.Dto;

namespace Trending.Dto
{
    public class DeviceSelectionItem : TraceSelectionBaseItem
    {
        public override TraceSelectionItemType TraceTreeItemType { get; } = TraceSelectionItemType.Device;

        /// <summary>
        /// This overload leaves VirtualGroupAllowed at its default, false.
        /// </summary>
        public DeviceSelectionItem(DeviceType type) : base()
        {
            this.DeviceType = type;
        }
        public DeviceSelectionItem(DeviceType type, bool virtualGroupAllowed): base()
        {
            this.VirtualGroupAllowed = virtualGroupAllowed;
            this.DeviceType = type;
        }
    }
}
