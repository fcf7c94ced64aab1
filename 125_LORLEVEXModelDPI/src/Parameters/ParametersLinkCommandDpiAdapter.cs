/*
 * Sends a link command to a DPI device as a one-byte set on class 0x03, instance 0, attribute
 * 0x09. The base translator gets its request from InitWrite. InitRead and the parse override throw
 * NotSupportedException, so any attempt to read this item fails.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersLinkCommandDpiAdapter : DpiItemWriteTranslator<LinkCommand>
    {
        public ParametersLinkCommandDpiAdapter(IDpiLinkCommandValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetWriteMessage(IDpiLinkCommandValue src, LinkCommand value)
        {
            // Port number and virtual-device flag come from the owner's manager, as for the other
            // link adapters.
            byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;

            return GetWriteMessage(portNumber, isVirtual, value);
        }

        public static DpiMessage GetWriteMessage(byte portNumber, bool isVirtual, LinkCommand value)
        {
            DpiMessage message = new DpiMessage()
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x09,
                ServiceData = GetBytes(value)
            };
            message.Priority = MessagePriority.Normal;

            return message;
        }

        /// <summary>
        /// The command's numeric value is narrowed to one byte, which forms the whole service data.
        /// </summary>
        public static Byte[] GetBytes(LinkCommand value)
        {
            return new byte[] { (Byte)value };
        }


        protected override Result TryParseData(byte[] data, Object translatorToken, ref int startIndex,
                                                out LinkCommand value)
        {
            // Nothing is parsed, because the item is never read.
            throw new NotSupportedException();
        }

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            throw new NotSupportedException();
        }

        protected override OnlineMessage InitWrite(LinkCommand value, out Object translatorToken)
        {
            translatorToken = null;
            // The token is null; the request is built from the owner's port settings and the given
            // command.
            return GetWriteMessage((IDpiLinkCommandValue)Owner, value);
        }


    }
}
