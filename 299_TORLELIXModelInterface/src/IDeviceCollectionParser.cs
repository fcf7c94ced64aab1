using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface
{
    /// <summary>Represents a parser for a device collection list file.</summary>
    public interface IDeviceCollectionParser
    {
        /// <summary>Gets the supported devices.</summary>
        /// <returns>List of model device.</returns>
        List<DeviceUniqueKey> GetSupportedDevices();

        /// <summary>
        /// Returns the profile parser for the device with the given catalog ID.
        /// </summary>
        IDeviceProfileParser GetDeviceProfileParser(string catalogID);

        /// <summary>
        /// Looks up a catalog ID from the vendor, product type and product code.
        /// </summary>
        string GetDeviceCatalog(UInt16 venderID, UInt16 productType, UInt16 productCode);

        /// <summary>
        /// Maps a catalog ID back to the device's unique key.
        /// </summary>
        DeviceUniqueKey GetDeviceUniqueKey(string catalogID);        
    }
}
