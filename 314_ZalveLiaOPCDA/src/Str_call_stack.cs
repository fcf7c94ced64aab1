/*
 * Four fields: a POU number and three 32-bit values.
 */
namespace ZalveLia.OPC.DA
{
    // call stack element
    internal struct Str_call_stack
    {
        public ushort pouNumber;
        public uint sfcVA;
        public uint codeType;
        public uint instanceVA;
    }
}
