// Stand-in for a drive with a high speed trend (the drive firmware's trend object, which the trend
// wizard reaches through DeviceAccess.SendGeneric, class 51). Not the drive: it keeps the trend
// set-up that the wizard downloads (trend mode, trigger, the parameter of each buffer), and when the
// trend is started and its trigger condition holds on the stand-in's parameters, it records each
// buffer's parameter (whole, or one bit of it) and hands the samples back in blocks of 24. The
// stand-in's parameters hold still, so every sample of a buffer has the same value. It also answers
// the drive's time zone (class 24, attribute 8) as UTC.
using System;
using System.Collections.Generic;
using ZenmeTro;

namespace DriveStandIn
{
    public class StandInTrendDrive : StandInDrive
    {
        /// <summary>A trend mode: its number of buffers, the samples each holds and the time of one
        /// tick, in nanoseconds.</summary>
        public class TrendMode
        {
            public ushort Buffers;
            public uint Samples;
            public uint TickNanoseconds;
        }

        private const int Get = 0;
        private const int Set = 1;
        private const int TrendClass = 51;
        private const int TimeZoneClass = 24;
        private const int BlockSize = 24;
        private const byte Disabled = 1, Enabled = 2, Complete = 4;

        public readonly List<TrendMode> Modes = new List<TrendMode>();
        public ushort ActiveMode;
        public uint PreTriggerSamples;
        public uint TicksPerSample = 1;
        /// <summary>Parameters A and B of the trigger, as port * 10000 + number (B 0: the value).</summary>
        public int ComparisonA;
        public int ComparisonB;
        public int ComparisonValue;
        /// <summary>The trigger condition: 0 A &gt; B, 1 A &lt; B, 2 A = B, 3 A &lt;&gt; B, 4 A &gt;= B,
        /// 5 A &lt;= B, 6/7 bit N of A on/off, 8-13 A bit AND/OR/XOR B bit on/off.</summary>
        public byte Condition;
        public bool PersistentTrigger;
        /// <summary>The trend's state: 0 not configured, 1 stopped, 2 waiting for the trigger,
        /// 3 triggered, 4 complete.</summary>
        public byte Status = Disabled;

        private readonly Dictionary<int, int> inputs = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> inputBits = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> recorded = new Dictionary<int, int>();
        private uint recordedPre, recordedPost;
        private DateTime triggerTime;

        /// <summary>Sets the parameter that a buffer (from 1) records: port * 10000 + number, times
        /// 100 plus the bit where one bit is recorded.</summary>
        public void SetInput(int buffer, int selection, bool bit)
        {
            inputs[buffer] = selection;
            inputBits[buffer] = bit;
        }

        public int GetInput(int buffer, out bool bit)
        {
            int selection;
            inputs.TryGetValue(buffer, out selection);
            inputBits.TryGetValue(buffer, out bit);
            return selection;
        }

        private bool Recording
        {
            get { return Status == Enabled || Status == 3; }
        }

        private int? Read(int selection)
        {
            int value;
            if (selection <= 0 || GetParameterValue(selection / 10000, selection % 10000, out value) != NoError) return null;
            return value;
        }

        private bool IsReal(int selection)
        {
            structFullParameterInfo info;
            return GetFullParameterDescription(selection / 10000, selection % 10000, out info) == NoError && info.descriptorAttributes.nParameterDataType == eRADrvDataType._DATATYPE_REAL_32;
        }

        /// <summary>Whether the trigger condition holds on the parameters now.</summary>
        public bool TriggerHolds()
        {
            int? a = Read(ComparisonA);
            int? b = ComparisonB != 0 ? Read(ComparisonB) : ComparisonValue;
            if (a == null || b == null) return false;
            if (Condition <= 5)
            {
                int order = IsReal(ComparisonA) ? Float(a.Value).CompareTo(Float(b.Value)) : a.Value.CompareTo(b.Value);
                switch (Condition)
                {
                    case 0: return order > 0;
                    case 1: return order < 0;
                    case 2: return order == 0;
                    case 3: return order != 0;
                    case 4: return order >= 0;
                    default: return order <= 0;
                }
            }
            if (Condition <= 7) return (((a.Value >> (ComparisonValue & 31)) & 1) == 1) == (Condition == 6);
            bool bitA = ((a.Value >> (ComparisonValue & 0xFF & 31)) & 1) == 1;
            bool bitB = ((b.Value >> ((ComparisonValue >> 8) & 0xFF & 31)) & 1) == 1;
            bool result = Condition <= 9 ? bitA && bitB : Condition <= 11 ? bitA || bitB : bitA ^ bitB;
            return result == (Condition % 2 == 0);
        }

