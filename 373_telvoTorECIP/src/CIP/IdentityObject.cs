/*
 * Converts device identity fields to and from one byte layout. Encode packs vendor, device type,
 * product code, revision, status word, serial number, a length-prefixed ASCII name and a state
 * byte into RawData, and Decode reads the same layout back. Both directions hand the status word
 * to IdentityObjectStatus, whose Encode and Decode turn its flags into and out of the 16-bit
 * value. EncodeAttribute returns the bytes of one field chosen by number, and ToString and
 * Revision format the fields for display. Multi-byte values go through BitConverter, so they
 * follow the host's byte order.
 */
using System;
using System.Text;
using telvoTor.Utility;

namespace telvoTor.ECIP.CIP
{
    public class IdentityObject
    {
        /// <summary>
        /// Encode fills this field and Decode reads it, so it must be set before Decode is called.
        /// </summary>
        private byte[] rawData;
        private ushort vendorID;
        private ushort deviceType;
        private ushort productCode;
        private byte majorRev;
        private byte minorRev;
        /// <summary>
        /// Holds the flags behind the 16-bit status word; this object rebuilds the word's
        /// StatusValue from these flags each time it encodes.
        /// </summary>
        private IdentityObjectStatus status;
        private uint serialNumber;
        private string productName;
        /// <summary>
        /// The optional trailing byte; Decode leaves it unchanged when the input ends right after
        /// the name.
        /// </summary>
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

        /// <summary>
        /// The minor revision is zero-padded to three digits, so major 2 and minor 5 give "2.005",
        /// and minor 123 gives "2.123".
        /// </summary>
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

