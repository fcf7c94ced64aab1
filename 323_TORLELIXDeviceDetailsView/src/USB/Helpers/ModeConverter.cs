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
    /// Class to convert USB Mode.
    /// </summary>
    public class ModeConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="ModeConverter" /> class.
        /// </summary>
        public ModeConverter()
        {
            // Position 0 is slave and 1 is host; Convert depends on this order.
            this.Add(ConfigViewsRex.USBModeSlave);
            this.Add(ConfigViewsRex.USBModeHost);
        }

        #region IValueConverter Members

        /// <summary>
        /// 
        /// Convert the USB mode.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any unknown mode code shows as slave.
            int index = 0;
            if (((string)value).Equals(((byte)USBValueConstants.eUSBMode.Slave).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBMode.Host).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }

            return this.Items[index].ToString();
        }

        /// <summary>
        /// 
        /// Convert back the USB mode.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Read-only status display; a binding that writes back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
