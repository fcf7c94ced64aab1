// Stands in for the native drive communication library (CComm) that the drive explorer's device
// access calls: its entry points with the members called, working on the stand-in drive it is
// connected to (the first drive online on the stand-in network). Requests answer through the
// caller's call-back, tagged with the caller's message id, before they return; the answer is a
// byte buffer: a parameter's full record (DPI_DIAGNOSTIC_PARM layout), four-byte values, texts
// (ANSI), or, for a write, a status word (0: written, 1: out of range, 2: no such parameter).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using DriveStandIn;
using ZenmeTro;

namespace CCommStandIn
{
    /// <summary>The call-back of a request: answer size, answer, message id, ready flag and size.</summary>
    public delegate void Answer(int size, byte[] buffer, int msgId, byte ready, byte dataSize);

    /// <summary>A parameter's full record as the library answers it.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ParameterRecord
    {
        public uint dwUser;
        public int iDescriptor;
        public long iValue;
        public long iMin;
        public long iMax;
        public long iDefault;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string szUnits;
        public ushort wMul;
        public ushort wDiv;
        public ushort wBase;
        public short wOffset;
    }

    /// <summary>The reference and feedback scaling as the library answers it.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct RefFbkRecord
    {
        public uint dwUser;
        public int iRefDescriptor;
        public long iRefPreloadValue;
        public long iRefMax;
        public long iRefMin;
        public ushort wRefMul;
        public ushort wRefDiv;
        public ushort wRefBase;
        public short wRefOffset;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string szRefUnits;
        public int iFbkDescriptor;
        public long iFbkMax;
        public long iFbkMin;
        public ushort wFbkMul;
        public ushort wFbkDiv;
        public ushort wFbkBase;
        public short wFbkOffset;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string szFbkUnits;
    }

    public static class CComm
    {
        public const int WriteOk = 0;
        public const int WriteOutOfRange = 1;
        public const int WriteNoParameter = 2;

        private static readonly Dictionary<int, string> userTexts = new Dictionary<int, string>();
        private static readonly Dictionary<int, IntPtr> texts = new Dictionary<int, IntPtr>();

        /// <summary>The drive the library is connected to, or null.</summary>
        public static StandInDrive Drive
        {
            get
            {
                List<StandInDrive> drives = StandInNetwork.OnlineDrives;
                return drives.Count > 0 ? drives[0] : null;
            }
        }

        private static int[] Ports()
        {
            int[] ports;
            StandInDrive d = Drive;
            if (d == null) return new int[0];
            d.GetPortsInUse(out ports);
            return ports;
        }

        private static bool Known(int port)
        {
            return Array.IndexOf(Ports(), port) >= 0;
        }

        private static int Reply(Answer x, int msgId, byte[] data)
        {
            if (x != null) x(data.Length, data, msgId, 1, (byte)Math.Min(data.Length, 255));
            return 0;
        }

        private static byte[] Ansi(string s)
        {
            return Encoding.GetEncoding(1252).GetBytes(s ?? "");
        }

        /// <summary>A string the caller reads with PtrToStringAuto; kept per kind of text.</summary>
        private static IntPtr Text(int key, string s)
        {
            lock (texts)
            {
                IntPtr old;
                if (texts.TryGetValue(key, out old)) Marshal.FreeHGlobal(old);
                IntPtr p = Marshal.StringToHGlobalAuto(s ?? "");
                texts[key] = p;
                return p;
            }
        }

        // Network -------------------------------------------------------------------------------

        /// <summary>Bit n set: a device on port n (the drive itself is port 0, not in the mask).</summary>
        public static int ReadPeers(out int peers)
        {
            peers = 0;
            if (Drive == null) return -1;
            foreach (int port in Ports())
                if (port != 0) peers |= 1 << port;
            return 0;
        }

        /// <summary>The stand-in drives have no virtual ports.</summary>
        public static int ReadAcitiveVirtial(out int activeVirtuals)
        {
            activeVirtuals = 0;
            return Drive == null ? -1 : 0;
        }

