/*
 * Selects what CCWMaskTextBox accepts; Any turns filtering off.
 */
namespace ModuleProfileToolBase
{
    public enum MaskType
    {
        Any = 0,
        Integer = 1,
        Single = 2,
        IEC61131Name = 3,
        Byte = 4,
        UShort = 5,
        UInt = 6,
        SByte = 7,
        Short = 8,
        Int64 = 9,
        UInt64 = 10,
        Double = 11
    }
}
