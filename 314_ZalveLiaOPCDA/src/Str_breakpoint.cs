/*
 * Pairs a POU number with a step identifier for a breakpoint.
 */
namespace ZalveLia.OPC.DA
{
    internal struct Str_breakpoint
    {
        public ushort pouNumber;
        public uint stepID;
    };
}
