using System;
using System.Runtime.InteropServices;
using System.Text;
using RSLinx;

namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// The RSLinx DTL API that this driver calls, its structures and status codes, and the
    /// topology class ids of the networks a device may be picked on. The DTL calls forward to the
    /// RSLinx stand-in (stubs/RSLinx) in place of the server's DLL; the class ids, the connection
    /// states and the DTSA types that no file of this product shows are the stand-in's own values.
    /// </summary>
    internal static class NativeMethods
    {
        #region Topology class ids

        public static readonly Guid DEVICENET_GUID = RSLinxServer.DeviceNetBus;
        public static readonly Guid CONTROLNET_GUID = RSLinxServer.ControlNetBus;
        public static readonly Guid ETHERNETIP_GUID = RSLinxServer.EtherNetIPBus;
        public static readonly Guid VIRTCHASSIS_GUID = RSLinxServer.VirtualChassisBus;
        public static readonly Guid MICRO800BUS3SLOT_GUID = RSLinxServer.Micro800Bus3Slot;
        public static readonly Guid MICRO800BUS4SLOT_GUID = RSLinxServer.Micro800Bus4Slot;
        public static readonly Guid MICRO800BUS6SLOT_GUID = RSLinxServer.Micro800Bus6Slot;
        public static readonly Guid DF1_GUID = RSLinxServer.Df1Bus;
        public static readonly Guid RSDH485_GUID = RSLinxServer.Dh485Bus;
        public static readonly Guid RSDHPLUS_GUID = RSLinxServer.DhPlusBus;
        public static readonly Guid DriveLogix_GUID = RSLinxServer.DriveLogixBus;
        public static readonly Guid DSI1769SM2_GUID = RSLinxServer.Dsi1769Sm2Bus;
        public static readonly Guid DPI1769SM1_GUID = RSLinxServer.Dpi1769Sm1Bus;
        public static readonly Guid WORKSTATION_GUID = RSLinxServer.WorkstationType;

        #endregion

        #region Status codes

        /// <summary>Connection states reported to the CIP connection status callback.</summary>
        public enum DTL_DEFINES_CONNECTION_STATE : uint
        {
            DTL_CONN_ESTABLISHED = RSLinxServer.ConnEstablished,
            DTL_CONN_ERROR = RSLinxServer.ConnError,
            DTL_CONN_FAILED = RSLinxServer.ConnFailed,
            DTL_CONN_TIMEOUT = RSLinxServer.ConnTimeout,
            DTL_CONN_CLOSED = RSLinxServer.ConnClosed,
        }

        /// <summary>
        /// The iostatus values that carry a PCCC reply status: 0x100 plus the status (STS), or
        /// 0x200 plus the extended status (EXT) of a reply with status 0xF0.
        /// </summary>
        public enum RSLinxPcccError
        {
            PCCCSTS01 = 0x101, PCCCSTS02 = 0x102, PCCCSTS03 = 0x103, PCCCSTS04 = 0x104, PCCCSTS05 = 0x105,
            PCCCSTS06 = 0x106, PCCCSTS07 = 0x107, PCCCSTS08 = 0x108, PCCCSTS10 = 0x110, PCCCSTS20 = 0x120,
            PCCCSTS30 = 0x130, PCCCSTS40 = 0x140, PCCCSTS50 = 0x150, PCCCSTS60 = 0x160, PCCCSTS70 = 0x170,
            PCCCSTS80 = 0x180, PCCCSTS90 = 0x190, PCCCSTSA0 = 0x1A0, PCCCSTSA2 = 0x1A2, PCCCSTSA4 = 0x1A4,
            PCCCSTSA5 = 0x1A5, PCCCSTSA7 = 0x1A7, PCCCSTSA8 = 0x1A8, PCCCSTSA9 = 0x1A9, PCCCSTSB0 = 0x1B0,
            PCCCSTSC0 = 0x1C0,
            PCCCEXT01 = 0x201, PCCCEXT02 = 0x202, PCCCEXT03 = 0x203, PCCCEXT04 = 0x204, PCCCEXT05 = 0x205,
            PCCCEXT06 = 0x206, PCCCEXT07 = 0x207, PCCCEXT08 = 0x208, PCCCEXT09 = 0x209, PCCCEXT0A = 0x20A,
            PCCCEXT0B = 0x20B, PCCCEXT0C = 0x20C, PCCCEXT0D = 0x20D, PCCCEXT0E = 0x20E, PCCCEXT0F = 0x20F,
            PCCCEXT10 = 0x210, PCCCEXT11 = 0x211, PCCCEXT12 = 0x212, PCCCEXT13 = 0x213, PCCCEXT14 = 0x214,
            PCCCEXT15 = 0x215, PCCCEXT16 = 0x216, PCCCEXT17 = 0x217, PCCCEXT18 = 0x218, PCCCEXT19 = 0x219,
            PCCCEXT1A = 0x21A, PCCCEXT1B = 0x21B,
        }

        #endregion

        #region Structures

        /// <summary>One direction of a CIP connection (13 bytes, no padding).</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTL_CIP_NETWORK_CONNECTION
        {
            public byte conn_type;
            public byte priority;
            public byte pkt_type;
            public ushort pkt_size;
            public uint rpi;
            public uint api;
        }

        /// <summary>The connection parameters passed to DTL_CIP_CONNECTION_OPEN.</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTL_CIP_TRANSPORT_CONNECTION
        {
            public uint ctype;
            public byte mode;
            public byte trigger;
            public byte transport;
            public byte tmo_mult;
            public DTL_CIP_NETWORK_CONNECTION OT;
            public DTL_CIP_NETWORK_CONNECTION TO;
        }

        /// <summary>A CIP path DTSA (atype 110): 4 + 4 + 2 + 4 + 242 = 256 bytes.</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTSA_AB_CIP_PATH
        {
            public uint atype;
            public int driver_id;
            public ushort wControl;
            public uint dwLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 242)]
            public byte[] baPath;
        }

        /// <summary>A CIP connection DTSA (atype 111).</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTSA_AB_CIP_CONN
        {
            public uint atype;
            public uint driver_id;
            public uint dwConnection;
        }

        #endregion

        #region DTL calls

        public static int DTL_INIT_RSI(uint maxDefines, uint cookie) => RSLinxServer.DTL_INIT_RSI(maxDefines, cookie);

        public static int DTL_UNINIT(uint timeout) => RSLinxServer.DTL_UNINIT(timeout);

        public static void DTL_ERROR_S(uint error, StringBuilder errorText, int errorTextSize) => RSLinxServer.DTL_ERROR_S(error, errorText, errorTextSize);

        public static uint DTL_GetHandleByDriverName(string driverName) => RSLinxServer.DTL_GetHandleByDriverName(driverName);

        public static int DTL_GET_DTSA_SIZE_MAX() => RSLinxServer.DTL_GET_DTSA_SIZE_MAX();

        public static IntPtr DTL_CreateDtsaFromPathString(string pathString, ref uint error, uint flags) => RSLinxServer.DTL_CreateDtsaFromPathString(pathString, ref error, flags);

        public static void DTL_DestroyDtsa(IntPtr dtsaPointer) => RSLinxServer.DTL_DestroyDtsa(dtsaPointer);

        public static int DTL_PCCC_MSG_CB(IntPtr dtsaPointer, byte command, byte[] src_buf, uint src_size, IntPtr dst_buf, IntPtr dst_size, uint timeout, IntPtr callbackPointer, uint callback_param)
            => RSLinxServer.DTL_PCCC_MSG_CB(dtsaPointer, command, src_buf, src_size, dst_buf, dst_size, timeout, callbackPointer, callback_param);

        public static int DTL_CIP_MESSAGE_SEND_CB(IntPtr dtsaPointer, byte svc_code, byte[] ioi, byte[] src_buf, uint src_size, IntPtr dst_buf, IntPtr dst_size, IntPtr ext_buf, IntPtr ext_size, uint timeout, IntPtr callbackPointer, uint callback_param)
            => RSLinxServer.DTL_CIP_MESSAGE_SEND_CB(dtsaPointer, svc_code, ioi, src_buf, src_size, dst_buf, dst_size, ext_buf, ext_size, timeout, callbackPointer, callback_param);

        public static uint DTL_CIP_CONNECTION_OPEN(IntPtr dtsaPointer, byte[] ioi, ref uint conn_id, uint conn_param, IntPtr cip_conn_ptr, IntPtr packet_proc, IntPtr status_proc, uint timeout)
            => RSLinxServer.DTL_CIP_CONNECTION_OPEN(dtsaPointer, ioi, ref conn_id, conn_param, cip_conn_ptr, packet_proc, status_proc, timeout);

        public static uint DTL_CIP_CONNECTION_CLOSE(uint conn_id, uint timeout) => RSLinxServer.DTL_CIP_CONNECTION_CLOSE(conn_id, timeout);

        public static int DTL_LaunchRSLinxHardwareConfigurationDialog() => RSLinxServer.DTL_LaunchRSLinxHardwareConfigurationDialog();

        #endregion

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLong64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>Sets a window's long value (the owner with GWL_HWNDPARENT) in a 32- or 64-bit process.</summary>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8 ? SetWindowLong64(hWnd, nIndex, dwNewLong) : SetWindowLong32(hWnd, nIndex, dwNewLong);
        }

        public const int GWL_HWNDPARENT = -8;
    }
}
