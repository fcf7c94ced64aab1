/*
 * Reads a device's date of manufacture over DPI and parses the 4-byte reply, a 16-bit year
 * followed by month and day bytes, into a DateTime. A read message can be built from the owner
 * module's port and virtual flag, or directly from a message path. The static parser reports
 * impossible dates as a failed Result with a localized message, but it still consumes the 4 bytes.
 * The translator override logs such a failure as a warning and reports success anyway.
 */
using System;
using System.Globalization;

using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class DateOfManufactureDpiAdapter : DpiItemTranslator<DateTime>
    {
        public DateOfManufactureDpiAdapter(IDpiDateOfManufactureValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiDateOfManufactureValue src)
        {
            IDpiModuleData moduleData = (IDpiModuleData)src.Manager;
            byte portNumber = moduleData.Port.Number;
            bool isVirtual = moduleData.IsVirtualDevice;

            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            return GetReadMessage(DpiParsing.GetMessagePath(portNumber, isVirtual));
        }

        public static DpiMessage GetReadMessage(byte[] path)
        {
            var msg = new DpiMessage();
            msg.Path = path;
            msg.ServiceType = DpiService.DpiGet;
            msg.ClassNumber = 0x01; // device
            msg.InstanceNumber = 0;
            msg.AttributeNumber = 0x10;
            msg.Priority = MessagePriority.Low;

            return msg;
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out DateTime value)
        {
            // If the data is too short or the date is invalid, the value stays MinValue.
            value = DateTime.MinValue;
            Result ret = DpiParsing.VerifyMinSize(data, startIndex, 4);
            if (ret.IsSuccess())
            {
                // BitConverter follows host byte order; on a little-endian host the bytes E3 07 05
                // 0F parse as 2019-05-15.
                var year = BitConverter.ToUInt16(data, startIndex);
                var month = data[startIndex + 2];
                var day = data[startIndex + 3];

                var bad = false;

                // seeing a lot of bad dates in the field, let's throw a warning if they aren't right.
                if (year <= DateTime.MaxValue.Year && year >= DateTime.MinValue.Year)
                {
                    // Year and month are checked before DaysInMonth because it throws for a year
                    // outside 1–9999 or a month outside 1–12. For example, 2019-02-29 fails here
                    // because DaysInMonth returns 28.
                    if (month > 12 || month < 1)
                    {
                        bad = true;
                    }
                    else if (day > DateTime.DaysInMonth(year, month) || day < 1)
                    {
                        bad = true;
                    }
                }
                else
                {
                    bad = true;
                }

                if (bad)
                {
                    // The Result carries a fixed English description, an empty second field and a
                    // localized message built from the raw year, month and day.
                    ret = new Result(
                        "bad date time: " + year.ToDecString() + "-" + month.ToDecString() + "-" + day.ToDecString(),
                        string.Empty,
                        string.Format(CultureInfo.CurrentCulture, Resources.Message_InvalidDate, year, month, day));
                }
                else
                {
                    value = new DateTime(year, month, day);
                }

                // The index moves forward even for a bad date, so any fields that follow stay
                // aligned.
                startIndex += 4;
            }

            return ret;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiDateOfManufactureValue)Owner);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DateTime value)
        {
            // while we know the length is four bytes, this system has the potential to have additional bytes added above it. 
            // Therefore, we need to ignore the old data and just say it worked.
            Result ret = DateOfManufactureDpiAdapter.TryParseData(data, ref startIndex, out value);
            // After a failed parse the value is MinValue, and if fewer than 4 bytes were available
            // startIndex has not moved.
            if (!ret.IsSuccess())
            {
                Logger.Instance.Warn(ret);
            }

            return Result.GetSuccessResult();
        }
    }
}
