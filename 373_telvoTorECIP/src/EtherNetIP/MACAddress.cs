/*
 * Stores a six-byte hardware address, copies it out of a larger buffer at a given offset, and
 * formats it as colon-separated hex pairs, with the first three bytes also offered as a number.
 */
using System;

namespace telvoTor.ECIP.EtherNetIP
{
    public class MACAddress
    {
        private byte[] data;

        public byte[] Data
        {
            set { data = value; }
            get { return data; }
        }

        /// <summary>
        /// On a little-endian machine the first three bytes come out with byte 0 most significant:
        /// bytes 00 1B 2C give 0x001B2C.
        /// </summary>
        public uint VendorCode
        {
            get
            {
                if (data.Length < 6) return 0;
                else return BitConverter.ToUInt32(new byte[4] { data[2], data[1], data[0], 0 }, 0);
            }
        }

        public MACAddress()
        {
            data = new byte[6];
        }

        /// <summary>
        /// Returns false without touching data when the source is null or has fewer than six bytes
        /// from offset.
        /// </summary>
        public bool SetMACAddress(byte[] rawData, int offset)
        {
            if (rawData == null)
                return false;
            if (rawData.Length < offset + 6)
                return false;

            System.Buffer.BlockCopy(rawData, offset, data, 0, 6);

            return true;
        }

        public override string ToString()
        {
            return BuildMacString();
        }

        private string BuildMacString()
        {
            if (data == null)
                return "00:00:00:00:00:00";
            if (data.Length < 6)
                return "00:00:00:00:00:00";

            string tempString = "";
            for (int i = 0; i < 6; i++)
            {
                if (i > 0) tempString += ":";
                // Each byte becomes uppercase hex padded to two digits, so 0x0A shows as 0A.
                tempString += data[i].ToString("X").PadLeft(2, '0');
            }

            return tempString;
        }
    }
}
