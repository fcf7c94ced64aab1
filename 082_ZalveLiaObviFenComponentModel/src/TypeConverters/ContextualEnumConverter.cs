/*
 * Enum converter whose choices can depend on the object being edited. When that instance
 * implements IAcfTypeValueProvider, it supplies the values for the property's type; otherwise the
 * plain enum values are used. Both string conversions look up a table of value/text pairs that
 * subclasses may replace, and fall back to EnumConverter when no pair matches.
 */
using System.Linq;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.DotNet.Util;

namespace ZalveLia.ObviFen.ComponentModel.TypeConverters
{
	public class ContextualEnumConverter : EnumConverter
	{
		public ContextualEnumConverter(Type type)
			: base(type)
		{
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if(value is string)
			{
				return ConvertFromString(context, culture, value);
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return ConvertToString(context, culture, value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Both context and instance are needed. The parameterless GetStandardValues() call in
			// GetStringValues passes a null context, so by default the text table is built from
			// the plain enum values, not the contextual ones.
			if (context != null && context.Instance != null && context.Instance is IAcfTypeValueProvider)
			{
				return GetContextualStandardValues(context);
			}
			return base.GetStandardValues(context);
		}

		protected virtual StandardValuesCollection GetContextualStandardValues(ITypeDescriptorContext context)
		{
			var typeValueProvider = (IAcfTypeValueProvider)context.Instance;
			var convertedStandardValues = new ArrayList();

			// The provider's values are copied into an ArrayList because StandardValuesCollection
			// takes an ICollection.
			var values = typeValueProvider.GetTypeValues(context.PropertyDescriptor.PropertyType);
			foreach(var value in values)
			{
				convertedStandardValues.Add(value);
			}

			return new StandardValuesCollection(convertedStandardValues);
		}

		protected virtual IEnumerable<KeyValuePair<object, string>> GetStringValues()
		{
			var standardValues = GetStandardValues();
			if (standardValues != null)
			{
				foreach (var value in standardValues)
				{
					// The default text is the value's ToString(), for an enum its member name.
					yield return new KeyValuePair<object, string>(value, value.ToString());
				}
			}
		}

		protected virtual object ConvertFromString(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The text must match exactly, since the comparison is case-sensitive. If nothing
			// matches, FirstOrDefault gives a default pair whose Key is null, which leads to the
			// base conversion.
			var key = GetStringValues().
				FirstOrDefault(keyValue => keyValue.Value.Equals(value)).
				Key;

			if (key != null)
			{
				return key;
			}
			return base.ConvertFrom(context, culture, value);
		}

		protected virtual string ConvertToString(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// If no key matches, the default pair's Value is null, so the base enum conversion
			// produces the text.
			var stringValue = GetStringValues().
				FirstOrDefault(keyValue => keyValue.Key.Equals(value)).
				Value;

			if (stringValue != null)
			{
				return stringValue;
			}
			return (string) base.ConvertTo(context, culture, value, typeof(string));
		}
	}
}
