/*
 * Builds DSI support bits for a device from several DPI reads: the basic product support options,
 * a password read, and, when flagged, the extended support options. InterpretRead and SyncRead
 * both do the first read themselves. Both then share ReadRemainderOfSupportBits, which maps the
 * basic options and issues the further reads synchronously on the same connection. The resulting
 * flags decide, for example, whether power-cycling is supported or blocked by boot mode.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DpiSupportBitsDpiAdapter = LORLEVEX.Model.DPI.DeviceInfo.SupportBitsDpiAdapter;
using DpiExtendedSupportBitsDpiAdapter = LORLEVEX.Model.DPI.DeviceInfo.ExtendedSupportBitsDpiAdapter;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long",
Justification = "Int used to remind user that it is a parameter for reading.")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int",
        Justification = "Int used to remind user that it is a parameter for reading.")]
    public class SupportBitsDpiAdapter : ItemTranslator<DsiSupportBits>
    {
        public SupportBitsDpiAdapter(IDsiSupportBits owner, IConnection connection)
            : base(owner, connection)
        {
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            IDsiDeviceInfoClass owner = ((IDsiSupportBits)Owner).Manager;
            return DpiSupportBitsDpiAdapter.GetReadMessage(owner.PortNumber, false);
        }

        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out DsiSupportBits value)
        {
            DpiProductSupportOptions dpiSupportBits = 0;
            value = 0;
            int startIndex = 0;
            Result result;
            byte portNumber = ((IDsiSupportBits)Owner).Manager.PortNumber;

            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, Connection);

            if (result.IsSuccess())
            {
                result = DpiSupportBitsDpiAdapter.TryParseData(response.Data, ref startIndex, out dpiSupportBits);

                if (result.IsSuccess())
                {
                    // The follow-up reads need a TaskToken, and InterpretRead receives none. A new
                    // one is therefore created here and disposed once those reads finish.
                    using (TaskToken tempToken = new TaskToken())
                    {
                        var status = ReadRemainderOfSupportBits(tempToken, dpiSupportBits, portNumber, Connection);
                        result = status.Result;
                        value = status.Data;
                    }
                }
            }

            // Errors from the header, from the basic parse or from any follow-up read all get this
            // item's reading header and the first reply's raw message.
            if (result.IsError())
            {
                result.Header = DescriptionHelper.ErrorReadingHeader(Owner);
                result.AppendOriginalMessageToLog(response.OriginalMessage);
            }

            return result;
        }

        public static Response<DsiSupportBits> SyncRead(TaskToken token, byte portNumber, IConnection connection)
        {
            // BasicSyncRead sends the basic support read and parses it with the DPI parser. A
            // failure returns straight away with that result.
            Response<DpiProductSupportOptions> status = connection.BasicSyncRead<DpiProductSupportOptions>(DpiSupportBitsDpiAdapter.GetReadMessage(portNumber, false),
                DpiSupportBitsDpiAdapter.TryParseData);

            if (!status.Result.IsSuccess()) return new Response<DsiSupportBits>(status.Result);

            return ReadRemainderOfSupportBits(token, status.Data, portNumber, connection);
        }

        private static Response<DsiSupportBits> ReadRemainderOfSupportBits(TaskToken token, DpiProductSupportOptions dpiSupportBits, byte portNumber, IConnection connection)
        {
            DsiSupportBits dsiV2SupportBits = 0;
            Result result;

            // Each DPI option maps to exactly one DSI flag. Example: options Reset and FlashObj
            // give Flash | Reset, before the password and extended reads add more.
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.DeviceInBootMode)) dsiV2SupportBits |= DsiSupportBits.BootMode;
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.DiagnosticObj)) dsiV2SupportBits |= DsiSupportBits.Diagnostics;
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.FlashObj)) dsiV2SupportBits |= DsiSupportBits.Flash;
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.Reset)) dsiV2SupportBits |= DsiSupportBits.Reset;
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.RouterObj_Routing)) dsiV2SupportBits |= DsiSupportBits.Routing;
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.ExtendedProductOptions)) dsiV2SupportBits |= DsiSupportBits.ExtendedSupportBits;

            // The password parameter read serves as a probe: a successful parse sets the Password
            // flag.
            var message = ParametersPasswordDpiAdapter.GetReadMessage(portNumber, false);
            message.ExpectedCommError = ExpectedCommError.NoReceive;
            OnlineResponseMessage response = connection.SendSyncIfValid(message);

            int startIndex = 0;
            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, connection);
            UInt16 password;

            if (result.IsSuccess())
                result = ParametersPasswordDpiAdapter.TryParseData(response.Data, ref startIndex, out password);

            if (result.IsSuccess())
            {
                dsiV2SupportBits |= DsiSupportBits.Password;
            }
            else
            {
                var dpiResult = result as DpiResult;
                // A DpiResult with ServiceFailed leaves Password clear, and the read goes on with
                // success. Any other failure, including a result that is not a DpiResult, logs the
                // request and returns that error.
                if (dpiResult.IsNull() || dpiResult.ErrorCode != DpiError.ServiceFailed)
                {
                    result.AppendOriginalMessageToLog(message);
                    return new Response<DsiSupportBits>(result);
                }

                result = Result.GetSuccessResult();
            }

            // Cancellation is checked only here, between the password read and the extended read.
            if (token.IsCancellationRequested) return new Response<DsiSupportBits>(Result.GetCancelResult());

            // The extended read runs only when the basic options include ExtendedProductOptions.
            // Only InternationalStrings is taken from it, and it becomes the Unicode flag.
            if (dpiSupportBits.HasFlag(DpiProductSupportOptions.ExtendedProductOptions))
            {
                message = DpiExtendedSupportBitsDpiAdapter.GetReadMessage(portNumber, false);
                response = connection.SendSyncIfValid(message);

                startIndex = 0;
                result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, connection);

                if (result.IsSuccess())
                {
                    DpiProductExtendedSupportOptions dpiExtendedSupportBits = 0;
                    result = DpiExtendedSupportBitsDpiAdapter.TryParseData(response.Data, ref startIndex, out dpiExtendedSupportBits);
                    // The raw reply is appended to the parse result's log even when parsing
                    // succeeds.
                    result.AppendOriginalMessageToLog(response.OriginalMessage);

                    if (dpiExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings))
                        dsiV2SupportBits |= DsiSupportBits.Unicode;
                }
            }

            // The result can be an extended-read error while the bits gathered so far are still
            // returned. The timestamp comes from the last reply received, which is the password
            // reply or the extended reply.
            return new Response<DsiSupportBits>(null, result, dsiV2SupportBits, response.ReceiveTimeStamp);
        }
    }
}
