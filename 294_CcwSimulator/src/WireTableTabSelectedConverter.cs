/*
 * Maps a tab's selected flag back to an AdType, matching the converter parameter against the enum
 * member names "Digital" and "Analog".
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator
{
    [ValueConversion(typeof(AdType), typeof(bool))]
    public class WireTableTabSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exceptions.SimulatorUiException("Not Implemented.");
        }

        /// <summary>
        /// TabItem selected to AdType.
        /// </summary>
        /// <returns>An enumeration value of AdType</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike SwitchModeConverter, deselection writes Unknown to the source instead of
            // skipping the update.
            if (false.Equals(value))
            {
                return AdType.Unknown;
            }

            // Digital.
            if (true.Equals(value))
            {
                // This is a case-sensitive match against a string parameter; a non-string
                // parameter never matches.
                if (AdType.Digital.ToString().Equals(parameter))
                {
                    return AdType.Digital;
                }
            }

            // Analog.
            if (true.Equals(value))
            {
                if (AdType.Analog.ToString().Equals(parameter))
                {
                    return AdType.Analog;
                }
            }

            // Reached for a true value with an unmatched parameter, or for a value that is not a
            // bool.
            return AdType.Unknown;
       }

    }
}
