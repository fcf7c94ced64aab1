using System.ComponentModel;
using System;
using System.Globalization;
using System.Linq;

namespace ZalveLia.Acf
{
    /// <summary>
    /// The class represents an acf symbolic element type converter.
    /// </summary>
    public class AcfSymbolicElementTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are not accepted: ConvertFrom leaves them to the base converter, which cannot
            // turn a name back into an element.
            if (sourceType == typeof(string))
                return false;
            else
                return base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            Type[] allTypes = { typeof(IAcfSymbolicElement) };
            // Any type that IAcfSymbolicElement is assignable to counts as a target, including
            // object.
            bool legalType = allTypes.Any(type => type.IsAssignableFrom(destinationType));

            // String targets are allowed as well, yielding the element's name.
            if (legalType)
                return true;
            else if (destinationType == typeof(string))
                return true;
            else
                return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Converts the given value object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // No string conversion is done here, and CanConvertFrom does not accept strings; the
            // base decides.
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Type[] allTypes = { typeof(IAcfSymbolicElement) };
            bool legalType = allTypes.Any(type => type.IsAssignableFrom(destinationType));

            // For element-compatible targets, a value that is not an element becomes null instead
            // of raising an error.
            if (legalType)
                return value as IAcfSymbolicElement;
            // A string is produced only from an element; any other value goes to the base
            // converter.
            if ((destinationType == typeof(string)) && (value is IAcfSymbolicElement))
            {
                IAcfSymbolicElement item = value as IAcfSymbolicElement;
                return item.Name;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns whether the given value object is valid for this type and for the specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return base.IsValid(context, value);
        }
        /// <summary>
        /// Returns a string that represents the current object. (Overrides Object.ToString().)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
