/*
 * WPF value converter that negates booleans in both directions, so a bound flag can drive its
 * opposite state.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace NORSAREX.DeviceConfigPages.Converters
{
	public class BoolInverterConverter : IValueConverter
	{
		#region Implementation of IValueConverter
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return InverterBooleanValue(value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return InverterBooleanValue(value);
		}

		private static object InverterBooleanValue(object value)
		{
			if (value is bool)
			{
				bool boolValue = (bool)value;
				return !boolValue;
			}

			// Non-boolean values, including null, pass through unchanged.
			return value;
		}
		#endregion
	}
}
