// Stand-in for a device on EtherNet/IP (no device is rebuilt): listens on TCP port 44818 of the
// address it is given (this machine's loopback in runs and tests), registers sessions and answers
// the unconnected explicit messages of SendRRData from its attribute table: Get Attributes All,
// Get Attribute Single and Set Attribute Single. Any other service is refused with CIP general
// status 0x08 (service not supported).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EtherNetIPDeviceStandIn
{
    public class EtherNetIPDevice
    {
        public const int Port = 44818;

        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private uint nextSessionHandle = 0x1001;

        public AttributeTable Table { get; private set; }

        /// <summary>Each request as "service class/instance/attribute -> status".</summary>
        public List<string> RequestLog { get; private set; }

        public EtherNetIPDevice(IPAddress address, AttributeTable table)
        {
            Table = table;
            RequestLog = new List<string>();
            listener = new TcpListener(address, Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
                foreach (TcpClient c in clients) c.Close();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            uint session = 0;
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    byte[] header = ReadExactly(stream, 24);
                    if (header == null) break;
                    ushort command = BitConverter.ToUInt16(header, 0);
                    byte[] data = ReadExactly(stream, BitConverter.ToUInt16(header, 2));
                    if (data == null) break;
                    uint handle = BitConverter.ToUInt32(header, 4);

                    uint status = 0;
                    byte[] reply = new byte[0];
                    if (command == 0x65) // RegisterSession
                    {
                        if (data.Length < 4 || BitConverter.ToUInt16(data, 0) != 1)
                            status = 0x69; // unsupported protocol version
                        else
                        {
                            session = nextSessionHandle++;
                            handle = session;
                            reply = data;
                        }
                    }
                    else if (command == 0x66) // UnRegisterSession
                        break;
                    else if (command == 0x6F) // SendRRData
                    {
                        if (session == 0 || handle != session)
                            status = 0x64; // invalid session handle
                        else
                        {
                            byte[] request = UnconnectedData(data);
                            if (request == null) status = 0x03; // incorrect data
                            else reply = RRDataReply(Answer(request));
                        }
                    }
                    else
                        status = 0x01; // invalid or unsupported command

                    byte[] message = new byte[24 + reply.Length];
                    Buffer.BlockCopy(header, 0, message, 0, 24);
                    Buffer.BlockCopy(BitConverter.GetBytes((ushort)reply.Length), 0, message, 2, 2);
                    Buffer.BlockCopy(BitConverter.GetBytes(handle), 0, message, 4, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(status), 0, message, 8, 4);
                    Buffer.BlockCopy(reply, 0, message, 24, reply.Length);
                    stream.Write(message, 0, message.Length);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                client.Close();
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>The unconnected data item of a SendRRData body (interface handle, timeout, items).</summary>
        private static byte[] UnconnectedData(byte[] body)
        {
            if (body.Length < 8) return null;
            int count = BitConverter.ToUInt16(body, 6);
            int offset = 8;
            for (int i = 0; i < count; i++)
            {
                if (body.Length < offset + 4) return null;
                ushort type = BitConverter.ToUInt16(body, offset);
                int length = BitConverter.ToUInt16(body, offset + 2);
                if (body.Length < offset + 4 + length) return null;
                if (type == 0xB2)
                    return body.Skip(offset + 4).Take(length).ToArray();
                offset += 4 + length;
            }
            return null;
        }

        private static byte[] RRDataReply(byte[] cipReply)
        {
            MemoryStream m = new MemoryStream();
            m.Write(new byte[6], 0, 6); // interface handle, timeout
            m.Write(BitConverter.GetBytes((ushort)2), 0, 2);
            m.Write(new byte[4], 0, 4); // null address item
            m.Write(BitConverter.GetBytes((ushort)0xB2), 0, 2);
            m.Write(BitConverter.GetBytes((ushort)cipReply.Length), 0, 2);
            m.Write(cipReply, 0, cipReply.Length);
            return m.ToArray();
        }

        /// <summary>Answers one CIP request: service, path size in words, path, data.</summary>
        public byte[] Answer(byte[] request)
        {
            byte service = request[0];
            int pathLength = request.Length > 1 ? request[1] * 2 : 0;
            if (request.Length < 2 + pathLength)
                return Reply(service, 0x04, null, "path");
            int? classID = null, instanceID = null, attributeID = null;
            int i = 2;
            while (i < 2 + pathLength)
            {
                byte segment = request[i];
                if ((segment & 0xE0) != 0x20) return Reply(service, 0x04, null, "path");
                int value;
                switch (segment & 0x03)
                {
                    case 0: value = request[i + 1]; i += 2; break;
                    case 1: value = BitConverter.ToUInt16(request, i + 2); i += 4; break;
                    case 2: value = BitConverter.ToInt32(request, i + 2); i += 6; break;
                    default: return Reply(service, 0x04, null, "path");
                }
                switch (segment & 0x1C)
                {
                    case 0x00: classID = value; break;
                    case 0x04: instanceID = value; break;
                    case 0x10: attributeID = value; break;
                }
            }
            byte[] data = request.Skip(2 + pathLength).ToArray();
            string target = string.Format("0x{0:X2}/{1}/{2}", classID, instanceID, attributeID);

            if (service != 0x01 && service != 0x0E && service != 0x10)
                return Reply(service, 0x08, null, target); // service not supported
            if (classID == null || !Table.HasClass((ushort)classID))
                return Reply(service, 0x05, null, target); // path destination unknown
            List<DeviceAttribute> instance = Table.Instance((ushort)classID, (uint)(instanceID ?? 0));
            if (instance.Count == 0)
                return Reply(service, 0x16, null, target); // object does not exist
            if (service == 0x01)
                return Reply(service, 0x00, instance.SelectMany(a => a.Value).ToArray(), target);

            DeviceAttribute attribute = instance.FirstOrDefault(a => a.AttributeID == attributeID);
            if (attribute == null)
                return Reply(service, 0x14, null, target); // attribute not supported
            if (service == 0x0E)
                return Reply(service, 0x00, attribute.Value, target);
            if (!attribute.Settable)
                return Reply(service, 0x0E, null, target); // attribute not settable
            attribute.Value = data;
            return Reply(service, 0x00, null, target);
        }

        private byte[] Reply(byte service, byte status, byte[] data, string target)
        {
            lock (RequestLog)
                RequestLog.Add(string.Format("service 0x{0:X2} {1} -> status 0x{2:X2}", service, target, status));
            data = data ?? new byte[0];
            byte[] reply = new byte[4 + data.Length];
            reply[0] = (byte)(service | 0x80);
            reply[2] = status;
            Buffer.BlockCopy(data, 0, reply, 4, data.Length);
            return reply;
        }
    }
}
