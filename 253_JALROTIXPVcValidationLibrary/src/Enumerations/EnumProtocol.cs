/*
 * Communication protocols a device can use, each with a display description and a text converter.
 */
using JALROTIX.PVcValidationLibrary.TypeConverters ;
using System.ComponentModel ;

namespace JALROTIX.PVcValidationLibrary.Enumerations
{
    /// <summary>
    /// ProtocolEnumConverter reads and writes member names, not these descriptions, so renaming a
    /// member changes the text it accepts and produces; its parsing upper-cases input, so names
    /// must stay all upper case.
    /// </summary>
    [TypeConverter(typeof(ProtocolEnumConverter))]
    public enum EnumProtocol 
    {
        [Description("DF1")]
        DF1=1, 

        [Description("DH485")]
        ALLENBRADLEY_DH485=2, 

        [Description("Modbus Serial")]
        MODBUS=3, 

        [Description("Modbus Ascii")]
        MODBUS_ASCII=4, 

        [Description("Modbus Unsolicited")]
        MODBUS_UNSOLICITED=5, 

        [Description("Allen-Bradley CIP Serial")]
        ALLENBRADLEY_MICRO800_SERIAL=6, 

        [Description("Allen-Bradley CIP Ethernet")]
        ALLENBRADLEY_MICRO800_ETHERNET=7, 

        [Description("Allen-Bradley SLC/PLC")]
        ALLENBRADLEY_ETHERNET=8, 

        [Description("Allen-Bradley MicroLogix/ENI")]
        CONTROLLOGIX_ETHERNET=9, 

        [Description("Modbus Ethernet")]
        MODBUS_ETHERNET=10, 
    }
}
