/*
 * Binding converter and item source for the Modbus serial role, which is held as the invariant
 * decimal text of an enum byte. The collection holds three localized labels in the order master,
 * slave, hybrid. Convert always returns a label, whatever the target type. ConvertBack compares
 * the incoming int with the enum's byte values, not with list positions, and returns that value's
 * text. Slave is the fallback in both directions.
 */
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
    /// Class to convert ModbusRole.
    /// </summary>
    public class ModbusRoleConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="ModbusRoleConverter" /> class.
        /// </summary>
        public ModbusRoleConverter()
        {
            // Convert depends on this order: Master is index 0, Slave is 1 and Auto is 2, shown
            // with the hybrid label.
            this.Add(ConfigViewsRex.ModbusDriverEModbusRoleModbusMasterRangeValue);
            this.Add(ConfigViewsRex.ModbusDriverEModbusRoleModbusSlaveRangeValue);
            this.Add(ConfigViewsRex.ModbusDriverEModbusRoleHybridModeRangeValue);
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
            // Starting at 1 means any text that matches no role displays as slave.
            int index = 1;
            if (((string)value).Equals(((byte)ModbusSerialLinkValueConstants.eModbusRole.Master).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 0;
            }
            else if (((string)value).Equals(((byte)ModbusSerialLinkValueConstants.eModbusRole.Slave).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 1;
            }
            else if (((string)value).Equals(((byte)ModbusSerialLinkValueConstants.eModbusRole.Auto).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                index = 2;
            }

            // A non-string value throws InvalidCastException at the casts above, and null throws
            // NullReferenceException on Equals.
            return this.Items[index].ToString();
        }

        /// <summary>
        /// 
        /// Convert back the values.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int. The case labels are the enum's byte values, so an int
            // lines up with a list position only where those values equal 0, 1 and 2.
            switch ((int)value)
            {
                case (byte)ModbusSerialLinkValueConstants.eModbusRole.Master:
                    return ((byte)ModbusSerialLinkValueConstants.eModbusRole.Master).ToString(System.Globalization.CultureInfo.InvariantCulture);

                case (byte)ModbusSerialLinkValueConstants.eModbusRole.Slave:
                    return ((byte)ModbusSerialLinkValueConstants.eModbusRole.Slave).ToString(System.Globalization.CultureInfo.InvariantCulture);

                case (byte)ModbusSerialLinkValueConstants.eModbusRole.Auto:
                    return ((byte)ModbusSerialLinkValueConstants.eModbusRole.Auto).ToString(System.Globalization.CultureInfo.InvariantCulture);

                // Any int that matches no role's byte value is written back as slave.
                default:
                    return ((byte)ModbusSerialLinkValueConstants.eModbusRole.Slave).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
