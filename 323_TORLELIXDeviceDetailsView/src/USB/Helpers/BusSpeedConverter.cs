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
    /// Class to convert USB BusSpeed.
    /// </summary>
    public class BusSpeedConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="BusSpeedConverter" /> class.
        /// </summary>
        public BusSpeedConverter()
        {
            // Positions 0 low, 1 full, 2 high must match the indexes in Convert.
            this.Add(ConfigViewsRex.USBBusSppedLow);
            this.Add(ConfigViewsRex.USBBusSppedFull);
            this.Add(ConfigViewsRex.USBBusSppedHigh);
        }

        #region IValueConverter Members

        /// <summary>
        /// 
        /// Convert the USB bus value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unknown speed codes show as full speed.
            int index = 1;
            // The value must be a string with the enum byte in invariant decimal text; a
            // non-string value throws an InvalidCastException.
            if (((string)value).Equals(((byte)USBValueConstants.eUSBBusSpeed.Low).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBBusSpeed.Full).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBBusSpeed.High).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 2;
            }

            return this.Items[index].ToString();
        }

        /// <summary>
        /// 
        /// Convert back the USB bus value.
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
