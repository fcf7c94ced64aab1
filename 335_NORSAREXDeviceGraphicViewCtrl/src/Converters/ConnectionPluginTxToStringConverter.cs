/*
 * Gives the transmitter connection plugin type its pin count for the inherited text converter;
 * unlike the receiver variant it offers no functionality tooltip and needs no hardware type.
 */
using System;
using NORSAREX.Base;
using NORSAREX.Enums;
using NORSAREX.Plugin;
using NORSAREX.WpfBase.Converters;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class ConnectionPluginTxToStringConverter : ConnectionPluginToStringConverter
    {
        protected override string GetFunctionalityDescription(object value)
        {
            return string.Empty;
        }

        protected override UInt16 GetPinCount(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Exact runtime type check: only a ConnectionPluginTxType passes, and anything else
            // raises an LcException naming the actual type.
            if (value.GetType() != typeof(ConnectionPluginTxType))
            {
                var message = string.Format("The value type should be ConnectionPluginTxType. But is {0}",
                                           value.GetType());
                throw new LcException(this.ToString(), message);
            }
            var pugin = (ConnectionPluginTxType)value;

            return Plugins.GetPinCount(pugin);
        }
    }
}
