/*
 * Tree node for a group. It sets its device type, and optionally the virtual-group flag, at
 * construction.
 */
namespace Trending.Dto
{
    public class GroupSelectionItem : TraceSelectionBaseItem
    {
        public override TraceSelectionItemType TraceTreeItemType { get; } = TraceSelectionItemType.Group;
        /// <summary>
        /// VirtualGroupAllowed stays false with this overload.
        /// </summary>
        public GroupSelectionItem(DeviceType type): base()
        {
            this.DeviceType = type;
        }
        public GroupSelectionItem(DeviceType type, bool virtualGroupAllowed): base()
        {
            VirtualGroupAllowed = virtualGroupAllowed;
            this.DeviceType = type;
        }
    }
}
