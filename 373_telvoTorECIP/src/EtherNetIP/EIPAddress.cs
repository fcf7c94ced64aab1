/*
 * Holds an IPv4 address as four raw bytes; SetIPAddress fills them from a larger buffer and
 * ToString prints them in dotted decimal.
 */
using System;

namespace telvoTor.ECIP.EtherNetIP
{
    public class EIPAddress
    {
        private byte[] data;
        public byte[] Data { get { return this.data; } set { this.data = value; } }

        public EIPAddress()
        {
            this.data = new byte[4];
        }

        /// <summary>
        /// Copies four bytes starting at offset. It returns false for null input or when fewer than
        /// four bytes remain; for example, a 10-byte buffer accepts offsets up to 6.
        /// </summary>
        public bool SetIPAddress(byte[] rawData, int offset)
        {
            if (rawData == null)
                return false;
            int length = 4;
            int index = offset + length;
            if ((int)rawData.Length < index)
                return false;
            Buffer.BlockCopy((Array)rawData, offset, (Array)this.data, 0, 4);
            return true;
        }

        public override string ToString()
        {
            return this.CompileIPString();
        }

        private string CompileIPString()
        {
            if ((int)this.data.Length < 4)
                return "0.0.0.0";
            return this.data[0].ToString() + "." + (object)this.data[1] + "." + (object)this.data[2] + "." + (object)this.data[3];
        }

        /// <summary>
        /// Removes commas, dots and dashes, uses "0" for an empty result, keeps at most three
        /// characters, and turns numbers above 255 into "255". For example, " 1,024" becomes "1024"
        /// and then "102".
        /// </summary>
        private string CleanOctetString(string raw)
        {
            string obj = raw.Trim().Replace(",", "").Replace(".", "").Replace("-", "");
            if (obj == "" || obj == null)
                obj = "0";
            if (obj.Length > 3)
                obj = obj.Substring(0, 3);
            if (Convert.ToInt32(obj) > (int)byte.MaxValue)
                obj = "255";
            return obj;
        }
    }
}
