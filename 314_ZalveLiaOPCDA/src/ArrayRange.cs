/*
 * Unsigned lower and upper bounds, held as two public fields.
 */
namespace ZalveLia.OPC.DA
{
    public struct ArrayRange
    {
        public uint minimum;
        public uint maximum;
    }
}
