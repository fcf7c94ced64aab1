/*
 * Sends a three-byte user set command to a port. The adapter only writes: its read and parse
 * overrides throw NotSupportedException. InitWrite takes the port number and virtual flag from the
 * owner's Manager and passes them to the static GetWriteMessage, which callers can also use
 * without an adapter.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class UserSetCommandDpiAdapter : DpiItemWriteTranslator<UserSetCommandData>
    {
        public UserSetCommandDpiAdapter(IDpiUserSetCommandValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Class 0x02, instance 0, attribute 0x07, sent as a high-priority set.
        /// </summary>
        public static DpiMessage GetWriteMessage(byte portNumber, bool isVirtual, UserSetCommandData value)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0,
                AttributeNumber = 0x07,
                ServiceData = GetBytesToWrite(value),
                Priority = MessagePriority.High
            };
        }

        protected override OnlineMessage InitWrite(UserSetCommandData value, out object translatorToken)
        {
            translatorToken = null;
            IDpiUserSetCommandValue owner = (IDpiUserSetCommandValue)Owner;

            return GetWriteMessage(
                owner.Manager.Port.Number,
                owner.Manager.IsVirtualDevice,
                value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new NotSupportedException();
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out UserSetCommandData value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The payload is command, source and destination, in that order, one byte each.
        /// </summary>
        public static byte[] GetBytesToWrite(UserSetCommandData commandData)
        {
            return new[]
            {
                (byte)commandData.Command, 
                commandData.Source, 
                commandData.Destination
            };
        }
    }
}
