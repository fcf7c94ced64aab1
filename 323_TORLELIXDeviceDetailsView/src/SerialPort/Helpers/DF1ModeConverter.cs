namespace TORLELIX.DeviceDetailsView.SerialPort.Helpers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Data;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// 
    /// Class to convert DF1 MODE.
    /// </summary>
    public class DF1ModeConverter : ObservableCollection<string>, IValueConverter
    {
      
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="DF1ModeConverter" /> class.
        /// </summary>
        public DF1ModeConverter()
        {
            // The index order here must match the indexes set in Convert: 0 point to point, 1
            // slave, 2 master, 3 shut down.
            this.Add(ConfigViewsRex.DF1DriverDF1ModePointToPoint);
            this.Add(ConfigViewsRex.DF1DriverDF1ModeHDSlave);
            this.Add(ConfigViewsRex.DF1DriverDF1ModeHDMaster);
            this.Add(ConfigViewsRex.DF1DriverDF1ModeShutDown);
        }

        #region IValueConverter Members
        /// <summary>
        /// 
        /// Convert value to string instance.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a string with the enum byte in invariant decimal text.
            int index;
            if (((string)value).Equals(((byte)CIPSerialValueConstants.eDF1Mode.PointToPoint).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }
            else if (((string)value).Equals(((byte)CIPSerialValueConstants.eDF1Mode.Slave).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }
            else if (((string)value).Equals(((byte)CIPSerialValueConstants.eDF1Mode.Master).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 2;
            }
            else
            {
                // Every code that is not one of the three above, shut down included, shows the
                // last label.
                index = 3;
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
            // Display only; a two-way binding that writes back will throw.
            throw new NotSupportedException();
        }

        #endregion
    }
}
