/*
 * Reads and writes a 16-byte time zone record on a DPI device. A read sends a DpiGet over the path
 * built from the port number and virtual flag. A write reuses that message, switches it to DpiSet
 * at high priority and attaches GetBytes output. TryParseData and GetBytes share one layout:
 * standard bias as Int16 at offset 0, six standard bytes at 2 to 7, daylight bias as Int16 at 8,
 * and six daylight bytes at 10 to 15. The instance overrides delegate to the public static
 * helpers, and the base class runs the DPI header check before TryParseData.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Device adapter for read access to IDpiCustomTimeZoneDataValue
    /// </summary>
    public class CustomTimeZoneDataDpiAdapter : DpiItemWriteTranslator<DpiTimeZoneData>
    {
        /// <summary>
        /// Constructs the adapter for IDpiCustomTimeZoneDataValue
        /// </summary>
        /// <param name="owner">Read object's implementation</param>
        /// <param name="connection">Source Connection</param>
        public CustomTimeZoneDataDpiAdapter(IDpiCustomTimeZoneDataValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region Message Translators

        /// <summary>
        /// The src argument is cast to IDpiTimeZoneData to reach Manager, so it must implement that
        /// interface too.
        /// </summary>
        public static DpiMessage GetReadMessage(IDpiCustomTimeZoneDataValue src)
        {
            var destinationPort = ((IDpiTimeZoneData) src).Manager.Port.Number;
            var isVirtual = ((IDpiTimeZoneData) src).Manager.IsVirtualDevice;
            return GetReadMessage(destinationPort, isVirtual);
        }

        /// <summary>
        /// Gets an adapter read message for IDpiCustomTimeZoneDataValue
        /// </summary>
        /// <param name="portNumber">Port Number where the device is located.</param>
        /// <param name="isVirtual">Whether or not this device is virtual.</param>
        /// <returns></returns>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            // The read targets class 24, instance 0, attribute 9 at normal priority; InitWrite
            // reuses this address.
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 24,
                InstanceNumber = 0,
                AttributeNumber = 9,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        /// <summary>
        /// Attempts to parse the data into the linked data container.
        /// </summary>
        /// <param name="data">received data</param>
        /// <param name="startIndex">position of data in received array.  This is incremented by the length of data processsed</param>
        /// <param name="value">data container value</param>
        /// <returns>Operation result information</returns>
        public static Result TryParseData(byte[] data, ref int startIndex, out DpiTimeZoneData value)
        {
            // The default record is assigned first so the value is defined when the size check
            // fails.
            value = DpiTimeZoneData.DefaultTimeZoneData;
            // Min and max are both 16, so the check asks for exactly 16 bytes from startIndex.
            var result = DpiParsing.VerifyMinMaxSize(data, startIndex, 16, 16);

            if (result.IsSuccess())
            {
                // BitConverter reads the two biases in the machine's byte order, little-endian on
                // common platforms: bytes 0x88 and 0xFF at offsets 0 and 1 give a standard bias of
                // -120.
                value = new DpiTimeZoneData(
                    BitConverter.ToInt16(data, startIndex),
                    data[startIndex + 2],
                    data[startIndex + 3],
                    data[startIndex + 4],
                    data[startIndex + 5],
                    data[startIndex + 6],
                    data[startIndex + 7],
                    BitConverter.ToInt16(data, startIndex + 8),
                    data[startIndex + 10],
                    data[startIndex + 11],
                    data[startIndex + 12],
                    data[startIndex + 13],
                    data[startIndex + 14],
                    data[startIndex + 15]
                    );
            }
            // The index advances by the full 16-byte record after the check, whether or not it
            // passed.
            startIndex += 16;
            return result;
        }

        #endregion

        #region ItemTranslator<DpiTimeZoneData> Overrides and Helpers

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiCustomTimeZoneDataValue)this.Owner);
        }

        /// <summary>
        /// Only the service type, priority and data change from the read message, so reads and
        /// writes address the same attribute.
        /// </summary>
        protected override OnlineMessage InitWrite(DpiTimeZoneData value, out object translatorToken)
        {
            translatorToken = null;
            var request = GetReadMessage((IDpiCustomTimeZoneDataValue) this.Owner);
            request.ServiceType = DpiService.DpiSet;
            request.Priority = MessagePriority.High;
            request.ServiceData = GetBytes(value);
            return request;
        }

        /// <summary>
        /// Mirrors the offsets TryParseData reads; each bias takes the first two bytes returned by
        /// its GetBytes extension.
        /// </summary>
        public static byte[] GetBytes(DpiTimeZoneData value)
        {
            var data = new byte[16];
            data[0] = value.StandardBias.GetBytes()[0];
            data[1] = value.StandardBias.GetBytes()[1];
            data[2] = value.StandardMonth;
            data[3] = value.StandardDayOfWeek;
            data[4] = value.StandardWeek;
            data[5] = value.StandardHour;
            data[6] = value.StandardMinute;
            data[7] = value.StandardSecond;
            data[8] = value.DaylightBias.GetBytes()[0];
            data[9] = value.DaylightBias.GetBytes()[1];
            data[10] = value.DaylightMonth;
            data[11] = value.DaylightDayOfWeek;
            data[12] = value.DaylightWeek;
            data[13] = value.DaylightHour;
            data[14] = value.DaylightMinute;
            data[15] = value.DaylightSecond;
            return data;
        }

        /// <summary>
        /// The token is ignored; parsing is the same as in the static helper.
        /// </summary>
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiTimeZoneData value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
