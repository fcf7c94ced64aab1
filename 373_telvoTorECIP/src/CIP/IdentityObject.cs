using System;
using System.Text;
using telvoTor.Utility;

namespace telvoTor.ECIP.CIP
{
    public class IdentityObject
    {
        private byte[] rawData;
        private ushort vendorID;
        private ushort deviceType;
        private ushort productCode;
        private byte majorRev;
        private byte minorRev;
        private IdentityObjectStatus status;
        private uint serialNumber;
        private string productName;
        private IdentityObject.IdentityState state;

        public byte[] RawData
        {
            get
            {
                return this.rawData;
            }
            set
            {
                this.rawData = value;
            }
        }

        public ushort VendorID
        {
            get
            {
                return this.vendorID;
            }
            set
            {
                this.vendorID = value;
            }
        }

        public ushort DeviceType
        {
            get
            {
                return this.deviceType;
            }
            set
            {
                this.deviceType = value;
            }
        }

        public ushort ProductCode
        {
            get
            {
                return this.productCode;
            }
            set
            {
                this.productCode = value;
            }
        }

        public byte MajorRev
        {
            get
            {
                return this.majorRev;
            }
            set
            {
                this.majorRev = value;
            }
        }

        public byte MinorRev
        {
            get
            {
                return this.minorRev;
            }
            set
            {
                this.minorRev = value;
            }
        }

        public string Revision
        {
            get
            {
                return this.majorRev.ToString() + "." + this.minorRev.ToString().PadLeft(3, '0');
            }
        }

        public IdentityObjectStatus Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        public uint SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
            set
            {
                this.serialNumber = value;
            }
        }

        public string ProductName
        {
            get
            {
                return this.productName;
            }
            set
            {
                this.productName = value;
            }
        }

        public IdentityObject.IdentityState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        public IdentityObject()
        {
            this.vendorID = (ushort)0;
            this.deviceType = (ushort)0;
            this.productCode = (ushort)0;
            this.majorRev = (byte)0;
            this.minorRev = (byte)0;
            this.status = new IdentityObjectStatus();
            this.serialNumber = 0U;
            this.productName = "";
        }

