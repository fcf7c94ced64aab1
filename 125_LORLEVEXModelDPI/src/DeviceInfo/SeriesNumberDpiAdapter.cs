/*
 * Reads the device series number as a single byte. Unlike its sibling adapters, it takes the
 * request from DeviceInfoDefinitionDpiAdapter.MessageSeriesNumber. Its owner is an
 * IStdDriveSeriesNumber whose manager only optionally carries DPI virtual-device information.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class SeriesNumberDpiAdapter : DpiItemTranslator<Byte>
    {
        public SeriesNumberDpiAdapter(IStdDriveSeriesNumber owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IStdDriveSeriesNumber src)
        {
            var portNumber = src.Manager.PortNumber;
            // Defaults to a non-virtual path; only a manager that is an IDpiDeviceInfoClass can
            // switch it to virtual.
            var isVirtual = false;
            if (src.Manager is IDpiDeviceInfoClass)
            {
                isVirtual = ((IDpiDeviceInfoClass)src.Manager).IsVirtualDevice;
            }
            return DeviceInfoDefinitionDpiAdapter.MessageSeriesNumber(portNumber, isVirtual);
        }

        /// <summary>
        /// Takes the one byte at startIndex and advances by 1. An empty or exhausted buffer leaves
        /// value at 0 and returns the failed size check.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out Byte value)
        {
            value = 0;
            var result = data.VerifyMinSize(startIndex, 1);

            if (result.IsSuccess())
            {
                value = data[startIndex];
                startIndex += 1;
            }

            return result;
        }

        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// The request is built before the token is set; Owner must be an IStdDriveSeriesNumber or
        /// the cast throws.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var request = GetReadMessage((IStdDriveSeriesNumber)Owner);
            translatorToken = null;
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out byte value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
