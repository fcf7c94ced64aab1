/*
 * Byte codes for simple variable types, 0 to 16 with no gaps.
 */
namespace ZalveLia.OPC.DA
{
    public enum IsaVariableIXLSimpleType : byte
    {
        // Valeurs d'un ELE_TYPE_SIMPLE_xxx 
        IsaUnknown = 0,
        /// <summary>
        /// Every known type is nonzero, so a zero byte decodes as IsaUnknown.
        /// </summary>
        IsaBool = 1,
        IsaSint = 2,
        IsaDint = 3,
        IsaTime = 4,
        IsaReal = 5,
        IsaString = 6,
        IsaBlock = 7,
        IsaUsint = 8,
        IsaInt = 9,
        IsaUint = 10,
        IsaUdint = 11,
        IsaLint = 12,
        IsaUlint = 13,
        IsaDate = 14,
        IsaLreal = 15,
        IsaLword = 16,
    }
}
