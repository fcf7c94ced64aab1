using System;
using System.IO;
using System.Net;
using EtherNetIPDeviceStandIn;
using telvoTor.ECIP;
using telvoTor.ECIP.CIP;
using telvoTor.Utility;
using Xunit;

namespace CommModule.Tests
{
    /// <summary>The EtherNet/IP library against the device stand-in on a loopback address.</summary>
    public class DeviceTests : IDisposable
    {
        private const string Address = "127.0.0.73";
        private readonly EtherNetIPDevice device;

        public DeviceTests()
        {
            string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceTable.xml");
            device = new EtherNetIPDevice(IPAddress.Parse(Address), AttributeTable.Load(table));
            device.Start();
        }

        public void Dispose()
        {
            device.Stop();
        }

        // Register a session, read the identity, read and write an attribute; a service the
        // device refuses comes back with its general status.
        [Fact]
        public void SessionIdentityAttributesAndRefusedService()
        {
            var target = new Target { FullPath = Address };
            Assert.True(target.Connect());
            var status = CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            Assert.True(target.GetIdentity(ref status));
            Assert.Equal("Comm Module Stand-in", target.Identity.ProductName);
            Assert.Equal(0x00C0FFEEu, target.Identity.SerialNumber);

            byte[] data = new byte[0];
            Assert.True(target.SetAttributeSingle(0xF5, 1, 6, ArrayHelper.StringToArray("module-7"), ref status));
            Assert.True(target.GetAttributeSingle(0xF5, 1, 6, ref data, ref status));
            int offset = 0;
            Assert.Equal("module-7", ArrayHelper.StringFromArray(data, ref offset));

            Assert.False(target.CustomExchange((byte)CIPServiceCodes.Reset, 1, 1, new byte[0], ref data, ref status));
            Assert.Equal(CIPGeneralStatusCodes.ServiceNotSupported, status);
            target.Disconnect();
        }

        // A read-only attribute refuses a write, and an attribute the object lacks is reported as
        // such; the status reaches the caller in both cases.
        [Fact]
        public void RefusedWritesAndMissingAttributesReportTheirStatus()
        {
            var target = new Target { FullPath = Address };
            Assert.True(target.Connect());
            var status = CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            Assert.False(target.SetAttributeSingle(0x01, 1, 7, ArrayHelper.ShortStringToArray("x"), ref status));
            Assert.Equal(CIPGeneralStatusCodes.AttributeNotSettable, status);
            byte[] data = new byte[0];
            Assert.False(target.GetAttributeSingle(0x01, 1, 99, ref data, ref status));
            Assert.Equal(CIPGeneralStatusCodes.AttributeNotSupported, status);
            target.Disconnect();
        }

        // CIP strings keep their length word and even padding, so one written after another is
        // read back in place.
        [Fact]
        public void CipStringsRoundTripWithPadding()
        {
            byte[] both = ArrayHelper.StringToArray("abc");
            Assert.Equal(6, both.Length);
            ArrayHelper.AppendToArray(ref both, ArrayHelper.StringToArray("de"));
            int offset = 0;
            Assert.Equal("abc", ArrayHelper.StringFromArray(both, ref offset));
            Assert.Equal("de", ArrayHelper.StringFromArray(both, ref offset));
            Assert.Equal(both.Length, offset);
        }
    }
}
