/*
 * Reads a device's file command status over DPI. InitRead builds a Get request from the owner's
 * port, virtual flag and instance, and TryParseData turns the reply bytes into a
 * FileCommandStatus.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.File
{
    public class FileCommandStatusAdapter : DpiItemTranslator<FileCommandStatus>
    {
        public FileCommandStatusAdapter(IDpiCommandStatus owner, IConnection connection)
            : base(owner, connection)
        {
        }

        protected override LORLEVEX.Utilities.Message.OnlineMessage InitRead(out object translatorToken)
        {
            // The owner is cast to IDpiCommandStatus. Its Manager supplies the port number and
            // virtual flag, and its own Owner supplies the instance.
            var typedOwner = (IDpiCommandStatus)this.Owner;
            
            translatorToken = null;
            return GetReadMessage(typedOwner.Manager.Port.Number,
                                  typedOwner.Manager.IsVirtualDevice,
                                  typedOwner.Owner.Instance);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out FileCommandStatus value)
        {
            // Neutral is assigned first so the out value is defined even when the size check
            // fails.
            value = FileCommandStatus.Neutral;
            // The size check uses 2 as both minimum and maximum. Only the first byte becomes the
            // status, but startIndex moves past both bytes: a startIndex of 4 reads data[4] and
            // leaves startIndex at 6.
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);

            if (result.IsSuccess())
            {
                value = (FileCommandStatus)data[startIndex];
                startIndex += 2;
            }

            return result;
        }

        #region Messages ---------------------------------------------------------------------------
        /// <summary>
        /// This is static, so other code can build the same request without an adapter. It is a
        /// Normal-priority Get on class 0x36, attribute 3, for the given instance.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort, ushort instanceNumber)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x36, 
                InstanceNumber = instanceNumber, 
                AttributeNumber = 0x03, 
                Priority = MessagePriority.Normal
            };
        }
        #endregion
    }
}
