/*
 * Reads attribute 0x25 of class 0x01 over DPI and decodes it into a DpiCmnLgcStsBit2_3Redef built
 * from six text fields. Static helpers build the Get request and parse the reply. The translator
 * overrides call them with the owner cast to IDpiLgcStsRedefinitionValue and no translator token.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class LgcStsRedefDpiAdapter : DpiItemTranslator<DpiCmnLgcStsBit2_3Redef>
    {
        public LgcStsRedefDpiAdapter(IDpiLgcStsRedefinitionValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiLgcStsRedefinitionValue src)
        {
            var portNumber = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }

        /// <summary>
        /// The request routing comes from DpiParsing.GetMessagePath, so the port number and virtual
        /// flag together select the path.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x01,
                InstanceNumber = 0,
                AttributeNumber = 0x25,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out DpiCmnLgcStsBit2_3Redef value)
        {
            value = null;
            var friendly = OtherEncoding.WestEurope;
            // 2 * 2 * 8 is 32 bytes, the span of the six fields read below: four 2-byte fields at
            // offsets 0, 2, 4 and 6, then two 12-byte fields at 8 and 20, ending at offset 32.
            var result = data.VerifyMinSize(startIndex, 2 * 2 * 8);

            if (result.IsSuccess())
            {
                // Each field is decoded with the WestEurope encoding and passed on without
                // trimming. On a short buffer, value stays null and the size-check failure is
                // returned.
                value = new DpiCmnLgcStsBit2_3Redef(
                    friendly.GetString(data, startIndex, 2),
                    friendly.GetString(data, startIndex + 2, 2),
                    friendly.GetString(data, startIndex + 4, 2),
                    friendly.GetString(data, startIndex + 6, 2),
                    friendly.GetString(data, startIndex + 8, 12),
                    friendly.GetString(data, startIndex + 20, 12));
            }

            return result;
        }

        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// Owner must implement IDpiLgcStsRedefinitionValue, otherwise the cast throws before any
        /// message is built.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var owner = Owner;
            translatorToken = null;
            var request = GetReadMessage((IDpiLgcStsRedefinitionValue)owner);
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiCmnLgcStsBit2_3Redef value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
