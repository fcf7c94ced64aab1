using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// The service's end of the clients' TCP connections (see ClientTransceiver in the client):
    /// listens on the loopback address at the "Helper TCP Port" (54967 unless the registry says
    /// otherwise), hands each request packet to CommandProcessor and writes its response back,
    /// and sends broadcast packets to every connected client. Packets are length-prefixed (see
    /// Packet).
    /// </summary>
    internal class ServerTransceiver
    {
        const string PortKey = @"SOFTWARE\Fenlevio Software\FactoryTalk Activation";
        const string PortValueName = "Helper TCP Port";
        const int DefaultPort = 54967;

        ITrace tracer;
        IRegistryOp regOp;
        TcpListener listener;
        Thread acceptThread;
        List<NetworkStream> clients = new List<NetworkStream>();

        public ServerTransceiver(ITrace tracer, IRegistryOp regOp)
        {
            this.tracer = tracer;
            this.regOp = regOp;
        }

        /// <summary>The port read from the registry when it holds a DWORD, else 54967.</summary>
        public int TcpPort
        {
            get
            {
                int? port = regOp.HKLMRead(PortKey, PortValueName) as int?;
                return port.HasValue ? port.Value : DefaultPort;
            }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, TcpPort);
            listener.Start();
            acceptThread = new Thread(AcceptClients);
            acceptThread.Name = "ServerTransceiver accept thread";
            acceptThread.IsBackground = true;
            acceptThread.Start();
            tracer.Trace("ServerTransceiver listening on port {0}", TcpPort);
        }

        public void Stop()
        {
            if (listener == null)
                return;

            listener.Stop();
            listener = null;
            lock (clients)
            {
                foreach (NetworkStream client in clients)
                    client.Close();
                clients.Clear();
            }
            tracer.Trace("ServerTransceiver stopped");
        }

        /// <summary>Sends the packet to every connected client; a broken connection is dropped.</summary>
        public void Broadcast(Packet packet)
        {
            byte[] bytes = packet.GetBytes();
            lock (clients)
            {
                foreach (NetworkStream client in clients.ToArray())
                {
                    if (!Send(client, bytes))
                        clients.Remove(client);
                }
            }
        }

        void AcceptClients()
        {
            TcpListener current = listener;
            try
            {
                while (true)
                {
                    TcpClient client = current.AcceptTcpClient();
                    client.NoDelay = true;
                    NetworkStream stream = client.GetStream();
                    lock (clients)
                        clients.Add(stream);
                    Thread thread = new Thread(() => Serve(stream));
                    thread.Name = "ServerTransceiver client thread";
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception e)
            {
                // The listener was stopped.
                tracer.Trace("ServerTransceiver accept loop ended: {0}", e.Message);
            }
        }

        /// <summary>Reads one request after another from a client until it disconnects.</summary>
        void Serve(NetworkStream stream)
        {
            try
            {
                byte[] packetBytes;
                while ((packetBytes = ReadPacketBytes(stream)) != null)
                {
                    Packet request = null;
                    try
                    {
                        request = new Packet(packetBytes);
                    }
                    catch (ArgumentException e)
                    {
                        tracer.Trace("ServerTransceiver received an invalid packet: {0}", e.Message);
                    }

                    Packet response;
                    if (!CommandProcessor.ProcessPacket(request, out response))
                    {
                        // A "stop" request stops the server.
                        Stop();
                        return;
                    }
                    if (response != null)
                        Send(stream, response.GetBytes());
                }
            }
            catch (Exception e)
            {
                tracer.Trace("ServerTransceiver client connection ended: {0}", e.Message);
            }
            lock (clients)
                clients.Remove(stream);
            stream.Close();
        }

        /// <summary>One whole packet (its length field included), or null once the client is gone.</summary>
        static byte[] ReadPacketBytes(NetworkStream stream)
        {
            byte[] header = new byte[4];
            if (!ReadExactly(stream, header, 0, 4))
                return null;

            int length = BitConverter.ToInt32(header, 0);
            if (length < 0)
                throw new IOException("Negative packet length");

            byte[] bytes = new byte[length + 4];
            Array.Copy(header, bytes, 4);
            return ReadExactly(stream, bytes, 4, length) ? bytes : null;
        }

        static bool ReadExactly(NetworkStream stream, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int read = stream.Read(buffer, offset, count);
                if (read <= 0)
                    return false;
                offset += read;
                count -= read;
            }
            return true;
        }

        static bool Send(NetworkStream stream, byte[] bytes)
        {
            try
            {
                // Responses and broadcasts share the stream, so whole packets are written under its lock.
                lock (stream)
                    stream.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
