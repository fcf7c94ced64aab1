/*
 * Models a 16-byte IPv4 socket address made of family, port, four address bytes and eight filler
 * bytes, and converts it to and from RawData. Family and port are written and read in network byte
 * order through the IPAddress helpers, while the address and filler bytes are copied as they are.
 * Setting AddressString parses dotted text straight into the address bytes. Decode goes the other
 * way and rebuilds AddressString from the bytes, so the two agree after either of these paths.
 */
using System;
using System.Text;

using System.Net;

namespace telvoTor.ECIP.EtherNetIP
{
    public class SocketAddress
    {
        private byte[] rawData;
        private short family;       //INT, 16 bits = sin_family, intended to be AF_INET
        private ushort port;	    //UINT, 16 bits = sin_port, 0 - 2^16-1, (decimal) 44818 is EtherNet/IP TCP port
        private byte[] address;     //UINT, 32 bits = sin_addr
        private byte[] zero;        //8 bytes = sin_zero
        private string addressString;

        public byte[] RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public short Family
        {
            set { family = value; }
            get { return family; }
        }

        public ushort Port
        {
            set { port = value; }
            get { return port; }
        }

        public byte[] Address
        {
            set { address = value; }
            get { return address; }
        }

        public byte[] Zero
        {
            set { zero = value; }
            get { return zero; }
        }

        public string AddressString
        {
            // Parsing happens at once, so text that is not an IP address makes IPAddress.Parse
            // throw FormatException here rather than at Encode.
            set { addressString = value; ConvertIPStringToAddress(); }
            get { return addressString; }
        }

        public SocketAddress()
        {
            family = 0;
            port = 0;
            address = new byte[4];
            zero = new byte[8];
            addressString = "";
        }

        public void Encode()
        {
            int offset = 0;
            int bufferSize = 16;
            byte[] tempBuffer = new byte[bufferSize];

            // BitConverter writes in machine byte order, little-endian on the platforms .NET
            // Framework runs on, so family and port are converted to network order here.
            Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(family)), 0, tempBuffer, offset, 2);
            offset = offset + 2;
            // The port is reinterpreted bit for bit as a signed short so the swap helper accepts
            // it; 44818 (0xAF12) goes out as bytes AF 12.
            Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(unchecked((short)port))), 0, tempBuffer, offset, 2);
            offset = offset + 2;
            // address must hold at least 4 bytes and zero at least 8, or BlockCopy throws.
            Buffer.BlockCopy(address, 0, tempBuffer, offset, 4);
            offset = offset + 4;
            Buffer.BlockCopy(zero, 0, tempBuffer, offset, 8);
            offset = offset + 8;

            rawData = tempBuffer;
        }

        public bool Decode()
        {
            // A shorter image is rejected before any field changes.
            if (rawData.Length < 16) return false;

            int offset = 0;

            family = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(rawData, offset));
            offset = offset + 2;
            // Mirror of the encode step: bytes AF 12 read back as 44818.
            port = unchecked((ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(rawData, offset)));
            offset = offset + 2;
            address = new byte[4];
            Buffer.BlockCopy(rawData, offset, address, 0, 4);
            offset = offset + 4;
            Buffer.BlockCopy(rawData, offset, zero, 0, 8);
            offset = offset + 8;

            ConvertAddressToString();

            return true;
        }

        private void ConvertIPStringToAddress()
        {
            // Only the first four bytes of the parsed address are copied into a new array.
            IPAddress tempAddress = IPAddress.Parse(addressString);
            byte[] tempArray = tempAddress.GetAddressBytes();
            address = new byte[4];
            Buffer.BlockCopy(tempArray, 0, address, 0, 4);
        }

        private void ConvertAddressToString()
        {
            addressString = "";
            // Builds dotted decimal text, so bytes C0 A8 01 0A become 192.168.1.10.
            for (int i = 0; i < 4; i++)
            {
                addressString += address[i].ToString();
                if (i < 3) addressString += ".";
            }
        }
    }
}
