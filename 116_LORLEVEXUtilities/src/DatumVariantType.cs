/*
 * Byte tags for the kind of value a datum holds; the value 3 is unassigned.
 */
namespace LORLEVEX.Utilities
{
    public enum DatumVariantType : byte
    {
        None = 0,
        StringOnly = 1,
        Double = 0x02,
        Int_64 = 0x04,
        UInt_64 = 0x05,
        DateTime = 0x06,
        TimeSpan = 0x07,
        Boolean = 0x08,
        BitVector64 = 0x9
    }
}
