/*
 * Turns a server status into display text for a WPF binding. NeedsUpdate and Unresponsive map to
 * localized strings. Any other value, null, an empty string resource or a non-string target gives
 * DependencyProperty.UnsetValue, so the binding uses its fallback. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TorvaZa.ActivationNotifier.Resources;

namespace TorvaZa.ActivationNotifier
{
	[ValueConversion(typeof(ServerStatusItem.StatusValue), typeof(string))]
	public class ServerStatusValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (targetType != typeof(string))
				return DependencyProperty.UnsetValue;

			var text = string.Empty;
			// A boxed value of another type casts to null and matches no case.
			switch(value as ServerStatusItem.StatusValue?)
			{
				case ServerStatusItem.StatusValue.NeedsUpdate:
					text = ANStrings.StatusNeedsUpdate;
					break;
				case ServerStatusItem.StatusValue.Unresponsive:
					text = ANStrings.StatusUnresponsive;
					break;
			}

			if(string.IsNullOrEmpty(text))
				return DependencyProperty.UnsetValue;

			return text;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
