/*
 * Reads the device's NVS CRC as a CrcValue through DPI. Static helpers build the read message for
 * a port and parse the reply, so code outside the translator can reuse them. InterpretRead first
 * checks the DPI reply header, which advances startIndex to the payload, then parses the CRC from
 * that point.
 */
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DpiNvsCrcDpiAdapter = LORLEVEX.Model.DPI.DeviceInfo.NvsCrcDpiAdapter;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class NvsCrcDpiAdapter : ItemTranslator<CrcValue>
    {
        public NvsCrcDpiAdapter(IDsiNVSCRC owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDsiNVSCRC src)
        {
            return GetReadMessage(src.Manager.PortNumber);
        }

        public static DpiMessage GetReadMessage(byte portNumber)
        {
            return DpiNvsCrcDpiAdapter.GetReadMessage(portNumber, false, true);
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out CrcValue value)
        {
            return DpiNvsCrcDpiAdapter.TryParseData(data, true, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            IDsiNVSCRC owner = (IDsiNVSCRC)Owner;
            translatorToken = null;
            return GetReadMessage(owner);
        }

        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out CrcValue value)
        {
            value = default(CrcValue);
            int startIndex = 0;
            Result result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, Connection);

            if (result.IsSuccess())
                result = TryParseData(response.Data, ref startIndex, out value);

            // On any failure, value stays default, the raw reply is added to the log, and the
            // header names this item as the one that failed to read.
            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = DescriptionHelper.ErrorReadingHeader(Owner);
            }

            return result;
        }
    }
}
