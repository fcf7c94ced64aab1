using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// This class is used for parsing the error message into one string format.
    /// </summary>
    public class ErrorsToMessageConverter : IValueConverter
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
            // Will hold the error strings
            StringBuilder strBuilder = new StringBuilder();

            // Try to cast the incoming value to the type this is designed to get
            ReadOnlyCollection<ValidationError> errorDictionary = value as ReadOnlyCollection<ValidationError>;

            // If this did not turn out to be null...
            if ( errorDictionary != null )
            {
                // For each error...
                foreach (var errorContent in errorDictionary.Where(e => e.ErrorContent != null))
                {
                    // Combine the error strings
                    strBuilder.Append(errorContent.ErrorContent.ToString());
                }
            }            
           
            // Return all of the error strings
            return strBuilder.ToString();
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
            // Converts one way only: the combined message cannot be turned back into a list of
            // errors.
            throw new NotSupportedException();
        }
    }
}
