/*
 * Reads and writes the current value of one DPI parameter at class 0x03, attribute 0x09, with the
 * parameter number as the instance. The reply's size and decoding depend on the parameter's
 * descriptor. TryParseData asks the descriptor for its data size and hands the bytes to
 * DpiParameterData.Create. A write reuses the read message, switches it to DpiSet and sends the
 * bytes from GetBytesToWrite. A separate pair of static overloads decodes a raw 1-, 2- or 4-byte
 * value into a UInt32, choosing the width from the bytes remaining.
 */
using System;
using System.IO;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersValueDpiAdapter : DpiItemWriteTranslator<DpiParameterData>
    {
        public ParametersValueDpiAdapter(IDpiBasicParameterInternalValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region OnlineReadTranslator Members
        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage(((IDpiBasicParameterInternalValue)Owner).ParameterItem);
        }

        protected override Result TryParseData(Byte[] data, Object translatorToken, ref int startIndex, out DpiParameterData value)
        {
            IDpiBasicParameterInternalValue owner = (IDpiBasicParameterInternalValue)Owner;
            // The descriptor is taken from the owner's ParameterItem at parse time, so it has to
            // describe the same parameter that was read.
            return TryParseData(data, owner.ParameterItem.Descriptor, ref startIndex, out value);
        }
        #endregion

        #region OnlineWriteTranslator Members

        protected override OnlineMessage InitWrite(DpiParameterData value, out Object translatorToken)
        {
            translatorToken = null;
            // The write uses the read message's addressing; only the service becomes DpiSet and
            // the encoded value is attached.
            DpiMessage dpiMessage = GetReadMessage(((IDpiBasicParameterInternalValue)Owner).ParameterItem);
            dpiMessage.Priority = MessagePriority.Normal;
            dpiMessage.ServiceType = DpiService.DpiSet;
            dpiMessage.ServiceData = GetBytes(value);

            return dpiMessage;
        }
        #endregion
        #region Translation Methods

        public static DpiMessage GetReadMessage(IDpiBasicParameterItem src)
        {
            Byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            UInt16 parameterNumber = src.Instance;

            return GetReadMessage(portNumber, isVirtual, parameterNumber);
        }
        public static DpiMessage GetReadMessage(Byte portNumber, bool isVirtual, UInt16 parameterNumber)
        {
            DpiMessage dpiMessage = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = parameterNumber,
                AttributeNumber = 0x09
            };
            dpiMessage.Priority = MessagePriority.Normal;
            return dpiMessage;
        }
        public static Result TryParseData(Byte[] data, DpiParameterDescriptor descriptor, ref int startIndex, out DpiParameterData value)
        {
            value = null;
            Byte dataLength = descriptor.GetDataSize();
            // Min and max are both the descriptor's size, so the reply must have exactly that many
            // bytes; with a 2-byte descriptor a 4-byte reply fails. On failure value stays null
            // and startIndex does not move.
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, dataLength, dataLength);
            if (result.IsSuccess())
            {
                value = DpiParameterData.Create(data, startIndex, descriptor);
                startIndex += dataLength;
            }

            return result;
        }

        /// <summary>
        /// Uses the BitConverter to parse the bytes according length of the array
        /// </summary>
        public static Result TryParseData(Byte[] data, out UInt32 value)
        {
            // Starting at index 0 means the whole array must be 1, 2 or 4 bytes long to parse.
            int startIndex = 0;
            return TryParseData(data, ref startIndex, out value);
        }
        public static Result TryParseData(Byte[] data, ref int startIndex, out UInt32 value)
        {
            value = 0;
            Result result = Result.GetSuccessResult();
            int totalLength = data.Length;

            // The width comes from the bytes left after startIndex: with 6 bytes and startIndex 2,
            // four remain and a UInt32 is read.
            if (data.Length - startIndex == 1)
            {
                value = data[startIndex];
                startIndex += 1;
            }
            else if (data.Length - startIndex == 2)
            {
                value = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
            }
            else if (data.Length - startIndex == 4)
            {
                value = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
            }
            else if (data.Length - startIndex < 4)
            {
                // Three remaining bytes, zero, or a startIndex past the end land here with
                // DpiResult 8, and more than four land in the last branch with DpiResult 9. Both
                // branches log the total array length, not the remaining count, and leave value at
                // 0 and startIndex unchanged.
                result = new DpiResult((Byte)8);
                result.AppendLog("error parsing data.  It doen't have a valid length: " + totalLength.ToDecString());
            }
            else
            {
                result = new DpiResult((Byte)9);
                result.AppendLog("error parsing data.  It doen't have a valid length: " + totalLength.ToDecString());
            }
            return result;
        }

        public static Byte[] GetBytes(DpiParameterData value)
        {
            // Encoding is left to the DpiParameterData instance, which decides the bytes and their
            // count.
            return value.GetBytesToWrite();
        }
        #endregion
    }
}
