/*
 * Tree node for a parameter. It has only the type-only constructor, so VirtualGroupAllowed stays
 * false.
 */
namespace Trending.Dto
{
    public class ParameterSelectionItem : TraceSelectionBaseItem
    {
        public override TraceSelectionItemType TraceTreeItemType { get; } = TraceSelectionItemType.Parameter;

        public ParameterSelectionItem(DeviceType type): base()
        {
            this.DeviceType = type;
        }

        /// <summary>
        /// Marks a boolean parameter. IsVirtual and FullName are plain data carried with it.
        /// </summary>
        public bool IsBool { get; set; }
        public ushort Id { get; set; }
        public bool IsVirtual { get; set; }
        public string FullName { get; set; }
    }
}