        /// <summary>
        /// Encodes to the fixed 15-byte header first, then appends the name bytes and one state
        /// byte. An 8-character name gives 15 + 8 + 1 = 24 bytes.
        /// </summary>
        public void Encode()
        {
            int startIndex1 = 0;
            int length = 15;
            byte[] dest = new byte[length];
            Buffer.BlockCopy(BitConverter.GetBytes(this.vendorID), 0, dest, startIndex1, 2);
            int startIndex2 = startIndex1 + 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.deviceType), 0, dest, startIndex2, 2);
            int startIndex3 = startIndex2 + 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.productCode), 0, dest, startIndex3, 2);
            int startIndex4 = startIndex3 + 2;
            // Only the low byte of the widened value is copied. On a little-endian machine, the
            // one the BitConverter layout here assumes, that byte is the revision itself.
            Buffer.BlockCopy(BitConverter.GetBytes((short)this.majorRev), 0, dest, startIndex4, 1);
            int startIndex5 = startIndex4 + 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)this.minorRev), 0, dest, startIndex5, 1);
            int startIndex6 = startIndex5 + 1;
            // The status bits are rebuilt from the flag fields, so the flags must be set before
            // encoding; a StatusValue set directly is overwritten.
            this.status.Encode();
            Buffer.BlockCopy(BitConverter.GetBytes(this.status.StatusValue), 0, dest, startIndex6, 2);
            int startIndex7 = startIndex6 + 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.serialNumber), 0, dest, startIndex7, 4);
            int startIndex8 = startIndex7 + 4;
            byte[] bytes = Encoding.ASCII.GetBytes(this.productName);
            // The length byte sits at offset 14, the last byte of the fixed header. The (byte)
            // cast keeps only the low 8 bits, so a name over 255 characters writes a wrong length.
            dest[startIndex8] = (byte)bytes.Length;
            ArrayHelper.AppendToArray(ref dest, bytes);
            ArrayHelper.AppendToArray(ref dest, (byte)this.state);
            this.rawData = dest;
        }

        /// <summary>
        /// Reads RawData laid out as Encode writes it. Returns false when the fixed header or the
        /// name is cut short; a missing state byte is allowed and leaves State unchanged.
        /// </summary>
        public bool Decode()
        {
            // 15 bytes cover every fixed field up to and including the name length byte at offset
            // 14.
            if ((int)this.rawData.Length < 15)
            {
                return false;
            }

            int offset1 = 0;
            this.vendorID = BitConverter.ToUInt16(this.rawData, offset1);
            int offset2 = offset1 + 2;
            this.deviceType = BitConverter.ToUInt16(this.rawData, offset2);
            int offset3 = offset2 + 2;
            this.productCode = BitConverter.ToUInt16(this.rawData, offset3);
            int num1 = offset3 + 2;
            this.majorRev = this.rawData[num1];
            int num2 = num1 + 1;
            this.minorRev = this.rawData[num2];
            int num3 = num2 + 1;
            ushort statusValue = BitConverter.ToUInt16(this.rawData, num3);
            this.status = new IdentityObjectStatus();
            this.status.StatusValue = statusValue;
            this.status.Decode();
            int offset4 = num3 + 2;
            this.serialNumber = BitConverter.ToUInt32(this.rawData, offset4);
            int num4 = offset4 + 4;
            int num5 = (int)this.rawData[num4];
            int num6 = num4 + 1;
            // The length byte can point past the buffer, so the name span is checked before it is
            // read.
            if ((int)this.rawData.Length < num6 + num5)
            {
                return false;
            }

            this.productName = Encoding.ASCII.GetString(this.rawData, num6, num5);
            int num7 = num6 + num5;
            // The state byte is optional; when it is absent, State keeps whatever value it had
            // before.
            if ((int)this.rawData.Length > num7)
            {
                this.state = (IdentityObject.IdentityState)this.rawData[num7];
            }

            return true;
        }

        /// <summary>
        /// Returns the little-endian bytes of one attribute by number, from 1 to 8. Any other
        /// number yields an empty array rather than an error.
        /// </summary>
        public byte[] EncodeAttribute(uint attributeID)
        {
            switch (attributeID)
            {
                case 1U:
                    byte[] numArray1 = new byte[2];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.vendorID), 0, (Array)numArray1, 0, 2);
                    return numArray1;
                case 2U:
                    byte[] numArray2 = new byte[2];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.deviceType), 0, (Array)numArray2, 0, 2);
                    return numArray2;
                case 3U:
                    byte[] numArray3 = new byte[2];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.productCode), 0, (Array)numArray3, 0, 2);
                    return numArray3;
                // The revision is two bytes, major then minor, as in the full encoding.
                case 4U:
                    byte[] numArray4 = new byte[2];
                    numArray4[0] = this.majorRev;
                    numArray4[1] = this.minorRev;
                    return numArray4;
                case 5U:
                    byte[] numArray5 = new byte[2];
                    this.status.Encode();
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.status.StatusValue), 0, (Array)numArray5, 0, 2);
                    return numArray5;
                case 6U:
                    byte[] numArray6 = new byte[4];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.serialNumber), 0, (Array)numArray6, 0, 4);
                    return numArray6;
                case 7U:
                    // Here the name is built by ArrayHelper.ShortStringToArray, not inline as in
                    // Encode.
                    byte[] numArray7 = ArrayHelper.ShortStringToArray(this.productName);
                    return numArray7;
                case 8U:
                    byte[] numArray8 = new byte[1];
                    numArray8[0] = (byte)this.state;
                    return numArray8;
                default:
                    return new byte[0];
            }
        }

        public override string ToString()
        {
            string str1 = "";
            string str2 = str1 + "VendorID : 0x" + this.vendorID.ToString("X").PadLeft(4, '0') + "\n";
            string str3 = str2 + "DeviceType : 0x" + this.deviceType.ToString("X").PadLeft(4, '0') + "\n";
            string str4 = str3 + "ProductCode : 0x" + this.productCode.ToString("X").PadLeft(4, '0') + "\n";
            string str5 = str4 + "Revision : " + this.majorRev.ToString() + "." + this.minorRev.ToString().PadLeft(3, '0') + "\n";
            string str6 = str5 + "Status :  (0x" + this.status.StatusValue.ToString("X").PadLeft(4, '0') + ") \n";
            string str7 = str6 + this.status.ToString() + "\n";
            // The serial is shown as 8 hex digits split into two groups of four, so 0x1234ABCD
            // prints as 1234-ABCD.
            string str8 = this.serialNumber.ToString("X").PadLeft(8, '0');
            string str9 = str7 + "SerialNumber :  " + str8.Substring(0, 4) + "-" + str8.Substring(4, 4) + "\n";
            string str10 = str9 + "ProductName : " + this.productName + "\n";
            return str10 + "State : " + this.state.ToString() + "\n";
        }

        public enum IdentityState : byte
        {
            Nonexistent = 0,
            DeviceSelfTesting = 1,
            Standby = 2,
            Operational = 3,
            MajorRecoverableFault = 4,
            MajorUnrecoverableFault = 5,
        }
    }
}
