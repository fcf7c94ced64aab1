/*
 * Reads the SI reference-and-feedback record of port 0 on a non-virtual device and decodes it into
 * an SIReferenceAndFeedbackInformation. The reply is a fixed 24-byte block of four single-byte
 * fields and five floats. Two strings read with DpiParsing.TryGetStringN follow it. The instance
 * TryParseData forwards to the public static parser.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class SIReferenceFeedbackDpiAdapter : DpiItemTranslator<SIReferenceAndFeedbackInformation>
    {
        #region Constructors
        public SIReferenceFeedbackDpiAdapter(IDpiSIClassReferenceAndFeedbackValue owner, IConnection connection)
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
                AttributeNumber = 0x13,
                Priority = MessagePriority.Normal
            };
        }
        #endregion

        #region Public Methods
        public static Result TryParseData(byte[] data, ref int startIndex, out SIReferenceAndFeedbackInformation value)
        {
            value = null;
            // Only the fixed part is checked here; each of the two strings is checked by its own
            // read.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 24);
            if (!result.IsSuccess())
            {
                return result;
            }

            // Bytes 0–3 are single-byte fields: reference port, reference link number, feedback
            // port and feedback link number.
            byte refHPort = data[startIndex];
            byte refLogLnkNumber = data[startIndex + 1];
            byte fbHPort = data[startIndex + 2];
            byte fbLogLnkNumber = data[startIndex + 3];
            // Five floats sit at offsets 4, 8, 12, 16 and 20, in BitConverter's host byte order.
            float maxRefPrec = BitConverter.ToSingle(data, startIndex + 4);
            float fbPrec = BitConverter.ToSingle(data, startIndex + 8);
            float maxRefRng = BitConverter.ToSingle(data, startIndex + 12);
            float minRefRng = BitConverter.ToSingle(data, startIndex + 16);
            float fbRng = BitConverter.ToSingle(data, startIndex + 20);
            startIndex += 24;

            string refName;
            // The strings start right after the fixed block. Each read advances startIndex by what
            // it consumed, so the feedback name begins where the reference name ends.
            result = DpiParsing.TryGetStringN(data, ref startIndex, out refName);
            if (!result.IsSuccess())
            {
                return result;
            }
            // Padding nulls and whitespace are trimmed from both names before they are stored.
            refName = refName.TrimNullWhite();

            string fbName;
            result = DpiParsing.TryGetStringN(data, ref startIndex, out fbName);
            if (!result.IsSuccess())
            {
                return result;
            }
            fbName = fbName.TrimNullWhite();

            value = new SIReferenceAndFeedbackInformation(refHPort, refLogLnkNumber, fbHPort,
                fbLogLnkNumber, maxRefPrec, fbPrec, maxRefRng, minRefRng, fbRng, refName, fbName);

            return Result.GetSuccessResult();
        }
        #endregion

        #region Protected Methods
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out SIReferenceAndFeedbackInformation value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage();
        }
        #endregion
    }
}
