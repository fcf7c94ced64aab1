using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using ZenmeTro;
using System.Xml.Serialization;
using System.Drawing;
using RADrvWizardControls;
using System.Globalization;
using HighSpeedTrendWizard.My.Resources;


namespace HighSpeedTrendWizard
{
    /// <summary>
    /// Packed parameter reference that the drive exchanges as one int: slot, parameter number and,
    /// optionally, a bit number. A negative slot marks the reference as disabled.
    /// </summary>
    public struct IndirectValue_3
    {
        public bool BitValueIsUsed
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_BitValueIsUsed; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_BitValueIsUsed = value; }
        }

        /// <summary>
        /// Disabling sets slot to -1; clearing it resets slot to 0, the host slot, rather than to
        /// any earlier value.
        /// </summary>
        public bool IsDisabled
        {
            get { return m_Slot < 0; }
            set
            {
                if (value) m_Slot = -1;
                else m_Slot = 0;
            }
        }

        #region Constructors

        /// <summary>
        /// Fields are zeroed first because a struct constructor must assign every field before the
        /// ParameterID setter can be called.
        /// </summary>
        public IndirectValue_3(ParameterID parameter, int bit)
        {
            m_BitValueIsUsed = true;
            m_Slot = m_Parameter = 0;
            m_Bit = bit;
            ParameterID = parameter;
        }

        public IndirectValue_3(bool bitValueIsUsed, ParameterID parameter, int bit)
        {
            m_BitValueIsUsed = bitValueIsUsed;
            m_Slot = m_Parameter = 0;
            m_Bit = bit;
            ParameterID = parameter;
        }

        public IndirectValue_3(int slot, int parameter, int bit)
        {
            m_BitValueIsUsed = true;
            m_Slot = slot;
            m_Parameter = parameter;
            m_Bit = bit;
        }

        /// <summary>
        /// BitValueIsUsed has to be set before InternalValue, because it decides whether the lowest
        /// two decimal digits are read as a bit number.
        /// </summary>
        public IndirectValue_3(bool bitValueIsUsed, int internalValue)
        {
            m_BitValueIsUsed = bitValueIsUsed;
            m_Slot = m_Parameter = 0;
            m_Bit = 0;
            InternalValue = internalValue;
        }

        public IndirectValue_3(ParameterID parameter)
        {
            m_BitValueIsUsed = false;
            m_Slot = m_Parameter = 0;
            m_Bit = 0;
            ParameterID = parameter;
        }
        #endregion

        public string GetDisplayString(RADrvAPIForm apiForm)
        {
            ParameterID p = this.ParameterID;
            // An unset, non-positive or invalid parameter is shown as the "not used" text and
            // never looked up.
            if ((p == null) || (p.Number <= 0) ||
                p.IsValid == false) return Resources.NotUsed;

            CachedParameter cp = apiForm.GetCachedParameter(this.ParameterID);
            // If nothing is cached for the parameter, only port and number are shown and the name
            // is left empty.
            if (cp == null) return String.Format(Resources.PortPar, p.Port, p.Number,
                string.Empty).Trim();

            string secondaryText = 
                String.Format(Resources.PortPar, p.Port, p.Number, cp.pi.strName.Trim());

            if (BitValueIsUsed)
                secondaryText += " " + String.Format(Resources.BitDescription,
                    m_Bit, GetBitName(cp, m_Bit)).Trim();

            return secondaryText;
        }


        private string GetBitName(CachedParameter cp, int bitNumber)
        {
            string enumText;
            cp.apiForm.DeviceAccessObj.GetEnumText(cp.ParameterID, bitNumber, out enumText);
            return enumText;
        }

        #region Private fields

        /// <summary>
        /// Packing factors. For example, slot 2, parameter 150, bit 3 gives (2*10000+150)*100+3 =
        /// 2015003; with no bit it gives 20150.
        /// </summary>
        const int ParamOffset = 10000;
        const int BitOffset = 100;

        bool m_BitValueIsUsed;
        int m_Slot, m_Parameter, m_Bit;

        #endregion

        #region Public internal accessors
        public int InternalValue
        {
            get
            {
                if (IsDisabled) return 0;

                // The slot is clamped to 0..PortCount so that an out-of-range slot cannot spill
                // into the parameter digits.
                int value = (Math.Max(Math.Min(Slot, DeviceAccess.PortCount), 0)) * ParamOffset + Parameter;
                if (BitValueIsUsed)
                {
                    int bit = Bit;
                    bit = Math.Max(bit, 0);
                    value = value * BitOffset + bit;
                }

                return value;
            }
            // Unpacks in reverse order: the bit (if used) from the lowest two digits, then four
            // digits of parameter, and whatever is left is the slot.
            set
            {
                int v = value;
                if (BitValueIsUsed)
                {
                    Bit = v % BitOffset;
                    v /= BitOffset;
                }
                Parameter = v % ParamOffset;
                v /= ParamOffset;
                Slot = v;

                // Zero always means disabled, so a zeroed wire value round-trips to a disabled
                // reference.
                if (value == 0) IsDisabled = true;
            }
        }

        /// <summary>
        /// Point to a parameter
        /// </summary>
        public ParameterID ParameterID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // A disabled reference reads back as a default ParameterID, which GetDisplayString
                // shows as not used.
                if (IsDisabled) return new ParameterID();

                // Numbers above 9000 carry the diagnostic flag: 9000 was added on set and is
                // removed here with modulo. A non-zero slot marks the parameter as belonging to a
                // port.
                return new ParameterID(Slot, Parameter % 9000,
                    Parameter > 9000, Slot > 0);
            }
            set
            {
                // A null, unnumbered or untyped parameter disables the reference instead of
                // storing slot or parameter 0.
                if ((value == null) || (value.Number < 1) ||
                    (value.Type == ParameterType.Undefined))
                {
                    IsDisabled = true;
                    return;
                }
                Slot = value.Port;
                Parameter = value.Number +
                    ((value.Diagnostic) ? 9000 : 0);

            }
        }

        /// <summary>
        /// Slot (port) of the parameter. A negative value means disabled.
        /// </summary>
        public int Slot
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_Slot; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_Slot = value; }
        }

        /// <summary>
        /// Parameter number range 1-9999, diagnostic qualifier
        /// included in the number
        /// </summary>
        public int Parameter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_Parameter; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Clamped to 0..9999 so the value always fits inside the ParamOffset digits.
                value = Math.Max(value, 0);
                value = Math.Min(value, 9999);
                m_Parameter = value;
            }
        }

        /// <summary>
        /// Bit number of the parameter value.
        /// </summary>
        public int Bit
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_Bit; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_Bit = value; }
        }
        #endregion

    }

    /// <summary>
    /// Converts blittable structs to and from raw bytes using the marshalled layout of T.
    /// </summary>
    public static class StructConverter
    {
        /// <summary>
        /// Converts struct to a byte array
        /// </summary>
        public static byte[] GetBytes<T>(T structure) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            // The boxed copy is pinned so its address stays fixed while Marshal.Copy reads it;
            // Free in finally releases the pin even if the copy fails.
            GCHandle pinStructure = GCHandle.Alloc(structure, GCHandleType.Pinned);
            try
            {
                byte[] destination = new byte[size];
                Marshal.Copy(pinStructure.AddrOfPinnedObject(), destination, 0, size);
                return destination;
            }
            finally
            {
                pinStructure.Free();
            }
        }

        /// <summary>
        /// Writes a struct to the BinaryWriter
        /// </summary>
        public static void WriteStruct<T>(BinaryWriter writer, T structToWrite) where T : struct
        {
            byte[] bytes = GetBytes(structToWrite);
            writer.Write(bytes);
        }

        /// <summary>
        /// Converts byte array to struct
        /// </summary>
        public static T GetStruct<T>(byte[] data) where T : struct
        {
            // The array must hold at least Marshal.SizeOf(T) bytes; a shorter array would let
            // PtrToStructure read past its end.
            GCHandle pinData = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(pinData.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                pinData.Free();
            }
        }
        /// <summary>
        /// Reads a struct from the Binary Reader
        /// </summary>
        public static T ReadStruct<T>(BinaryReader reader) where T : struct
        {
            int bytesNeeded = Marshal.SizeOf(typeof(T));
            // ReadBytes returns fewer bytes at the end of the stream; such a short read throws
            // instead of reaching GetStruct.
            byte[] buffer = reader.ReadBytes(bytesNeeded);
            if (buffer.Length < bytesNeeded)
                throw new EndOfStreamException();
            return GetStruct<T>(buffer);
        }
    }

    /// <summary>
    /// Value type of the parameter grid cell; ToString is what the cell displays.
    /// </summary>
    public class TrendParamValue
    {
        public TrendParamValue(ParameterID id, string displayString)
        {
            ID = id;
            DisplayString = displayString;
        }

        public TrendParamValue()
        {
            ID = new ParameterID();
            DisplayString = @"hello";
        }

        public ParameterID ID { get; private set; }
        public string DisplayString { get; private set; }

        public override string ToString()
        {
            return DisplayString;
        }
    }

    /// <summary>
    /// Contains a trend mode information
    /// </summary>
    public class TrendMode
    {
        /// <summary>
        /// Works out a display unit from the tick time in nanoseconds, and how many decimals a tick
        /// needs in that unit.
        /// </summary>
        public TrendMode(ushort modeNumber, ushort numTrendBuffers, uint trendBufferSamples,
            uint timePerTick)
        {
            ModeNumber = modeNumber;
            NumTrendBuffers = numTrendBuffers;
            TrendBufferSamples = trendBufferSamples;
            TimePerTick = timePerTick;

            // Find out what unit to use for displaying this mode
            string tickTime = TimePerTick.ToString(CultureInfo.InvariantCulture);
            // len ends up as the count of digits without trailing zeros. For example, 12500 gives
            // "125", so len is 3.
            int len = tickTime.Length;
            while (len > 1 && tickTime[len - 1] == '0') len--;

            if (TimePerTick < 1000)
            {
                decimalScaleFactor = 0;
                Units = ConfigResource.nanosecond;
            }
            else if (TimePerTick < 1000000)
            {
                decimalScaleFactor = 3;
                Units = ConfigResource.microsecond;
            }
            else if (TimePerTick < 1000000000)
            {
                decimalScaleFactor = 6;
                Units = ConfigResource.millisecond;
            }
            else
            {
                decimalScaleFactor = 9;
                Units = ConfigResource.second;
            }
            // Decimals needed to show one tick in the chosen unit. For example, 12500 ns in µs is
            // 3+3-5 = 1 decimal, shown as 12.5.
            TickDigitsPastDecimalPoint = (byte)Math.Max(0, len + decimalScaleFactor - tickTime.Length);

            // The field is reused: it first held the power of ten and now holds the divisor that
            // turns nanoseconds into the display unit.
            decimalScaleFactor = (uint)Math.Pow(10, decimalScaleFactor);
            MinInterval = (decimal)TimePerTick / decimalScaleFactor;
            // The largest interval is one whose tick count still fits in a uint.
            MaxInterval = (MinInterval) * uint.MaxValue;
        }

        /// <summary>
        /// The number of trend buffers this mode has
        /// </summary>
        public ushort NumTrendBuffers { get; private set; }
        /// <summary>
        /// The number of trend samples that each trend holds
        /// </summary>
        public uint TrendBufferSamples { get; private set; }
        /// <summary>
        /// The time per tick in nanoseconds
        /// </summary>
        public uint TimePerTick { get; private set; }
        /// <summary>
        /// The mode number for this mode configuration
        /// </summary>
        public ushort ModeNumber { get; private set; }
        /// <summary>
        /// What data unit this mode uses
        /// </summary>
        public string Units { get; private set; }
        /// <summary>
        /// The minimum interval this mode can be set to
        /// </summary>
        public decimal MinInterval { get; private set; }
        /// <summary>
        /// The maximum interval this mode can be set to
        /// </summary>
        public decimal MaxInterval { get; private set; }
        /// <summary>
        /// The maximum amount of digits to display after the decimal point
        /// </summary>
        public byte TickDigitsPastDecimalPoint { get; private set; }

        /// <summary>
        /// Rounds a value to the nearest value 
        /// that the drive will accept as a valid interval time
        /// </summary>
        public decimal RoundToNearestInterval(decimal value)
        {
            // Rounds to a whole number of ticks (half a tick rounds up), caps the count at
            // uint.MaxValue, then clamps to MinInterval..MaxInterval, so the result is never zero
            // ticks.
            return Math.Max(Math.Min((uint)Math.Min(
                uint.MaxValue, (value + MinInterval / 2) / MinInterval)
                * MinInterval, MaxInterval), MinInterval);
        }

        #region Interval / Ticks Conversion Functions
        internal uint decimalScaleFactor;

        public uint GetTicksPerSample(decimal interval)
        {
            // The interval in display units is scaled back to nanoseconds and divided by the tick
            // time; any fraction is truncated.
            return (uint)(interval * decimalScaleFactor / TimePerTick);
        }

        public decimal GetInterval(uint ticksPerSample)
        {
            // A tick count of 0 is treated as 1 so that the interval shown is never zero.
            return ((decimal)(Math.Max((uint)1, ticksPerSample)) * TimePerTick) / decimalScaleFactor;
        }

        /// <param name="interval">The interval designed for prevMode</param>
        /// <param name="prevMode">The mode which the user designed this prefetch 
        /// interval for</param>
        /// <returns>The converted interval time suitable for this trend mode, rounded to 
        /// the nearest allowed interval</returns>
        internal decimal ConvertInterval(decimal interval, TrendMode prevMode)
        {
            // Rescales the value from prevMode's unit to this mode's unit, then snaps it to this
            // mode's tick grid.
            decimal convertedInterval = interval / decimalScaleFactor * prevMode.decimalScaleFactor;

            return RoundToNearestInterval(convertedInterval);
        }

        #endregion
    }

    public class TrendConfig
    {
        public uint PreTriggerSamples { get; set; }
        public uint TicksPerSample { get; set; }
        public IndirectValue_3 ComparisonA { get; set; }
        public IndirectValue_3 ComparisonB { get; set; }
        public int ComparisonValue { get; set; }
        public TrendTrigger Condition { get; set; }
    }


    /// <summary>
    /// Holds a DPI_TIME value as returned from the drive.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, CharSet = System.Runtime.InteropServices.CharSet.Ansi,
        Pack = 1, Size = 8)]
    public struct DpiTime
    {
        [FieldOffset(0)] public UInt32 PTP_Nanoseconds;
        [FieldOffset(4)] public UInt32 PTP_Seconds;
        [FieldOffset(0)] public UInt16 UTC_Milliseconds;
        [FieldOffset(2)] public Byte UTC_Seconds;
        [FieldOffset(3)] public Byte UTC_Minutes;
        [FieldOffset(4)] public Byte UTC_Hours;
        [FieldOffset(5)] public Byte UTC_Days;
        [FieldOffset(6)] public Byte UTC_Months;
        [FieldOffset(7)] public Byte UTC_Years;

        /// <summary>
        /// Converts the UTC clock field to .NET's DateTime
        /// </summary>
        public DateTime UtcToUtcDateTime()
        {
            // The UTC year is stored as an offset from 1972. Out-of-range fields make the DateTime
            // constructor throw.
            return new DateTime(UTC_Years + UtcStartYear, UTC_Months, UTC_Days,
                UTC_Hours, UTC_Minutes, UTC_Seconds, UTC_Milliseconds, DateTimeKind.Utc);
        }

        /// <summary>
        /// Converts the PTP clock field to .NET's DateTime
        /// </summary>
        public DateTime PtpToUtcDateTime()
        {
            DateTime newDT = PtpStartTime;
            newDT = newDT.AddSeconds(PTP_Seconds);
            // One DateTime tick is 100 ns, so precision below 100 ns is dropped here.
            newDT = newDT.AddTicks(PTP_Nanoseconds / 100);

            return newDT;
        }

        /// <summary>
        /// Converts .NET's DateTime to a DPI_TIME struct with UTC time
        /// </summary>
        public static DpiTime UtcDateTimeToUtc(DateTime time)
        {
            DpiTime newTime = new DpiTime();
            newTime.UTC_Years = (byte)(time.Year - UtcStartYear);
            newTime.UTC_Months = (byte)time.Month;
            newTime.UTC_Days = (byte)time.Day;
            newTime.UTC_Hours = (byte)time.Hour;
            newTime.UTC_Minutes = (byte)time.Minute;
            newTime.UTC_Seconds = (byte)time.Second;
            newTime.UTC_Milliseconds = (ushort)time.Millisecond;
            return newTime;
        }

        /// <summary>
        /// Converts .NET's DateTime to a DPI_TIME struct with PTP time
        /// </summary>
        public static DpiTime UtcDateTimeToPtp(DateTime time)
        {
            TimeSpan span = time.Subtract(PtpStartTime);
            DpiTime newTime = new DpiTime();
            newTime.PTP_Seconds = (uint)span.TotalSeconds;
            // Only the millisecond part of the span is kept, so the nanoseconds field is a
            // multiple of 1,000,000.
            newTime.PTP_Nanoseconds = (uint)(span.Milliseconds * 1000000);
            return newTime;
        }

        static readonly DateTime PtpStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        const int UtcStartYear = 1972;

        public string ToString(TimerDescriptor descriptor)
        {
            // PTP fields are used only when both ValidClockData and SystemTimeClock are set;
            // otherwise the UTC view is used.
            if ((descriptor & (TimerDescriptor.ValidClockData | TimerDescriptor.SystemTimeClock)) == 
                (TimerDescriptor.ValidClockData | TimerDescriptor.SystemTimeClock))
                return ToString(PtpToUtcDateTime(), PTP_Nanoseconds, descriptor);
            else
                return ToString(UtcToUtcDateTime(), 0, descriptor);
        }

        public DateTime ToDateTime(TimerDescriptor descriptor, out uint nanoseconds)
        {
            if ((descriptor & (TimerDescriptor.ValidClockData | TimerDescriptor.SystemTimeClock)) ==
                (TimerDescriptor.ValidClockData | TimerDescriptor.SystemTimeClock))
            {
                nanoseconds = PTP_Nanoseconds;
                return PtpToUtcDateTime();
            }
            else
            {
                nanoseconds = (uint)UTC_Milliseconds * 1000000u;
                return UtcToUtcDateTime();
            }
        }

        public static string ToString(DateTime dateTime, uint nanoseconds, TimerDescriptor descriptor)
        {
            if ((descriptor & (TimerDescriptor.ValidClockData | TimerDescriptor.SystemTimeClock)) ==
                (TimerDescriptor.ValidClockData | TimerDescriptor.SystemTimeClock))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(dateTime.ToShortDateString());
                sb.Append(@" ");
                sb.Append(dateTime.ToString(@"HH:mm:ss.", CultureInfo.CurrentUICulture));
                // The nanoseconds are padded to nine digits after the seconds, for example 5000
                // becomes "000005000".
                sb.Append(nanoseconds.ToString(@"d9"));
                return sb.ToString();
            }
            else
            {
                dateTime.AddMilliseconds(nanoseconds / -1000000);
                StringBuilder sb = new StringBuilder();
                sb.Append(dateTime.ToShortDateString());
                sb.Append(@" ");
                sb.Append(dateTime.ToString(@"HH:mm:ss.fff", CultureInfo.CurrentUICulture));

                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// Sends the advanced trend class messages to the drive
    /// </summary>
    public class AdvTrendMsg
    {
        /// <summary>
        /// Number of values in a block of trend data
        /// </summary>
        public const ushort BlockSize = 24;

        private DeviceAccess m_DA;

        private const int Get = 0;
        private const int Set = 1;
        private const int AdvTrendClass = 51;

        private const int ClassRevAttribute = 1;
        private const int NumBuffersAttribute = 2;
        private const int BufferSamplesAttribute = 3;
        private const int TimePerTickAttribute = 4;
        private const int MaxModeNumAttribute = 5;
        private const int ActiveModeNumAttribute = 6;
        private const int TrendStatusAttribute = 7;
        private const int TriggerOptionsAttribute = 8;
        private const int TriggerConfigAttribute = 9;
        private const int TrendCommandAttribute = 10;
        private const int OptionSupportFlagsAttribute = 11;
        private const int PersistentTriggerAttribute = 12;
        private const int InputSelectionAttribute = 1;
        private const int TrendDataAttribute = 2;

        /// <summary>
        /// A buffer count of 0xFFFF from the drive means the mode is not supported.
        /// </summary>
        private const ushort InvalidModeBuffers = ushort.MaxValue;
        /// <summary>
        /// A sample count above this is treated as an error value, not a real size.
        /// </summary>
        private const uint MaxBufferSamples = 1572864;
        private const byte MaxTriggerBit = 13;

        public AdvTrendMsg(DeviceAccess devAccess)
        {
            m_DA = devAccess;
        }

        public bool GetActiveTimeZoneData(out RA_TIME_ZONE_DATA activeTimeZoneData)
        {
            byte[] data = new byte[128];
            int length = 0;

            activeTimeZoneData = new RA_TIME_ZONE_DATA();

            // A generic request outside the trend class. The reply is read as two 8-byte blocks
            // (standard, then daylight): a 16-bit bias followed by six byte fields.
            if (m_DA.SendGeneric(0, false, 0, 24, 0, 8,
                ref data, ref length) != 0) return false;

            activeTimeZoneData.StandardBias = BitConverter.ToInt16(data, 0);
            activeTimeZoneData.StandardMonth = data[2];
            activeTimeZoneData.StandardDayOfWeek = data[3];
            activeTimeZoneData.StandardWeek = data[4];
            activeTimeZoneData.StandardHour = data[5];
            activeTimeZoneData.StandardMinute = data[6];
            activeTimeZoneData.StandardSecond = data[7];

            activeTimeZoneData.DaylightBias = BitConverter.ToInt16(data, 8);
            activeTimeZoneData.DaylightMonth = data[10];
            activeTimeZoneData.DaylightDayOfWeek = data[11];
            activeTimeZoneData.DaylightWeek = data[12];
            activeTimeZoneData.DaylightHour = data[13];
            activeTimeZoneData.DaylightMinute = data[14];
            activeTimeZoneData.DaylightSecond = data[15];

            return true;
        }

        /// <summary>
        /// Retrieves the class revision
        /// </summary>
        public bool GetClassRev(out ushort revision)
        {
            revision = 0;
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, ClassRevAttribute, ref data, ref length)
                != 0) return false;

            // Each getter checks the exact reply length, so a reply of another size fails rather
            // than being decoded as partial data.
            if (length != 2) return false;

            revision = BitConverter.ToUInt16(data, 0);
            return true;
        }

        /// <summary>
        /// Retrieves the number of trend buffers for a given mode
        /// </summary>
        public bool GetNumTrendBuffers(ushort mode, out ushort numBuffers)
        {
            numBuffers = 0;
            byte[] data = new byte[256];
            // Mode-specific attributes send the mode number as a 2-byte request payload; length is
            // the size of that payload going in and the size of the reply coming back.
            byte[] modeData = BitConverter.GetBytes(mode);
            int length = modeData.Length;

            Buffer.BlockCopy(modeData, 0, data, 0, length);

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, NumBuffersAttribute, ref data, ref length)
                != 0) return false;

            if (length != 2) return false;

            numBuffers = BitConverter.ToUInt16(data, 0);

            // Check if this mode is not supported
            if (numBuffers == InvalidModeBuffers)
                return false;

            return true;
        }

        /// <summary>
        /// Retrieves the number of samples in a trend of the given mode
        /// </summary>
        public bool GetTrendBufferSamples(ushort mode, out uint numSamples)
        {
            numSamples = 0;
            byte[] data = new byte[256];
            byte[] modeData = BitConverter.GetBytes(mode);
            int length = modeData.Length;

            Buffer.BlockCopy(modeData, 0, data, 0, length);

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, BufferSamplesAttribute,
                ref data, ref length) != 0) return false;

            if (length != 4) return false;

            numSamples = BitConverter.ToUInt32(data, 0);

            // Check if the drive returned an error while attempting 
            // to receive the value for the given mode
            if (numSamples > MaxBufferSamples)
                return false;

            return true;
        }

        /// <summary>
        /// Retrieves the time per tick for the given mode
        /// </summary>
        public bool GetTimePerTick(ushort mode, out uint timePerTick)
        {
            timePerTick = 0;
            byte[] data = new byte[256];
            byte[] modeData = BitConverter.GetBytes(mode);
            int length = modeData.Length;

            Buffer.BlockCopy(modeData, 0, data, 0, length);

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, TimePerTickAttribute,
                ref data, ref length) != 0) return false;

            if (length != 4) return false;

            timePerTick = BitConverter.ToUInt32(data, 0);
            return true;
        }

        /// <summary>
        /// Retrieves the highest mode number that this drive supports
        /// </summary>
        public bool GetMaxModeNum(out ushort maxModeNum)
        {
            maxModeNum = 0;
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, MaxModeNumAttribute,
                ref data, ref length) != 0) return false;

            if (length != 2) return false;

            maxModeNum = BitConverter.ToUInt16(data, 0);
            return true;
        }

        /// <summary>
        /// Gets the current configured mode number on the drive
        /// </summary>
        public bool GetActiveModeNum(out ushort activeModeNum)
        {
            activeModeNum = 0;
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, ActiveModeNumAttribute, ref data, ref length)
                != 0) return false;

            if (length != 2) return false;

            activeModeNum = BitConverter.ToUInt16(data, 0);
            return true;
        }

        /// <summary>
        /// Sets the current configured mode number on the drive
        /// </summary>
        public bool SetActiveModeNum(ushort activeModeNum)
        {
            byte[] data = new byte[256];
            byte[] modeData = BitConverter.GetBytes(activeModeNum);
            int length = modeData.Length;

            Buffer.BlockCopy(modeData, 0, data, 0, length);

            return m_DA.SendGeneric(0, Set,
                AdvTrendClass, 0, ActiveModeNumAttribute,
                ref data, ref length) == 0;
        }

        /// <summary>
        /// Gets the trend run state
        /// </summary>
        public bool GetTrendStatus(out TrendStatus status)
        {
            status = new TrendStatus();
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, TrendStatusAttribute, ref data, ref length)
                != 0) return false;

            // The reply has to match the marshalled size of TrendStatus before it is overlaid.
            if (length != Marshal.SizeOf(typeof(TrendStatus))) return false;

            status = StructConverter.GetStruct<TrendStatus>(data);
            return true;
        }

        /// <summary>
        /// Gets the supported trigger options
        /// </summary>
        public bool GetTriggerOptions(out List<TrendTrigger> trigger)
        {
            trigger = new List<TrendTrigger>();
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, TriggerOptionsAttribute,
                ref data, ref length) != 0) return false;

            if (length != 8) return false;

            ulong triggerMask = BitConverter.ToUInt64(data, 0);

            // check bit patterns for valid trigger bits
            for (byte i = 0; i <= MaxTriggerBit; i++)
            {
                if ((triggerMask & (1ul << i)) != 0)
                {
                    trigger.Add((TrendTrigger)i);
                }
            }
            if (trigger.Count == 0) return false;

            return true;
        }

        /// <summary>
        /// Retrieves the trigger configuration from the drive
        /// </summary>
        public bool GetTriggerConfiguration(out TrendConfig config)
        {
            config = new TrendConfig();
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, TriggerConfigAttribute,
                ref data, ref length) != 0) return false;

            // The 21-byte layout is: pre-trigger samples, ticks per sample, comparison A,
            // comparison B, comparison value (each 4 bytes), then one condition byte.
            // SetTriggerConfiguration writes the same order.
            if (length != 21) return false;

            config.PreTriggerSamples = BitConverter.ToUInt32(data, 0);
            config.TicksPerSample = BitConverter.ToUInt32(data, 4);
            config.ComparisonA = new IndirectValue_3(false,
                BitConverter.ToInt32(data, 8));
            config.ComparisonB = new IndirectValue_3(false,
                BitConverter.ToInt32(data, 12));
            config.ComparisonValue = BitConverter.ToInt32(data, 16);
            config.Condition = (TrendTrigger)data[20];

            // If CompA or CompB Parameter doesn't exist, 
            // just disable it instead of failing
            bool paramExists;
            // Existence is checked only for non-zero references, because zero already means
            // disabled.
            if (config.ComparisonA.InternalValue != 0)
            {
                if (m_DA.GetDoesParameterExists(config.ComparisonA.ParameterID,
                    out paramExists) != 0) return false;

                if (!paramExists) config.ComparisonA = new IndirectValue_3();
            }
            if (config.ComparisonB.InternalValue != 0)
            {
                if (m_DA.GetDoesParameterExists(config.ComparisonB.ParameterID,
                    out paramExists) != 0) return false;

                if (!paramExists) config.ComparisonB = new IndirectValue_3();
            }

            return true;
        }

        /// <summary>
        /// Sets the trigger config on the drive
        /// </summary>
        public bool SetTriggerConfiguration(TrendConfig config)
        {
            // Drive doesn't allow bit selects for the triggers
            if (config.ComparisonA.BitValueIsUsed || config.ComparisonB.BitValueIsUsed)
                return false;

            byte[] data = new byte[256];
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(config.PreTriggerSamples));
            buffer.AddRange(BitConverter.GetBytes(config.TicksPerSample));
            buffer.AddRange(BitConverter.GetBytes(config.ComparisonA.InternalValue));
            buffer.AddRange(BitConverter.GetBytes(config.ComparisonB.InternalValue));
            buffer.AddRange(BitConverter.GetBytes(config.ComparisonValue));
            buffer.Add((byte)config.Condition);
            int length = buffer.Count;

            Buffer.BlockCopy(buffer.ToArray(), 0, data, 0, length);

            return m_DA.SendGeneric(0, Set,
                AdvTrendClass, 0, TriggerConfigAttribute,
                ref data, ref length) == 0;
        }

        /// <summary>
        /// Starts, stops, or clears trending for all trend buffers
        /// </summary>
        public bool SetTrendCommand(TrendCommand command)
        {
            byte[] data = new byte[256];
            // The command is sent as a 2-byte value; the byte cast keeps only the low 8 bits of
            // the enum.
            byte[] commandData = BitConverter.GetBytes((short)(byte)command);
            int length = commandData.Length;

            Buffer.BlockCopy(commandData, 0, data, 0, length);
            return m_DA.SendGeneric(0, Set,
                AdvTrendClass, 0, TrendCommandAttribute,
                ref data, ref length) == 0;
        }

        /// <summary>
        /// Retrieves the input parameter for a given trend buffer
        /// </summary>
        public bool GetInputParSelect(int buffer, out IndirectValue_3 selection)
        {
            selection = new IndirectValue_3(false, 0);
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, buffer, InputSelectionAttribute,
                ref data, ref length) != 0) return false;

            // The reply is 4 bytes of packed reference plus a flag byte that must be 0 or 1; any
            // other flag value fails.
            if (length != 5) return false;

            int value = BitConverter.ToInt32(data, 0);
            bool bitIsUsed = false;
            if (data[4] == 1) bitIsUsed = true;
            else if (data[4] != 0) return false;

            selection = new IndirectValue_3(bitIsUsed, value);

            // If Input Selection Parameter doesn't exist, 
            // just disable it instead of failing
            if (selection.InternalValue != 0)
            {
                bool paramExists;
                if (m_DA.GetDoesParameterExists(selection.ParameterID,
                    out paramExists) != 0) return false;

                if (!paramExists) selection = new IndirectValue_3();
            }

            return true;
        }

        /// <summary>
        /// Sets the input parameter for the given buffer
        /// </summary>
        public bool SetInputParSelect(int buffer, IndirectValue_3 selection)
        {
            byte[] data = new byte[256];
            List<byte> buf = new List<byte>();
            buf.AddRange(BitConverter.GetBytes(selection.InternalValue));
            buf.Add(selection.BitValueIsUsed ? (byte)1 : (byte)0);
            int length = buf.Count;

            Buffer.BlockCopy(buf.ToArray(), 0, data, 0, length);

            return m_DA.SendGeneric(0, Set,
                AdvTrendClass, buffer, InputSelectionAttribute,
                ref data, ref length) == 0;
        }

        /// <summary>
        /// Retrieves a block of trend data from a given buffer
        /// </summary>
        public bool GetTrendData(int buffer, ushort block, out List<int> trendData)
        {
            trendData = new List<int>();
            byte[] data = new byte[256];
            byte[] blockData = BitConverter.GetBytes(block);
            int length = blockData.Length;

            Buffer.BlockCopy(blockData, 0, data, 0, length);

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, buffer, TrendDataAttribute,
                ref data, ref length) != 0) return false;
            
            // A block is always BlockSize 32-bit values (96 bytes); both checks together accept
            // only that exact length.
            if (length > BlockSize * 4)
            {
                return false;
            }
            else if (length != BlockSize * 4)
            {
                return false;
            }

            int[] returnData = new int[BlockSize];
            // Copies raw bytes into the ints in machine byte order.
            Buffer.BlockCopy(data, 0, returnData, 0, length);
            trendData.AddRange(returnData);

            return true;
        }

        /// <summary>
        /// Retrieves wheither the trigger stays armed between
        /// trends or if it requires rearming
        /// </summary>
        public bool GetPersistentTriggerEnable(out bool enable)
        {
            enable = false;
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, PersistentTriggerAttribute,
                ref data, ref length) != 0) return false;

            if (length != 1) return false;

            // Any non-zero byte reads as true.
            enable = BitConverter.ToBoolean(data, 0);
            return true;
        }

        /// <summary>
        /// Sets wheither the trigger stays armed between
        /// trends or if it requires rearming
        /// </summary>
        public bool SetPersistentTriggerEnable(bool enable)
        {
            byte[] data = new byte[256];
            byte[] enableData = BitConverter.GetBytes(enable);
            int length = enableData.Length;

            Buffer.BlockCopy(enableData, 0, data, 0, length);

            return m_DA.SendGeneric(0, Set,
                AdvTrendClass, 0, PersistentTriggerAttribute,
                ref data, ref length) == 0;
        }

        public bool GetOptionSupportBits(out ulong options)
        {
            options = 0;
            byte[] data = new byte[256];
            int length = 0;

            if (m_DA.SendGeneric(0, Get,
                AdvTrendClass, 0, OptionSupportFlagsAttribute,
                ref data, ref length) != 0) return false;

            if (length != 8) return false;

            options = BitConverter.ToUInt64(data, 0);
            return true;
        }
    }

    /// <summary>
    /// The DataGridViewCell class for a TrendParamValue
    /// </summary>
    public class TrendParamEditCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Override the base class InitializEditingControl method to 
        /// prepare all of the editing controls details prior to display.
        /// </summary>
        /// <param name="rowIndex">The index of the row this cell exists in</param>
        /// <param name="initialFormattedValue">The formatted value to display prior to editing. 
        /// If the value is necessary at the moment of editing, the cell's value 
        /// should be grabbed directly since the formatted value is not.</param>
        /// <param name="dataGridViewCellStyle">The cell style of this control.</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Allows the base class to set the style on the editing control
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // Create a reference to the editing control we use for this cell
            TrendParamEditControl ctl = DataGridView.EditingControl as TrendParamEditControl;

            // The cell may be cleared, in which case the editor keeps its own state.
            if (Value == null) return;

            // Give the editing control the value of this cell
            ctl.EditingControlFormattedValue = Value;
        }

        /// <summary>
        /// This function is called when the client code wants to transform the cell value 
        /// into a formatted string. It is called by TrendParamEditControl when it 
        /// leaves its edit state
        /// </summary>
        /// <param name="formattedValue">The value we place inside our underlying Value</param>
        /// <param name="cellStyle"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="valueTypeConverter"></param>
        /// <returns>The underlying Value of this TrendParamEditControl</returns>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // FormattedValue and Value hold the same thing
            return formattedValue;
        }

        /// <summary>
        /// Retrieves the TrendParamEditControl as the editing control for this cell
        /// </summary>
        public override Type EditType
        {
            get { return typeof(TrendParamEditControl); }
        }

        /// <summary>
        /// Retrieves the TrendParamValue as the value type of this cell
        /// </summary>
        public override Type ValueType
        {
            get { return typeof(TrendParamValue); }
        }

        /// <summary>
        /// Creates a new TrendParamValue as the default value of this cell
        /// </summary>
        public override object DefaultNewRowValue
        {
            // New rows start as "not used" with a default parameter reference.
            get { return new TrendParamValue(new ParameterID(), Resources.NotUsed); }
        }
    }

}
