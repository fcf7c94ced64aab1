/*
 * Reads and writes a 16-bit port mask on behalf of derived adapters, which only choose the DPI
 * request through GetReadMessage. A read sends that request and parses a UInt16 mask plus one
 * ignored byte. A write takes the same request, switches it to a high-priority set and sends the
 * mask followed by a key byte from GetPortMaskKey. Both directions therefore carry three bytes.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public abstract class MaskActiveDpiAdapter : DpiItemWriteTranslator<PortMaskFlags>
    {
        #region Constructors
        public MaskActiveDpiAdapter(IDpiMaskActiveValue owner, IConnection connection)
            : base(owner, connection)
        {
        }


        #endregion

        #region Abstract Methods
        protected abstract DpiMessage GetReadMessage(byte portNumber, bool virtualPort);
        #endregion

        #region Protected Methods
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out PortMaskFlags value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        /// <summary>
        /// The wire form is a UInt16 mask followed by one byte that is read and discarded. Both
        /// reads run because the operator is the non-short-circuit | (first failure wins).
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out PortMaskFlags value)
        {
            // value is 0 whenever parsing fails, so callers never see a partial mask.
            value = 0;
            ushort mask;
            byte reserved;

            Result result = DpiParsing.TryGetUInt16(data, ref startIndex, out mask) |
                DpiParsing.TryGetByte(data, ref startIndex, out reserved);

            if (result.IsSuccess())
            {
                value = (PortMaskFlags)mask;
            }

            return result;
        }

        protected override OnlineMessage InitWrite(PortMaskFlags value, out object translatorToken)
        {
            translatorToken = null;
            IDpiMaskActiveValue owner = (IDpiMaskActiveValue)Owner;

            // The derived class picks the attribute, and InitRead and InitWrite build the same
            // address, so reads and writes reach the same mask.
            DpiMessage message = GetReadMessage(
                owner.Manager.Port.Number,
                owner.Manager.IsVirtualDevice);

            message.ServiceType = DpiService.DpiSet;
            message.Priority = MessagePriority.High;
            message.ServiceData = MaskActiveDpiAdapter.GetBytesToWrite(value);
            return message;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            IDpiMaskActiveValue owner = (IDpiMaskActiveValue)Owner;

            return GetReadMessage(
                owner.Manager.Port.Number,
                owner.Manager.IsVirtualDevice);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// BitConverter gives host byte order. On a little-endian host, 0x0105 becomes bytes 0x05
        /// and 0x01 followed by the key 0x18.
        /// </summary>
        public static byte[] GetBytesToWrite(PortMaskFlags value)
        {
            return new byte[]
	        {
		        BitConverter.GetBytes((ushort)value)[0],
		        BitConverter.GetBytes((ushort)value)[1],
		        GetPortMaskKey(value)
	        };
        }

        public static byte GetPortMaskKey(PortMaskFlags value)
        {
            uint valueAsUInt = (uint)(ushort)value;
            byte setBitCount = 0;
            // Each pass clears the lowest set bit, so the loop runs once per set bit; 0x0105 has
            // three set bits.
            for (setBitCount = 0; valueAsUInt != 0; valueAsUInt &= valueAsUInt - 1)
            {
                setBitCount++;
            }
            // Three set bits give 24. A ushort has at most 16 set bits, so the result is at most
            // 128 and the modulo never changes it.
            return (byte)((setBitCount * 8) % 256);
        }
        #endregion
    }
}
