#region Using directives
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.ComponentModel;
using System.Windows.Markup;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Utilities;
#endregion

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// TypeConverter for proxy
	/// </summary>
	public class Isa5VariableProxyTypeConverter : TypeConverter
	{
		#region Constructor

		/// <summary>
		/// Strings are not accepted as a source: ConvertFrom adds nothing of its own, and the base
		/// TypeConverter cannot turn a name back into a variable.
		/// </summary>
		public Isa5VariableProxyTypeConverter()
			: base()
		{
		}

		#endregion
		#region Operation

		/// <summary>
		/// Return whether the converter can convert an object of the given type to the type of this converter.
		/// </summary>
		/// <param name="context">Provides format context of type ITypeDescriptorContext</param>
		/// <param name="sourceType">Type of the source that is being tested for convertibility</param>
		/// <returns>true if the converter can convert a string to the type of the source.</returns>
		public override bool CanConvertFrom(
			ITypeDescriptorContext context,
			Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return false;
			}
			return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>
		/// Return whether the converter can convert the of this converter to an object of the given type.
		/// </summary>
		/// <param name="context">Provides format context of type ITypeDescriptorContext</param>
		/// <param name="destinationType">Type of the source that is being tested for convertibility</param>
		/// <returns>true if the converter can convert to the desitnation.</returns>
		public override bool CanConvertTo(
			ITypeDescriptorContext context,
			Type destinationType)
		{
			// The converter claims it can convert to Isa5VariableProxy, but ConvertTo only handles
			// string itself and passes every other destination to the base class.
			if (destinationType == typeof(Isa5VariableProxy))
			{
				return true;
			}
			else if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Convert from the given object of proxy type to a proxy
		/// </summary>
		/// <param name="context">Provides format context of type ITypeDescriptorContext</param>
		/// <param name="culture">Type of the source that is being tested for convertibility</param>
		/// <param name="value">object to convert</param>
		/// <returns>Object converted</returns>
		public override object ConvertFrom(
			ITypeDescriptorContext context,
			CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Convert from the given object of proxy type to to the destination type
		/// </summary>
		/// <param name="context">Provides format context of type ITypeDescriptorContext</param>
		/// <param name="culture">Type of the source that is being tested for convertibility</param>
		/// <param name="value">object to convert</param>
		/// <param name="destinationType">Destination Type</param>
		/// <returns>Object converted</returns>
		public override object ConvertTo(
			ITypeDescriptorContext context,
			CultureInfo culture,
			object value,
			Type destinationType)
		{
			// A proxy becomes its Name when converted to a string; any other value or destination
			// goes to the base conversion.
			if (destinationType == typeof(string) &&
			    value is Isa5VariableProxy)
			{
				var variableProxy = value as Isa5VariableProxy;
				return variableProxy.Name;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Return the validity of the given object of proxy
		/// </summary>
		/// <param name="context">Provides format context of type ITypeDescriptorContext</param>
		/// <returns>true when the converter can convert to the desitnation.</returns>
		public override bool IsValid(
			ITypeDescriptorContext context,
			object value)
		{
			return base.IsValid(context, value);
		}
		/// <summary>
		/// Helper method for easy reading.
		/// </summary>
		public override string ToString()
		{
			return base.ToString();
		}

		#endregion
	}
}
