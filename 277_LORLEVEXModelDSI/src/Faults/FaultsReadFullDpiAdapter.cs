/*
 * Reads one fault buffer entry from the device and decodes it into a frozen fault data value.
 * InitRead asks for the entry numbered by the owner's FaultNumber. InterpretRead checks the DPI
 * reply and decodes it with TryParse. When the manager reports Unicode support, it replaces the
 * text through a second synchronous read. Failed results receive the original message and a
 * read-error header.
 */
using System;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.Faults
{
    public class FaultsReadFullDpiAdapter : ItemTranslator<DsiFaultData>
    {
        public FaultsReadFullDpiAdapter(IDsiFault owner, IConnection connection) : base(owner, connection)
        {
        }

        public static Result TryParse(byte[] data, IDsiFault faultInstance, ref int startIndex, out DsiFaultData value)
        {
            var newValue = new DsiFaultData();
            value = newValue;

            // The reply must hold at least 32 bytes from startIndex; otherwise that result is
            // returned and value stays an empty, unfrozen DsiFaultData.
            Result returnResult = DpiParsing.VerifyMinSize(data, startIndex, 32);

            // 0-1 Error Code
            if (returnResult.IsSuccess())
            {
                newValue.Code = (DsiFaultCode) BitConverter.ToUInt16(data, startIndex);
                // The code is read with BitConverter in the machine's byte order. The text is 16
                // bytes starting 4 bytes after startIndex, so with startIndex 0 it spans bytes 4
                // to 19.
                newValue.FaultText = OtherEncoding.WestEurope.GetString(data, startIndex + 4, 16);
                newValue.Freeze();
                return Result.GetSuccessResult();
            }

            return returnResult;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var item = (IDsiFault) Owner;
            translatorToken = null;
            return
                FaultQueueDataDpiAdapter.GetReadMessage(item.Manager.PortNumber,
                    false, item.FaultNumber);
        }

        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken,
            out DsiFaultData value)
        {
            value = null;
            var item = (IDsiFault) Owner;

            var index = 0;
            Result result = DsiCommTranslator.InterpretBaseDpi(response, ref index, Connection);

            if (result.IsSuccess())
            {
                result = TryParse(response.Data, item, ref index, out value);
            }

            // Unicode Support
            if (result.IsSuccess() && item.Manager.IsUnicode)
            {
                var request = FaultQueueDataDpiAdapter.GetReadUnicodeTextMessage(item.Manager.PortNumber,
                    false, item.FaultNumber);
                var unicodeResult = Connection.BasicSyncRead<string>(request, DpiParsing.TryGetStringN);
                if (unicodeResult.Result.IsSuccess())
                {
                    // The parsed value is frozen, so a copy is unfrozen, given the Unicode text
                    // and frozen again. If the extra read fails, the single-byte text stays and
                    // the overall result is unchanged.
                    value = (DsiFaultData) value.CloneUnfrozen();
                    value.FaultText = unicodeResult.Data;
                    value.Freeze();
                }
            }

            // Append the original message to the the Log
            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = DescriptionHelper.ErrorReadingHeader(Owner);
            }

            return result;
        }
    }
}
