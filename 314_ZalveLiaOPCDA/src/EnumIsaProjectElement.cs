/*
 * Kinds of project tree elements, with UNKNOWN (-1) for unclassified nodes.
 */
namespace ZalveLia.OPC.DA
{
    public enum EnumIsaProjectElement
    {
        UNKNOWN = -1,
        PROJECT = 0,
        CONFIG = 1,
        RESOURCE = 2,
        VARIABLE = 3,
        RESOURCE_MANAGEMENT = 4,
        VARIABLE_LOCKED = 5
    }
}
