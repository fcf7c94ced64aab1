/*
 * Reads and writes a parameter's raw 16-bit value over DPI. InitRead sends the DPI value read
 * request. Replies go through the instance TryParseData, which takes the parameter type from the
 * item's descriptor and wraps the number in a DsiInternalValue. InitWrite reuses the read request
 * for its addressing and turns it into a critical DpiSet that carries the two bytes from GetBytes.
 */
namespace LORLEVEX.Model.DSI.Parameters
{
    using System;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;

    public class ParametersValueDpiAdapter : DpiItemWriteTranslator<DsiInternalValue>
    {
        public ParametersValueDpiAdapter(IDsiParameterInternalValue owner, IConnection connection)
            :base(owner, connection)
        {
        }

        /// <summary>
        /// The value is truncated to UInt16 and encoded in the machine's byte order; on
        /// little-endian hardware 300 becomes 0x2C, 0x01.
        /// </summary>
        public static Byte[] GetBytes(DsiInternalValue value)
        {
            return BitConverter.GetBytes((UInt16)value.Value);
        }

        public static Result TryParseData(Byte[] data, DsiParameterType parameterType, ref Int32 startIndex, out DsiInternalValue value)
        {
            value = null;
            Result result;
            UInt16 paramValue;
            result = TryParseData(data, ref startIndex, out paramValue);

            if (result.IsSuccess())
            {
                value = new DsiInternalValue(paramValue, parameterType);
            }
            return result;
        }

        /// <summary>
        /// Needs at least one byte at startIndex. With none left it returns a DpiResult built from
        /// a fixed code instead of success, with value 0. With one byte left the value is that byte
        /// alone; with two or more a UInt16 is read. startIndex is not advanced.
        /// </summary>
        public static Result TryParseData(Byte[] data, ref Int32 startIndex, out UInt16 value)
        {
            if (startIndex == data.Length)
            {
                value = 0;
                return new DpiResult((Byte)225);
            }
            if (startIndex + 2 > data.Length)
            {
                value = data[startIndex];
            }
            else
            {
                value = BitConverter.ToUInt16(data, startIndex);
            }

            return Result.GetSuccessResult();
        }

        protected override Result TryParseData(Byte[] data, Object translatorToken, ref Int32 startIndex, out DsiInternalValue value)
        {
            IDsiParameterInternalValue inputs = (IDsiParameterInternalValue)this.Owner;
            // Requires the parameter's descriptor data to be loaded, because its ParameterType is
            // read from there.
            return TryParseData(data, inputs.ParameterItem.Descriptor.Data.Value.ParameterType,
                ref startIndex, out value);
        }

        /// <summary>
        /// Starting from the read message keeps the port and instance addressing. The service,
        /// priority and payload are then replaced to make it a set request.
        /// </summary>
        protected override OnlineMessage InitWrite(DsiInternalValue value, out Object translatorToken)
        {
            translatorToken = null;

            DpiMessage message = LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(((IDsiParameterData<DsiInternalValue>)this.Owner).Manager.PortNumber, false, 
                    ((IDsiParameterData<DsiInternalValue>)this.Owner).ParameterItem.Instance);

            message.Priority = MessagePriority.Critical;
            message.ServiceType = DpiService.DpiSet;
            message.ServiceData = ParametersValueDpiAdapter.GetBytes(value);
            return message;
        }

        public static DpiMessage GetReadMessage(IDsiParameterInternalValue src)
        {
            return LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(src.Manager.PortNumber, false, src.ParameterItem.Instance);
        }

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;
            var owner = (IDsiParameterInternalValue)Owner;
            DpiMessage message = GetReadMessage(owner);
            return message;
        }
    }
}
