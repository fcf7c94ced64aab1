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
    /// Class to convert USB suspend value.
    /// </summary>
    public class SuspendConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="SuspendConverter" /> class.
        /// </summary>
        public SuspendConverter()
        {
            // Position 0 is not suspended and 1 is suspended; Convert depends on this order.
            this.Add(ConfigViewsRex.USBNotSuspended);
            this.Add(ConfigViewsRex.USBSuspended);
        }

        #region IValueConverter Members

        /// <summary>
        /// 
        /// Convert the USB suspend value to string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unknown codes show as not suspended.
            int index = 0;
            if (((string)value).Equals(((byte)USBValueConstants.eUSBSuspended.NotSuspended).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBSuspended.Suspended).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }

            return this.Items[index].ToString();
        }

        /// <summary>
        /// 
        /// Convert back the USB suspend state.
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
