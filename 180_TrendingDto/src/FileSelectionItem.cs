/*
 * Tree node for a file. Like the device node, it sets its type and optional virtual-group flag
 * only in its constructors.
 */
namespace Trending.Dto
{
    public class FileSelectionItem : TraceSelectionBaseItem
    {
        public override TraceSelectionItemType TraceTreeItemType { get; } = TraceSelectionItemType.File;
        /// <summary>
        /// VirtualGroupAllowed stays false unless the second overload is used.
        /// </summary>
        public FileSelectionItem(DeviceType type): base()
        {
            this.DeviceType = type;
        }
        public FileSelectionItem(DeviceType type, bool virtualGroupAllowed): base()
        {
            this.VirtualGroupAllowed = virtualGroupAllowed;
            this.DeviceType = type;
        }
    }
}