        /// <summary>Records the buffers now: the pre-trigger samples and the rest of the buffer.</summary>
        private void Record()
        {
            TrendMode mode = Modes[ActiveMode];
            recorded.Clear();
            for (int buffer = 1; buffer <= mode.Buffers; buffer++)
            {
                bool bit;
                int selection = GetInput(buffer, out bit);
                int? value = Read(bit ? selection / 100 : selection);
                if (value != null) recorded[buffer] = bit ? (value.Value >> (selection % 100 & 31)) & 1 : value.Value;
            }
            recordedPre = Math.Min(PreTriggerSamples, mode.Samples);
            recordedPost = mode.Samples - recordedPre;
            triggerTime = DateTime.UtcNow;
            Status = Complete;
        }

        /// <summary>The trend's state, after checking the trigger while it waits for it.</summary>
        public byte PollStatus()
        {
            if (Status == Enabled && TriggerHolds()) Record();
            return Status;
        }

        public override int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            if (nPortValue != 0 || nClass != TrendClass) return GeneralError;
            lock (inputs)
            {
                List<byte> reply = new List<byte>();
                bool ok = nInstance == 0 ? TrendObject(nService, nAttribute, DataArray, nDataSize, reply) : TrendBuffer(nService, nInstance, nAttribute, DataArray, nDataSize, reply);
                if (!ok) return GeneralError;
                reply.CopyTo(DataArray);
                nDataSize = reply.Count;
                return NoError;
            }
        }

        private bool TrendObject(int service, int attribute, byte[] data, int size, List<byte> reply)
        {
            ushort mode = size >= 2 ? BitConverter.ToUInt16(data, 0) : (ushort)0;
            if (service == Get)
            {
                switch (attribute)
                {
                    case 1: reply.AddRange(BitConverter.GetBytes((ushort)1)); return true;
                    case 2: reply.AddRange(BitConverter.GetBytes(mode < Modes.Count ? Modes[mode].Buffers : ushort.MaxValue)); return true;
                    case 3: reply.AddRange(BitConverter.GetBytes(mode < Modes.Count ? Modes[mode].Samples : uint.MaxValue)); return true;
                    case 4: reply.AddRange(BitConverter.GetBytes(mode < Modes.Count ? Modes[mode].TickNanoseconds : 0u)); return true;
                    case 5: reply.AddRange(BitConverter.GetBytes((ushort)(Modes.Count - 1))); return true;
                    case 6: reply.AddRange(BitConverter.GetBytes(ActiveMode)); return true;
                    case 7:
                        byte status = PollStatus();
                        TimeSpan since = triggerTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        reply.AddRange(BitConverter.GetBytes(status == Complete ? (uint)(since.Ticks % TimeSpan.TicksPerSecond * 100) : 0u));
                        reply.AddRange(BitConverter.GetBytes(status == Complete ? (uint)since.TotalSeconds : 0u));
                        // Timer data, clock data, system time clock.
                        reply.AddRange(BitConverter.GetBytes((ushort)13));
                        reply.AddRange(new byte[2]);
                        reply.AddRange(BitConverter.GetBytes(status == Complete ? recordedPre : 0u));
                        reply.AddRange(BitConverter.GetBytes(status == Complete ? recordedPost : 0u));
                        reply.Add(status);
                        return true;
                    case 8: reply.AddRange(BitConverter.GetBytes((ulong)0x3FFF)); return true;
                    case 9:
                        reply.AddRange(BitConverter.GetBytes(PreTriggerSamples));
                        reply.AddRange(BitConverter.GetBytes(TicksPerSample));
                        reply.AddRange(BitConverter.GetBytes(ComparisonA));
                        reply.AddRange(BitConverter.GetBytes(ComparisonB));
                        reply.AddRange(BitConverter.GetBytes(ComparisonValue));
                        reply.Add(Condition);
                        return true;
                    case 11: reply.AddRange(BitConverter.GetBytes(1UL)); return true;
                    case 12: reply.Add(PersistentTrigger ? (byte)1 : (byte)0); return true;
                }
                return false;
            }
            if (service != Set) return false;
            switch (attribute)
            {
                case 6:
                    if (Recording || size != 2 || mode >= Modes.Count) return false;
                    ActiveMode = mode;
                    WriteLog.Add("trend mode = " + mode);
                    return true;
                case 9:
                    if (Recording || size != 21 || data[20] > 13) return false;
                    PreTriggerSamples = BitConverter.ToUInt32(data, 0);
                    TicksPerSample = BitConverter.ToUInt32(data, 4);
                    ComparisonA = BitConverter.ToInt32(data, 8);
                    ComparisonB = BitConverter.ToInt32(data, 12);
                    ComparisonValue = BitConverter.ToInt32(data, 16);
                    Condition = data[20];
                    WriteLog.Add(string.Format("trigger = condition {0}, A {1}, B {2}, value {3}, {4} pre-trigger samples, {5} ticks a sample", Condition, ComparisonA, ComparisonB, ComparisonValue, PreTriggerSamples, TicksPerSample));
                    return true;
                case 10:
                    if (size != 2) return false;
                    switch (data[0])
                    {
                        case 0: Status = Disabled; break;
                        case 1:
                            Status = Enabled;
                            PollStatus();
                            break;
                        case 2:
                            if (Recording) Record();
                            break;
                        default: return false;
                    }
                    WriteLog.Add("trend command " + data[0] + ": state " + Status);
                    return true;
                case 12:
                    if (size != 1) return false;
                    PersistentTrigger = data[0] != 0;
                    WriteLog.Add("persistent trigger = " + PersistentTrigger);
                    return true;
            }
            return false;
        }

