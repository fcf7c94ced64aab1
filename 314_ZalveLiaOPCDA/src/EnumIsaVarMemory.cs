/*
 * Memory area of a variable: input, output, internal, or UNKNOWN (-1).
 */
namespace ZalveLia.OPC.DA
{
    public enum EnumIsaVarMemory
    {
        UNKNOWN = -1,
        INPUT = 0,
        OUTPUT = 1,
        INTERNAL = 2
    }
}
