/*
 * Parses a fixed-layout identity packet into vendor, device type, product code, revision, status,
 * serial number and a length-prefixed product name. FromPacket checks the length before it copies
 * anything, and returns null for a short or truncated packet. The multi-byte fields are read by
 * BitConverter in the machine's byte order.
 */
using System;
using System.Text;

namespace SELDALOR.PVC.vsx
{
    class Identity
    {
        private byte[] serialnumber_;
        private byte[] productname_;

        public Identity()
        {
            // The serial number is always four bytes, filled from packet bytes 10 to 13.
            this.serialnumber_ = new byte[4];
        }

        public static Identity FromPacket(byte[] data)
        {
            // minimum packet size. (productname_length = 0)
            int len = 15;

            if (data == null || data.Length < len) return null;

            // The name length is one byte (0 to 255), so a packet with a 5-byte name needs 15 + 5
            // = 20 bytes.
            ushort namelen = (ushort)data[14];

            len += namelen;
            // invalid.
            if (data.Length < len) return null;

            Identity identity = new Identity();

            identity.VendorID = BitConverter.ToUInt16(data, 0);
            identity.DeviceType = BitConverter.ToUInt16(data, 2);
            identity.ProductCode = BitConverter.ToUInt16(data, 4);

            identity.MajorRevision = data[6];
            identity.MinorRevision = data[7];

            identity.Status = BitConverter.ToInt16(data, 8);

            identity.serialnumber_[0] = data[10];
            identity.serialnumber_[1] = data[11];
            identity.serialnumber_[2] = data[12];
            identity.serialnumber_[3] = data[13];

            identity.productname_ = new byte[namelen];

            int i = 0;

            for (; i < namelen; i++)
            {
                identity.productname_[i] = data[15 + i];
            }

            return identity;
        }

        public ushort VendorID { get; set; }
        public ushort DeviceType { get; set; }
        public ushort ProductCode { get; set; }

        public byte MajorRevision { get; set; }
        public byte MinorRevision { get; set; }

        public UInt32 SerialNumber
        {
            get
            {
                // The signed read is cast to uint, so the bit pattern is kept.
                return (UInt32)BitConverter.ToInt32(serialnumber_, 0);
            }
        }

        public string ProductName
        {
            get
            {
                StringBuilder str = new StringBuilder();

                if (productname_ != null && productname_.Length > 0)
                {
                    // Trailing zero bytes are dropped, so the bytes "PV\0\0" give "PV".
                    int lastLen = productname_.Length;

                    while (lastLen > 0 && productname_[lastLen - 1] == 0) lastLen--;

                    ASCIIEncoding ascii = new ASCIIEncoding();
                    str.Append(ascii.GetString(productname_, 0, lastLen));
                }

                return str.ToString();
            }
        }

        public Int16 Status { get; set; }
    }
}
