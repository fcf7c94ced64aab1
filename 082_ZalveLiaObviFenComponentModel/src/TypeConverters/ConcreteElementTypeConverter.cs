using System;
using System.ComponentModel;
using System.Globalization;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.ObviFen.ComponentModel.TypeConverters
{
	/// <summary>
	/// Conncrete element (datatype, function, …) type converter.
	/// </summary>
	[Obsolete("Use specialized converter or Acf type converters.")]
	public class ConcreteElementTypeConverter : TypeConverter
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConcreteElementTypeConverter() { }

		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type
		/// of this converter, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="sourceType">A <see cref="Type"/> that represents the type you want to convert from.</param>
		/// <returns>true if this object can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Strings are not accepted: ConvertFrom leaves them to the base converter, which cannot
			// turn a name back into an element.
			if (sourceType == typeof(string))
			{
				return false;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
		/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Each element interface listed here is handled by a cast in ConvertTo.
			if (destinationType == typeof(IAcfDataType)) return true;
			if (destinationType == typeof(IAcfResource)) return true;
			if (destinationType == typeof(IAcfFunction)) return true;
			if (destinationType == typeof(IAcfProgram)) return true;
			if (destinationType == typeof(IAcfElement)) return true;
			if (destinationType == typeof(string)) return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified 
		/// context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="object"/> to convert.</param>
		/// <returns>An <see cref="object"/> that represents the converted value.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to</param>
		/// <returns>An <see cref="object"/> that represents the converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Each cast yields null when the value does not implement the requested interface,
			// rather than failing.
			if(destinationType == typeof(IAcfDataType))
			{
				return value as IAcfDataType;
			}
			if(destinationType == typeof(IAcfResource))
			{
				return value as IAcfResource;
			}
			if (destinationType == typeof(IAcfFunction))
			{
				return value as IAcfFunction;
			}
			if (destinationType == typeof(IAcfProgram))
			{
				return value as IAcfProgram;
			}
			if (destinationType == typeof(IAcfElement))
			{
				return value as IAcfElement;
			}
			// Data types, resources, functions and programs become their names, checked in that
			// order; any other value goes to the base converter.
			if (destinationType == typeof(string))
			{
				if(value is IAcfDataType)
				{
					var acfDataType = value as IAcfDataType;
					return acfDataType.Name;
				}
				if(value is IAcfResource)
				{
					var acfResource = value as IAcfResource;
					return acfResource.Name;
				}
        if (value is IAcfFunction)
				{
					var acfFunction = value as IAcfFunction;
					return acfFunction.Name;
				}
				if(value is IAcfProgram)
				{
					var acfProgram = value as IAcfProgram;
					return acfProgram.Name;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Returns whether the given value object is valid for this type and for the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">The <see cref="object"/> to test for validity.</param>
		/// <returns>true if the specified value is valid for this object; otherwise, false.</returns>
		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			return base.IsValid(context, value);
		}

		/// <summary>
		/// Returns a string that represents the current Object.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the current Object.</returns>
		public override string ToString()
		{
			return base.ToString();

		}
	}
}
