/*
 * Binding converter for the serial control-line setting, which arrives as the invariant decimal
 * text of an enum byte. Because the class is itself a collection of three localized labels, it can
 * serve both as a combo box's item source and as its converter. Convert returns either a label or
 * a list index, depending on the target type. ConvertBack turns an index back into the enum's
 * text. Both half-duplex variants show as one entry, and any unknown value shows as full duplex.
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
    /// Class to convert ControlLine enum values.
    /// </summary>
    public class ControlLineConverter : ObservableCollection<string>, IValueConverter
    {
        /// <summary>
        /// 
        /// Initializes a new instance of the <see cref="ControlLineConverter" /> class.
        /// </summary>
        public ControlLineConverter()
        {
            // The order of these Add calls fixes the indexes 0, 1 and 2 that Convert and
            // ConvertBack use; reordering them breaks both methods.
            this.Add(ConfigViewsRex.SerialPortEControlLineFullDuplexRangeValue);
            this.Add(ConfigViewsRex.SerialPortEControlLineHalfDuplexRangeValue);
            this.Add(ConfigViewsRex.SerialPortEControlLineNoHandshakeRangeValue);
        }

        #region IValueConverter Members

        /// <summary>
        /// 
        /// Convert the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A string target, such as text display, gets the label; any other target type, such
            // as a SelectedIndex binding, gets the int index from the else branch.
            if (targetType == typeof(string))
            {
                // The value must be a string: a non-string throws InvalidCastException, and null
                // throws NullReferenceException on Equals. For example, the text of
                // (byte)NoHandShake returns Items[2].
                if (((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.NoHandShake).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
                {
                    return this.Items[2].ToString();
                }

                if (((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.FullDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
                {
                    return this.Items[0].ToString();
                }

                // HalfDuplex and Half_Duplex_Continuous_Carrier both map to the half-duplex label,
                // so the two cannot be told apart on screen.
                if (((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.HalfDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal) || ((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.Half_Duplex_Continuous_Carrier).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
                {
                    return this.Items[1].ToString();
                }

                // Any unrecognized text falls back to the full-duplex label.
                return this.Items[0].ToString();
            }
            else
            {
                // This branch mirrors the label lookup above but returns the position in the list,
                // matching the order of the Add calls.
                if (((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.NoHandShake).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
                {
                    return 2;
                }

                if (((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.FullDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
                {
                    return 0;
                }

                if (((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.HalfDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal) || ((string)value).Equals(((byte)SerialPortValueConstants.eControlLine.Half_Duplex_Continuous_Carrier).ToString(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal))
                {
                    return 1;
                }

                // Unrecognized text selects index 0, full duplex.
                return 0;
            }
        }

        /// <summary>
        /// 
        /// Convert the value to back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int; other types throw InvalidCastException on the
            // unboxing cast.
            switch ((int)value)
            {
                case 0:
                    return ((byte)SerialPortValueConstants.eControlLine.FullDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture);

                case 1:
                    // Index 1 always writes HalfDuplex, so a stored Half_Duplex_Continuous_Carrier
                    // becomes HalfDuplex after a round trip through the UI.
                    return ((byte)SerialPortValueConstants.eControlLine.HalfDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture);

                case 2:
                    return ((byte)SerialPortValueConstants.eControlLine.NoHandShake).ToString(System.Globalization.CultureInfo.InvariantCulture);

                // Out-of-range indexes, such as -1 for no selection, write full duplex.
                default:
                    return ((byte)SerialPortValueConstants.eControlLine.FullDuplex).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
