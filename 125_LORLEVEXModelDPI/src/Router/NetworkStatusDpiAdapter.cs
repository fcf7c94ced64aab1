/*
 * Reads a device's network status as DpiNetworkStatusOptions flags through DpiItemTranslator. The
 * base class calls InitRead for the request and the overridden TryParseData to decode the reply.
 * The static message builder and parser can also be used without an adapter instance.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
namespace LORLEVEX.Model.DPI.Router
{
    public class NetworkStatusDpiAdapter : DpiItemTranslator<DpiNetworkStatusOptions>
    {
        public NetworkStatusDpiAdapter(IDpiNetworkStatusBits owner, IConnection connection)
            : base(owner, connection)
        { }

        public static DpiMessage MessageReadNetworkStatus(Byte portNumber, Boolean virtualPort)
        {
            // A high-priority Get request to class 23, instance 0, attribute 8, addressed along
            // the path for the given port and virtual flag.
            var message = new DpiMessage()
        {
            ServiceType = DpiService.DpiGet,

            Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
            ClassNumber = 23,
            InstanceNumber = 0,
            AttributeNumber = 8,

            Priority = MessagePriority.High
        };
            return message;
        }

        public static Result TryParseData(Byte[] data, ref Int32 startIndex, out DpiNetworkStatusOptions value)
        {
            value = 0;
            // At least one byte is required at startIndex. On a shorter buffer, value stays 0 and
            // the failing Result is returned. Otherwise only the byte at startIndex becomes the
            // options value, and startIndex is left unchanged.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 1);
            if (result.IsSuccess())
            {
                value = (DpiNetworkStatusOptions)data[startIndex];
            }
            return result;
        }

        protected override Result TryParseData(Byte[] data, Object translatorToken, ref Int32 startIndex, out DpiNetworkStatusOptions value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            IDpiNetworkStatusBits owner = (IDpiNetworkStatusBits)base.Owner;
            // Reading needs no per-request state, so the token handed back to the base class is
            // null.
            translatorToken = null;
            return MessageReadNetworkStatus(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice);
        }
    }
}
