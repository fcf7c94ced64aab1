/*
 * Holds the outcome of one message: its id, status, response bytes, CIP general and additional
 * error codes and an error string, all set only by the constructor.
 */
using System;

namespace LORLEVEX.Utilities.DeviceLogix
{
    public class MessageResponseData
    {
        public UInt32 MessageId { get; private set; }
        public UInt32 Status { get; private set; }
        public byte ResponseDataSize { get; private set; }
        public byte[] ResponseData { get; private set; }
        public UInt16 CipGenErrCode { get; private set; }
        public UInt16 CipAddErrCode { get; private set; }
        public string ErrString { get; private set; }

        private MessageResponseData() { }

        /// <summary>
        /// ResponseDataSize is stored as given and not checked against respData's length; as a byte
        /// it ranges 0 to 255, and respData may be null.
        /// </summary>
        public MessageResponseData(UInt32 msgId, UInt32 status, byte respSize, byte[] respData, UInt16 cipGenErrCode, UInt16 cipAddErrCode, string errString)
        {
            MessageId = msgId;
            Status = status;
            ResponseDataSize = respSize;
            ResponseData = respData;
            CipGenErrCode = cipGenErrCode;
            CipAddErrCode = cipAddErrCode;
            ErrString = errString;
        }
    }
}
