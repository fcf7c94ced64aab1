using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using System;
using System.Drawing;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Device catalog number, vendor ID, ProductTyppe and ProfileName will be used as a uniuqe key to find icon resource.
    /// </summary>
    public class DeviceUniqueKey
    {
        /// <summary>
        /// Catalog number.
        /// </summary>
        public string CatalogID { get; set; }

        /// <summary>
        /// VendorID
        /// </summary>
        public ushort VenderID { get; set; }

        /// <summary>
        /// ProductType
        /// </summary>
        public ushort ProductType { get; set; }

        /// <summary>
        /// ProductCode
        /// </summary>
        public ushort ProductCode { get; set; }

        /// <summary>
        /// ProfileName, it should be Pxx.xx.x.xx.xSS => Major.Minor.Revision.Build
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Storage device icon bitmap object.
        /// </summary>
        public Bitmap Icon { get; set; }

        /// <summary>
        /// Equality uses CatalogID, VenderID, ProductType and ProductCode only. ProfileName and
        /// Icon are ignored, so keys that differ only there are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var uniqueKey = obj as DeviceUniqueKey;

            if (uniqueKey == null)
            {
                return false;
            }

            return CatalogID.EqualsOrdinal(uniqueKey.CatalogID) && VenderID == uniqueKey.VenderID && ProductType == uniqueKey.ProductType && ProductCode == uniqueKey.ProductCode;
        }

        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals compares, so keep both in step. Under XOR, equal
            // VenderID and ProductType cancel each other out. All properties are settable, so
            // don't change a key while it is stored in a hashed collection.
            return CatalogID.GetHashCode() ^ VenderID.GetHashCode() ^ ProductType.GetHashCode() ^ ProductCode.GetHashCode();
        }
    }

    /// <summary>
    /// Used to store info about CIP Object.
    /// </summary>
    public struct CipObjInfoStruct
    {
        /// <summary>
        /// This is a struct, so assignment copies it and setting a property on a copy leaves the
        /// original unchanged.
        /// </summary>
        public string Key { get; set; }

        public string Name { get; set; }

        public bool Storable { get; set; }
    }

    /// <summary>
    /// Storage generic error info.
    /// </summary>
    public class GSRErrorTask : Microsoft.VisualStudio.Shell.ErrorTask, IErrorTask
    {
        /// <summary>
        /// Gets or sets specific feature page's guid, Default value is Empty.
        /// </summary>
        public Guid FeaturePageID { get; set; }
    }

    /// <summary>
    /// Feature Matrix helper provide specific device extra features.
    /// </summary>
    public static class FeatureMatrixHelper
    {
        #region Fields

        /// <summary>
        /// Resolved on every access. Returns null when no IDeviceDataManager is registered.
        /// </summary>
        private static IDeviceDataManager DataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Ethernet is supported.
        /// </summary>
        public static bool IsEthernetFeatureSupported
        {
            get
            {
                // No active device counts as unsupported.
                if (DataMgr.ActiveDeviceMetaData == null || DataMgr.ActiveDeviceMetaData.IsFeatureSupported(FeatureMatrix.EthernetFeature) == false)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion
    }
}
