/*
 * Sends DPI power-cycle commands, either for the owning device's port through the normal write
 * path or for a list of ports in PowerCyclePorts. Reading and parsing throw NotSupportedException
 * because the item is a command. Every write reply goes through InterpretWriteResult, which keeps
 * only errors meaning the device refused the command. The connection's SetTranslatorError is
 * called after each single write and after each batch.
 */
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using LORLEVEX.Utilities.Message;
using DpiPowerCycleDpiAdapter = LORLEVEX.Model.DPI.DeviceInfo.PowerCycleDpiAdapter;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class PowerCycleDpiAdapter : DpiItemWriteTranslator<bool>, IDsiPowerCycleAdapter
    {
        public PowerCycleDpiAdapter(IStdDrivePowerCycleDevice owner, IConnection connection)
            : base(owner, connection)
        {
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new System.NotSupportedException("cannot read fault command");
        }

        protected override OnlineMessage InitWrite(bool value, out object translatorToken)
        {
            // The port comes from the owner's manager, so the written value does not change the
            // message.
            IStdDriveDeviceInfoClass owner = (IStdDriveDeviceInfoClass)Owner.Manager;
            translatorToken = null;
            return DpiPowerCycleDpiAdapter.GetWriteMessage(owner.PortNumber, false);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value)
        {
            throw new System.NotSupportedException();
        }

        protected override Result InterpretWrite(OnlineResponseMessage response, bool writtenValue, object translatorToken)
        {
            // Remapping happens before the base interpretation, so a reply whose error code is not
            // in the rejection list is treated as a successful write.
            response.Result = InterpretWriteResult(response.Result);
            Connection.SetTranslatorError();

            return base.InterpretWrite(response, writtenValue, translatorToken);
        }

        public Result PowerCyclePorts(TaskToken token, IEnumerable<byte> ports)
        {
            // A connection that is not Online fails straight away with nothing sent. With an empty
            // port list, the loop does nothing and success is returned.
            if (Connection.Status != StatusConnection.Online) return new Result("Comm is already down, can't do anything", 97, "C:\\TFS\\UDC\\Source\\Model\\DSI\\DeviceInfo\\Adapters\\DpiReadable\\PowerCycleDpiAdapter.cs", "PowerCyclePorts");
            try
            {
                foreach (byte port in ports)
                {
                    OnlineMessage message = DpiPowerCycleDpiAdapter.GetWriteMessage(port, false);
                    var response = Connection.SendSyncIfValid(message);
                    Result result = InterpretWriteResult(response.Result);
                    // If the connection is no longer Online after a send, the loop ends with
                    // success and the remaining ports are not sent.
                    if (Connection.Status != StatusConnection.Online) return Result.GetSuccessResult();
                    if (!result.IsSuccess()) return result;
                }
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the
                // translator-error call and the final progress report of 1.0 always happen.
                Connection.SetTranslatorError();
                token.Progress.Report(1.0);
            }

            return Result.GetSuccessResult();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", MessageId = "LORLEVEX.Utilities.Message.DpiError.RestartRequired",
            Justification = "Because this is just a big switch statement")]
        private static Result InterpretWriteResult(Result result)
        {
            // Results that are not a DpiResult pass through unchanged. Example: ServiceFailed is
            // returned as the original failure, while Unknown or any unlisted code such as
            // RestartRequired is replaced by a new success result.
            var dpiResult = result as DpiResult;
            if (dpiResult.IsNotNull()) switch (dpiResult.ErrorCode)
                {
                    //These errors mean the change was rejected
                    case DpiError.ServiceNotValid:
                    case DpiError.DataValueOutOfRange:
                    case DpiError.AttributeNotSupported:
                    case DpiError.ServiceFailed:
                    case DpiError.ObjectStateConflict:
                    case DpiError.NotEnoughData:
                    case DpiError.TooMuchData:
                    case DpiError.InstanceNotSupported:
                        break;
                    //Any other error, such as a required restart, means the change was accepted
                    case DpiError.Unknown:
                    default:
                        return Result.GetSuccessResult();
                }

            return result;
        }
    }
}
