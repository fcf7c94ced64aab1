/*
 * Tree node for one bit of a parameter; it inherits the parameter fields and reports itself as
 * Bit.
 */
namespace Trending.Dto
{
    public class BitSelectionItem : ParameterSelectionItem
    {
        public override TraceSelectionItemType TraceTreeItemType { get; } = TraceSelectionItemType.Bit;

        public BitSelectionItem(DeviceType type) : base(type)
        { }
        public ushort Bit { get; set; }
    }
}
