/*
 * Lists the controller models a device can be set to, each tagged with a display description; a
 * type converter maps those descriptions to and from the members when the enum is edited or stored
 * as text.
 */
using JALROTIX.PVcValidationLibrary.TypeConverters ;
using System.ComponentModel ;

namespace JALROTIX.PVcValidationLibrary.Enumerations
{
    /// <summary>
    /// ControllerEnumConverter matches text against these Description strings ignoring case, so
    /// each description should stay unique, even by case, for text to map back to one member.
    /// </summary>
    [TypeConverter(typeof(ControllerEnumConverter))]
    public enum EnumController 
    {
        [Description("Micrologix")]
        MICROLOGIX = 1, 

        [Description("SLC 500 Fixed I/O")]
        SLC_500_FIXED_IO = 2, 

        [Description("SLC 5/01")]
        SLC_5_01 = 3, 

        [Description("SLC 5/02")]
        SLC_5_02 = 4, 

        [Description("SLC 5/03")]
        SLC_5_03 = 5, 

        [Description("SLC 5/04")]
        SLC_5_04 = 6, 

        [Description("SLC 5/05")]
        SLC_5_05 = 7, 

        [Description("PLC-5")]
        PLC_5 = 8, 

        [Description("SLC 500 Modular I/O")]
        SLC_500_MODULAR_IO = 11, 

        [Description("Modbus")]
        MODBUS = 12, 

        [Description("Elliott")]
        ELLIOTT = 13, 

        [Description("Magnetek")]
        MAGNETEK = 14, 

        [Description("Omni")]
        OMNI = 15, 

        [Description("Daniel S500")]
        DANIEL_S500 = 16, 

        [Description("Dynamic Fluid Meter")]
        DYNAMIC_FLUID_METER = 17,

        [Description("Modbus Ascii")]
        MODBUS_ASCII = 18, 

        [Description("Flow Computers")]
        FLOW_COMPUTER = 19, 

        [Description("Flow Automation")]
        FLOW_AUTOMATION = 20, 

        [Description("Micro800")]
        MICRO800 = 22, 

        [Description("SLC 5/05 Open")]
        SLC_5_05_OPEN = 24, 

        [Description("PLC-5 Family")]
        PLC_5_FAMILY = 25, 

        [Description("ENI: MicroLogix")]
        ENI_MICROLOGIX = 26, 

        [Description("ENI: SLC 500 Fixed I/O")]
        ENI_SLC_500_FIXED_IO = 27, 

        [Description("ENI: SLC 500 Modular I/O")]
        ENI_SLC_500_MODULAR_IO = 28, 

        [Description("ENI: PLC-5")]
        ENI_PLC_5 = 29, 

        [Description("MicroLogix 1100")]
        MICROLOGIX_1100 = 30, 

        [Description("MicroLogix 1400")]
        MICROLOGIX_1400 = 31, 

        [Description("Mailbox")]
        MAILBOX = 33, 

        [Description("Instromet")]
        INSTOMET = 34, 

        [Description("Roxar RFM")]
        ROXAR_RFM = 35, 

        [Description("Fluenta FGM")]
        FLUENTA_FGM = 36, 

        /// <summary>
        /// A new member needs a Description, otherwise converting it to text throws.
        /// </summary>
        [Description("CompactLogix 5300")]
        COMPACT_LOGIX_5300 = 37, 

    }
}