        /// <summary>The size of a port's parameter table: its last parameter number plus one.</summary>
        public static int GetParmDataArraySize(int port)
        {
            int last;
            return Drive == null || Drive.GetLastParameterNumber(port, out last) != 0 ? 0 : last + 1;
        }

        public static bool IsLocalPort(int port)
        {
            return Drive != null && port != 0 && port == Drive.ConnectedPort;
        }

        public static int IsMultiDriveMode(out bool multiDrive)
        {
            multiDrive = false;
            return Drive == null ? -1 : 0;
        }

        public static int IsSIConnection(out bool si)
        {
            si = false;
            return Drive == null ? -1 : 0;
        }

        public static int PortIsDualPort(int port, out bool dualPort)
        {
            dualPort = false;
            return Known(port) ? 0 : -1;
        }

        public static int PortIsVirtualPort(int port, out bool virtualPort)
        {
            virtualPort = false;
            return Known(port) ? 0 : -1;
        }

        // Device identity -----------------------------------------------------------------------

        public static int ReadBrandCode(int port, out int brand)
        {
            brand = 0;
            return Known(port) ? Drive.GetBrandCode(port, out brand) : -1;
        }

        public static int ReadFamilyCode(int port, out int family)
        {
            family = 0;
            return Known(port) ? Drive.GetFamilyCode(port, out family) : -1;
        }

        public static int ReadConfigCode(int port, out int config)
        {
            config = 0;
            return Known(port) ? Drive.GetConfigCode(port, out config) : -1;
        }

        public static int ReadCustomCode(int port, out int custom)
        {
            custom = 0;
            return Known(port) ? Drive.GetCustomCode(port, out custom) : -1;
        }

        public static int GetCustomRev(int port, out int customRev)
        {
            customRev = 0;
            return Known(port) ? 0 : -1;
        }

        /// <summary>Series A.</summary>
        public static int GetProductSeries(int port, out int series)
        {
            series = 1;
            return Known(port) ? 0 : -1;
        }

        public static int GetProductRev(int port, out int major, out int minor)
        {
            string text;
            major = minor = 0;
            return Known(port) ? Drive.GetProductRev(port, out major, out minor, out text) : -1;
        }

        public static IntPtr GetProductRevText(int port, out int ret)
        {
            int major, minor;
            string text = null;
            ret = Known(port) ? Drive.GetProductRev(port, out major, out minor, out text) : -1;
            return Text(100 + port, text);
        }

        public static IntPtr ReadFamilyText(int port)
        {
            int vendor, family, config;
            bool current;
            string familyText = null, configText;
            if (Known(port)) Drive.GetPortDeviceInfo(port, out vendor, out family, out config, out current, out familyText, out configText);
            return Text(200 + port, familyText);
        }

        public static IntPtr ReadConfigText(int port)
        {
            string text = null;
            if (Known(port)) Drive.GetDeviceConfigurationText(port, out text);
            return Text(300 + port, port == 0 ? text : "");
        }

        /// <summary>The stand-in drives carry no rating code.</summary>
        public static int DeviceSupportsRatingCode(int port, out bool supports)
        {
            supports = false;
            return Known(port) ? 0 : -1;
        }

        // Parameters ----------------------------------------------------------------------------

        private static StandInParameter Find(int port, int number)
        {
            return Drive == null ? null : StandInNetwork.Parameter(Drive, port, number);
        }

        /// <summary>The DPI descriptor of a parameter: data type in bits 0-2 (3: 16-bit, 4: 32-bit,
        /// 6: REAL), sign bit 3, enumerated bit 7, writable bit 8, decimals in bits 12-15.</summary>
        public static int Descriptor(StandInParameter p)
        {
            int type = p.Real ? 6 : p.Min < short.MinValue || p.Max > ushort.MaxValue || p.Links != null ? 4 : 3;
            int d = type | (1 << 8) | ((p.Decimals & 0xF) << 12);
            if (!p.Real && p.Min < 0) d |= 1 << 3;
            if (p.Choices != null) d |= 1 << 7;
            return d;
        }

