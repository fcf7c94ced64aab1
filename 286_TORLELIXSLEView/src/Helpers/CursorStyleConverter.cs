using System;
using System.Windows.Data;
using System.Windows.Input;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.View.Helpers
{
    /// <summary>
    /// Shows a pin's <see cref="PinCursorStyle"/> (its view model's CursorStyle) as the mouse
    /// cursor of the pin control.
    /// </summary>
    [ValueConversion(typeof(PinCursorStyle), typeof(Cursor))]
    public class CursorStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is PinCursorStyle))
            {
                return Cursors.Arrow;
            }

            switch ((PinCursorStyle)value)
            {
                case PinCursorStyle.Hand:
                    return Cursors.Hand;
                case PinCursorStyle.No:
                    return Cursors.No;
                default:
                    return Cursors.Arrow;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
