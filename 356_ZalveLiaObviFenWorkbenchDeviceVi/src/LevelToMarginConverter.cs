/*
 * Turns a tree level into a left margin, so that nested rows indent by a fixed step per level.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    internal class LevelToMarginConverter : IValueConverter
    {
        private const double DefaultIndentation = 20;        

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int, and a supplied parameter must be a boxed double; any
            // other type fails these unboxing casts.
            var level = (int)value;
            var indentation = DefaultIndentation;
            if (parameter != null)
                indentation = (double)parameter;

            // With the default step, level 3 gives 20 × 3 = 60 and level 0 gives 0.
            var margin = (level == 0) ? 0 : (indentation * level);
            return new Thickness(margin, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
