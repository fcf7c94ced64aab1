namespace ZalveLia.ObviFen.Viewpoints.Properties.Converters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Core.Authoring;

    using Acf;
    using Acf.Control;

    /// <summary>
    /// This class is a type converter for converting between the ZalveLia 5 IacfDefinitionType type and string type.
    /// </summary>
    internal class Isa5DefinitionTypeConverter : TypeConverter
    {
        /// <summary>
        /// Gets a value indicating whether this converter can convert from the given type using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">The Type to convert from.</param>
        /// <returns>true if the source type is string; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this authoring object can be converted to the specified destination type using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="destinationType">The Type to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Returns false even though ConvertTo yields a name, so the grid falls back to the
            // base rules for display.
            return false;
        }

        /// <summary>
        /// Convert from a string value.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">The CultureInfo to use.</param>
        /// <param name="value">The value</param>
        /// <returns>Object created from the string.</returns>
        /// <exception cref="ArgumentException">value isn't the correct type or has an invalid value.</exception>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (IAcfDataType type in GetDataTypes(context))
                {
                    // Matching is exact and case-sensitive on the type name; the first match wins.
                    if (type.Name == (string)value) return type;
                }
            }

            // Raised for non-string input and for names not found in scope, so free text is
            // rejected on commit.
            throw new ArgumentException();
        }

        /// <summary>
        /// Convert to a string value.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">The CultureInfo to use.</param>
        /// <param name="value">The value to convert.</param>
        /// <param name="destinationType">The Type to convert to.</param>
        /// <returns>Value created from object.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is IAcfDataType)
            {
                return ((IAcfDataType)value).Name;
            }
            if (destinationType == typeof(string) && value is string)
            {
                return value;
            }

            // Any other value or target type shows as an empty string instead of throwing.
            return string.Empty;
        }

        /// <summary>
        /// Gets whether this converter can create an instance for the PropertyGrid control.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>true if changes create an instance of this type; otherwise, false.</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Gets the properties for this type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="value">An Object value.</param>
        /// <param name="attributes">An array value.</param>
        /// <returns>A PropertyDescriptorCollection that represents the properties for this.</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return base.GetProperties(context, value, attributes);
        }

        /// <summary>
        /// Gets an indicator that is used to display the current propertyto get its properties.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>true if uses an member variables of this object to get its properties; otherwise, false.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Gets whether this variable is valid or not.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="value">An Object value.</param>
        /// <returns>true if this object is valid; otherwise, false.</returns>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return base.IsValid(context, value);
        }

        /// <summary>
        /// Gets a collection of standard values that the data type validate.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>A StandardValuesCollection that represents a standard values collection.</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<object> types = new List<object>();

            if (context != null)
            {
                foreach (IAcfDataType type in GetDataTypes(context))
                {
                    types.Add(type);
                }
            }
            else
            {
                // Without a context no element can be found, so a lone "BOOLEAN" string is offered
                // as a fallback.
                types.Add("BOOLEAN");        
            }

            return new TypeConverter.StandardValuesCollection(types);
        }

        /// <summary>
        /// Get the data type's collection
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>Collection of the data types</returns>
        private static IEnumerable<IAcfDataType> GetDataTypes(ITypeDescriptorContext context)
        {
            var instance = context.Instance;
            // Accepts the element itself or a ViewPointVariable wrapping one; anything else yields
            // no types.
            IAcfElement element = (instance is IAcfElement) ? (IAcfElement)instance : ((instance is ViewPointVariable) ? ((ViewPointVariable)instance).Instance : null);
            if (element == null) return Enumerable.Empty<Isa5DefinitionType>();
            // Context must not be null here; GetStandardValues guards this, but ConvertFrom does
            // not.
            return AcfUtility.GetAcfSymbol<Isa5DefinitionType>(element);
        }

        /// <summary>
        /// Determines whether this object supports a standard set of values.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>false always.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // The list is not exclusive, so text can be typed, yet ConvertFrom still rejects
            // unknown names.
            return false;
        }

        /// <summary>
        /// Gets whether this object supports a set of standard values that can be picked from a list.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>true always.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
