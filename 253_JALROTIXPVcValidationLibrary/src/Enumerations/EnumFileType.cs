/*
 * Data file types that a controller address can refer to, numbered 1 to 27 without gaps, with CIP
 * set apart at 40.
 */
namespace JALROTIX.PVcValidationLibrary.Enumerations 
{
    public enum EnumFileType 
    {
        INPUT=1, 
        OUTPUT=2, 
        STATUS=3, 
        INTEGER=4, 
        FLOAT=5, 
        BINARY=6, 
        ASCII=7, 
        STRING=8, 
        TIMER=9, 
        COUNTER=10, 
        LONG=11, 
        CONTROL=12, 
        BCD=13, 
        BLOCK_TRANSFER=14, 
        PLC_5_PID=15, 
        PLC_5_MSG=16, 
        MLX_PID=17, 
        MLX_MSG=18, 
        HSC=19, 
        RTC=20, 
        CS0=21, 
        CS1=22, 
        IOS=23, 
        OUTPUT_COILS=24, 
        INPUT_COILS=25, 
        INTERNAL_REGISTERS=26, 
        HOLDING_REGISTERS=27, 
        CIP=40, 
    }
}
