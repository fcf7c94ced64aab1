namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Enums;
    using Globalization;
    using Plugin;
    using NORSAREX.Base;

    /// <summary>
    /// 波前擷取cascading plugin轉字串
    /// </summary>
    public class CascadingPluginRxToStringConverter : ConnectionPluginToStringConverter
    {
        /// <summary>
        /// Get the functionality of functional blocks.
        /// </summary>
        /// <param name="value">The plugin type.</param>
        /// <returns>The functionality of functional blocks.</returns>
        protected override string GetFunctionalityDescription(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The exact type is compared, so boxed integers or other enums are rejected even when
            // they hold a valid value.
            if (value.GetType() != typeof(CascadingPluginType))
            {
                var message = string.Format("The value type should be CascadingPluginType. But is {0}", value.GetType());
                throw new LcException(this.ToString(), message);
            }

            var inValue = (CascadingPluginType)value;
            // The tooltip comes from the virtual lookup, so a subclass can swap the text while
            // keeping this validation.
            return GetCascadingPluginTooltip(inValue);
        }

        /// <summary>
        /// Get the amount of pin number.
        /// </summary>
        /// <param name="value">The plugin type.</param>
        /// <returns>The amount of pin number.</returns>
        protected override ushort GetPinCount(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // These checks match the description path, so either call rejects a bad value before
            // the cast.
            if (value.GetType() != typeof(CascadingPluginType))
            {
                var message = string.Format("The value type should be CascadingPluginType. But is {0}", value.GetType());
                throw new LcException(this.ToString(), message);
            }

            var inValue = (CascadingPluginType)value;
            return Plugins.GetPinCount(inValue);
        }

        /// <summary>
        /// This overload is not part of the single-value converter contract, so bindings never
        /// reach it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get tooltip of cascading plugin.
        /// </summary>
        /// <param name="type">The hardware type of cascading plugin.</param>
        /// <returns>The tooltip of cascading plugin.</returns>
        protected virtual string GetCascadingPluginTooltip(CascadingPluginType type)
        {
            // Only CascadingIO8 has a description. Other plug-in types give an empty string, which
            // leaves {2} blank.
            switch (type)
            {
                case CascadingPluginType.CascadingIO8:
                    return DeviceDetailsViewRes.RxCascadingIO8Tooltip;

                default:
                    return string.Empty;
            }
        }
    }
}
