using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The value of a device timer: eight bytes read as an elapsed time, a real time clock or a
    /// system time, as the descriptor options say, followed by those options.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct TimerData : IEquatable<TimerData>
    {
        [FieldOffset(0)]
        private ulong m_raw;
        [FieldOffset(0)]
        private TimerElapsed m_elapsed;
        [FieldOffset(0)]
        private TimerRtc m_rtc;
        [FieldOffset(0)]
        private TimerSystem m_system;
        [FieldOffset(8)]
        private DpiTimerDescriptorOptions m_options;

        /// <summary>
        /// A value as the device sends it: the eight raw bytes (little endian) and the options.
        /// </summary>
        public TimerData(ulong raw, DpiTimerDescriptorOptions options)
            : this()
        {
            m_raw = raw;
            m_options = options;
        }

        public TimerData(TimerElapsed elapsed)
            : this()
        {
            m_elapsed = elapsed;
            m_options = elapsed.IsValid ? DpiTimerDescriptorOptions.ValidData : DpiTimerDescriptorOptions.NoneElapsedTimeClock;
        }

        public TimerData(TimerRtc rtc)
            : this()
        {
            m_rtc = rtc;
            m_options = DpiTimerDescriptorOptions.RealTimeClock;
            if (rtc.IsValid)
                m_options |= DpiTimerDescriptorOptions.ValidData;
        }

        public TimerData(TimerSystem system)
            : this()
        {
            m_system = system;
            m_options = DpiTimerDescriptorOptions.SystemTimeClock;
            if (system.IsValid)
                m_options |= DpiTimerDescriptorOptions.ValidData | DpiTimerDescriptorOptions.ValidSystemTimeData;
        }

        /// <summary>
        /// The options of a valid value of a timer of the given type.
        /// </summary>
        public static DpiTimerDescriptorOptions GetDefaultOptions(DpiTimerType timerType)
        {
            switch (timerType)
            {
                case DpiTimerType.RealTimeClock:
                    return DpiTimerDescriptorOptions.RealTimeClock | DpiTimerDescriptorOptions.ValidData;
                case DpiTimerType.SystemTime:
                    return DpiTimerDescriptorOptions.SystemTimeClock | DpiTimerDescriptorOptions.ValidData | DpiTimerDescriptorOptions.ValidSystemTimeData;
                default:
                    return DpiTimerDescriptorOptions.ValidData;
            }
        }

        public DpiTimerDescriptorOptions Options
        {
            [DebuggerStepThrough]
            get { return m_options; }
        }

        public ulong RawValue
        {
            [DebuggerStepThrough]
            get { return m_raw; }
        }

        public TimerElapsed Elapsed
        {
            [DebuggerStepThrough]
            get { return m_elapsed; }
        }

        public TimerRtc RTC
        {
            [DebuggerStepThrough]
            get { return m_rtc; }
        }

        public TimerSystem System
        {
            [DebuggerStepThrough]
            get { return m_system; }
        }

        /// <summary>
        /// The type of timer that the options describe.
        /// </summary>
        public DpiTimerType TimerType
        {
            get
            {
                if (m_options.HasFlag(DpiTimerDescriptorOptions.RealTimeClock))
                    return DpiTimerType.RealTimeClock;
                if (m_options.HasFlag(DpiTimerDescriptorOptions.SystemTimeClock))
                    return DpiTimerType.SystemTime;
                return DpiTimerType.ElapsedTime;
            }
        }

        /// <summary>
        /// The device marks the value valid and the value is a time that can exist.
        /// </summary>
        public bool IsValidTime
        {
            get
            {
                if (!m_options.HasFlag(DpiTimerDescriptorOptions.ValidData))
                    return false;

                switch (TimerType)
                {
                    case DpiTimerType.RealTimeClock:
                        return m_rtc.IsValid;
                    case DpiTimerType.SystemTime:
                        return m_system.IsValid;
                    default:
                        return m_elapsed.IsValid;
                }
            }
        }

        /// <summary>
        /// The local time of a clock timer; null for an elapsed time timer.
        /// </summary>
        public DateTime? DateTime
        {
            get
            {
                switch (TimerType)
                {
                    case DpiTimerType.RealTimeClock:
                        return m_rtc.DateTime;
                    case DpiTimerType.SystemTime:
                        return m_system.DateTime;
                    default:
                        return null;
                }
            }
        }

        public override string ToString()
        {
            switch (TimerType)
            {
                case DpiTimerType.RealTimeClock:
                    return m_rtc.ToString();
                case DpiTimerType.SystemTime:
                    return m_system.ToString();
                default:
                    return m_elapsed.ToString();
            }
        }

        public static bool operator ==(TimerData first, TimerData second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(TimerData first, TimerData second)
        {
            return !first.Equals(second);
        }

        public override bool Equals(object obj)
        {
            if (obj.IsNull() || GetType() != obj.GetType()) { return false; }
            return Equals((TimerData)obj);
        }

        public bool Equals(TimerData other)
        {
            return m_raw == other.m_raw && m_options == other.m_options;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(m_raw, m_options);
        }
    }
}
