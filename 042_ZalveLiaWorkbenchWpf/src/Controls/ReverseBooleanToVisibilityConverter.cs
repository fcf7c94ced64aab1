/*
 * Turns a bound flag into visibility with the sense reversed, and a visibility back into the
 * reversed flag.
 */
namespace ZalveLia.Workbench.Wpf.Controls
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    ///     A reverse version of BooleanToVisibilityConverter. (true is collapsed)
    /// </summary>
    [Localizability(LocalizationCategory.NeverLocalize)]
    public sealed class ReverseBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null, counts as false and so ends up Visible.
            var flag = false;

            if (value is bool)
            {
                flag = (bool) value;
            }
            else if (value is bool?)
            {
                var nullable = (bool?) value;
                flag = nullable.HasValue ? nullable.Value : false;
            }

            flag = !flag;

            return flag ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible maps back to false; Hidden, Collapsed or a non-Visibility value give
            // true.
            var back = value is Visibility && ((Visibility) value) == Visibility.Visible;
            return !back;
        }
    }
}
