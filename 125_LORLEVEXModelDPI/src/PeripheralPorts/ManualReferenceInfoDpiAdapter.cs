/*
 * Reads manual reference information for port 0 of a non-virtual device and decodes the 8-byte
 * reply into a ManualReferenceInformation. InitRead sends the fixed request. The instance
 * TryParseData forwards to the static parser, which is public so it can be called without an
 * adapter.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class ManualReferenceInfoDpiAdapter : DpiItemTranslator<ManualReferenceInformation>
    {

        public ManualReferenceInfoDpiAdapter(IDpiManualReferenceInformationValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage()
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(0, false),
                ClassNumber = 0x02,
                InstanceNumber = 0,
                AttributeNumber = 0x0C,
                Priority = MessagePriority.Normal
            };
        }
        #region TryParseData
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ManualReferenceInformation value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out ManualReferenceInformation value)
        {
            value = null;
            // Only a lower bound is checked, so longer buffers are accepted and any bytes past the
            // eighth are left for the caller.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 8);
            if (!result.IsSuccess())
            {
                return result;
            }

            // Layout: one byte at offset 0, bytes 1–3 not read, then a UInt32 at offset 4.
            value = new ManualReferenceInformation(data[startIndex],
                                                   BitConverter.ToUInt32(data, startIndex + 4));
            // All eight bytes are consumed, including the three that are never read.
            startIndex += 8;

            return Result.GetSuccessResult();
        }
        #endregion
        #region Protected Methods
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage();
        }
        #endregion
    }
}
