/*
 * Scales an image height by a fixed factor to give the InterptArea height; a value that is not a
 * double gives 0.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using NORSAREX.Utilities;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using NORSAREX.Dialogs;
using NORSAREX.Globalization;
using NORSAREX.Plugin;
using NORSAREX.Enums;
using NORSAREX.Logger;
using NORSAREX.WpfBase.Converters;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class ImageHeightToInterptAreaHeightConverter: IValueConverter
    {
        private const double LcBodyRectHeightFactor = 0.5384615384615384;
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var height = value;
            if (height is double)
            {
                var doubleHeight = (double)height;
                // Example: a height of 130 gives 130 × 0.5384615384615384 = 70.
                return doubleHeight*LcBodyRectHeightFactor;
            }

            // Boxed as a double, so the binding target receives a number of the same type whether
            // the input was usable or not.
            return (double)0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
