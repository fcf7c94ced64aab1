/*
 * Declares design-time enumerations, most tied to a type converter and one also to a custom editor
 * for property grids.
 */
using System.ComponentModel;
using System.Drawing.Design;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PVcCommonLibrary.Designtime.Enumerations
{
    public enum EditFlagEnum
    {
        U = 0,
        M = 1,
        N = 2,
        D = 3
    }

    [Editor(typeof(AlignmentEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(AlignmentEnumConverter))]
    public enum EnumAlignment
    {
        /// <summary>
        /// Each value is the horizontal position times three plus the vertical position, where left
        /// or top is 0, center is 1, and right or bottom is 2: HCENTER_VBOTTOM is 1*3+2 = 5.
        /// </summary>
        HLEFT_VTOP = 0,
        HLEFT_VCENTER = 1,
        HLEFT_VBOTTOM = 2,
        HCENTER_VTOP = 3,
        HCENTER_VCENTER = 4,
        HCENTER_VBOTTOM = 5,
        HRIGHT_VTOP = 6,
        HRIGHT_VCENTER = 7,
        HRIGHT_VBOTTOM = 8
    }

    [TypeConverter(typeof(BackgroundModeEnumConverter))]
    public enum EnumBackgroundMode
    {
        BACKGROUND_TRANSPARENT = 0,
        BACKGROUND_OPAQUE = 1
    }

    [TypeConverter(typeof(BorderStyleEnumConverter))]
    public enum EnumBorderStyle
    {
        /// <summary>
        /// The members other than BORDER_NONE are distinct single bits with the values 1, 2 and 4.
        /// </summary>
        BORDER_NONE = 0x0,
        BORDER_RAISED = 0x1,
        BORDER_INSET = 0x2,
        BORDER_LINE = 0x4
    }

    [TypeConverter(typeof(DEDataTypeEnumConverter))]
    public enum EnumDEDataType
    {
        DT_UINT = 0,
        DT_INT = 1,
        DT_FLOAT = 2
    }

    [TypeConverter(typeof(DateSeparatorEnumConverter))]
    public enum EnumDateSeparator
    {
        DATE_SEPARATOR_SLASH = 0,
        DATE_SEPARATOR_DASH = 1,
        DATE_SEPARATOR_PERIOD = 2
    }

    [TypeConverter(typeof(DeadBandTypeEnumConverter))]
    public enum EnumDeadBandType
    {
        /// <summary>
        /// Numbering starts at 1, so default(EnumDeadBandType), which is 0, names no member.
        /// </summary>
        ALARM_PERCENT = 1,
        ALARM_NUMBER = 2
    }
}
