/*
 * Turns a renewal status into display text for a WPF binding. Only RenewalSucceeded and
 * RenewalFailed map to localized strings. Any other value, null, an empty string resource or a
 * non-string target gives DependencyProperty.UnsetValue, so the binding uses its fallback.
 * Converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TorvaZa.ActivationNotifier.Resources;

namespace TorvaZa.ActivationNotifier
{
	[ValueConversion(typeof(RenewStatusItem.StatusValue), typeof(string))]
	public class RenewStatusValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (targetType != typeof(string))
				return DependencyProperty.UnsetValue;

			var text = string.Empty;
			// A boxed value of another type casts to null and matches no case.
			switch (value as RenewStatusItem.StatusValue?)
			{
				case RenewStatusItem.StatusValue.RenewalSucceeded:
					text = ANStrings.StatusRenewSuccessful;
					break;
				case RenewStatusItem.StatusValue.RenewalFailed:
					text = ANStrings.StatusRenewFailed;
					break;
			}

			if (string.IsNullOrEmpty(text))
				return DependencyProperty.UnsetValue;

			return text;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
