/*
 * Tag data types with numeric codes from 1 to 11 in declaration order.
 */
namespace JALROTIX.PVcValidationLibrary.Enumerations 
{
    public enum EnumKepDataType 
    {
        Boolean=1, 
        Byte=2, 
        Char=3, 
        Word=4, 
        Short=5, 
        DWord=6, 
        Long=7, 
        BCD=8, 
        LBCD=9, 
        Float=10, 
        String=11, 
    }
}
