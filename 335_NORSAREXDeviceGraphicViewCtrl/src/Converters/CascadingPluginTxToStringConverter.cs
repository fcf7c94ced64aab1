namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using Enums;
    using Globalization;

    /// <summary>
    /// 波前發射cascading plugin轉字串
    /// </summary>
    public class CascadingPluginTxToStringConverter : CascadingPluginRxToStringConverter
    {
         /// <summary>
        /// Get tooltip of cascading plugin.
        /// </summary>
        /// <param name="type">The hardware type of cascading plugin.</param>
        /// <returns>The tooltip of cascading plugin.</returns>
        protected override string GetCascadingPluginTooltip(CascadingPluginType type)
        {
            // Same lookup as the receiver, but with the transmitter resource text. Other types
            // give an empty string.
            switch (type)
            {
                case CascadingPluginType.CascadingIO8:
                    return DeviceDetailsViewRes.TxCascadingIO8Tooltip;

                default:
                    return string.Empty;
            }
        }          
    }
}
