/*
 * Turns a uint written through the parameter's internal-value write source into a DsiInternalValue
 * typed by the parameter's descriptor, failing instead of truncating when the number does not fit
 * in 16 bits.
 */
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    internal class DatalinkProxyWriter : ProxyWriteTranslator<uint, DsiInternalValue>
    {
        IDsiParameterItem m_parameter;

        public DatalinkProxyWriter(IDsiParameterItem parameter)
            : base(parameter.InternalValue.WriteSource)
        {
            m_parameter = parameter;
        }

        protected override Result TryCreateProxyValue(uint value, out DsiInternalValue proxyValue)
        {
            // Example: 70000 exceeds 65535, so proxyValue is null and the error Result carries
            // both numbers; 65535 itself still passes.
            if (value > ushort.MaxValue)
            {
                proxyValue = null;
                return new Result(string.Format(CultureInfo.InvariantCulture
                    , "The value: {0} was not in the range of ushort: {1}", value, ushort.MaxValue));
            }

            proxyValue = new DsiInternalValue((ushort)value, m_parameter.Descriptor.Data.Value.ParameterType);
            return Result.GetSuccessResult();
        }
    }
}
