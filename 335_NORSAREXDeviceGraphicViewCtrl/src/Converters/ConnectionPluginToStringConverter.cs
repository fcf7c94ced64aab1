namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Base;
    using Logger;
    using Plugin;
    using NORSAREX.WpfBase.Converters;

    /// <summary>
    /// 聯結線轉字串抽象類別
    /// </summary>
    public abstract class ConnectionPluginToStringConverter : EnumToStringConverter
    {
        /// <summary>
        /// Get the functionality of functional blocks.
        /// </summary>
        /// <param name="value">The plugin type.</param>
        /// <returns>The functionality of functional blocks.</returns>
        protected abstract string GetFunctionalityDescription(object value);

        /// <summary>
        /// Get the amount of pin number.
        /// </summary>
        /// <param name="value">The plugin type.</param>
        /// <returns>The amount of pin number.</returns>
        protected abstract ushort GetPinCount(object value);

        /// <summary>
        /// 轉換字串
        /// </summary>
        /// <param name="value">欲被轉換的數值</param>
        /// <param name="targetType">目標型別</param>
        /// <param name="parameter">轉換選項建議字串，例如ToString、Image</param>
        /// <param name="culture">語系</param>
        /// <returns>轉換後的字串</returns>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-string parameter throws rather than returning null, because the
            // parameter is the format string itself.
            string paraString = parameter as string;
            if (paraString == null)
            {
                throw new LcException(this.ToString(), "parameter must be string type");
            }
          
            if (null == value)
            {
                return null;
            }

            try
            {
                // The base enum text fills {0}, the pin count fills {1} and the description fills
                // {2} of the format parameter.
                string type = base.Convert(value, targetType, null, culture) as string;
                string description = this.GetFunctionalityDescription(value);
                ushort pinCount = this.GetPinCount(value);
                return string.Format(paraString, type, pinCount, description);
            }
            catch
            {
                LcLogger.Error(this.ToString(), "invalid plug-in type value");
                return null;
            }
        }
    }
}
