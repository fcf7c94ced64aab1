namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    using System;
    using System.Linq;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Used to detect the whether the Textbox values are empty or not
    /// </summary>
    public class MultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert the multiple values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>        
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
            // If the bound values are null, they count as empty
            if (values == null) { return false; }
            // A string counts only if it has non-whitespace text, and any other value counts if it
            // is not null. For example, ("Proj", "  ") gives false and disables OK. An empty array
            // gives true.
            return values.All(source => (source is string) ? !String.IsNullOrEmpty(((string)source).Trim()) : (source != null));
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Used only for the one-way IsEnabled binding of the OK button.
            throw new NotSupportedException();
        }
    }
}
