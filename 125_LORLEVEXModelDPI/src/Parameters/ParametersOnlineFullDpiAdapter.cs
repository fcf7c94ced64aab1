/*
 * Reads the full description record of one DPI parameter into a DpiOnlineFull: value, limits,
 * default, neighbours, scaling, link, name and units. InitRead asks the owner's ParameterItem
 * whether the device uses Unicode, picks the attribute to match, and stores that flag in
 * translatorToken. TryParseData later unboxes the flag and decodes one of two layouts. The Unicode
 * layout has 40 bytes of fixed fields followed by two length-prefixed strings read by DpiParsing.
 * The other layout is a fixed 56-byte record read at set offsets.
 */
using System;
using System.Text;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersOnlineFullDpiAdapter : DpiItemTranslator<DpiOnlineFull>
    {
        public ParametersOnlineFullDpiAdapter(IDpiOnlineReadFull owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region OnlineReadTranslator<DpiOnlineFull> Members

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            bool isUnicode;

            // The device's Unicode setting is returned with the message and boxed into
            // translatorToken, because the reply layout depends on it.
            DpiMessage dpiMessage = GetReadMessage(((IDpiOnlineReadFull)Owner).ParameterItem, out isUnicode);
            translatorToken = isUnicode;

            return dpiMessage;
        }

        #endregion
        #region OnlineTranslator<DpiOnlineFull> Members

        protected override Result TryParseData(Byte[] data, Object translatorToken, ref int startIndex, out DpiOnlineFull value)
        {
            // The token must be the bool stored by InitRead; a null or non-bool token makes this
            // cast throw, so InitRead has to run for the same request first.
            bool isUnicode = (bool)translatorToken;
            return TryParseData(data, isUnicode, ref startIndex, out value);
        }
        #endregion
        #region Translation Methods

        public static DpiMessage GetReadMessage(IDpiParameterItem src, out bool isUnicode)
        {
            Byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            UInt16 parameterNumber = src.Instance;
            isUnicode = src.Manager.IsUnicode;
            return GetReadMessage(portNumber, isVirtual, parameterNumber, isUnicode);
        }
        public static DpiMessage GetReadMessage(Byte portNumber, bool isVirtual, UInt16 parameterNumber, bool isUnicode)
        {
            // isUnicode selects attribute 0x14, otherwise 0x7; the parser must be given the same
            // flag or it will decode the wrong layout.
            DpiMessage dpiMessage = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = parameterNumber,
                AttributeNumber = isUnicode ? (byte)0x14 : (byte)0x7
            };
            dpiMessage.Priority = MessagePriority.Normal;
            return dpiMessage;
        }

        public static Result TryParseData(Byte[] data, bool isUnicode, ref int startIndex, out DpiOnlineFull value)
        {
            // A new object is assigned even when parsing fails, so callers must check the Result
            // before trusting any field.
            value = new DpiOnlineFull();
            Result result;

            if (isUnicode)
            {
                // The 40 bytes cover the fixed fields below: five 4-byte values (20), six 2-byte
                // values (12), the 4-byte DpiLink slot and the 4-byte extended descriptor (8). The
                // strings after them are checked separately by TryGetStringN.
                result = DpiParsing.VerifyMinSize(data, startIndex, 40);
                if (!result.IsSuccess()) { return result; }

                value.DpiDescriptor = (DpiParameterDescriptor)BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.ParameterValue = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.Minimum = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.Maximum = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.Default = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
                value.NextParameter = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.PreviousParameter = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Multiplier = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Divisor = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Base = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                value.Offset = BitConverter.ToInt16(data, startIndex);
                startIndex += 2;
                // Two bytes are read for DpiLink but the slot is four wide, so the extended
                // descriptor starts at offset 36 from the record start.
                value.DpiLink = BitConverter.ToUInt16(data, startIndex);
                startIndex += 4;  //intentionally 4 for the Dpi text file.
                value.DpiExtendedDescriptor = (DpiParameterExtendedDescriptor)BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;

                string tmpString = null;
                // TryGetStringN advances startIndex past each string, so the name must be read
                // before the units; a failure returns at once and leaves Units unset.
                result = DpiParsing.TryGetStringN(data, ref startIndex, out tmpString);
                if (!result.IsSuccess()) { return result; }
                value.ParameterName = tmpString.TrimNullWhite();

                result = DpiParsing.TryGetStringN(data, ref startIndex, out tmpString);
                if (!result.IsSuccess()) { return result; }
                value.Units = tmpString.TrimNullWhite();
            }
            else
            {

                // Fields here are read at fixed offsets from the original startIndex, which moves
                // only once, by 56, after every field is read.
                result = DpiParsing.VerifyMinSize(data, startIndex, 56);
                if (!result.IsSuccess()) { return result; }

                value.DpiDescriptor = (DpiParameterDescriptor)BitConverter.ToUInt32(data, startIndex); // DPI descriptor

                value.ParameterValue = BitConverter.ToUInt32(data, startIndex + 4);      // DPI parameter value
                value.Minimum = BitConverter.ToUInt32(data, startIndex + 8);        // DPI parameter min value
                value.Maximum = BitConverter.ToUInt32(data, startIndex + 12);        // DPI parameter max value
                value.Default = BitConverter.ToUInt32(data, startIndex + 16);        // DPI parameter default value

                value.NextParameter = BitConverter.ToUInt16(data, startIndex + 20); // Next parameter number
                value.PreviousParameter = BitConverter.ToUInt16(data, startIndex + 22); // Previous parameter number

                value.Units = OtherEncoding.WestEurope.GetString(data, startIndex + 24, 4);     // Unit string, 4 characters long
                // no need to null terminate as unit is always 4 characters

                value.Multiplier = BitConverter.ToUInt16(data, startIndex + 28); // engineering multiplier
                value.Divisor = BitConverter.ToUInt16(data, startIndex + 30); // engineering divisor
                value.Base = BitConverter.ToUInt16(data, startIndex + 32); // engineering base
                value.Offset = BitConverter.ToInt16(data, startIndex + 34); // engineering offset
                value.DpiLink = BitConverter.ToUInt16(data, startIndex + 36); // DPI link
                // Bytes 38 and 39 after DpiLink are not read, and the 16-byte name fills offsets
                // 40 to 55, the last of the 56 checked bytes.
                value.ParameterName = OtherEncoding.WestEurope.GetString(data, startIndex + 40, 16); // Parameter name, 16 bytes

                startIndex += 56;
            }

            // On the non-Unicode path this is still the successful size check; on the Unicode path
            // it is the result of the units string read.
            return result;
        }
        #endregion
    }
}
