namespace TORLELIX.DeviceDetailsView.USB.Helpers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Data;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// Class to convert USB State value.
    /// </summary>
    public class StateConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="StateConverter" /> class.
        /// </summary>
        public StateConverter()
        {
            // Positions 0 to 4 must stay in step with the indexes set in Convert.
            this.Add(ConfigViewsRex.USBStateInitializing);
            this.Add(ConfigViewsRex.USBStateFault);
            this.Add(ConfigViewsRex.USBStateInitialized);
            this.Add(ConfigViewsRex.USBStateConfigured);
            this.Add(ConfigViewsRex.USBStateReady);
        }

        #region IValueConverter Members

        /// <summary>
        /// 
        /// Convert the usb state value to string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unknown state codes show as ready, the same label as the ready code.
            int index = 4;
            // The value must be a string with the enum byte in invariant decimal text.
            if (((string)value).Equals(((byte)USBValueConstants.eUSBState.Initializing).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBState.Fault).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBState.Initialized).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 2;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBState.Configured).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 3;
            }
            else if (((string)value).Equals(((byte)USBValueConstants.eUSBState.Ready).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 4;
            }

            return this.Items[index].ToString();
        }

        /// <summary>
        /// 
        /// Convert back the value.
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
