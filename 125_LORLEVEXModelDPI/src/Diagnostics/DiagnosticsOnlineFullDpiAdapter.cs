/*
 * Builds DPI read requests for a full diagnostic record and decodes the reply into a
 * DpiDiagnosticOnlineFull. InitRead asks the owning diagnostics class whether the device uses
 * Unicode and picks the attribute from that. It then passes the same flag on as the translator
 * token. The overridden TryParseData unboxes that token and calls the static parser, so the
 * request and the decoding agree on the record layout. The static methods can also be called
 * directly with an explicit port, instance and encoding.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    /// <summary>
    /// DiagnosticsOnlineFull DPI implementation.
    /// </summary>
    public class DiagnosticsOnlineFullDpiAdapter : DpiItemTranslator<DpiDiagnosticOnlineFull>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner"></param>
        public DiagnosticsOnlineFullDpiAdapter(IDpiDiagnosticOnlineReadFull owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Requests class 33 at the given instance: attribute 3 selects the Unicode record and
        /// attribute 0 the fixed-size one, so isUnicode here must match the flag later given to
        /// TryParseData.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, UInt16 diagnosticItem, bool isUnicode)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 33,
                InstanceNumber = diagnosticItem,
                AttributeNumber = isUnicode ? (byte)3 : (byte)0,
                Priority = MessagePriority.Low,
            };
        }

        /// <summary>
        /// Reads one record at startIndex and moves startIndex past it, so records can be read back
        /// to back. value is created first, so after a failed size check it still holds a fresh
        /// object's properties.
        /// </summary>
        public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out DpiDiagnosticOnlineFull value)
        {
            value = new DpiDiagnosticOnlineFull();
            Result result;
            string readString = null;
            if (isUnicode)
            {
                // 40 bytes is the fixed part before the strings: five 4-byte values (20), two
                // skipped 2-byte words (24), four 2-byte scaling values (32), four skipped bytes
                // (36) and the 4-byte extended descriptor (40).
                result = DpiParsing.VerifyMinSize(data, startIndex, 40);
                if (!result.IsSuccess())
                    return result;
                value.DpiDiagnosticDescriptor = (DpiDiagnosticDescriptor)BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.DiagnosticValue = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.Minimum = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.Maximum = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.Default = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                startIndex += 2;
                startIndex += 2;
                value.Multiplier = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Divisor = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Base = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Offset = BitConverter.ToInt16(data, startIndex);
                startIndex += 2;
                startIndex += 4;
                value.DpiDiagnosticExtendedDescriptor = (DpiDiagnosticExtendedDescriptor)BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                // The name and then the units follow the fixed part. Each is read by
                // DpiParsing.TryGetStringN, which also moves startIndex past the string; a failed
                // name read returns before the units are read.
                result = DpiParsing.TryGetStringN(data, ref startIndex, out readString);
                value.DiagnosticName = readString.TrimEndNullWhite();
                if (!result.IsSuccess())
                    return result;
                result = DpiParsing.TryGetStringN(data, ref startIndex, out readString);
                value.Units = readString.TrimEndNullWhite();
                result.IsSuccess();
                return result;
            }
            else
            {
                // The non-Unicode record is a fixed 56 bytes read at fixed offsets. Units are 4
                // bytes at offset 24 and the name is 16 bytes at offset 40, both in Western
                // European text with trailing nulls and white space trimmed. Bytes 20–23 and 36–39
                // are not read, and no extended descriptor is taken.
                result = DpiParsing.VerifyMinSize(data, startIndex, 56);
                if (!result.IsSuccess())
                    return result;
                value.DpiDiagnosticDescriptor = (DpiDiagnosticDescriptor)BitConverter.ToInt32(data, startIndex);
                value.DiagnosticValue = BitConverter.ToUInt32(data, startIndex + 4);
                value.Minimum = BitConverter.ToUInt32(data, startIndex + 8);
                value.Maximum = BitConverter.ToUInt32(data, startIndex + 12);
                value.Default = BitConverter.ToUInt32(data, startIndex + 16);
                value.Units = OtherEncoding.WestEurope.GetString(data, startIndex + 24, 4).TrimEndNullWhite();
                value.Multiplier = BitConverter.ToUInt16(data, startIndex + 28);
                value.Divisor = BitConverter.ToUInt16(data, startIndex + 30);
                value.Base = BitConverter.ToUInt16(data, startIndex + 32);
                value.Offset = BitConverter.ToInt16(data, startIndex + 34);
                value.DiagnosticName = OtherEncoding.WestEurope.GetString(data, startIndex + 40, 16).TrimEndNullWhite();
                // startIndex moves only after every field is read, and by the whole 56 bytes.
                startIndex += 56;
                return result;
            }
        }

        /// <summary>
        /// TryParseData implementation.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiDiagnosticOnlineFull value)
        {
            // The token is the boxed bool set by InitRead; any other token makes the cast throw.
            bool isUnicode = (bool)translatorToken;

            return TryParseData(data, isUnicode, ref startIndex, out value);
        }

        /// <summary>
        /// InitRead
        /// </summary>
        /// <param name="translatorToken"></param>
        /// <returns></returns>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            // Owner must be the diagnostic item and its Manager the diagnostics class; otherwise
            // the casts throw.
            var _this = (IDpiDiagnosticOnlineReadFull)Owner;
            var devParams = (IDpiDiagnosticsClass)_this.Manager;
            bool isUnicode = devParams.IsUnicode;
            DpiMessage message = GetReadMessage(devParams.PortNumber, devParams.IsVirtualDevice, _this.ParameterItem.Instance, isUnicode);
            // Keeping the flag read here ties parsing to the attribute actually requested, even if
            // the support bits change before the reply arrives.
            translatorToken = isUnicode;
            return message;
        }
    }
}
