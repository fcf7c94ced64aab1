using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using telvoTor.ECIP;
using telvoTor.ECIP.CIP;
using telvoTor.ECIP.EtherNetIP;
using Xunit;

namespace CommModule.Tests
{
    // The EtherNet/IP library (373): frames, routes and object images.
    public class EtherNetIPRegressionTests
    {
        // A register-session reply that arrives as header and body in two TCP segments is joined
        // before it is decoded, so the session is registered.
        [Fact]
        public void ReplyInTwoSegmentsRegistersTheSession()
        {
            var listener = new TcpListener(IPAddress.Parse("127.0.0.74"), 44818);
            listener.Start();
            var peer = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] request = new byte[28];
                    for (int read = 0; read < request.Length;)
                        read += stream.Read(request, read, request.Length - read);
                    BitConverter.GetBytes(0x1001u).CopyTo(request, 4);
                    stream.Write(request, 0, 24);
                    Thread.Sleep(200);
                    stream.Write(request, 24, 4);
                    Thread.Sleep(200);
                }
            }) { IsBackground = true };
            peer.Start();
            try
            {
                var target = new Target { FullPath = "127.0.0.74" };
                Assert.True(target.Connect());
                target.Disconnect();
            }
            finally
            {
                listener.Stop();
            }
        }

        // FullPath gives the address set afterwards with its route.
        [Fact]
        public void FullPathFollowsALaterAddress()
        {
            var target = new Target { FullPath = "10.0.0.5,1,0" };
            target.IPAddress = "10.0.0.6";
            Assert.Equal("10.0.0.6,1,0", target.FullPath);
        }

        // A port segment with an odd-length IP link address is padded, and the segment after it
        // is read from its own start.
        [Fact]
        public void SegmentAfterAPaddedLinkAddressIsDecoded()
        {
            EPath path = CIPDefinitions.GetPortEPath("2,192.168.1.1,1,3");
            int offset = 0;
            uint port = 0;
            byte[] link = new byte[0];

            Assert.True(path.DecodePortSegment(ref offset, ref port, ref link));
            Assert.Equal("192.168.1.1", Encoding.ASCII.GetString(link));
            Assert.True(path.DecodePortSegment(ref offset, ref port, ref link));
            Assert.Equal(new object[] { 1u, (byte)3 }, new object[] { port, link[0] });
        }

        // The host name after the configuration block is read back as written.
        [Fact]
        public void TcpInterfaceHostNameRoundTrip()
        {
            var written = new TCPInterfaceObject { HostName = "module7" };
            written.Configuration.DomainName = "plant.local";
            written.Encode();
            var read = new TCPInterfaceObject { RawData = written.RawData };

            Assert.True(read.Decode());
            Assert.Equal("module7", read.HostName);
        }
    }
}
