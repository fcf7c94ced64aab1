/*
 * Kinds of tree node, numbered 0 to 7 from Device.
 */
namespace Trending.Dto
{
    public enum TraceSelectionItemType
    {
        Device, Port, File, Group, Parameter, Bit, VariableParent, Variable
    }
}
