/*
 * Holds a controller's real-time clock settings and status flags, and converts them to and from
 * the fixed-layout packet that is uploaded and downloaded. ToPacket and FromPacket read the date
 * and time words in the same order, then a status word whose bits are chosen by controller family
 * and firmware revision, then a summer-time word. Controller facts come from the shared
 * DeviceInfo.Instance and SuperTDB.Instance singletons, so the same property values can encode
 * differently on different controllers. Clear sets family-specific defaults, the DateTime property
 * gives a clipped calendar view of the raw fields, and two adapter members expose the run-mode and
 * free-running flags for CRC calculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class RealTimeClock : CIPFile, ICrcAdapter, ICrcAdapterExtension
    {
        /// <summary>
        /// Numbered from Sunday = 0, the same as System.DayOfWeek, and sent and received as the raw
        /// UInt16 of that number.
        /// </summary>
        public enum eWeek
        {
            Sunday = 0,
            Monday = 1,
            Tuesday = 2,
            Wednesday = 3,
            Thursday = 4,
            Friday = 5,
            Saturday = 6
        }

        #region Constants        
        /// <summary>
        /// RTC Present bit in R4.0 Realtime Clock Object (115 hex), Instance 1, Attribute 7
        /// </summary>
        private const int RTCPresentBit = 0;
        /// <summary>
        /// RTC Enable bit in R4.0 Realtime Clock Object (115 hex), Instance 1, Attribute 7
        /// </summary>
        private const int RTCEnableBit = 1;
        /// <summary>
        /// RTC Battery Dead bit in R11.0 Realtime Clock Object (115 hex), Instance 1, Attribute 7
        /// </summary>
        private const int BatteryDeadBit = 2;
        /// <summary>
        /// Battery Low bit in R4.0 Realtime Clock Object (115 hex), Instance 1, Attribute 7
        /// </summary>
        private const int BatteryLowBit = 3;
        /// <summary>
        /// Sets RTC when build from Applications
        /// </summary>
        private const int UpdateRTCBit = 4;
        /// <summary>
        /// Sets Run Mode Clock Change Enabled option
        /// </summary>
        private const int RunModeClockChangeEnabledBit = 5;
        /// <summary>
        /// Device configurable option to change Run Mode Clock
        /// </summary>
        private const int RunModeClockChangeConfigurableBit = 6;
        /// <summary>
        /// Sets free running Rtc option bit in controller
        /// </summary>
        private const int FreeRunningRtcOptionBit = 7;

        #endregion
               
        #region Interface implementation       
        public RealTimeClock() : this(null) { }

        /// <summary>
        /// Clear runs here, so which default branch a new instance gets depends on
        /// DeviceInfo.Instance.Controller at construction time.
        /// </summary>
        public RealTimeClock(IMicro800Data data) : base(307, 18u, data)
        {
            Clear();
        }

        [Category("Real Time Clock Settings"), Description("Year")]
        public UInt16 Year
        {
            get;
            set;
        }

        [Category("Real Time Clock Settings"), Description("Month")]
        public UInt16 Month
        {
            get;
            set;
        }

        [Category("Real Time Clock Settings"), Description("Day")]
        public UInt16 Day
        {
            get;
            set;
        }

        [Category("Real Time Clock Settings"), Description("Hours")]
        public UInt16 Hours
        {
            get;
            set;
        }

        [Category("Real Time Clock Settings"), Description("Minutes")]
        public UInt16 Minutes
        {
            get;
            set;
        }

        [Category("Real Time Clock Settings"), Description("Seconds")]
        public UInt16 Seconds
        {
            get;
            set;
        }

        [Category("Real Time Clock Settings"), ReadOnly(true), Description("Day of Week")]
        public eWeek DayOfWeek
        {
            get;
            set;
        }

        /// <summary>
        /// Packed into bit 5 of the status word only when IsRunModeClockChangeConfigurable is true,
        /// and added to the CRC data from R10 on.
        /// </summary>
        public bool IsRunModeClockChangeEnabled
        {
            get;
            set;
        }

        

        /// <summary>
        /// XmlSerializer calls this by the ShouldSerialize naming pattern to decide whether to
        /// write the property. With attached controller data the answer comes from that
        /// controller's family and firmware; without it, it falls back to the global SuperTDB
        /// check.
        /// </summary>
        public bool ShouldSerializeIsRunModeClockChangeEnabled()
        {
            if (ControllerData == null)
            {
                return IsRunModeClockChangeConfigurable;
            }
            return (!ControllerData.IsMicro810() && ControllerData.FirmwareOSRevision.Major >= PPICDConstants.R10_MAJORVERSION);
        }

        public bool IsFreeRunningRtcOptionEnabled  {get; set; }

        /// <summary>
        /// Not persisted. ToPacket writes its inverse into bit 4, so leaving it false sets that bit
        /// whenever run-mode clock change is configurable.
        /// </summary>
        [XmlIgnore]
        public bool UpdateRTC
        {
            get; set; 
        }
        
        /// <summary>
        /// True only for controllers other than Micro810 at firmware major revision R10 or later,
        /// read from the global SuperTDB instance.
        /// </summary>
        public bool IsRunModeClockChangeConfigurable
        {
            get
            {
                return (!SuperTDB.Instance.IsMicro810 && SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION);
            }
        }

        [XmlIgnore]
        public bool IsFreeRunningRtcSupported
        {
            get { return SuperTDB.Instance.IsFreeRunningRtcOptionSupported; }
        }

        /// <summary>
        /// Excluded from XML while BatteryLow is persisted. In ToPacket it is packed only from R11
        /// firmware on.
        /// </summary>
        [XmlIgnore]
        [Category("Real Time Clock Settings"), ReadOnly(true), Description("RTC Battery Dead")]
        public bool BatteryDead
        {
            get; set; 
        }

        [Category("Real Time Clock Settings"), ReadOnly(true), Description("RTC Battery Low")]
        public bool BatteryLow
        {
            get; set; 
        }

        [Category("Real Time Clock Settings"), Description("RTC Enable")]
        public bool RTCEnable
        {
            get; set;
        }

        [Category("Real Time Clock Settings"), ReadOnly(true), Description("RTC Present")]
        public bool RTCPresent
        {
            get; set;
        }

        [Category("Real Time Clock Settings"), Description("Summer Time")]
        public bool SummerTime
        {
            get; set; 
        }

        [XmlIgnore]
        public DateTime DateTime
        {
            // Each raw field is clipped into a legal range first, so out-of-range stored values
            // yield a valid DateTime instead of an exception.
            get
            {
                var validYear = MathUtils.Clip(Year, PPICDConstants.RTCYearBounds[0], PPICDConstants.RTCYearBounds[1]);
                var validMonth = MathUtils.Clip(Month, (UInt16)1, (UInt16)12);
                // The day limit uses the already clipped year and month. For example, Month 0 and
                // Day 31 in year 2021 become January 31, while Month 2 and Day 31 become February
                // 28.
                var validDay = MathUtils.Clip(Day, (UInt16)1, (UInt16)DateTime.DaysInMonth(validYear, validMonth));
                var validHours = MathUtils.Clip((int)Hours, 0, 23);
                var validMinutes = MathUtils.Clip((int)Minutes, 0, 59);
                var validSeconds = MathUtils.Clip((int)Seconds, 0, 59);
                return new DateTime(validYear, validMonth, validDay, validHours, validMinutes, validSeconds, DateTimeKind.Local);
            }
            // Copies only the six date and time fields. DayOfWeek is left as it was, because it is
            // kept separately and sent as its own word.
            set
            {
                Year = (UInt16)value.Year;
                Month = (UInt16)value.Month;
                Day = (UInt16)value.Day;
                Hours = (UInt16)value.Hour;
                Minutes = (UInt16)value.Minute;
                Seconds = (UInt16)value.Second;
            }
        }

        public override Guid GetCategory()
        {
            return SuperTDBConstants.CAT_UP;
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RTCFile;
        }
        
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Download and Upload each map to a single action GUID, both with the same value 10.
            return uploadDownloadType == eUploadDownload.Download ? new UploadDownloadInfo(eUploadDownload.Download, new List<Guid>() { SuperTDBConstants.GUID_Download }, 10) : new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Upload }, 10);
        }

        /// <summary>
        /// Word order is Year, Month, Day, Hours, Minutes, Seconds, DayOfWeek, status bits, summer
        /// time. Byte order follows the controller's endianness.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            var writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
            writer.Add(Year);
            writer.Add(Month);
            writer.Add(Day);
            writer.Add(Hours);
            writer.Add(Minutes);
            writer.Add(Seconds);
            writer.Add((ushort) DayOfWeek);
            // Bits not set by the blocks below stay zero. For example, on a non-810/820 controller
            // below R11 with RTCEnable and RTCPresent true and BatteryLow false, the bits are 3.
            // If run-mode clock change is configurable and UpdateRTC is false, bits 6 and 4 are
            // added, giving 83.
            UInt16 bits = 0;
            // Micro810 and Micro820 send no status bits, and FromPacket replaces the status values
            // with fixed defaults on those families.
            if (!DeviceInfo.Instance.Controller.IsMicro810() && !DeviceInfo.Instance.Controller.IsMicro820())
            {
                bits = bits.SetBit(BatteryLowBit, BatteryLow);
                bits = bits.SetBit(RTCEnableBit, RTCEnable);
                bits = bits.SetBit(RTCPresentBit, RTCPresent);
                // The battery-dead bit is only encoded from R11 on; older firmware always sends 0
                // there.
                if(DeviceInfo.Instance.Controller.FWOSRevision.MajorRev >= PPICDConstants.R11_MAJORVERSION)
                {
                    bits = bits.SetBit(BatteryDeadBit, BatteryDead);
                }
            }
            if(IsRunModeClockChangeConfigurable)
            {
                bits = bits.SetBit(RunModeClockChangeConfigurableBit, true);
                // Written inverted: the bit is set when UpdateRTC is false.
                bits = bits.SetBit(UpdateRTCBit, !UpdateRTC);
                bits = bits.SetBit(RunModeClockChangeEnabledBit, IsRunModeClockChangeEnabled);
            }
            if (SuperTDB.Instance.IsFreeRunningRtcOptionSupported)
            {
                bits = bits.SetBit(FreeRunningRtcOptionBit, IsFreeRunningRtcOptionEnabled);
            }
            writer.Add(bits);

            writer.Add((UInt16)(SummerTime ? 1 : 0));

            // FromPacket compares incoming data against FileSize. Building a packet therefore also
            // sets the length that a later upload must match.
            FileSize = (byte)writer.Count;
            return writer.Data.ToArray();
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // A null array or one whose length differs from FileSize is rejected before any field
            // changes, so a bad packet leaves the object unchanged.
            if (data == null || data.Count() != FileSize)
            {
                throw new ArgumentException();
            }

            using (var stream = new MemoryStream(data))
            {
                using (var reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController))
                {
                    Year = reader.ReadUInt16();
                    Month = reader.ReadUInt16();
                    Day = reader.ReadUInt16();
                    Hours = reader.ReadUInt16();
                    Minutes = reader.ReadUInt16();
                    Seconds = reader.ReadUInt16();
                    DayOfWeek = (eWeek)reader.ReadUInt16();
                    // Only bits 0 to 3 are decoded. Run-mode and free-running settings are not
                    // taken from the uploaded status word.
                    var bits = reader.ReadUInt16();
                    if (!DeviceInfo.Instance.Controller.IsMicro810() && !DeviceInfo.Instance.Controller.IsMicro820())
                    {
                        BatteryLow = bits.BitIsSet(BatteryLowBit);
                        RTCEnable = bits.BitIsSet(RTCEnableBit);
                        RTCPresent = bits.BitIsSet(RTCPresentBit);
                        BatteryDead = bits.BitIsSet(BatteryDeadBit);
                    }
                    else
                    {
                        // These match the values Clear gives Micro810/820 controllers, so an
                        // upload from those families leaves the status flags the same as freshly
                        // cleared ones.
                        BatteryLow = false;
                        RTCEnable = true;
                        RTCPresent = false;
                        BatteryDead = false;
                    }                   
                    SummerTime = (reader.ReadUInt16() != 0);                    
                }
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The base comparison must pass first. Then every clock field, status flag, summer-time
        /// flag, run-mode flag and free-running flag must match, but UpdateRTC is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            if (this == obj)
            {
                result = true;
            }
            else if (base.Equals(obj))
            {
                var rtc = obj as RealTimeClock;
                if (rtc != null)
                {
                    result = 
                        Year == rtc.Year &&
                        Month == rtc.Month && 
                        Day == rtc.Day && 
                        Hours == rtc.Hours && 
                        Minutes == rtc.Minutes && 
                        Seconds == rtc.Seconds && 
                        DayOfWeek == rtc.DayOfWeek && 
                        BatteryLow == rtc.BatteryLow && 
                        BatteryDead == rtc.BatteryDead && 
                        RTCEnable == rtc.RTCEnable && 
                        RTCPresent == rtc.RTCPresent &&
                        SummerTime == rtc.SummerTime &&
                        IsRunModeClockChangeEnabled == rtc.IsRunModeClockChangeEnabled &&
                        IsFreeRunningRtcOptionEnabled == rtc.IsFreeRunningRtcOptionEnabled;
                }
            }
            return result;
        }

        public void Clear()
        {
            // A missing controller falls to the else branch, so an instance built before any
            // controller is known gets the Micro810/820-style defaults.
            if(DeviceInfo.Instance.Controller != null && !DeviceInfo.Instance.Controller.IsMicro810() && !DeviceInfo.Instance.Controller.IsMicro820())
            {
                Year = 0;
                Month = 0;
                Day = 0;
                Hours = 0;
                Minutes = 0;
                Seconds = 0;
                DayOfWeek = eWeek.Sunday;
                BatteryLow = false;
                BatteryDead = false;
                RTCEnable = false;
                RTCPresent = false;
                SummerTime = false;
                IsRunModeClockChangeEnabled = false;
            }
            else
            {
                // Uses the lower RTC year bound and January 1, so the DateTime getter needs no
                // clipping for a fresh instance.
                Year = PPICDConstants.RTCYearBounds[0];
                Month = 1;
                Day = 1;
                Hours = 0;
                Minutes = 0;
                Seconds = 0;
                BatteryLow = false;
                BatteryDead = false;
                RTCEnable = true;
                RTCPresent = false;
                SummerTime = false;
                IsRunModeClockChangeEnabled = false;
            }

            // Applied in both branches.
            IsFreeRunningRtcOptionEnabled = false;
        }

        public object CrcAdapter
        {
            get
            {
                // A new wrapper is built on each read. It reads this instance live, so later
                // changes show through it.
                return new RealTimeClockCrcAdapter(this);
            }
        }

        /// <summary>
        /// Exposes only the run-mode flag to the CRC machinery. The parameterless constructor
        /// exists for serializers and leaves the wrapped clock unset.
        /// </summary>
        [Serializable]
        public class RealTimeClockCrcAdapter
        {
            private RealTimeClock _realTimeClock;
            public RealTimeClockCrcAdapter(RealTimeClock realTimeClock)
            {
                _realTimeClock = realTimeClock;
            }

            public RealTimeClockCrcAdapter()
            {
            }

            public bool IsRunModeClockChangeEnabled
            {
                get
                {
                    return _realTimeClock.IsRunModeClockChangeEnabled;
                }
                // Assigned values are discarded, so the adapter always reports the wrapped clock's
                // flag.
                set
                {
                }
            }
        }

        /// <summary>
        /// The result grows with firmware revision: empty below R10, one word (the run-mode flag)
        /// from R10, and two words from R12 (adding the free-running flag). Each word is 1 or 0.
        /// </summary>
        public byte[] GetSpecialDataForCrcCalculation()
        {
            var writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
            {
                writer.Add((ushort)(IsRunModeClockChangeEnabled ? 1:0));
            }
            if(SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION)
            {
                writer.Add((ushort)(IsFreeRunningRtcOptionEnabled ? 1 : 0));
            }
            return writer.Data.ToArray();
        }
        #endregion
    }
}
