using System;
using System.Linq;
using System.Text;


namespace TELVEVIO.Protocol.CIP {
    /// <summary>
    /// Identity object of an Micro800 Controller
    /// </summary>
    public class Identity {
        /// <summary>
        /// Ctor
        /// </summary>
        public Identity() {
            serialnumber_ = new byte[4];
        }

        /// <summary>
        /// Ctor for Device Identity.
        /// </summary>
        /// <param name="data"></param>
        public Identity(byte[] data) {
            // Fields are decoded little-endian at fixed offsets from the Get Attribute All reply
            // of the Identity object.
            serialnumber_ = new byte[4];

            VendorID = BitConverter.ToUInt16(data, kIndexOffsetVendorID);
            DeviceType = BitConverter.ToUInt16(data, kIndexOffsetDeviceType);
            ProductCode = BitConverter.ToUInt16(data, kIndexOffsetProductCode);
            MajorRevision = data[kIndexOffsetMajorRevision];
            MinorRevision = data[kIndexOffsetMinorRevision];
            Status = BitConverter.ToInt16(data, kIndexOffsetStatus);
            serialnumber_[0] = data[kIndexOffsetSerialnumberOctet0];
            serialnumber_[1] = data[kIndexOffsetSerialnumberOctet1];
            serialnumber_[2] = data[kIndexOffsetSerialnumberOctet2];
            serialnumber_[3] = data[kIndexOffsetSerialnumberOctet3];

            // The name length byte is at offset 14, and the name starts at offset 15 (7 + 8).
            // Example: length 5 reads bytes 15 to 19.
            uint len = data[kIndexOffsetProductNameLength];
            productname_ = new byte[len];
            int index = 0;
            for (; index < len; ++index) {
                productname_[index] = data[7 + 8 + index];
            }

            // This result is never used.
            index += 15;
        }

        #region Attribute: Vendor ID

        #region Const Offset

        // Identity object
        // Class code           : 1
        // Get Attribute All    : 0x01

        // Response
        // Offset = 0x00        :   Vendor ID : 2 bytes
        // Offset = 0X02        :   Device Type : 2 bytes
        // Offset = 0X04        :   Product Code : 2 bytes
        // Offset = 0X06        :   Major Revision : 1 byte
        // Offset = 0X07        :   Minor Revision : 1 byte
        // Offset = 0X08        :   Status : 2 bytes
        // Offset = 0X0A        :   Serial number : 4bytes
        // Offset = 0X0E        :   PRODUCT NAME SIZE : 1 bytes

        private const int kIndexOffsetVendorID = 0x00;
        private const int kIndexOffsetDeviceType = 0x02;
        private const int kIndexOffsetProductCode = 0x04;
        private const int kIndexOffsetMajorRevision = 0x06;
        private const int kIndexOffsetMinorRevision = 0x07;
        private const int kIndexOffsetStatus = 0x08;
        private const int kIndexOffsetSerialnumberOctet0 = 0x0a;
        private const int kIndexOffsetSerialnumberOctet1 = 0x0b;
        private const int kIndexOffsetSerialnumberOctet2 = 0x0c;
        private const int kIndexOffsetSerialnumberOctet3 = 0x0d;
        private const int kIndexOffsetProductNameLength = 0x0E;
        #endregion

        public UInt16 VendorID { get; set; }
        #endregion

        #region Attribute Device Type
        /// <summary>
        /// Returns Micro800 device type
        /// </summary>
        public UInt16 DeviceType {
            get; set;
        }
        #endregion

        #region Attribute: Product Code
        /// <summary>
        /// Returns Micro800 product code
        /// </summary>
        public UInt16 ProductCode {
            get; set;
        }
        #endregion

        #region Attribute: Major Revision
        /// <summary>
        /// Returns Micro800 major firmware revision
        /// </summary>
        public byte MajorRevision { get; set; }
        #endregion

        #region Attribute: Minor Revision
        /// <summary>
        /// Returns Micro800 minor firmware revision
        /// </summary>
        public byte MinorRevision { get; set; }
        #endregion

        #region Attribute: Status
        public Int16 Status { get; set; }
        #endregion

        #region Attribute: Serial Number

        /// <summary>
        /// Returns Micro800 serial number
        /// </summary>
        public UInt32 Serialnumber_ {
            get {
                // The four serial octets are read as a little-endian integer.
                return (UInt32)System.BitConverter.ToInt32(serialnumber_, 0);
            }
        }
        private byte[] serialnumber_;
        #endregion

        #region Attribute: Product Name

        /// <summary>
        /// Returns the product name of the Micro800
        /// </summary>        
        public string ProductName {
            get {
                ASCIIEncoding encoding = new ASCIIEncoding();
                StringBuilder sbproduct = new StringBuilder();
                if (productname_ != null && productname_.Length > 0) {
                    int nIndex = productname_.Length;
                    // Trailing zero padding is trimmed before ASCII decoding.
                    while (nIndex > 0 && productname_[nIndex - 1] == 0)
                        nIndex--;

                    sbproduct.Append(encoding.GetString(productname_, 0, nIndex));
                }
                return sbproduct.ToString();
            }

        }
        private byte[] productname_;
        #endregion

        /// <summary>
        /// String overload
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            StringBuilder sb = new StringBuilder(128);
            // Example: vendor 0x0001, type 0x000E, code 0x0050, revision 2.3 gives
            // "0001000E0050,2.3".
            sb.AppendFormat("{0:X4}{1:X4}{2:X4},{3:D}.{4:D}", this.VendorID, this.DeviceType, this.ProductCode, this.MajorRevision, this.MinorRevision);

            return sb.ToString();
        }

    }

}
