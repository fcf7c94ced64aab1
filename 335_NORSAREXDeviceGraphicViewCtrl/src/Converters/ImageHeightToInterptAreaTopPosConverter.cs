/*
 * Derives the InterptArea top position from an image height by multiplying it by a fixed factor
 * and by one half; input that is not a double yields 0.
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
    public class ImageHeightToInterptAreaTopPosConverter : IValueConverter 
    {
        private const double Half = 0.5;
        /// <summary>
        /// This factor and the one in the height converter add up to 1.
        /// </summary>
        private const double LcBodyRectTopPosFactor = 0.46153846153846156;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var top = value;
            if (top is double)
            {
                var doubleTop = (double)top;
                // Example: a height of 130 gives 130 × 0.46153846153846156 × 0.5 = 30, which is
                // half of the 60 left over when the height converter gives the area a height of
                // 70.
                return doubleTop * LcBodyRectTopPosFactor * Half;//top margin half of the left area that is useless
            }

            return (double)0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
