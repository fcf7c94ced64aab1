/*
 * Sends a file write command to the device as a DPI Set request. It only writes, so InitRead and
 * TryParseData both throw NotSupportedException. InitWrite sends the owner's current Data.Value
 * with the instance number captured in the constructor.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.File
{
    //file write command cannot be processed safely by default translation as it writes from its
    //own attribute
    public class FileWriteCommandAdapter : DpiItemWriteTranslator<FileWriteCommand>
    {
        /// <summary>
        /// Set once in the constructor from owner.Owner.Instance and never updated afterwards.
        /// </summary>
        private UInt16 m_instanceNumber;

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new NotSupportedException("cannot read write command");
        }

        /// <summary>
        /// The value parameter is not used: the payload is this.Owner.Data.Value. The port and
        /// virtual flag come from the owner's Manager, which must be an IDpiFileClass or the cast
        /// throws.
        /// </summary>
        protected override OnlineMessage InitWrite(FileWriteCommand value, out object translatorToken)
        {
            var owner = (IDpiFileClass)this.Owner.Manager;

            translatorToken = null;
            return GetWriteMessage(owner.Port.Number,
                                   owner.IsVirtualDevice,
                                   this.m_instanceNumber,
                                   this.Owner.Data.Value);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out FileWriteCommand value)
        {
            throw new NotSupportedException();
        }

        public FileWriteCommandAdapter(IDpiWriteCommand owner, IConnection connection)
            : base(owner, connection)
        {
            this.m_instanceNumber = owner.Owner.Instance;
        }

        #region Messages

        /// <summary>
        /// A High-priority Set on class 0x36, attribute 2, carrying data.GetBytes(). This is the
        /// same class and instance that the status adapter reads through attribute 3 at Normal
        /// priority.
        /// </summary>
        public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, ushort instanceNumber, FileWriteCommand data)
        {
            return new DpiMessage
                   {
                       ServiceType = DpiService.DpiSet,
                       Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                       ClassNumber = 0x36, 
                       InstanceNumber = instanceNumber, 
                       AttributeNumber = 0x02, 
                       ServiceData = data.GetBytes(), 
                       Priority = MessagePriority.High
                   };
        }

        #endregion
    }
}
