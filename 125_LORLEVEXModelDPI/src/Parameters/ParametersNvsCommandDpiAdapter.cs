/*
 * Sends an NVSWriteCommand to a DPI device as a DpiSet on class 0x03, instance 0, attribute 0x03.
 * InitWrite passes the owner's port number and virtual-device flag to the static GetWriteMessage,
 * which builds the message. The adapter is write-only: its read and parse overrides throw
 * NotSupportedException.
 */
using System;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersNvsCommandDpiAdapter : DpiItemWriteTranslator<NVSWriteCommand>
    {
        public ParametersNvsCommandDpiAdapter(IDpiNvsCommandValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region OnlineReadTranslator Members
        /// <summary>
        /// Reading is not offered, so any read request through this adapter throws; callers may
        /// only write.
        /// </summary>
        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            throw new NotSupportedException();
        }
        protected override Result TryParseData(Byte[] data, Object translatorToken, ref int startIndex, out NVSWriteCommand value)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region OnlineTranslator Members

        protected override OnlineMessage InitWrite(NVSWriteCommand value, out Object translatorToken)
        {
            translatorToken = null;

            return GetWriteMessage((IDpiNvsCommandValue)Owner, value);
        }

        #endregion

        #region Translation Methods

        public static DpiMessage GetWriteMessage(IDpiNvsCommandValue src, NVSWriteCommand data)
        {
            Byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            return GetWriteMessage(portNumber, isVirtual, data);
        }
        public static DpiMessage GetWriteMessage(Byte portNumber, bool isVirtual, NVSWriteCommand data)
        {
            // Unlike the per-parameter adapters, the instance is fixed at 0, so the message never
            // depends on a parameter number.
            DpiMessage dpiMessage = new DpiMessage()
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x03,
                ServiceData = GetBytes(data)
            };
            dpiMessage.Priority = MessagePriority.Normal;
            return dpiMessage;
        }

        public static Byte[] GetBytes(NVSWriteCommand value)
        {
            // The command is sent as exactly one byte, the enum value cast to Byte, so only its
            // low eight bits reach the device.
            return new Byte[] { (Byte)value };
        }
        #endregion
    }
}