        /// <summary>
        /// Starts with all numbers at zero, an empty name and a default status, so Encode right
        /// after construction yields the 15 fixed bytes with a zero name length, followed by the
        /// state byte.
        /// </summary>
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
        /// Builds RawData as a 15-byte fixed part followed by the name and the state byte. The
        /// fixed part is bytes 0-1 vendor, 2-3 device type, 4-5 product code, 6 major, 7 minor, 8-9
        /// status, 10-13 serial and 14 name length. Decode reads this same layout, so any change
        /// must be made in both.
        /// </summary>
        public void Encode()
        {
            int vendorIDOffset = 0;
            int length = 15;
            byte[] dest = new byte[length];
            Buffer.BlockCopy(BitConverter.GetBytes(this.vendorID), 0, dest, vendorIDOffset, 2);
            int deviceTypeOffset = vendorIDOffset + 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.deviceType), 0, dest, deviceTypeOffset, 2);
            int productCodeOffset = deviceTypeOffset + 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.productCode), 0, dest, productCodeOffset, 2);
            int majorRevOffset = productCodeOffset + 2;
            // GetBytes on the widened short yields two bytes and only the first is copied, which
            // is the value itself on a little-endian host.
            Buffer.BlockCopy(BitConverter.GetBytes((short)this.majorRev), 0, dest, majorRevOffset, 1);
            int minorRevOffset = majorRevOffset + 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)this.minorRev), 0, dest, minorRevOffset, 1);
            int statusOffset = minorRevOffset + 1;
            // Rebuilds StatusValue from the status flags first, so a StatusValue assigned directly
            // on the status object is replaced here.
            this.status.Encode();
            Buffer.BlockCopy(BitConverter.GetBytes(this.status.StatusValue), 0, dest, statusOffset, 2);
            int serialNumberOffset = statusOffset + 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.serialNumber), 0, dest, serialNumberOffset, 4);
            int nameLengthOffset = serialNumberOffset + 4;
            // Characters outside ASCII become '?' and each character takes one byte, so the length
            // byte equals the character count. A name over 255 bytes wraps the length byte modulo
            // 256.
            byte[] bytes = Encoding.ASCII.GetBytes(this.productName);
            dest[nameLengthOffset] = (byte)bytes.Length;
            // Decode reads the name from offset 15 and the state byte right after it, so these two
            // appends must keep this order.
            ArrayHelper.AppendToArray(ref dest, bytes);
            ArrayHelper.AppendToArray(ref dest, (byte)this.state);
            this.rawData = dest;
        }

        /// <summary>
        /// Parses RawData in the layout Encode writes. It returns false if the buffer is shorter
        /// than the 15 fixed bytes, or shorter than the name its length byte announces. Fields read
        /// before a false return keep their new values, so the object can be left partly updated.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < 15)
            {
                return false;
            }

            int vendorIDOffset = 0;
            this.vendorID = BitConverter.ToUInt16(this.rawData, vendorIDOffset);
            int deviceTypeOffset = vendorIDOffset + 2;
            this.deviceType = BitConverter.ToUInt16(this.rawData, deviceTypeOffset);
            int productCodeOffset = deviceTypeOffset + 2;
            this.productCode = BitConverter.ToUInt16(this.rawData, productCodeOffset);
            int majorRevOffset = productCodeOffset + 2;
            this.majorRev = this.rawData[majorRevOffset];
            int minorRevOffset = majorRevOffset + 1;
            this.minorRev = this.rawData[minorRevOffset];
            int statusOffset = minorRevOffset + 1;
            ushort statusValue = BitConverter.ToUInt16(this.rawData, statusOffset);
            // A new status object takes the raw word and splits it into flags, replacing the
            // earlier status instance.
            this.status = new IdentityObjectStatus();
            this.status.StatusValue = statusValue;
            this.status.Decode();
            int serialNumberOffset = statusOffset + 2;
            this.serialNumber = BitConverter.ToUInt32(this.rawData, serialNumberOffset);
            int nameLengthOffset = serialNumberOffset + 4;
            int nameLength = (int)this.rawData[nameLengthOffset];
            int nameOffset = nameLengthOffset + 1;
            // For example, a name length of 10 needs at least 25 bytes (15 fixed plus 10 for the
            // name), so a 24-byte buffer fails here.
            if (this.rawData.Length < nameOffset + nameLength)
            {
                return false;
            }

            this.productName = Encoding.ASCII.GetString(this.rawData, nameOffset, nameLength);
            int stateOffset = nameOffset + nameLength;
            // The state byte is optional: with exactly 25 bytes in the example above, the earlier
            // state is kept.
            if (this.rawData.Length > stateOffset)
            {
                this.state = (IdentityObject.IdentityState)this.rawData[stateOffset];
            }

            return true;
        }

        /// <summary>
        /// Returns the bytes of one field by attribute number: 1 vendor, 2 device type, 3 product
        /// code, 4 major then minor revision, 5 status word, 6 serial number, 7 product name, 8
        /// state. Any other number yields an empty array instead of an error.
        /// </summary>
        public byte[] EncodeAttribute(uint attributeID)
        {
            switch (attributeID)
            {
                case 1U:
                    byte[] vendorIDBytes = new byte[2];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.vendorID), 0, (Array)vendorIDBytes, 0, 2);
                    return vendorIDBytes;
                case 2U:
                    byte[] deviceTypeBytes = new byte[2];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.deviceType), 0, (Array)deviceTypeBytes, 0, 2);
                    return deviceTypeBytes;
                case 3U:
                    byte[] productCodeBytes = new byte[2];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.productCode), 0, (Array)productCodeBytes, 0, 2);
                    return productCodeBytes;
                case 4U:
                    byte[] revisionBytes = new byte[2];
                    revisionBytes[0] = this.majorRev;
                    revisionBytes[1] = this.minorRev;
                    return revisionBytes;
                case 5U:
                    byte[] statusBytes = new byte[2];
                    // As in Encode, the status word is rebuilt from the flags before it is copied.
                    this.status.Encode();
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.status.StatusValue), 0, (Array)statusBytes, 0, 2);
                    return statusBytes;
                case 6U:
                    byte[] serialNumberBytes = new byte[4];
                    Buffer.BlockCopy((Array)BitConverter.GetBytes(this.serialNumber), 0, (Array)serialNumberBytes, 0, 4);
                    return serialNumberBytes;
                case 7U:
                    return ArrayHelper.ShortStringToArray(this.productName);
                case 8U:
                    byte[] stateBytes = new byte[1];
                    stateBytes[0] = (byte)this.state;
                    return stateBytes;
                default:
                    return new byte[0];
            }
        }

        /// <summary>
        /// Writes one field per line, with hex fields zero-padded to their width and the status
        /// flag block from IdentityObjectStatus placed under the status word.
        /// </summary>
        public override string ToString()
        {
            string withVendorID = "VendorID : 0x" + this.vendorID.ToString("X").PadLeft(4, '0') + "\n";
            string withDeviceType = withVendorID + "DeviceType : 0x" + this.deviceType.ToString("X").PadLeft(4, '0') + "\n";
            string withProductCode = withDeviceType + "ProductCode : 0x" + this.productCode.ToString("X").PadLeft(4, '0') + "\n";
            string withRevision = withProductCode + "Revision : " + this.majorRev.ToString() + "." + this.minorRev.ToString().PadLeft(3, '0') + "\n";
            string withStatusValue = withRevision + "Status :  (0x" + this.status.StatusValue.ToString("X").PadLeft(4, '0') + ") \n";
            string withStatus = withStatusValue + this.status.ToString() + "\n";
            string serialHex = this.serialNumber.ToString("X").PadLeft(8, '0');
            // Padding to eight hex digits keeps both Substring calls in range; serial 0x1234ABCD
            // prints as 1234-ABCD and 0xFF prints as 0000-00FF.
            string withSerialNumber = withStatus + "SerialNumber :  " + serialHex.Substring(0, 4) + "-" + serialHex.Substring(4, 4) + "\n";
            return withSerialNumber + "ProductName : " + this.productName + "\n" + "State : " + this.state.ToString() + "\n";
        }

        /// <summary>
        /// Stored as one byte. Encode and EncodeAttribute write it with a byte cast and Decode
        /// casts the byte back, so values without a name pass through unchanged.
        /// </summary>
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
