using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// This class is used for enabling the Download button, 
    /// if there is no IP address(checks IP again before downloading too) validation rule error.
    /// </summary>
    public class ErrorsToDownloadButtonEnableConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ReadOnlyCollection<ValidationError> errorDictionary = value as ReadOnlyCollection<ValidationError>;
            // Enabled only when the error collection is empty. Any error at all disables the
            // button.
            if (errorDictionary.Count() == 0)
            {
                return true;    //There is no error, so the Download button should be enabled
            }

            return false;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converts one way only: the enabled state cannot be turned back into a list of
            // errors.
            throw new NotSupportedException();
        }
    }
}
