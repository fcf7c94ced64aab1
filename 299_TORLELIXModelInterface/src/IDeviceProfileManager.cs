using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Entry point for finding device profiles by catalog id or by vendor, product type and product
    /// code.
    /// </summary>
    public interface IDeviceProfileManager
    {
        /// <summary>
        /// Gets a list of all the supported devices IDs.
        /// </summary>
        List<DeviceUniqueKey> GetSupportedDevices();

        /// <summary>
        /// Retrieves the IDeviceProfile for the specified venderID, productType, and productCode.
        /// </summary>
        /// <param name="venderID"></param>
        /// <param name="productType"></param>
        /// <param name="productCode"></param>
        /// <returns></returns>
        IDeviceProfile GetDeviceProfile(ushort venderID, ushort productType, ushort productCode);

        /// <summary>
        /// Retrieves the IDeviceProfile for the specified CatalogID
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        IDeviceProfile GetDeviceProfile(string catalogID);

        /// <summary>
        /// Retrieves the IDeviceMetaData according to input information.
        /// </summary>
        /// <param name="catalogID"></param>
        /// <param name="deviceID"></param>
        /// <param name="rev"></param>
        /// <returns></returns>
        IDeviceMetaData CreateMetaData(
            string catalogID,
            string deviceID,
            MajorMinorRevision rev);

        /// <summary>
        /// Retrieves the Dependency Keys that all the patch packages depended on
        /// </summary>
        /// <param name="catalogId"></param>
        /// <returns></returns>
        List<string> GetDependencyKeys(string catalogId);
    }
}
