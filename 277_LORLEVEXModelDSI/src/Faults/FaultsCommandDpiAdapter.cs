/*
 * Turns a write to a fault command item into a single DPI set request that carries one command
 * byte, and interprets the device's answer. The factory creates one adapter per item and command.
 * InitWrite builds the request for the manager's port from the stored command. InterpretWrite may
 * relax the reply for a device reset before the base class handles it. Reading is not part of this
 * adapter, so the read hooks throw.
 */
using System;
using System.IO;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Properties;


namespace LORLEVEX.Model.DSI.Faults
{
    public class FaultsCommandDpiAdapter : DsiItemWriteTranslator<bool>
    {
        /// <summary>
        /// The command sent on every write; the written bool itself never goes into the message.
        /// </summary>
        private DsiFaultService m_service;

        public FaultsCommandDpiAdapter(IDsiFaultService owner, IConnection connection, DsiFaultService service) 
            : base(owner, connection)
        {
            m_service = service;
        }

        //
        // Write Command
        // Class 0x13, Instance 0x0, Attribute 0x3, DPI-Message Service 0x63
        // 
        public static DpiMessage MessageWriteFaultCommand(byte portNumber, DsiFaultService serviceData)
        {
            var message = new DpiMessage
            {
                Path = DpiParsing.GetDpiPathSegment(PathSegmentType.Dpi, true, portNumber),
                ClassNumber = 0x13,
                InstanceNumber = 0x0,
                AttributeNumber = 0x3,
                ServiceData = GetBytes(serviceData),
                ServiceType = DpiService.DpiSet
            };
            message.Priority = MessagePriority.Normal;
            return message;
        }

        public static byte[] GetBytes(DsiFaultService data)
        {
            // The command enum value becomes the only byte of the service data, so its value must
            // fit into one byte.
            return new[] { (byte)data };
        }

        protected override OnlineMessage InitWrite(bool value, out object translatorToken)
        {
            var item = (IDsiFaultService) Owner;
            
            translatorToken = null;
            return MessageWriteFaultCommand(item.Manager.PortNumber, m_service);
        }

        protected override Result InterpretWrite(OnlineResponseMessage response, bool writtenValue, object translatorToken)
        {
            var dpiResult = response.Result as DpiResult;
            // Only a reset command gets special handling, and only when the reply carries a DPI
            // result.
            if ((dpiResult.IsNotNull()) && m_service == DsiFaultService.ResetDevice)
            {
                switch (dpiResult.ErrorCode)
                {
                    case DpiError.AttributeNotSupported:
                    case DpiError.TooMuchData:
                    case DpiError.ObjectStateConflict:
                    case DpiError.NotEnoughData:
                    case DpiError.ServiceFailed:
                        // Indicates that the error represents a true failure and needs to be returned to the caller.
                        break;
                    // Any error code from a reset that is not listed above is replaced by success,
                    // so the base class treats the reset as done.
                    default:
                        // Indicates that the command was successful.
                        response.Result = Result.GetSuccessResult();
                        break;
                }
            }
            return base.InterpretWrite(response, writtenValue, translatorToken);
        }

        #region "won't be used"

        protected sealed override OnlineMessage InitRead(out object translatorToken) 
        {
            throw new NotSupportedException();
        }

        protected sealed override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value) 
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
