using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This class represents a CIP product identifier.  As defined in CIP specifications-Volume 1 Identify.
    /// </summary>
    /// <remarks>
    /// Possibly support discovery of other devices that expose the identify class.
    /// </remarks>
    public class CIPProductID
    {
        public const UInt16 VendorID_AB = 0x0001; //AB Vendor ID

        public const UInt16 DeviceTye_PLC = 0x000e;
        public const UInt16 DeviceTye_UNKNOWN = 0x00FF;

        /// <summary>
        /// Flag values, so several mismatches are combined with bitwise OR; Invalid means an input
        /// was null.
        /// </summary>
        public enum DeviceCompatibilityCode : uint
        {
            OK = 0x00,
            Revision = 0x01,
            VendorID = 0x02,
            ProductType = 0x04,
            ProductCode = 0x08,
            /// <summary>
            /// A difference in the minor revision alone. GetConnectionCompatibilityCode compares
            /// major revisions only and does not set it.
            /// </summary>
            MinorRev = 0x10,
            Invalid = 0x80000000
        }

        public static CIPProductID ABPLCProductID(string productName, UInt16 productCode, MajorMinorRevision revision)
        {
            return new CIPProductID(VendorID_AB, DeviceTye_PLC, productCode, revision, productName);
        }

        public CIPProductID(UInt16 vendorID, UInt16 deviceType, UInt16 productCode, MajorMinorRevision revision, string productName)
        {
            this.VendorID = vendorID;
            this.DeviceType = deviceType;
            this.ProductCode = productCode;
            this.Revision = revision;
            this.Name = productName;
        }

        public UInt16 VendorID { get; private set; }

        public UInt16 DeviceType { get; private set; }

        public UInt16 ProductCode { get; private set; }

        public MajorMinorRevision Revision { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Is this a product with the AB vendor ID and a DeviceType of PLC
        /// </summary>
        public bool IsABPLCProductID
        {
            get
            {
                return (this.VendorID == VendorID_AB && this.DeviceType == DeviceTye_PLC);
            }
        }


        /// <summary>
        /// Compares this device to another and checks the matching major revision, product code, device type, and vendor id
        /// </summary>
        public bool IsCompatibleWithMajorRevision(CIPProductID target)
        {
            // A null target always gives false.
            bool compatible = false;

            if (target != null)
            {

                compatible = (this.Revision.MajorRev == target.Revision.MajorRev) &&
                  (this.ProductCode == target.ProductCode)&&
                  (this.DeviceType == target.DeviceType)&&
                  (this.VendorID == target.VendorID);
            }

            return compatible;
        }


        /// <summary>
        /// Does a hard compare of identity used generall on connected clases
        /// </summary>
        public static DeviceCompatibilityCode GetConnectionCompatibilityCode(CIPProductID online, CIPProductID config)
        {
            DeviceCompatibilityCode code = DeviceCompatibilityCode.OK;

            // Either argument being null gives Invalid alone, never combined with other flags.
            if ((online != null) && (config != null))
            {
                // An online major revision newer than the configured one is accepted; only an
                // older one is flagged.
                if (online.Revision.MajorRev < config.Revision.MajorRev)
                {
                    code |= DeviceCompatibilityCode.Revision;
                }
                if (online.ProductCode != config.ProductCode)
                {
                    code |= DeviceCompatibilityCode.ProductCode;
                }
                if (online.DeviceType != config.DeviceType)
                {
                    code |= DeviceCompatibilityCode.ProductType;
                }
                if (online.VendorID != config.VendorID)
                {
                    code |= DeviceCompatibilityCode.VendorID;
                }
            }
            else
            {
                code = DeviceCompatibilityCode.Invalid;
            }

            return code;
        }

        public override string ToString()
        {
            // X2 is a minimum width; a 0x000e device type prints as "0E".
            return string.Format("vendor={0:X2} dev_type={1:X2} product={2:X2} rev={3} [{4}]",
              this.VendorID, this.DeviceType, this.ProductCode, this.Revision.ToString(), this.Name ?? string.Empty);
        }

        public string UniqueKey
        {
            get
            {
                return DeviceConfigurationServiceInterface.CIPStandard.GenerateDeviceKey(this.VendorID, this.DeviceType, this.ProductCode, this.Revision.MajorRev);
            }
        }

        public string DisplayName
        {
            get
            {
                return this.Name;
            }
        }

        public string DisplayNameWithVersion
        {
            get
            {
                return String.Format("{0} [{1}]", this.Name, this.Revision.FWOSRevisionString);
            }
        }

        #region Equals Support

        /// <summary>
        /// The minor revision is ignored, so 2.001 and 2.005 of the same product are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;

            CIPProductID id = obj as CIPProductID;
            if (id != null)
            {
                result = ((this.ProductCode == id.ProductCode) &&
                  (this.DeviceType == id.DeviceType) &&
                  (this.VendorID == id.VendorID) &&
                  (this.Revision.MajorRev == id.Revision.MajorRev));
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Only fields that Equals uses go into the hash, which keeps equal IDs in the same
            // hash bucket.
            return (int)this.Revision.MajorRev ^
                  (this.ProductCode << 7) ^
                  (this.DeviceType << 17) ^
                  (this.VendorID << 23);
        }

        #endregion
    }

    /// <summary>
    /// This class represents the CIP product instance identifier.
    /// As defined in CIP specifications-Volume 1 Identify.
    /// The ProductID along with the serial number uniquely identify a produce instance into
    /// the world.
    /// </summary>
    public class CIPProductInstanceID : CIPProductID
    {
        /// <summary>
        /// Copies the identity out of cipKey; a null cipKey throws.
        /// </summary>
        public CIPProductInstanceID(uint serial, CIPProductID cipKey, String userAssignedName)
            : base(cipKey.VendorID, cipKey.DeviceType, cipKey.ProductCode, cipKey.Revision, cipKey.Name)
        {
            this.SerialNumber = serial;
            this.UserAssignedName = userAssignedName;
        }

        public uint SerialNumber { get; private set; }
        public String UserAssignedName { get; set; }

        public override string ToString()
        {
            String ts = string.Format("{0} serial_no={1:D} [{2}]", base.ToString(), this.SerialNumber, this.UserAssignedName ?? String.Empty);
            return ts;
        }

        #region Equals Support

        public override bool Equals(object obj)
        {
            bool result = false;

            CIPProductInstanceID id = obj as CIPProductInstanceID;
            if (id != null)
            {
                // Instance equality uses only the serial number and vendor, and ignores product
                // code and revision.
                result = (this.SerialNumber == id.SerialNumber) && (this.VendorID==id.VendorID);
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Follows the instance Equals rule: serial number and vendor only.
            return (int)this.SerialNumber ^
                      (this.VendorID << 23);
        }

        #endregion
    }

    /// <summary>
    /// This class represents the CIP type identifier used to later instantiate a CIP object  
    /// </summary>
    /// <remarks>
    /// Possibly this can also include a selector or discovery tie ins
    /// </remarks>
    public class CIPTypeInfo
    {
        /// <summary>
        /// Create a new instance
        /// </summary>
        public CIPTypeInfo(UInt16 classCode, UInt16 instance)
        {
            this.ClassCode = classCode;
            this.Instance = instance;
        }

        /// <summary>
        /// Fetch the class code
        /// </summary>
        public UInt16 ClassCode { get; set; }

        /// <summary>
        /// Fetch the instance
        /// </summary>
        public UInt16 Instance { get; set; }

        #region Equals Support

        public override bool Equals(object obj)
        {
            bool result = false;

            CIPTypeInfo id = obj as CIPTypeInfo;
            if (id != null)
            {
                result = ((this.ClassCode == id.ClassCode) &&
                          (this.Instance == id.Instance));
            }

            return result;
        }

        public override int GetHashCode()
        {
            return (int)this.Instance ^
              (this.ClassCode << 16);
        }

        #endregion
    }
}
