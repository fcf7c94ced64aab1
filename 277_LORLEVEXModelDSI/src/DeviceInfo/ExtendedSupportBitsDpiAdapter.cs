/*
 * Reads the device's extended support options over DPI and converts them to DSI extended support
 * bits. The read message targets the port of the owner's manager. Parsing reuses the DPI-level
 * parser and then translates the flags one by one.
 */
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DpiExtendedSupportBitsDpiAdapter = LORLEVEX.Model.DPI.DeviceInfo.ExtendedSupportBitsDpiAdapter;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int",
        Justification = "Int used to remind user that it is a parameter for reading.")]
    public class ExtendedSupportBitsDpiAdapter : DpiItemTranslator<DsiExtendedSupportBits>
    {
        public ExtendedSupportBitsDpiAdapter(IDsiExtendedSupportBits owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Only four DPI options are carried across, and any other set bit is dropped. Example: a
        /// reply with IsHsDsiDevice and NvsCrc yields IsHsDsiDevice | ConfigurationCRC. On a parse
        /// failure, value stays 0 and the DPI error is returned as is.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out DsiExtendedSupportBits value)
        {
            value = 0;

            DpiProductExtendedSupportOptions dpiSupportBits;
            Result result = DpiExtendedSupportBitsDpiAdapter.TryParseData(data, ref startIndex, out dpiSupportBits);

            if (!result.IsSuccess()) return result;

            if (dpiSupportBits.HasFlag(DpiProductExtendedSupportOptions.IsHsDsiDevice)) value |= DsiExtendedSupportBits.IsHsDsiDevice;
            if (dpiSupportBits.HasFlag(DpiProductExtendedSupportOptions.AdcConfigSignature)) value |= DsiExtendedSupportBits.AdcConfigSignature;
            if (dpiSupportBits.HasFlag(DpiProductExtendedSupportOptions.SupportsADC)) value |= DsiExtendedSupportBits.AdcSupportedNetworkInterface;
            if (dpiSupportBits.HasFlag(DpiProductExtendedSupportOptions.NvsCrc)) value |= DsiExtendedSupportBits.ConfigurationCRC;

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// The translator token is not used here, since InitRead always sets it to null.
        /// </summary>
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DsiExtendedSupportBits value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            IDsiDeviceInfoClass owner = ((IDsiExtendedSupportBits)Owner).Manager;
            return DpiExtendedSupportBitsDpiAdapter.GetReadMessage(owner.PortNumber, false);
        }
    }
}
