using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using System;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// CIP product related identification
    /// </summary>
    public class CIPProductID
    {
        #region Constants

        /// <summary>
        /// Vendor id
        /// </summary>
        public const ushort VendorID_AB = 0x01;

        /// <summary>
        /// PLC device type
        /// </summary>
        public const ushort DeviceTye_PLC = 0xe;

        /// <summary>
        /// Undefined product device type
        /// </summary>
        public const ushort DeviceTye_UNKNOWN = 0xff;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public CIPProductID(ushort vendorID, ushort deviceType, ushort productCode, MajorMinorRevision revision, string name)
        {
            // The revision object is stored by reference, not copied.
            VendorID = vendorID;
            DeviceType = deviceType;
            ProductCode = productCode;
            FirmwareRevision = revision;
            DeviceName = name;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Check conncetion compatibility between two products
        /// </summary>
        /// <param name="onlineIdentity">Identity object of the online device</param>
        /// <param name="offlineIdentity">Identity object of the offline device</param>
        public static DeviceCompatibilityCode GetConnectionCompatibilityCode(IConfigObject onlineIdentity, IConfigObject offlineIdentity)
        {
            // Each argument must be non-null, because GetProductID reads its Key directly.
            var devOnline = GetProductID(onlineIdentity);
            var devOffline = GetProductID(offlineIdentity);

            // The flags are combined with OR, so one result can report several mismatches, e.g.
            // Revision | ProductCode = 0x9.
            var resultCode = DeviceCompatibilityCode.OK;
            if (devOnline != null && devOffline != null)
            {
                // Only the major revision is compared. A difference in minor revision alone still
                // counts as compatible.
                if (devOnline.FirmwareRevision.MajorRev != devOffline.FirmwareRevision.MajorRev)
                    resultCode |= DeviceCompatibilityCode.Revision;

                if (devOnline.ProductCode != devOffline.ProductCode)
                    resultCode |= DeviceCompatibilityCode.ProductCode;

                if (devOnline.DeviceType != devOffline.DeviceType)
                    resultCode |= DeviceCompatibilityCode.ProductType;

                if (devOnline.VendorID != devOffline.VendorID)
                    resultCode |= DeviceCompatibilityCode.VendorID;
            }
            else
            {
                // If either argument is not an identity object, the result is Invalid alone, with
                // no mismatch flags set.
                resultCode = DeviceCompatibilityCode.Invalid;
            }

            return resultCode;
        }

        /// <summary>
        /// Get product identification from Identity object
        /// </summary>
        /// <param name="identityObj">Identity object</param>
        public static CIPProductID GetProductID(IConfigObject identityObj)
        {
            // Any non-identity object returns null instead of throwing. Callers must check for
            // null.
            if (!identityObj.Key.StartsWith(CIPDefConsts.CIP_IdentityObj))
            {
                return null;
            }

            ushort vendorID = (ushort)identityObj.GetCIPDataType(IdentityObjectFullNames.VendorID).RealValue;
            ushort deviceType = (ushort)identityObj.GetCIPDataType(IdentityObjectFullNames.DeviceType).RealValue;
            ushort productCode = (ushort)identityObj.GetCIPDataType(IdentityObjectFullNames.ProductCode).RealValue;
            // The revisions are narrowed to byte, so only values from 0 to 255 are kept exactly.
            byte majorRev = (byte)identityObj.GetCIPDataType(IdentityObjectFullNames.MajorRevision).RealValue;
            byte minorRev = (byte)identityObj.GetCIPDataType(IdentityObjectFullNames.MinorRevision).RealValue;

            var revObj = new MajorMinorRevision(majorRev, minorRev);

            var productName = identityObj.GetCIPDataType(IdentityObjectFullNames.AssignedName).Value;

            return new CIPProductID(vendorID, deviceType, productCode, revObj, productName);
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Device compatibility code; multiple compatibility code should be merged together
        /// </summary>
        [Flags]
        public enum DeviceCompatibilityCode : uint
        {
            /// <summary>
            /// Vendor ID doesn't match
            /// </summary>
            VendorID = 0x2,

            /// <summary>
            /// Product type doesn't match
            /// </summary>
            ProductType = 0x4,

            /// <summary>
            /// Product code doesn't match
            /// </summary>
            ProductCode = 0x8,

            /// <summary>
            /// Product revision doesn't match
            /// Major revision must match
            /// </summary>
            Revision = 0x1,

            /// <summary>
            /// Both products are invalid
            /// </summary>
            Invalid = 0x80000000,

            /// <summary>
            /// No compatibility error, device mismatch will be clear
            /// </summary>
            OK = 0x00,

            /// <summary>
            /// Product code of the device is older than the project's
            /// </summary>
            DeviceCodeIsOlder = 0x10
        }
        #endregion

        /// <summary>
        /// Device vendor id
        /// </summary>
        public ushort VendorID { get; private set; }

        /// <summary>
        /// Device type
        /// </summary>
        public ushort DeviceType { get; private set; }

        /// <summary>
        /// Device product code
        /// </summary>
        public ushort ProductCode { get; private set; }

        /// <summary>
        /// Device firmware revision
        /// </summary>
        public MajorMinorRevision FirmwareRevision { get; private set; }

        /// <summary>
        /// Device assigned name
        /// </summary>
        public string DeviceName { get; private set; }
    }
}