        public static int ReadParameterFull(int port, int number, int msgId, Answer x)
        {
            StandInParameter p = Find(port, number);
            if (p == null) return -1;
            ParameterRecord r = new ParameterRecord
            {
                iDescriptor = Descriptor(p), iValue = p.Value, iMin = p.Min, iMax = p.Max, iDefault = p.Default,
                szName = p.Name, szUnits = p.Unit, wMul = 1, wDiv = 1, wBase = 1, wOffset = 0
            };
            return Reply(x, msgId, Bytes(r));
        }

        /// <summary>Writes a value; the answer is the status word.</summary>
        public static int SetParameterValue(int port, int number, int value, int size, int dataType, int msgId, Answer x)
        {
            StandInParameter p = Find(port, number);
            int status = p == null ? WriteNoParameter
                : Drive.SetParameterValue(port, number, value) == StandInDrive.NoError ? WriteOk : WriteOutOfRange;
            return Reply(x, msgId, BitConverter.GetBytes(status));
        }

        /// <summary>The text of value n of an enumerated parameter.</summary>
        public static int ReadEnumValue(int port, int number, int value, int msgId, Answer x)
        {
            string text;
            if (Drive == null || Drive.GetEnumText(port, number, value, out text) != StandInDrive.NoError) return -1;
            return Reply(x, msgId, Ansi(text));
        }

        /// <summary>The stand-in drives have no DPI links: every sink reads 0.</summary>
        public static int GetParameterLinkValue(int port, int number, int msgId, Answer x)
        {
            return Find(port, number) == null ? -1 : Reply(x, msgId, BitConverter.GetBytes(0));
        }

        public static int SetParameterLinkValue(int port, int number, int source, int msgId, Answer x)
        {
            int status = Find(port, number) == null ? WriteNoParameter : source == 0 ? WriteOk : WriteOutOfRange;
            return Reply(x, msgId, BitConverter.GetBytes(status));
        }

        /// <summary>Internal to engineering: (value + offset) x multiplier x base / divisor, shown
        /// with the decimals (a REAL value's bits as the float).</summary>
        public static IntPtr ConvertInternalToEngineering(int value, int max, int mult, int nBase, int div, int offset, int descriptor, int decimals, int dataType, out int ret)
        {
            double eng = (descriptor & 7) == 6 ? StandInDrive.Float(value)
                : ((descriptor & 8) != 0 ? value : (double)(uint)value) + offset;
            if ((descriptor & 7) != 6) eng = eng * (mult == 0 ? 1 : mult) * (nBase == 0 ? 1 : nBase) / (div == 0 ? 1 : div) / Math.Pow(10, decimals);
            ret = 0;
            return Text(400, eng.ToString("F" + decimals, CultureInfo.CurrentCulture));
        }

        /// <summary>Engineering to internal, the inverse; a REAL type (6) gives the float's bits.</summary>
        public static void ConvertParameterEngineerValueStringToInternal(double value, int paramType, int mult, int nBase, int div, int offset, int decimals, out int ret)
        {
            if (paramType == 6)
            {
                ret = StandInDrive.Bits(value);
                return;
            }
            double raw = value * Math.Pow(10, decimals) * (div == 0 ? 1 : div) / ((mult == 0 ? 1 : mult) * (nBase == 0 ? 1 : nBase)) - offset;
            ret = (int)Math.Round(raw);
        }

        // Device texts, control and faults ------------------------------------------------------

        public static int ReadUserText(int port, int msgId, Answer x)
        {
            string text;
            lock (userTexts) userTexts.TryGetValue(port, out text);
            return Known(port) ? Reply(x, msgId, Ansi(text ?? "")) : -1;
        }

        public static int SetDeviceUserText(int port, string text, int msgId, Answer x)
        {
            if (!Known(port)) return -1;
            lock (userTexts) userTexts[port] = text ?? "";
            return Reply(x, msgId, BitConverter.GetBytes(WriteOk));
        }

        public static int ReadStatusText(int port, int msgId, Answer x)
        {
            int status, feedback;
            if (!Known(port)) return -1;
            Drive.GetLogicStatusAndFeedBack(out status, out feedback);
            return Reply(x, msgId, Ansi((status & 1) != 0 ? "Running" : "Stopped"));
        }

