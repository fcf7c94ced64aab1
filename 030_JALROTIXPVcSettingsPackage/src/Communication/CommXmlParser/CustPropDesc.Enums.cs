/*
 * Enumerations used by the communication settings parser. They cover the value types read from
 * schema type or base attributes, the ways a property is displayed, the kinds of channel and the
 * protocols. EnumValueType values are produced from strings by EnumValueTypeConverter.
 */
using System.ComponentModel;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    [TypeConverter(typeof(EnumValueTypeConverter))]
    public enum EnumValueType
    {
        /// <summary>
        /// ServermainParser converts enumeration values only for the first three members. For
        /// XS_UNSIGNEDLONG, SEQUENCE and NONE it keeps the raw string.
        /// </summary>
        XS_STRING, XS_BOOLEAN, XS_UNSIGNEDINT, XS_UNSIGNEDLONG,SEQUENCE,NONE
    }

    public enum EnumDisplayStyle
    {
        FLATTEN,
        POPUP_PANEL,
        POPUP_GRID,
        PROTOCOL_CHOICE,

        /// <summary>A group shown as fixed controls of the editor (the DF1 timing groups).</summary>
        GROUP_CONTROL = PROTOCOL_CHOICE + 1
    }

    public enum EnumChannelChoice
    {
        Ethernet,
        Serial,
        EthernetEncapsulation,
        UnsolicitedEthernetEncapsulation
    }

    public enum EnumCommProtocol
    {
        AB_DH485,AB_ETHERNET,CONTROLLOGIX_ETHERNET,COMPACTLOGIX_ETHERNET,
        DF1, MODBUS, MODBUS_ASCII,MODBUS_ETHERNET,MODBUS_UNSOLICITED,
        AB_MICRO800_SERIAL,AB_MICRO800_ETHERNET
    }

}
