/*
 * Converts an IPv4 interface configuration (address, mask, gateway, two name servers and a domain
 * name) to and from a byte image. Five 32-bit values sit back to back at offsets 0, 4, 8, 12 and
 * 16 in machine byte order through BitConverter. The domain name follows in whatever form
 * ArrayHelper.StringToArray produces. Decode reads the same fields in the same order and lets
 * ArrayHelper.StringFromArray parse the name from offset 20. The addresses stay plain uint values;
 * nothing here converts them to or from dotted text.
 */
using System;
using System.Text;

using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    public class TCPInterfaceConfigObject
    {
        private byte[] rawData;
        private uint iPAddress;
        private uint networkMask;
        private uint gatewayAddress;
        private uint primaryNameServer;
        private uint secondaryNameServer;
        private string domainName;

        public byte[] RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public uint IPAddress
        {
            set { iPAddress = value; }
            get { return iPAddress; }
        }

        public uint NetworkMask
        {
            set { networkMask = value; }
            get { return networkMask; }
        }

        public uint GatewayAddress
        {
            set { gatewayAddress = value; }
            get { return gatewayAddress; }
        }

        public uint PrimaryNameServer
        {
            set { primaryNameServer = value; }
            get { return primaryNameServer; }
        }

        public uint SecondaryNameServer
        {
            set { secondaryNameServer = value; }
            get { return secondaryNameServer; }
        }

        public string DomainName
        {
            set { domainName = value; }
            get { return domainName; }
        }

        public TCPInterfaceConfigObject()
        {
            iPAddress = 0;
            networkMask = 0;
            gatewayAddress = 0;
            primaryNameServer = 0;
            secondaryNameServer = 0;
            domainName = "";
        }

        public void Encode()
        {
            int offset = 0;
            byte[] domainNameArray = ArrayHelper.StringToArray(domainName);
            // Twenty bytes of fixed fields plus the encoded name, so the image has no slack and
            // the name runs to its end.
            int bufferSize = 20 + domainNameArray.Length;
            byte[] tempBuffer = new byte[bufferSize];

            Buffer.BlockCopy(BitConverter.GetBytes(iPAddress), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            Buffer.BlockCopy(BitConverter.GetBytes(networkMask), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            Buffer.BlockCopy(BitConverter.GetBytes(gatewayAddress), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            Buffer.BlockCopy(BitConverter.GetBytes(primaryNameServer), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            Buffer.BlockCopy(BitConverter.GetBytes(secondaryNameServer), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            Buffer.BlockCopy(domainNameArray, 0, tempBuffer, offset, domainNameArray.Length);
            offset = offset + domainNameArray.Length;

            rawData = tempBuffer;
        }

        public bool Decode()
        {
            // Twenty fixed bytes plus two more is the least accepted; a shorter image is rejected
            // before any field changes.
            if (rawData.Length < 22) return false;

            int offset = 0;

            // On a little-endian machine, an address held as 0xC0A8000A sits here as bytes 0A 00
            // A8 C0, the order Encode wrote.
            iPAddress = BitConverter.ToUInt32(rawData, offset);
            offset = offset + 4;
            networkMask = BitConverter.ToUInt32(rawData, offset);
            offset = offset + 4;
            gatewayAddress = BitConverter.ToUInt32(rawData, offset);
            offset = offset + 4;
            primaryNameServer = BitConverter.ToUInt32(rawData, offset);
            offset = offset + 4;
            secondaryNameServer = BitConverter.ToUInt32(rawData, offset);
            offset = offset + 4;
            // offset is passed by reference, but its advanced value is not kept once this method
            // returns, so a caller that needs the end of the name must work it out itself.
            domainName = ArrayHelper.StringFromArray(rawData, ref offset);

            return true;
        }
    }
}
