/*
 * Holds local and UTC wall-clock fields for a controller object, and turns a Set action into a
 * single attribute write carrying the UTC date and time. ToPacket returns null, so writes go
 * through ActionToServiceConversion, which packs the seven UTC fields into a 28-byte payload with
 * DateTimeSerializer. The local fields and the two Current values are stored and compared but
 * never sent. Download is tied to the Set action, while upload falls back to the base class.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeVersion("9.0")]
    public class WallClockTimeObject : CIPObject
    {
        #region Constructor
        public WallClockTimeObject()
            : this(null)
        {
        }

        /// <summary>
        /// Only the date fields are reset here; the time-of-day fields and the Current values start
        /// at their zero defaults anyway.
        /// </summary>
        public WallClockTimeObject(IMicro800Data controllerData)
            : base(139, 1, controllerData)
        {
            LocalYear = 0;
            LocalMonth = 0;
            LocalDay = 0;
            UTCYear = 0;
            UTCMonth = 0;
            UTCDay = 0;
        }

        #endregion Constructor

        #region Properties - Object Configuration
        [Category("Wall Clock Time Local Time Settings")]
        [Description("Year")]
        public uint LocalYear { get; set; }

        [Category("Wall Clock Time Local Time Settings")]
        [Description("Month")]
        public uint LocalMonth { get; set; }

        [Category("Wall Clock Time Local Time Settings")]
        [Description("Day")]
        public uint LocalDay { get; set; }

        [Category("Wall Clock Time Local Time Settings")]
        [Description("Hour")]
        public uint LocalHour { get; set; }

        [Category("Wall Clock Time Local Time Settings")]
        [Description("Minute")]
        public uint LocalMinute { get; set; }

        [Category("Wall Clock Time Local Time Settings")]
        [Description("Second")]
        public uint LocalSecond { get; set; }

        [Category("Wall Clock Time Local Time Settings")]
        [Description("USecond")]
        public uint LocalUSecond { get; set; }

        /// <summary>
        /// This Int64 is stored and compared alongside the broken-down fields, but it is neither
        /// derived from them nor kept in step with them.
        /// </summary>
        [Category("Wall Clock Time UTC Time Settings")]
        [Description("CurrentUTC")]
        public Int64 CurrentUTCTime { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("Year")]
        public uint UTCYear { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("Month")]
        public uint UTCMonth { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("Day")]
        public uint UTCDay { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("Hour")]
        public uint UTCHour { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("Minute")]
        public uint UTCMinute { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("Second")]
        public uint UTCSecond { get; set; }

        [Category("Wall Clock Time UTC Time Settings")]
        [Description("USecond")]
        public uint UTCUSecond { get; set; }

        [Category("Wall Clock Time local Time Settings")]
        [Description("CurrentTime")]
        public Int64 CurrentLocalTime { get; set; }

        #endregion Properties - Object Configuration

        #region Override methods
        /// <summary>
        /// Returning null means this object produces no whole-object packet; the clock is written
        /// only through the Set action.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            return null;
        }

        /// <summary>
        /// Only the Set action is handled here, and every other action GUID is left to the base
        /// class.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }
            else
            {
                return base.ActionToServiceConversion(action);
            }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_WallClockTime;
        }
        #endregion Override methods

        #region Helper
        /// <summary>
        /// Builds one SetAttributeSingle on attribute 7 of this instance from the UTC fields only.
        /// It is returned as a list to fit the multi-command result of ActionToServiceConversion.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
            byte[] data = new DateTimeSerializer(this.UTCYear, this.UTCMonth, this.UTCDay, this.UTCHour, this.UTCMinute, this.UTCSecond, this.UTCUSecond).ToPacket();
            cmds.Add(SetAttributeSingle(this.Instance, 7, data));

            return cmds;
        }
        /// <summary>
        /// Packs seven uint fields in the fixed order year, month, day, hour, minute, second,
        /// USecond.
        /// </summary>
        internal class DateTimeSerializer
        {
            public DateTimeSerializer(uint year, uint month, uint day, uint hour, uint minute, uint second, uint usecond)
            {
                Year = year;
                Month = month;
                Day = day;
                Hour = hour;
                Minute = minute;
                Second = second;
                USecond = usecond;
            }

            public uint Year
            { get; set; }

            public uint Month
            { get; set; }

            public uint Day
            { get; set; }

            public uint Hour
            { get; set; }

            public uint Minute
            { get; set; }

            public uint Second
            { get; set; }

            public uint USecond
            { get; set; }

            public byte[] ToPacket()
            {
                // Seven 4-byte values make 28 bytes, at offsets 0, 4, 8, 12, 16, 20 and 24.
                byte[] data = new byte[28];

                // BitConverter uses the host's byte order, not the controller byte-order flag used
                // elsewhere. On a little-endian host, a month of 12 becomes 0C 00 00 00.
                byte[] year = BitConverter.GetBytes(Year);
                byte[] month = BitConverter.GetBytes(Month);
                byte[] day = BitConverter.GetBytes(Day);
                byte[] hour = BitConverter.GetBytes(Hour);
                byte[] minute = BitConverter.GetBytes(Minute);
                byte[] second = BitConverter.GetBytes(Second);
                byte[] usecond = BitConverter.GetBytes(USecond);
                int index = 0;

                year.CopyTo(data, index);
                index += year.Count();

                month.CopyTo(data, index);
                index += month.Count();

                day.CopyTo(data, index);
                index += day.Count();

                hour.CopyTo(data, index);
                index += hour.Count();

                minute.CopyTo(data, index);
                index += minute.Count();

                second.CopyTo(data, index);
                index += second.Count();

                // No index update follows the last copy, since nothing comes after it.
                usecond.CopyTo(data, index);
                return data;
            }

        }
        #endregion Helper

        #region Override Methods
        /// <summary>
        /// Download names the Set action GUID, which routes it to SetToServiceConversion; upload is
        /// inherited unchanged.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid>() { SuperTDBConstants.GUID_Set }, 95);
            }
            else
            {
                return base.GetUploadDownloadInfo(uploadDownloadType);
            }
        }
        #endregion Override Methods

        /// <summary>
        /// Reuses the base hash. Equals below also requires base.Equals, so any two objects it
        /// calls equal are already equal by the base and share whatever hash the base gives them.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The same reference returns true at once. Otherwise, base equality must hold and obj must
        /// be a WallClockTimeObject, and then every local, UTC and Current field must match; any
        /// other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            bool res = false;

            if (base.Equals(obj))
            {
                var wallClockObj = obj as WallClockTimeObject;

                if (wallClockObj != null)
                {
                    res = (
                            (LocalYear == wallClockObj.LocalYear) &&
                            (LocalMonth == wallClockObj.LocalMonth) &&
                            (LocalDay == wallClockObj.LocalDay) &&
                            (LocalHour == wallClockObj.LocalHour) &&
                            (LocalMinute == wallClockObj.LocalMinute) &&
                            (LocalSecond == wallClockObj.LocalSecond) &&
                            (LocalUSecond == wallClockObj.LocalUSecond) &&
                            (CurrentUTCTime == wallClockObj.CurrentUTCTime) &&
                            (UTCYear == wallClockObj.UTCYear) &&
                            (UTCMonth == wallClockObj.UTCMonth) &&
                            (UTCDay == wallClockObj.UTCDay) &&
                            (UTCHour == wallClockObj.UTCHour) &&
                            (UTCMinute == wallClockObj.UTCMinute) &&
                            (UTCSecond == wallClockObj.UTCSecond) &&
                            (UTCUSecond == wallClockObj.UTCUSecond) &&
                            (CurrentLocalTime == wallClockObj.CurrentLocalTime)
                         );
                }
            }

            return res;
        }
    }
}
