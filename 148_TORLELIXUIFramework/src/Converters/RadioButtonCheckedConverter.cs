using System;
using System.Windows;
using System.Windows.Data;

namespace TORLELIX.UIFramework.Converters
{
    /// <summary>
    /// Exchange data with Radio Button
    /// </summary>
    public class RadioButtonCheckedConverter : IValueConverter
    {
        /// <summary>
        /// Checks if a value of Enum type is equal with value of To progidID parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws NullReferenceException here, before the enum check runs.
            Type type = value.GetType();

            if (!type.IsEnum)
            {
                throw new ArgumentException("The value must be a enum value");
            }

            // The parameter must be the same enum type and value, not its name as a string. A
            // string parameter always compares unequal, so the button shows unchecked.
            return value.Equals(parameter);
        }

        /// <summary>
        /// When a radio button is checked, changes the value with value of To progidID parameter.
        /// When a command is executed or radio button isn't checked, no changes and return null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecking a radio button must not write to the source. Otherwise every unchecked
            // button in the group would overwrite the value.
            if (!value.Equals(true))
            {
                return Binding.DoNothing;
            }

            return parameter;
        }

    }
}
