/*
 * Maps a ListItem wrapping an OverrideOptions value to a bool and back, for a two-way boolean
 * binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View.Helpers
{
    public class OverrideOptionToBoolConverter : IValueConverter
    {
        #region Top Interface Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ListItem<OverrideOptions> overrideOption = value as ListItem<OverrideOptions>;
            if (overrideOption != null)
            {
                // True only for Enabled; any other option gives false.
                return (overrideOption.EnumItemValue == OverrideOptions.Enabled);
            }

            // A value that is not a ListItem<OverrideOptions>, including null, throws instead of
            // returning a default.
            throw new GsrException(this.GetType().Name, "Invalid convert to Override value.");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing expects a bool: null throws NullReferenceException and another type
            // throws InvalidCastException.
            bool isChecked = (bool)value;

            // false maps to Disabled and never to another option.
            if (isChecked)
                return new ListItem<OverrideOptions>(OverrideOptions.Enabled);
            else
                return new ListItem<OverrideOptions>(OverrideOptions.Disabled);
        }
        #endregion
    }
}
