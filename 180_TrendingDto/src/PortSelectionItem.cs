/*
 * Tree node for a device port. The port number fits in a byte, so it ranges from 0 to 255.
 */
namespace Trending.Dto
{
    public class PortSelectionItem : TraceSelectionBaseItem
    {
        public override TraceSelectionItemType TraceTreeItemType { get; } = TraceSelectionItemType.Port;
        public PortSelectionItem(DeviceType type): base()
        {
            this.DeviceType = type;
        }
        /// <summary>
        /// The only way to set VirtualGroupAllowed on a port node.
        /// </summary>
        public PortSelectionItem(DeviceType type, bool virtualGroupAllowed): base()
        {
            VirtualGroupAllowed = virtualGroupAllowed;
            this.DeviceType = type;
        }
        public byte Number { get; set; }
    }
}
