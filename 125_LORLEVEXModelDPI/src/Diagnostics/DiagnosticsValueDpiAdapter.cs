/*
 * Reads and writes the value attribute of one diagnostic item through DPI. Both directions address
 * class 33, attribute 1, at the item's instance. Reads go at low priority, and writes go at high
 * priority with a body taken from DpiParameterData.GetBytesToWrite. Replies are decoded by
 * ParametersValueDpiAdapter.TryParseData using the item's descriptor, so the value bytes follow
 * the same format as ordinary parameter values.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    /// <summary>
    /// DiagnosticsValueDpiAdapter DPI implementation.
    /// </summary>
    public class DiagnosticsValueDpiAdapter : DpiItemWriteTranslator<DpiParameterData>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner"></param>
        public DiagnosticsValueDpiAdapter(IDpiBasicParameterInternalValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort, UInt16 instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 33,
                InstanceNumber = instance,
                AttributeNumber = 1,
                Priority = MessagePriority.Low,
            };
        }

        /// <summary>
        /// Private and called by InitWrite; unlike the read message, it carries service data.
        /// </summary>
        private DpiMessage MessageWriteValue(byte portNumber, bool virtualPort, UInt16 instance, DpiParameterData data)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 33,
                InstanceNumber = instance,
                AttributeNumber = 1,
                ServiceData = data.GetBytesToWrite(),
                Priority = MessagePriority.High,
            };
        }

        /// <summary>
        /// Implementation.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="translatorToken"></param>
        /// <param name="startIndex"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiParameterData value)
        {
            // The translator token is ignored; the owner's descriptor is what the shared parser
            // receives to decide how the value bytes are read.
            var _this = (IDpiBasicParameterInternalValue)Owner;
            return Parameters.ParametersValueDpiAdapter.TryParseData(data, _this.ParameterItem.Descriptor, ref startIndex, out value);
        }

        /// <summary>
        /// InitRead implementation.
        /// </summary>
        /// <param name="translatorToken"></param>
        /// <returns></returns>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            // No token is needed, because parsing depends only on the owner's descriptor.
            translatorToken = null;
            var _this = (IDpiBasicParameterInternalValue)Owner;

            // Owner must also be an IChangingData whose Manager is the diagnostics class; the port
            // number comes from its Port object.
            var devParams = (IDpiDiagnosticsClass)((IChangingData)Owner).Manager;
            return GetReadMessage(devParams.Port.Number, devParams.IsVirtualDevice, _this.ParameterItem.Instance);
        }

        /// <summary>
        /// Uses the same instance and attribute as the read, so reads and writes address the same
        /// value.
        /// </summary>
        protected override OnlineMessage InitWrite(DpiParameterData value, out object translatorToken)
        {
            translatorToken = null;
            var _this = (IDpiBasicParameterInternalValue)Owner;
            var device = (IDpiDiagnosticsClass)((IChangingData)Owner).Manager;

            return MessageWriteValue(device.Port.Number, device.IsVirtualDevice, _this.ParameterItem.Instance,
                value);
        }
    }
}
