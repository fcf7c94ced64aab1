/*
 * Reads a port's combined reference-and-feedback record with a DPI get request and turns the
 * 52-byte reply into a ReferenceAndFeedbackInformation. InitRead builds the request, and the
 * overridden TryParseData forwards the reply bytes to the public static parser.
 * ItemReferenceFeedbackDpiAdapter calls that same parser for its per-item replies. The parser
 * keeps no state: it reads fixed offsets and advances the caller's index.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Text;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class ClassReferenceFeedbackDpiAdapter : DpiItemTranslator<ReferenceAndFeedbackInformation>
    {
        #region Constructors
        public ClassReferenceFeedbackDpiAdapter(IDpiReferenceAndFeedbackValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Shorthand for port 0 on a non-virtual device, which is the request InitRead sends
        /// whatever the owner is.
        /// </summary>
        public static DpiMessage GetReadMessage()
        {
            return GetReadMessage(0, false);
        }

        /// <summary>
        /// Class 0x02, instance 0, attribute 0x0B; only the path depends on the arguments.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0,
                AttributeNumber = 0x0B,
                Priority = MessagePriority.Normal
            };
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Parses the 52-byte reference and feedback information; also used by the item reference/feedback adapter.
        /// </summary>
        public static Result TryParseData(
            byte[] data,
            ref int startIndex,
            out ReferenceAndFeedbackInformation value)
        {
            value = null;
            // The record has a fixed length, so 52 is passed as both the minimum and the maximum.
            // On failure value stays null and startIndex is not moved.
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 52, 52);
            if (!result.IsSuccess())
            {
                return result;
            }

            // The reference block fills bytes 0–27: flags, assembly, instance and member data as
            // UInt32 at 0, 4, 8 and 12, then four 16-bit fields at 16–22, then a 4-character name
            // at 24.
            ReferenceDescriptorFlags refFlags = (ReferenceDescriptorFlags)
                BitConverter.ToUInt32(data, startIndex);

            uint refAssembly = BitConverter.ToUInt32(data, startIndex + 4);
            uint refInstance = BitConverter.ToUInt32(data, startIndex + 8);
            uint refMemberData = BitConverter.ToUInt32(data, startIndex + 12);
            UInt16 refDes = BitConverter.ToUInt16(data, startIndex + 16);
            UInt16 reserve1 = BitConverter.ToUInt16(data, startIndex + 18);
            UInt16 refCatNum = BitConverter.ToUInt16(data, startIndex + 20);
            Int16 refRev = BitConverter.ToInt16(data, startIndex + 22);
            // The name is four fixed bytes decoded with the West European encoding. TrimNullWhite
            // strips the padding, so "AB" followed by two null bytes comes out as "AB".
            string refName = OtherEncoding.WestEurope.GetString(
                data, startIndex + 24, 4).TrimNullWhite();

            // The feedback block fills bytes 28–51 and mirrors the reference block without a
            // member-data field, so its name sits at offset 48.
            FeedbackDescriptorFlags fbFlags =
                (FeedbackDescriptorFlags)BitConverter.ToUInt32(data, startIndex + 28);

            uint fbAssembly = BitConverter.ToUInt32(data, startIndex + 32);
            uint fbInstance = BitConverter.ToUInt32(data, startIndex + 36);
            UInt16 fbDes = BitConverter.ToUInt16(data, startIndex + 40);
            UInt16 reserve2 = BitConverter.ToUInt16(data, startIndex + 42);
            UInt16 fbCatNum = BitConverter.ToUInt16(data, startIndex + 44);
            Int16 fbRev = BitConverter.ToInt16(data, startIndex + 46);
            string fbName = OtherEncoding.WestEurope.GetString(
                data, startIndex + 48, 4).TrimNullWhite();

            // The index moves only after every field has been read, so a rejected buffer leaves
            // the caller's position untouched.
            startIndex += 52;

            value = new ReferenceAndFeedbackInformation(refFlags,
                refAssembly, refInstance, refMemberData, refDes, reserve1, refCatNum, refRev, refName,
                fbFlags, fbAssembly, fbInstance, fbDes, reserve2, fbCatNum, fbRev, fbName);

            return Result.GetSuccessResult();
        }
        #endregion

        #region Protected Methods
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ReferenceAndFeedbackInformation value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        /// <summary>
        /// No token is needed because parsing does not depend on which request was sent.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage();
        }
        #endregion
    }
}
