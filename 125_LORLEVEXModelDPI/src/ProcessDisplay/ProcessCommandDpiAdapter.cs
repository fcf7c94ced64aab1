using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using static LORLEVEX.Utilities.Message.DpiParsing;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    /// <summary>
    /// A class that wraps up Process Display.
    /// 
    /// References ODVA Volume 1
    /// </summary>
    public class ProcessCommandDpiAdapter : DpiItemWriteTranslator<DpiProcessDisplayProcessCommand>
    {
        public ProcessCommandDpiAdapter(IDpiProcessCommand owner, IConnection connection) : base(owner, connection)
        {
        }

        /// <summary>
        /// Get a message that will change what a particular device is looking at
        /// </summary>
        /// <param name="portNumber">The port the device is on.</param>
        /// <param name="virtualPort">Is the device on a Virtual port.</param>
        /// <param name="data">The data to write to the device.</param>
        /// <returns>The constructed write message.</returns>
        public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, DpiProcessDisplayProcessCommand data)
        {
            // The command targets class 6, instance 0 and attribute 0, the class level rather than
            // any single process display.
            DpiMessage sendData = new DpiMessage
            {
                ServiceType = DpiService.DpiSet,
                Path = GetMessagePath(portNumber, virtualPort),
                ClassNumber = 6,
                InstanceNumber = 0,
                AttributeNumber = 0,
                Priority = MessagePriority.Normal,
                ServiceData = GetBytes(data)
            };

            return sendData;
        }

        /// <summary>
        /// Get the actual byte writing to the attribute.
        /// </summary>
        /// <param name="data">Process display attribute value</param>
        /// <returns>The byte to write to the device.</returns>
        public static byte[] GetBytes(DpiProcessDisplayProcessCommand data)
        {
            // The command is sent as its single enum value cast to one byte, so only values from 0
            // to 255 survive the cast.
            return new[] { (byte)data };
        }

        /// <summary>
        /// No token is produced because the write is never parsed back.
        /// </summary>
        protected override OnlineMessage InitWrite(DpiProcessDisplayProcessCommand value, out object translatorToken)
        {
            var device = (IDpiModuleData)((IChangingData)Owner).Manager;
            translatorToken = null;
            return GetWriteMessage(device.Port.Number, device.IsVirtualDevice, value);
        }
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            // This adapter only writes; read and parse both throw, so callers must never ask it
            // for a value.
            throw new NotSupportedException("reading isn't supported");
        }
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiProcessDisplayProcessCommand value)
        {
            throw new NotSupportedException();
        }
    }
}
