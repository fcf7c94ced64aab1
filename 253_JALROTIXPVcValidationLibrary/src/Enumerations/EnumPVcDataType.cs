/*
 * Data type codes for values; the numbers are not contiguous.
 */
namespace JALROTIX.PVcValidationLibrary.Enumerations 
{
    public enum EnumPVcDataType 
    {
        INT16=2, 
        INT32=3, 
        REAL=4, 
        BSTR=8, 
        BOOL=11, 
        INT8=16, 
        UINT8=17, 
        UINT16=18, 
        UIN32=19, 
    }
}