        public static int SetControlState(int port, int timeOut, int msgId, Answer x)
        {
            return Known(port) ? Reply(x, msgId, BitConverter.GetBytes(Drive.SetControlState(timeOut))) : -1;
        }

        public static int SetLogicCommandAndReference(int port, int command, int reference, int refParmType, int msgId, Answer x)
        {
            return Known(port) ? Reply(x, msgId, BitConverter.GetBytes(Drive.SetLogicCommandAndReference(command, reference))) : -1;
        }

        /// <summary>Logic status then feedback, four bytes each.</summary>
        public static int GetLogicStatusAndFeedBack(int port, int msgId, Answer x)
        {
            int status, feedback;
            if (!Known(port)) return -1;
            Drive.GetLogicStatusAndFeedBack(out status, out feedback);
            byte[] data = new byte[8];
            BitConverter.GetBytes(status).CopyTo(data, 0);
            BitConverter.GetBytes(feedback).CopyTo(data, 4);
            return Reply(x, msgId, data);
        }

        /// <summary>Reference and feedback: speed in Hz with two decimals, 0 to 60.00.</summary>
        public static int ReadDPIRefFbkInfo(int port, int msgId, Answer x)
        {
            if (!Known(port)) return -1;
            RefFbkRecord r = new RefFbkRecord
            {
                iRefDescriptor = 3 | (2 << 12), iRefMax = 6000, wRefMul = 1, wRefDiv = 1, wRefBase = 1, szRefUnits = "Hz",
                iFbkDescriptor = 3 | (2 << 12), iFbkMax = 6000, wFbkMul = 1, wFbkDiv = 1, wFbkBase = 1, szFbkUnits = "Hz"
            };
            return Reply(x, msgId, Bytes(r));
        }

        private static byte[] Bytes(object structure)
        {
            int size = Marshal.SizeOf(structure.GetType());
            byte[] data = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(structure, buffer, false);
                Marshal.Copy(buffer, data, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return data;
        }

        /// <summary>Last logic command then reference, four bytes each.</summary>
        public static int GetLogicCommandAndReference(int port, int msgId, Answer x)
        {
            if (!Known(port)) return -1;
            byte[] data = new byte[8];
            BitConverter.GetBytes(Drive.LogicCommand).CopyTo(data, 0);
            BitConverter.GetBytes(Drive.Reference).CopyTo(data, 4);
            return Reply(x, msgId, data);
        }

        /// <summary>The stand-in drives hold no faults: clearing succeeds.</summary>
        public static int ClearDeviceFaultOrEvent(int port, int msgId, Answer x)
        {
            return Known(port) ? Reply(x, msgId, BitConverter.GetBytes(WriteOk)) : -1;
        }

        public static int ClearDeviceFaultOrEventQueue(int port, int msgId, Answer x)
        {
            return ClearDeviceFaultOrEvent(port, msgId, x);
        }

        /// <summary>A reset puts the port's parameters back to their defaults.</summary>
        public static int ResetDevice(int port, int msgId, Answer x)
        {
            if (!Known(port)) return -1;
            foreach (StandInParameter p in Drive.Parameters)
                if (p.Port == port) p.Value = p.Default;
            return Reply(x, msgId, BitConverter.GetBytes(WriteOk));
        }

        /// <summary>Generic messages to the parameter object (class 0x0F): attribute 1 of instance n
        /// is parameter n's value, read (service 0x0E) or written (0x10); the answer is the value,
        /// or the write's status word.</summary>
        public static int SendGenericExt(int port, bool isVirtual, int service, int cls, int instance, int attribute, byte[] data, int size, int msgId, Answer x)
        {
            StandInParameter p = isVirtual || cls != 0x0F || attribute != 1 ? null : Find(port, instance);
            if (p == null) return -1;
            if (service == 0x0E) return Reply(x, msgId, BitConverter.GetBytes(p.Value));
            if (service != 0x10 || data == null || data.Length < 4) return -1;
            int status = Drive.SetParameterValue(port, instance, BitConverter.ToInt32(data, 0)) == StandInDrive.NoError ? WriteOk : WriteOutOfRange;
            return Reply(x, msgId, BitConverter.GetBytes(status));
        }
    }
}