        private bool TrendBuffer(int service, int buffer, int attribute, byte[] data, int size, List<byte> reply)
        {
            ushort max = 0;
            foreach (TrendMode m in Modes) max = Math.Max(max, m.Buffers);
            if (buffer > max) return false;
            if (attribute == 1 && service == Get)
            {
                bool bit;
                reply.AddRange(BitConverter.GetBytes(GetInput(buffer, out bit)));
                reply.Add(bit ? (byte)1 : (byte)0);
                return true;
            }
            if (attribute == 1 && service == Set)
            {
                if (Recording || size != 5 || data[4] > 1) return false;
                SetInput(buffer, BitConverter.ToInt32(data, 0), data[4] == 1);
                WriteLog.Add(string.Format("buffer {0} = {1}{2}", buffer, BitConverter.ToInt32(data, 0), data[4] == 1 ? " (bit)" : ""));
                return true;
            }
            if (attribute == 2 && service == Get && size == 2)
            {
                ushort block = BitConverter.ToUInt16(data, 0);
                int value = 0;
                bool has = Status == Complete && recorded.TryGetValue(buffer, out value);
                for (int i = 0; i < BlockSize; i++)
                {
                    long sample = (long)block * BlockSize + i;
                    reply.AddRange(BitConverter.GetBytes(has && sample < recordedPre + recordedPost ? value : 0));
                }
                return true;
            }
            return false;
        }

        /// <summary>The drive's time zone: UTC, without daylight saving time.</summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            if (nPortValue != 0 || bPortIsVirtual || nService != Get || nClass != TimeZoneClass || nAttribute != 8) return GeneralError;
            Array.Clear(DataArray, 0, 16);
            nDataSize = 16;
            return NoError;
        }

        /// <summary>The parameter's description, with its data type: bit field, choice list, REAL,
        /// or a signed or unsigned integer.</summary>
        public override int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter)
        {
            int rc = base.GetFullParameterDescription(nPortValue, nParameterNumber, out structFullParameter);
            if (rc != NoError || structFullParameter.descriptorAttributes.nParameterDataType == eRADrvDataType._DATATYPE_REAL_32) return rc;
            StandInParameter p = null;
            foreach (StandInParameter q in Parameters)
                if (q.Port == nPortValue && q.Number == nParameterNumber) p = q;
            structFullParameter.descriptorAttributes.bParameterSignedType = p.Min < 0;
            structFullParameter.descriptorAttributes.nParameterDataType = p.BinaryDigits > 16 ? eRADrvDataType._DATATYPE_BOOL_32_ENUM
                : p.BinaryDigits > 0 ? eRADrvDataType._DATATYPE_BOOL_16_ENUM
                : p.Choices != null ? eRADrvDataType._DATATYPE_UINT_16_ENUM
                : p.Min < 0 ? eRADrvDataType._DATATYPE_INT_32 : eRADrvDataType._DATATYPE_UINT_32;
            return rc;
        }

        public override int ConvertParameterInternalValueToEngineer(ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue)
        {
            return ConvertParameterInternalValueToEngineer(parameterID.Port, parameterID.Number, nParameterValue, out strParameterEngineerValue);
        }

        /// <summary>A drive, not a peripheral.</summary>
        public override int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits)
        {
            return GetPortDeviceSupportBits(nPortValue, false, out supportBits);
        }
    }
}
