// Stand-in for the DTL C API of the RSLinx Classic communication server, as a client calls it
// (only the calls that LORLEVEX.Comm.RSLinx makes). Not the server: it resolves path strings
// against the drivers and devices registered in RSLinxTopology.cs, builds and reads DTSAs, and
// answers messages to those devices on a pool thread through the caller's callback pointer. A
// message to a node that is not registered fails with "no response". The error codes, the DTSA
// layout and the connection state values are the stand-in's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace RSLinx
{
    public static partial class RSLinxServer
    {
        public const uint Success = 0;
        public const uint ErrorNotInitialized = 0x1001;
        public const uint ErrorBadPath = 0x1002;
        public const uint ErrorNoDriver = 0x1003;
        public const uint ErrorNoResponse = 0x1004;
        public const uint ErrorBadDtsa = 0x1005;
        public const uint ErrorNoConnection = 0x1006;
        public const uint ErrorNoConfigurationDialog = 0x1007;

        // Connection states handed to the status callback.
        public const uint ConnEstablished = 1;
        public const uint ConnError = 2;
        public const uint ConnFailed = 3;
        public const uint ConnTimeout = 4;
        public const uint ConnClosed = 5;

        // DTSA: atype (4 bytes), driver handle (4), then for a path DTSA control (2), path length
        // (4) and the path text; for a connection DTSA the connection id (4).
        public const int DtsaSize = 256;
        public const uint DtsaPcccPath = 100;
        public const uint DtsaCipPath = 110;
        public const uint DtsaCipConnection = 111;

        private static int s_initCount;
        private static uint s_nextConnectionId = 1;
        private static readonly Dictionary<uint, Connection> s_connections = new Dictionary<uint, Connection>();

        private sealed class Connection
        {
            public RSLinxDevice Device;
            public uint Param;
            public IntPtr StatusCallback;
        }

        public static int DTL_INIT_RSI(uint maxDefines, uint cookie)
        {
            Interlocked.Increment(ref s_initCount);
            return 0;
        }

        public static int DTL_UNINIT(uint timeout)
        {
            int count = Interlocked.Decrement(ref s_initCount);
            if (count >= 0) return 0;
            Interlocked.Increment(ref s_initCount);
            return (int)ErrorNotInitialized;
        }

        public static void DTL_ERROR_S(uint error, StringBuilder errorText, int errorTextSize)
        {
            string text;
            switch (error)
            {
                case Success: text = "Success"; break;
                case ErrorNotInitialized: text = "DTL library not initialized"; break;
                case ErrorBadPath: text = "Path string is not valid on this computer"; break;
                case ErrorNoDriver: text = "Driver not found"; break;
                case ErrorNoResponse: text = "No response from the node"; break;
                case ErrorBadDtsa: text = "DTSA is not valid"; break;
                case ErrorNoConnection: text = "Connection not found"; break;
                case ErrorNoConfigurationDialog: text = "The hardware configuration dialog is not available"; break;
                default:
                    if (error > 0x100 && error < 0x200) text = string.Format(CultureInfo.InvariantCulture, "PCCC status 0x{0:X2}", error - 0x100);
                    else if (error > 0x200 && error < 0x300) text = string.Format(CultureInfo.InvariantCulture, "PCCC extended status 0x{0:X2}", error - 0x200);
                    else if (error > 0x400 && error < 0x500) text = string.Format(CultureInfo.InvariantCulture, "CIP general status 0x{0:X2}", error - 0x400);
                    else text = string.Format(CultureInfo.InvariantCulture, "Unknown error 0x{0:X}", error);
                    break;
            }

            errorText.Clear();
            errorText.Append(text.Length < errorTextSize ? text : text.Substring(0, Math.Max(0, errorTextSize - 1)));
        }

        public static uint DTL_GetHandleByDriverName(string driverName)
        {
            RSLinxDriver driver = FindDriver(driverName);
            return driver == null ? uint.MaxValue : driver.Handle;
        }

        public static int DTL_GET_DTSA_SIZE_MAX()
        {
            return DtsaSize;
        }

        /// <summary>
        /// Resolves "[computer!]driver\address" (the computer must be this one) to a DTSA:
        /// a CIP path DTSA when bit 0 of flags is set, else a PCCC one.
        /// </summary>
        public static IntPtr DTL_CreateDtsaFromPathString(string pathString, ref uint error, uint flags)
        {
            error = Success;
            if (s_initCount <= 0) { error = ErrorNotInitialized; return IntPtr.Zero; }

            string path = pathString ?? string.Empty;
            int bang = path.IndexOf('!');
            if (bang >= 0)
            {
                if (!string.Equals(path.Substring(0, bang), Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    error = ErrorBadPath;
                    return IntPtr.Zero;
                }

                path = path.Substring(bang + 1);
            }

            string[] parts = path.Split(new[] { '\\' }, 2);
            if (parts[0].Length == 0 || parts.Length < 2 || parts[1].Trim('\\').Length == 0)
            {
                error = ErrorBadPath;
                return IntPtr.Zero;
            }

            RSLinxDriver driver = FindDriver(parts[0]);
            if (driver == null)
            {
                error = ErrorNoDriver;
                return IntPtr.Zero;
            }

            byte[] address = Encoding.ASCII.GetBytes(parts[1].Trim('\\'));
            if (address.Length > DtsaSize - 14)
            {
                error = ErrorBadPath;
                return IntPtr.Zero;
            }

            IntPtr dtsa = Marshal.AllocHGlobal(DtsaSize);
            Marshal.Copy(new byte[DtsaSize], 0, dtsa, DtsaSize);
            Marshal.WriteInt32(dtsa, 0, (int)((flags & 1) != 0 ? DtsaCipPath : DtsaPcccPath));
            Marshal.WriteInt32(dtsa, 4, (int)driver.Handle);
            Marshal.WriteInt32(dtsa, 10, address.Length);
            Marshal.Copy(address, 0, dtsa + 14, address.Length);
            return dtsa;
        }

        public static void DTL_DestroyDtsa(IntPtr dtsaPointer)
        {
            if (dtsaPointer != IntPtr.Zero) Marshal.FreeHGlobal(dtsaPointer);
        }

        /// <summary>Sends an unconnected (path DTSA) or connected (connection DTSA) CIP request.</summary>
        public static int DTL_CIP_MESSAGE_SEND_CB(IntPtr dtsaPointer, byte svc_code, byte[] ioi, byte[] src_buf, uint src_size,
            IntPtr dst_buf, IntPtr dst_size, IntPtr ext_buf, IntPtr ext_size, uint timeout, IntPtr callbackPointer, uint callback_param)
        {
            uint error;
            RSLinxDevice device = ResolveDevice(dtsaPointer, out error);
            if (error != Success) return (int)error;

            byte[] request = ioi == null ? new byte[0] : ioi;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (device == null)
                {
                    WriteReply(dst_buf, dst_size, new byte[0]);
                    WriteReply(ext_buf, ext_size, new byte[0]);
                    Callback(callbackPointer, callback_param, ErrorNoResponse);
                    return;
                }

                byte[] reply;
                byte[] data = src_buf == null ? new byte[0] : src_buf.Take((int)Math.Min(src_size, (uint)src_buf.Length)).ToArray();
                byte status = CipIdentity.Answer(device, svc_code, request, 0, data, out reply);
                WriteReply(dst_buf, dst_size, reply);
                WriteReply(ext_buf, ext_size, new byte[0]);
                Callback(callbackPointer, callback_param, status == 0 ? Success : 0x400u + status);
            });
            return 0;
        }

        /// <summary>
        /// Sends a PCCC command. Command 0x0B carries a CIP request (status, service, path size,
        /// path, data) and is answered with the CIP reply at offset 6 (general status at 4, extended
        /// status size at 5). The stand-in's devices know no other PCCC command (status 0x10).
        /// </summary>
        public static int DTL_PCCC_MSG_CB(IntPtr dtsaPointer, byte command, byte[] src_buf, uint src_size,
            IntPtr dst_buf, IntPtr dst_size, uint timeout, IntPtr callbackPointer, uint callback_param)
        {
            uint error;
            RSLinxDevice device = ResolveDevice(dtsaPointer, out error);
            if (error != Success) return (int)error;

            byte[] request = src_buf == null ? new byte[0] : src_buf;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (device == null)
                {
                    WriteReply(dst_buf, dst_size, new byte[0]);
                    Callback(callbackPointer, callback_param, ErrorNoResponse);
                }
                else if (command == 0x0B && request.Length >= 4)
                {
                    byte[] reply;
                    byte status = CipIdentity.Answer(device, request[2], request, 3, request.Skip(4 + request[3] * 2).ToArray(), out reply);
                    var packet = new List<byte> { 0, 0, 0, 0, status, 0 };
                    packet.AddRange(reply);
                    WriteReply(dst_buf, dst_size, packet.ToArray());
                    Callback(callbackPointer, callback_param, Success);
                }
                else
                {
                    WriteReply(dst_buf, dst_size, new byte[0]);
                    Callback(callbackPointer, callback_param, 0x110);
                }
            });
            return 0;
        }

        /// <summary>
        /// Opens a CIP connection to the device of a path DTSA; the status callback then reports
        /// it established, or failed when no device answers at that path.
        /// </summary>
        public static uint DTL_CIP_CONNECTION_OPEN(IntPtr dtsaPointer, byte[] ioi, ref uint conn_id, uint conn_param,
            IntPtr cip_conn_ptr, IntPtr packet_proc, IntPtr status_proc, uint timeout)
        {
            uint error;
            RSLinxDevice device = ResolveDevice(dtsaPointer, out error);
            if (error != Success) return error;

            uint id;
            lock (SyncRoot)
            {
                id = s_nextConnectionId++;
                if (device != null) s_connections[id] = new Connection { Device = device, Param = conn_param, StatusCallback = status_proc };
            }

            conn_id = id;
            uint state = device != null ? ConnEstablished : ConnFailed;
            ThreadPool.QueueUserWorkItem(_ => StatusCallback(status_proc, id, conn_param, state));
            return Success;
        }

        public static uint DTL_CIP_CONNECTION_CLOSE(uint conn_id, uint timeout)
        {
            Connection connection;
            lock (SyncRoot)
            {
                if (!s_connections.TryGetValue(conn_id, out connection)) return ErrorNoConnection;
                s_connections.Remove(conn_id);
            }

            ThreadPool.QueueUserWorkItem(_ => StatusCallback(connection.StatusCallback, conn_id, connection.Param, ConnClosed));
            return Success;
        }

        /// <summary>Closes every open connection to the device, as when it leaves the network.</summary>
        internal static void CloseConnections(RSLinxDevice device)
        {
            List<KeyValuePair<uint, Connection>> closed;
            lock (SyncRoot)
            {
                closed = s_connections.Where(c => c.Value.Device == device).ToList();
                foreach (var connection in closed) s_connections.Remove(connection.Key);
            }

            foreach (var connection in closed)
            {
                var c = connection;
                ThreadPool.QueueUserWorkItem(_ => StatusCallback(c.Value.StatusCallback, c.Key, c.Value.Param, ConnClosed));
            }
        }

        /// <summary>The stand-in has no hardware configuration window to show.</summary>
        public static int DTL_LaunchRSLinxHardwareConfigurationDialog()
        {
            return (int)ErrorNoConfigurationDialog;
        }

        /// <summary>
        /// The device a DTSA points at, or null for a valid DTSA whose node is not registered.
        /// </summary>
        private static RSLinxDevice ResolveDevice(IntPtr dtsa, out uint error)
        {
            error = Success;
            if (s_initCount <= 0) { error = ErrorNotInitialized; return null; }
            if (dtsa == IntPtr.Zero) { error = ErrorBadDtsa; return null; }

            uint atype = (uint)Marshal.ReadInt32(dtsa, 0);
            if (atype == DtsaCipConnection)
            {
                Connection connection;
                lock (SyncRoot)
                {
                    if (!s_connections.TryGetValue((uint)Marshal.ReadInt32(dtsa, 8), out connection)) { error = ErrorNoConnection; return null; }
                }

                return connection.Device;
            }

            if (atype != DtsaCipPath && atype != DtsaPcccPath) { error = ErrorBadDtsa; return null; }

            RSLinxDriver driver = FindDriver((uint)Marshal.ReadInt32(dtsa, 4));
            int length = Marshal.ReadInt32(dtsa, 10);
            if (driver == null || length < 0 || length > DtsaSize - 14) { error = ErrorBadDtsa; return null; }

            byte[] address = new byte[length];
            Marshal.Copy(dtsa + 14, address, 0, length);
            lock (SyncRoot) return driver.Find(Encoding.ASCII.GetString(address));
        }

        /// <summary>Copies the reply into the caller's buffer, as far as its size slot allows.</summary>
        private static void WriteReply(IntPtr buffer, IntPtr size, byte[] reply)
        {
            if (buffer == IntPtr.Zero || size == IntPtr.Zero) return;
            int length = Math.Min(reply.Length, Marshal.ReadInt32(size));
            Marshal.Copy(reply, 0, buffer, length);
            Marshal.WriteInt32(size, length);
        }

        private delegate void MessageCallback(uint callbackParam, uint ioStatus);

        private delegate uint ConnectionStatusCallback(uint connId, uint connParam, uint status, IntPtr info, uint infoSize);

        private static void Callback(IntPtr callbackPointer, uint param, uint ioStatus)
        {
            if (callbackPointer == IntPtr.Zero) return;
            // DynamicInvoke, because a runtime may hand back the caller's own delegate type.
            Marshal.GetDelegateForFunctionPointer(callbackPointer, typeof(MessageCallback)).DynamicInvoke(param, ioStatus);
        }

        private static void StatusCallback(IntPtr callbackPointer, uint connId, uint param, uint state)
        {
            if (callbackPointer == IntPtr.Zero) return;
            Marshal.GetDelegateForFunctionPointer(callbackPointer, typeof(ConnectionStatusCallback)).DynamicInvoke(connId, param, state, IntPtr.Zero, 0u);
        }
    }
}
