/*
 * Converts between EnumShape members and four display texts, which are read from
 * PVcCommonLibraryStrRes into readonly fields when the converter is constructed. ConvertFrom trims
 * a string and compares it with those fields in turn. ConvertTo switches on the member and returns
 * the matching field, so the output text parses back to the same shape. Non-string input and
 * non-string targets are delegated to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class ShapeEnumConverter : EnumConverter
    {
        /// <summary>
        /// These fields are public, so callers can read the exact text that ConvertFrom accepts for
        /// each shape.
        /// </summary>
        public readonly string RECTANGLE = PVcCommonLibraryStrRes.Rectangle;
        public readonly string ROUNDED_RECTANGLE = PVcCommonLibraryStrRes.RoundedRectangle;
        public readonly string CIRCLE = PVcCommonLibraryStrRes.Circle;
        public readonly string ELLIPSE = PVcCommonLibraryStrRes.Ellipse;
        

        /// <summary>
        /// Converter constructor
        /// </summary>
        public ShapeEnumConverter()
            : base(typeof(EnumShape))
        {
        }


        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                // Example: the CIRCLE text with spaces around it trims to that text and returns
                // EnumShape.CIRCLE.
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    throw new ArgumentException(String.Format("Invalid EnumShape value: {0}", sVal));
                }
                else if (String.Compare(sVal, RECTANGLE) == 0)
                {
                    return (EnumShape.RECTANGLE);
                }
                else if (String.Compare(sVal, ROUNDED_RECTANGLE) == 0)
                {
                    return (EnumShape.ROUNDED_RECTANGLE);
                }
                else if (String.Compare(sVal, CIRCLE) == 0)
                {
                    return (EnumShape.CIRCLE);
                }
                else if (String.Compare(sVal, ELLIPSE) == 0)
                {
                    return (EnumShape.ELLIPSE);
                }
                else
                {
                    // Because the comparison is exact and case-sensitive, any near miss, such as a
                    // difference in letter case, throws ArgumentException.
                    throw new ArgumentException(String.Format("Invalid EnumShape value: {0}", sVal));
                }
            }
            // Null is not a string, so it also reaches the base converter.
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null))
            {
                // An object that cannot be unboxed to EnumShape throws InvalidCastException at
                // this cast.
                EnumShape enumVal = ((EnumShape)value);
                switch (enumVal)
                {
                    case EnumShape.RECTANGLE:
                    {
                        return (RECTANGLE);
                    }
                    case EnumShape.ROUNDED_RECTANGLE:
                    {
                        return (ROUNDED_RECTANGLE);
                    }
                    case EnumShape.CIRCLE:
                    {
                        return (CIRCLE);
                    }
                    case EnumShape.ELLIPSE:
                    {
                        return (ELLIPSE);
                    }                                        
                    default:
                    {
                        // Only values outside the four named members get here. For example, if 10
                        // is undefined, (EnumShape)10 gives a message ending in 10.
                        throw new ArgumentException(String.Format("Invalid EnumShape value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }
    }     
}
