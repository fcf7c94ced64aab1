/*
 * Access modes, with combined read and write as zero.
 */
namespace JALROTIX.PVcValidationLibrary.Enumerations 
{
    public enum EnumAccess 
    {
        Read_Write=0, 
        Read=1, 
        Write=2, 
    }
}
