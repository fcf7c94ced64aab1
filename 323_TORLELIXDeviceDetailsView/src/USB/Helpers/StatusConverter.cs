namespace TORLELIX.DeviceDetailsView.USB.Helpers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Data;   
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// 
    /// Class to convert usb status.
    /// </summary>
    public class StatusConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="StatusConverter" /> class.
        /// </summary>
        public StatusConverter()
        {
            // Position 0 holds the enabled label and position 1 the disabled label.
            this.Add(ConfigViewsRex.USBStatusEnabled);
            this.Add(ConfigViewsRex.USBStatusDisabled);
        }

        #region IValueConverter Members

        /// <summary>
        /// 
        /// Convert the usb status to string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The enabled code picks index 1 and the disabled code picks index 0, the opposite of
            // the label order above; unknown codes get index 0.
            int index = 0;
            if (((string)value).Equals(((byte)USBValueConstants.eUSBStatus.Enabled).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBStatus.Disabled).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }

            return this.Items[index].ToString();
        }

        /// <summary>
        /// 
        /// Convert back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Read-only status display; conversion back is never supported.
            throw new NotSupportedException();
        }

        #endregion
    }
}
