/*
 * Turns a receiver connection plugin type, together with the light curtain hardware type, into the
 * text shown for that plugin. The two-value Convert stores the hardware type in a field and hands
 * the plugin value to the inherited single-value Convert. The overridden hooks check the value's
 * type and supply its pin count and a functionality tooltip. The tooltip reads the stored hardware
 * type, so it reflects whatever the last successful two-value call set.
 */
using System;
using System.Windows.Data;
using NORSAREX.Base;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Plugin;
using NORSAREX.WpfBase.Converters;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class ConnectionPluginRxToStringConverter : ConnectionPluginToStringConverter, IMultiValueConverter
    {
        /// <summary>
        /// Last hardware type passed to the two-value Convert; it stays null until such a call
        /// succeeds, so the MLC-only tooltip extras are left out before then.
        /// </summary>
        private HwType? lightCurtainHwType_;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects exactly two values, the plugin type and a hardware type; a null second value
            // fails the nullable type test, so the method returns null instead of storing it.
            if (values.Length != 2 || !(values[0] is ConnectionPluginRxType) || !(values[1] is HwType?))
                return null;

            lightCurtainHwType_ = (HwType?) values[1];
            return Convert(values[0], targetType, parameter, culture);
        }

        protected override string GetFunctionalityDescription(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (value.GetType() != typeof(ConnectionPluginRxType))
            {
                var message = string.Format("The value type should be ConnectionPluginRxType. But is {0}",
                                           value.GetType());
                throw new LcException(this.ToString(), message);
            }
            var pugin = (ConnectionPluginRxType) value;

            return GetRxPluginTooltip(pugin);
        }

        protected override UInt16 GetPinCount(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (value.GetType() != typeof(ConnectionPluginRxType))
            {
                var message = string.Format("The value type should be ConnectionPluginRxType. But is {0}",
                                           value.GetType());
                throw new LcException(this.ToString(), message);
            }
            var pugin = (ConnectionPluginRxType)value;

            return Plugins.GetPinCount(pugin);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private string GetRxPluginTooltip(ConnectionPluginRxType type)
        {
            switch (type)
            {
                case ConnectionPluginRxType.CP_RX15_RX55:
                    return DeviceDetailsViewRes.Rx5pinFunctionalityTooltip;
                case ConnectionPluginRxType.RX85:
                    // For example, RX85 on an MLC device yields the 5-pin text followed by the BL5
                    // text, while on any other or unknown hardware type only the 5-pin text is
                    // returned.
                    return DeviceDetailsViewRes.Rx5pinFunctionalityTooltip + (lightCurtainHwType_.HasValue && lightCurtainHwType_.Value == HwType.MLC ? DeviceDetailsViewRes.BL5FunctionalityTooltip : string.Empty);
                case ConnectionPluginRxType.RX84:
                case ConnectionPluginRxType.RX95:
                    return DeviceDetailsViewRes.Rx8pinFunctionalityTooltip;
                case ConnectionPluginRxType.RX94:
                    return DeviceDetailsViewRes.Rx8pinFunctionalityTooltip + (lightCurtainHwType_.HasValue && lightCurtainHwType_.Value == HwType.MLC ? DeviceDetailsViewRes.MU8FunctionalityTooltip : string.Empty);

                // Any plugin type not listed gets an empty tooltip rather than an exception.
                default:
                    return string.Empty;
            }
        }
    }
}
