/*
 * Design-time type converters that turn property values into display text and parse that text
 * back. Each enum converter keeps one readonly string per enum member. Its ConvertFrom matches
 * trimmed input against those strings, and its ConvertTo maps each member back to its string.
 * Empty or unknown input throws ArgumentException, and non-string sources or destinations go to
 * the base converter. ColorConverter stores a color as a UInt32 and shows it as "#" plus six hex
 * digits, BooleanStringConverter swaps in its own true/false text, and BorderStyleEnumConverter
 * trims its standard-values list when ColorPalette.IsMono is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Drawing.Design;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    #region EnumAlignmentEditor
    /// <summary>
    /// Two-way mapping between EnumAlignment members and nine display strings. ConvertFrom and
    /// ConvertTo must stay symmetric, so adding a member means adding a field, an else-if branch in
    /// ConvertFrom and a case label in ConvertTo.
    /// </summary>
    public class AlignmentEnumConverter : EnumConverter
    {
        /// <summary>
        /// These are instance fields filled from PVcCommonLibraryStrRes when the converter is
        /// constructed. Both directions read the same instance's fields, so the text ConvertTo
        /// produces is the text ConvertFrom accepts. If two fields ever held equal text,
        /// ConvertFrom would return the member of the first matching branch.
        /// </summary>
        public readonly string HLEFT_VTOP = PVcCommonLibraryStrRes.TopLeft;
        public readonly string HLEFT_VCENTER = PVcCommonLibraryStrRes.CenterLeft;
        public readonly string HLEFT_VBOTTOM = PVcCommonLibraryStrRes.BottomLeft;
        public readonly string HCENTER_VTOP = PVcCommonLibraryStrRes.TopCenter;
        public readonly string HCENTER_VCENTER = PVcCommonLibraryStrRes.Center;
        public readonly string HCENTER_VBOTTOM = PVcCommonLibraryStrRes.BottomCenter;
        public readonly string HRIGHT_VTOP = PVcCommonLibraryStrRes.TopRight;
        public readonly string HRIGHT_VCENTER = PVcCommonLibraryStrRes.CenterRight;
        public readonly string HRIGHT_VBOTTOM = PVcCommonLibraryStrRes.BottomRight;
        /// <summary>
        /// Handing the enum type to EnumConverter lets the base supply the standard values list and
        /// handle the conversions this class passes on.
        /// </summary>
        public AlignmentEnumConverter()
            : base(typeof(EnumAlignment))
        {
        }
        /// <summary>
        /// Tests the trimmed string against each field in order and returns the first match. For
        /// example, "  X " with HLEFT_VTOP holding "X" trims to "X" and returns
        /// EnumAlignment.HLEFT_VTOP.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value is not a string, so it skips this block and goes to base.ConvertFrom.
            if ( value is string )
            {
                // Trimming lets leading or trailing spaces still match, but inner spaces must
                // match the field text exactly.
                string strValue = ((string)value).Trim();

                // Input that is empty or all whitespace is rejected here with the same message the
                // final else uses.
                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumAlignment value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, HLEFT_VTOP ) == 0 )
                {
                    // string.Compare without a comparison option is case-sensitive under the
                    // current culture, so text that differs only in case falls through every
                    // branch to the exception.
                    return EnumAlignment.HLEFT_VTOP;
                }
                else if ( string.Compare( strValue, HLEFT_VCENTER ) == 0 )
                {
                    return EnumAlignment.HLEFT_VCENTER;
                }
                else if ( string.Compare( strValue, HLEFT_VBOTTOM ) == 0 )
                {
                    return EnumAlignment.HLEFT_VBOTTOM;
                }
                else if ( string.Compare( strValue, HCENTER_VTOP ) == 0 )
                {
                    return EnumAlignment.HCENTER_VTOP;
                }
                else if ( string.Compare( strValue, HCENTER_VCENTER ) == 0 )
                {
                    return EnumAlignment.HCENTER_VCENTER;
                }
                else if ( string.Compare( strValue, HCENTER_VBOTTOM ) == 0 )
                {
                    return EnumAlignment.HCENTER_VBOTTOM;
                }
                else if ( string.Compare( strValue, HRIGHT_VTOP ) == 0 )
                {
                    return EnumAlignment.HRIGHT_VTOP;
                }
                else if ( string.Compare( strValue, HRIGHT_VCENTER ) == 0 )
                {
                    return EnumAlignment.HRIGHT_VCENTER;
                }
                else if ( string.Compare( strValue, HRIGHT_VBOTTOM ) == 0 )
                {
                    return EnumAlignment.HRIGHT_VBOTTOM;
                }
                else
                {
                    // Any non-empty text that matches none of the nine fields ends here.
                    throw new ArgumentException( string.Format( "Invalid EnumAlignment value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources are left to EnumConverter's own handling.
                return base.ConvertFrom( context, culture, value );
            }
        }
        /// <summary>
        /// Produces display text only for a string destination with a non-null value. Any other
        /// request goes to the base.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // The cast unboxes value. An object that cannot unbox as EnumAlignment throws
                // InvalidCastException before any case is tested.
                switch ( (EnumAlignment)value )
                {
                    case EnumAlignment.HLEFT_VTOP:
                        return HLEFT_VTOP;

                    case EnumAlignment.HLEFT_VCENTER:
                        return HLEFT_VCENTER;

                    case EnumAlignment.HLEFT_VBOTTOM:
                        return HLEFT_VBOTTOM;

                    case EnumAlignment.HCENTER_VTOP:
                        return HCENTER_VTOP;

                    case EnumAlignment.HCENTER_VCENTER:
                        return HCENTER_VCENTER;

                    case EnumAlignment.HCENTER_VBOTTOM:
                        return HCENTER_VBOTTOM;

                    case EnumAlignment.HRIGHT_VTOP:
                        return HRIGHT_VTOP;

                    case EnumAlignment.HRIGHT_VCENTER:
                        return HRIGHT_VCENTER;

                    case EnumAlignment.HRIGHT_VBOTTOM:
                        return HRIGHT_VBOTTOM;

                    default:
                        {
                            // Reached by a numeric value with no named member, such as
                            // (EnumAlignment)99.
                            throw new ArgumentException( string.Format( "Invalid EnumAlignment value: {0}", value ) );
                        }
                }
            }
            else
            {
                // Covers null values and destinations other than string.
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region EnumBackgroundMode
    /// <summary>
    /// Same two-way mapping as the alignment converter, for the two EnumBackgroundMode members.
    /// </summary>
    public class BackgroundModeEnumConverter : EnumConverter
    {
        /// <summary>
        /// Both fields are read from PVcCommonLibraryStrRes per instance and serve both conversion
        /// directions.
        /// </summary>
        public readonly string BACKGROUND_OPAQUE = PVcCommonLibraryStrRes.Opaque;
        public readonly string BACKGROUND_TRANSPARENT = PVcCommonLibraryStrRes.Transparent;
        public BackgroundModeEnumConverter()
            : base(typeof(EnumBackgroundMode))
        {
        }
        /// <summary>
        /// Matches the trimmed text against BACKGROUND_OPAQUE first, then BACKGROUND_TRANSPARENT,
        /// comparing case-sensitively under the current culture.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                // Empty or whitespace-only input is rejected before any comparison.
                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumBackgroundMode value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, BACKGROUND_OPAQUE ) == 0 )
                {
                    return EnumBackgroundMode.BACKGROUND_OPAQUE;
                }
                else if ( string.Compare( strValue, BACKGROUND_TRANSPARENT ) == 0 )
                {
                    return EnumBackgroundMode.BACKGROUND_TRANSPARENT;
                }
                else
                {
                    // Any other text, such as the name of an enum member rather than its display
                    // string, is rejected here.
                    throw new ArgumentException( string.Format( "Invalid EnumBackgroundMode value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Uses an if/else chain rather than a switch, and the cast requires value to unbox as
            // EnumBackgroundMode.
            if ( destinationType == typeof( string ) && value != null )
            {
                if ( (EnumBackgroundMode)value == EnumBackgroundMode.BACKGROUND_TRANSPARENT )
                {
                    return BACKGROUND_TRANSPARENT;
                }
                else if ( (EnumBackgroundMode)value == EnumBackgroundMode.BACKGROUND_OPAQUE )
                {
                    return BACKGROUND_OPAQUE;
                }
                else
                {
                    // A numeric value with no named member lands here.
                    throw new ArgumentException( string.Format( "Invalid EnumBackgroundMode value: {0}", value ) );
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region EnumBorderStyle
    /// <summary>
    /// Two-way mapping for the four EnumBorderStyle members. It also overrides the list of standard
    /// values offered for selection.
    /// </summary>
    public class BorderStyleEnumConverter : EnumConverter
    {
        /// <summary>
        /// Display strings come from PVcCommonLibraryStrRes when the converter instance is built.
        /// </summary>
        public readonly string BORDER_NONE = PVcCommonLibraryStrRes.None;
        public readonly string BORDER_RAISED = PVcCommonLibraryStrRes.Raised;
        public readonly string BORDER_INSET = PVcCommonLibraryStrRes.Inset;
        public readonly string BORDER_LINE = PVcCommonLibraryStrRes.Line;
        public BorderStyleEnumConverter()
            : base(typeof(EnumBorderStyle))
        {
        }
        /// <summary>
        /// Trims the input and compares it case-sensitively with each field in turn. Empty input
        /// and unmatched text both throw ArgumentException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumBorderStyle value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, BORDER_NONE ) == 0 )
                {
                    return EnumBorderStyle.BORDER_NONE;
                }
                else if ( string.Compare( strValue, BORDER_RAISED ) == 0 )
                {
                    return EnumBorderStyle.BORDER_RAISED;
                }
                else if ( string.Compare( strValue, BORDER_INSET ) == 0 )
                {
                    return EnumBorderStyle.BORDER_INSET;
                }
                else if ( string.Compare( strValue, BORDER_LINE ) == 0 )
                {
                    return EnumBorderStyle.BORDER_LINE;
                }
                else
                {
                    throw new ArgumentException( string.Format( "Invalid EnumBorderStyle value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Case order does not matter here because each member has exactly one label. Value
                // must unbox as EnumBorderStyle.
                switch ( (EnumBorderStyle)value )
                {
                    case EnumBorderStyle.BORDER_INSET:
                        return BORDER_INSET;

                    case EnumBorderStyle.BORDER_LINE:
                        return BORDER_LINE;

                    case EnumBorderStyle.BORDER_NONE:
                        return BORDER_NONE;

                    case EnumBorderStyle.BORDER_RAISED:
                        return BORDER_RAISED;

                    default:
                        {
                            // Reached by a numeric value outside the four named members.
                            throw new ArgumentException( string.Format( "Invalid EnumBorderStyle value: {0}", value ) );
                        }
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
        /// <summary>
        /// When IsMono is false, the base returns every EnumBorderStyle member. The restriction
        /// below only narrows the offered list: ConvertFrom and ConvertTo still accept and produce
        /// the Raised and Inset text.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if ( ColorPalette.IsMono )
            {
                // Mono does not support the EnumBorderStyle.BORDER_RAISED & EnumBorderStyle.BORDER_INSET Enum values
                ArrayList al = new ArrayList();
                // Entries appear in the collection in the order they are added, NONE then LINE.
                al.Add( EnumBorderStyle.BORDER_NONE );
                al.Add( EnumBorderStyle.BORDER_LINE );
                StandardValuesCollection svc = new StandardValuesCollection( al );
                return svc;
            }
            else
            {
                // EnumConverter supplies every member of the enum given to the constructor.
                return base.GetStandardValues( context );
            }
        }
    }
    #endregion

    #region Color
    /// <summary>
    /// Keeps a color as a UInt32 and shows it as "#" followed by six hex digits. Conversions other
    /// than to or from string are left to UInt32Converter.
    /// </summary>
    public class ColorConverter : UInt32Converter
    {
        #region ColorConverter() Constructor
        public ColorConverter()
            : base()
        {
        }
        #endregion

        #region ConvertFrom
        /// <summary>
        /// Parses "#" plus six hex digits into a packed UInt32. Any other string, including an
        /// empty one, throws ArgumentException with the PVcCommonLibraryStrRes.InvalidColor
        /// message.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strColor = ((string)value).Trim().ToUpper();                 // Always convert to upper case, need consistency for UInt32 storage of Color
                string pattern = @"^#[a-f,A-F,0-9]{6}";									// Check string format (hex)
                // The pattern anchors only the start of the string, so the Length == 7 test is
                // what rejects trailing characters: "#1234567" matches the pattern but fails the
                // length test. IgnoreCase is redundant after ToUpper but harmless.
                if ( System.Text.RegularExpressions.Regex.IsMatch( strColor, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase ) && strColor.Length == 7 )
                {
                    // The first hex pair goes into B and the last into R, and R then takes the
                    // highest shift. "#123456" gives B=0x12, G=0x34, R=0x56 and returns 0x563412,
                    // so the first pair of the text lands in the low byte.
                    string hexB = strColor.Substring( 1, 2 );
                    string hexG = strColor.Substring( 3, 2 );
                    string hexR = strColor.Substring( 5, 2 );
                    byte B;
                    // AllowHexSpecifier reads the two digits as hex with no "0x" prefix. TryParse
                    // leaves 0 in the out byte whenever it returns false.
                    byte.TryParse( hexB, NumberStyles.AllowHexSpecifier, null, out B );
                    byte G;
                    byte.TryParse( hexG, NumberStyles.AllowHexSpecifier, null, out G );
                    byte R;
                    byte.TryParse( hexR, NumberStyles.AllowHexSpecifier, null, out R );
                    // The bytes are promoted to int for the shifts. The sum is at most 0xFFFFFF,
                    // so the cast to UInt32 loses nothing.
                    return (UInt32)( ( R << 16 ) + ( G << 8 ) + B );
                }
                else
                {
                    // The message is formatted with the trimmed, upper-cased text rather than the
                    // raw input.
                    throw new ArgumentException( string.Format( PVcCommonLibraryStrRes.InvalidColor, strColor ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to UInt32Converter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        #endregion
        #region ConvertTo
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Reverses the packing in ConvertFrom: the high byte becomes the last hex pair and
                // the low byte the first. 0x563412 gives B=0x56, G=0x34, R=0x12 and formats
                // "#123456", so parsed text round-trips unchanged. The masks drop any bits above
                // the low 24, and value must unbox as UInt32, so a boxed int throws
                // InvalidCastException.
                byte B = (byte)( ( (UInt32)value & 0x00FF0000 ) >> 16 );
                byte G = (byte)( ( (UInt32)value & 0x0000FF00 ) >> 8 );
                byte R = (byte)( ( (UInt32)value & 0x000000FF ) );
                // X2 writes each byte as exactly two uppercase hex digits, so the result always
                // has seven characters and passes ConvertFrom's checks.
                string strBGR = string.Format( "#{0:X2}{1:X2}{2:X2}", R, G, B );
                return strBGR;
            }
            else
            {
                // Null values and non-string destinations go to UInt32Converter.
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
        #endregion
    }
    #endregion

    #region BooleanStringConverter
    /// <summary>
    /// Replaces BooleanConverter's text for true and false with the two strings from
    /// PVcCommonLibraryStrRes, while the base's standard values and other conversions stay in
    /// place.
    /// </summary>
    public class BooleanStringConverter : BooleanConverter
    {
        /// <summary>
        /// Instance fields read once per converter and used for both output and matching input.
        /// </summary>
        public readonly string TRUE = PVcCommonLibraryStrRes.True;
        public readonly string FALSE = PVcCommonLibraryStrRes.False;

        public BooleanStringConverter()
            : base()
        {
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a boxed bool bound for string is rewritten. Null, non-bool values and other
            // destinations go to BooleanConverter.
            if ( destinationType == typeof( string ) && value is bool )
            {
                bool boolValue = (bool)value;
                if ( boolValue == true )
                {
                    return TRUE;
                }
                else if ( boolValue == false )
                {
                    return FALSE;
                }
                else
                {
                    throw new ArgumentException( string.Format( "Invalid value: {0}", value ) );
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
        /// <summary>
        /// Unlike the enum converters, this does not trim, and == compares ordinally and
        /// case-sensitively, so " True" with TRUE holding "True" does not match here.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string strValue = value as string; 
            // Null and non-string values skip straight to the base call.
            if ( strValue != null )
            {
                if ( strValue == TRUE )
                {
                    return true;
                }
                else if ( strValue == FALSE )
                {
                    return false;
                }
            }
            // Text that matches neither field is not rejected here. It goes to BooleanConverter,
            // which applies its own boolean parsing.
            return base.ConvertFrom( context, culture, value );
        }
    }
    #endregion

    #region EnumDateSeparator
    /// <summary>
    /// Maps EnumDateSeparator members to fixed single-character literals rather than resource text,
    /// so the shown separators do not depend on PVcCommonLibraryStrRes.
    /// </summary>
    public class DateSeparatorEnumConverter : EnumConverter
    {
        public readonly string DATE_SEPARATOR_SLASH = "/";
        public readonly string DATE_SEPARATOR_DASH = "-";
        public readonly string DATE_SEPARATOR_PERIOD = ".";
        public DateSeparatorEnumConverter()
            : base(typeof(EnumDateSeparator))
        {
        }
        /// <summary>
        /// For example, " - " trims to "-", matches DATE_SEPARATOR_DASH and returns
        /// EnumDateSeparator.DATE_SEPARATOR_DASH. An empty string or any other character throws
        /// ArgumentException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDateSeparator value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, DATE_SEPARATOR_SLASH ) == 0 )
                {
                    return EnumDateSeparator.DATE_SEPARATOR_SLASH;
                }
                else if ( string.Compare( strValue, DATE_SEPARATOR_DASH ) == 0 )
                {
                    return EnumDateSeparator.DATE_SEPARATOR_DASH;
                }
                else if ( string.Compare( strValue, DATE_SEPARATOR_PERIOD ) == 0 )
                {
                    return EnumDateSeparator.DATE_SEPARATOR_PERIOD;
                }
                else
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDateSeparator value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Value must unbox as EnumDateSeparator; each member maps back to its
                // one-character literal.
                switch ( (EnumDateSeparator)value )
                {
                    case EnumDateSeparator.DATE_SEPARATOR_SLASH:
                        return DATE_SEPARATOR_SLASH;

                    case EnumDateSeparator.DATE_SEPARATOR_DASH:
                        return DATE_SEPARATOR_DASH;

                    case EnumDateSeparator.DATE_SEPARATOR_PERIOD:
                        return DATE_SEPARATOR_PERIOD;

                    default:
                        {
                            // A numeric value with no named member lands here.
                            throw new ArgumentException( string.Format( "Invalid EnumDateSeparator value: {0}", value ) );
                        }
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region EnumDeadBandType
    /// <summary>
    /// Two-way mapping for the two EnumDeadBandType members, using the Percent and Number text from
    /// PVcCommonLibraryStrRes.
    /// </summary>
    public class DeadBandTypeEnumConverter : EnumConverter
    {
        public readonly string ALARM_PERCENT = PVcCommonLibraryStrRes.Percent;
        public readonly string ALARM_NUMBER = PVcCommonLibraryStrRes.Number;
        public DeadBandTypeEnumConverter()
            : base(typeof(EnumDeadBandType))
        {
        }
        /// <summary>
        /// Trims the input, rejects empty text, and compares it case-sensitively with ALARM_PERCENT
        /// and then ALARM_NUMBER.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDeadBandType value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, ALARM_PERCENT ) == 0 )
                {
                    return EnumDeadBandType.ALARM_PERCENT;
                }
                else if ( string.Compare( strValue, ALARM_NUMBER ) == 0 )
                {
                    return EnumDeadBandType.ALARM_NUMBER;
                }
                else
                {
                    // Any non-empty text that matches neither field is rejected here.
                    throw new ArgumentException( string.Format( "Invalid EnumDeadBandType value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Value must unbox as EnumDeadBandType. The braces around each case body only add
                // scope.
                switch ( (EnumDeadBandType)value )
                {
                    case EnumDeadBandType.ALARM_PERCENT:
                        {
                            return ALARM_PERCENT;
                        }

                    case EnumDeadBandType.ALARM_NUMBER:
                        {
                            return ALARM_NUMBER;
                        }

                    default:
                        {
                            // Reached by a numeric value outside the two named members.
                            throw new ArgumentException( string.Format( "Invalid EnumDeadBandType value: {0}", value ) );
                        }
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region EnumDecimalSeparator
    /// <summary>
    /// Two-way mapping for EnumDecimalSeparator using the literals "." and ",". The period literal
    /// is the same as the one in the date converter, but each converter returns members of its own
    /// enum.
    /// </summary>
    public class DecimalSeparatorEnumConverter : EnumConverter
    {
        public readonly string DECIMAL_SEPARATOR_PERIOD = ".";
        public readonly string DECIMAL_SEPARATOR_COMMA = ",";
        public DecimalSeparatorEnumConverter()
            : base(typeof(EnumDecimalSeparator))
        {
        }
        /// <summary>
        /// " , " trims to "," and returns DECIMAL_SEPARATOR_COMMA. Empty or other text throws
        /// ArgumentException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDecimalSeparator value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, DECIMAL_SEPARATOR_PERIOD ) == 0 )
                {
                    return EnumDecimalSeparator.DECIMAL_SEPARATOR_PERIOD;
                }
                else if ( string.Compare( strValue, DECIMAL_SEPARATOR_COMMA ) == 0 )
                {
                    return EnumDecimalSeparator.DECIMAL_SEPARATOR_COMMA;
                }
                else
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDecimalSeparator value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Value must unbox as EnumDecimalSeparator.
                switch ( (EnumDecimalSeparator)value )
                {
                    case EnumDecimalSeparator.DECIMAL_SEPARATOR_PERIOD:
                        return DECIMAL_SEPARATOR_PERIOD;

                    case EnumDecimalSeparator.DECIMAL_SEPARATOR_COMMA:
                        return DECIMAL_SEPARATOR_COMMA;

                    default:
                        {
                            // A numeric value with no named member lands here.
                            throw new ArgumentException( string.Format( "Invalid EnumDecimalSeparator value: {0}", value ) );
                        }
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region DecPt
    /// <summary>
    /// Two-way mapping for EnumDecPtType, showing FIXED with the FixedPosition text and
    /// KEYPADCONTROL with the KeypadControlled text.
    /// </summary>
    public class DecPtTypeEnumConverter : EnumConverter
    {
        public readonly string FIXED = PVcCommonLibraryStrRes.FixedPosition;
        public readonly string KEYPADCONTROL = PVcCommonLibraryStrRes.KeypadControlled;
        public DecPtTypeEnumConverter()
            : base(typeof(EnumDecPtType))
        {
        }
        /// <summary>
        /// Trims the input, rejects empty text, and compares it case-sensitively with FIXED and
        /// then KEYPADCONTROL.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDecPtType value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, FIXED ) == 0 )
                {
                    return EnumDecPtType.FIXED;
                }
                else if ( string.Compare( strValue, KEYPADCONTROL ) == 0 )
                {
                    return EnumDecPtType.KEYPADCONTROL;
                }
                else
                {
                    // Any non-empty text matching neither field ends here.
                    throw new ArgumentException( string.Format( "Invalid EnumDecPtType value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Value must unbox as EnumDecPtType.
                switch ( (EnumDecPtType)value )
                {
                    case EnumDecPtType.FIXED:
                        {
                            return FIXED;
                        }

                    case EnumDecPtType.KEYPADCONTROL:
                        {
                            return KEYPADCONTROL;
                        }

                    default:
                        {
                            // Reached by a numeric value outside the two named members.
                            throw new ArgumentException( string.Format( "Invalid EnumDecPtType value: {0}", value ) );
                        }
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region DEDataType
    /// <summary>
    /// Two-way mapping for the three EnumDEDataType members, using the UnsignedInteger, Integer and
    /// Float text.
    /// </summary>
    public class DEDataTypeEnumConverter : EnumConverter
    {
        public readonly string DT_UINT = PVcCommonLibraryStrRes.UnsignedInteger;
        public readonly string DT_INT = PVcCommonLibraryStrRes.Integer;
        public readonly string DT_FLOAT = PVcCommonLibraryStrRes.Float;
        public DEDataTypeEnumConverter()
            : base(typeof(EnumDEDataType))
        {
      }
        /// <summary>
        /// Tests DT_UINT, DT_INT and DT_FLOAT in that order after trimming. Because the match is
        /// exact and case-sensitive, a string that merely contains the Integer text does not match
        /// DT_INT.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumDEDataType value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, DT_UINT ) == 0 )
                {
                    return EnumDEDataType.DT_UINT;
                }
                else if ( string.Compare( strValue, DT_INT ) == 0 )
                {
                    return EnumDEDataType.DT_INT;
                }
                else if ( string.Compare( strValue, DT_FLOAT ) == 0 )
                {
                    return EnumDEDataType.DT_FLOAT;
                }
                else
                {
                    // Any non-empty text matching none of the three fields ends here.
                    throw new ArgumentException( string.Format( "Invalid EnumDEDataType value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Value must unbox as EnumDEDataType.
                switch ( (EnumDEDataType)value )
                {
                    case EnumDEDataType.DT_UINT:
                        return DT_UINT;

                    case EnumDEDataType.DT_INT:
                        return DT_INT;

                    case EnumDEDataType.DT_FLOAT:
                        return DT_FLOAT;

                    default:
                        {
                            // A numeric value with no named member lands here.
                            throw new ArgumentException( string.Format( "Invalid EnumDEDataType value: {0}", value ) );
                        }
                }
            }
            else
            {
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion

    #region EdgeDetect
    /// <summary>
    /// Two-way mapping for the three EnumEdgeDetect members. ALARM_LEVEL is shown with the Equal
    /// text rather than text named after the member.
    /// </summary>
    public class EdgeDetectEnumConverter : EnumConverter
    {
        public readonly string ALARM_RISING = PVcCommonLibraryStrRes.Rising;
        public readonly string ALARM_FALLING = PVcCommonLibraryStrRes.Falling;
        public readonly string ALARM_LEVEL = PVcCommonLibraryStrRes.Equal;
        public EdgeDetectEnumConverter()
            : base(typeof(EnumEdgeDetect))
        {
        }
        /// <summary>
        /// Trims the input, rejects empty text, and tests ALARM_RISING, ALARM_FALLING and
        /// ALARM_LEVEL in that order with case-sensitive comparison.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if ( value is string )
            {
                string strValue = ((string)value).Trim();

                if ( strValue.Length == 0 )
                {
                    throw new ArgumentException( string.Format( "Invalid EnumEdgeDetect value: {0}", strValue ) );
                }
                else if ( string.Compare( strValue, ALARM_RISING ) == 0 )
                {
                    return EnumEdgeDetect.ALARM_RISING;
                }
                else if ( string.Compare( strValue, ALARM_FALLING ) == 0 )
                {
                    return EnumEdgeDetect.ALARM_FALLING;
                }
                else if ( string.Compare( strValue, ALARM_LEVEL ) == 0 )
                {
                    return EnumEdgeDetect.ALARM_LEVEL;
                }
                else
                {
                    // Any non-empty text matching none of the three fields ends here.
                    throw new ArgumentException( string.Format( "Invalid EnumEdgeDetect value: {0}", strValue ) );
                }
            }
            else
            {
                // Non-string sources, including null, go to EnumConverter.
                return base.ConvertFrom( context, culture, value );
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ( destinationType == typeof( string ) && value != null )
            {
                // Value must unbox as EnumEdgeDetect. Each member maps to the same field
                // ConvertFrom tests, so the text round-trips.
                switch ( (EnumEdgeDetect)value )
                {
                    case EnumEdgeDetect.ALARM_RISING:
                        {
                            return ALARM_RISING;
                        }

                    case EnumEdgeDetect.ALARM_FALLING:
                        {
                            return ALARM_FALLING;
                        }

                    case EnumEdgeDetect.ALARM_LEVEL:
                        {
                            return ALARM_LEVEL;
                        }

                    default:
                        {
                            // Reached by a numeric value outside the three named members.
                            throw new ArgumentException( string.Format( "Invalid EnumEdgeDetect value: {0}", value ) );
                        }
                }
            }
            else
            {
                // Null values and destinations other than string go to EnumConverter.
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }
    }
    #endregion
}
