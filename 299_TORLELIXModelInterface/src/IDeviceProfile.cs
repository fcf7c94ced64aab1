using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TORLELIX.ModelInterface.ScannerTask;
using System.Drawing;
using System.Globalization;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.ModelInterface.View;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Static, per-catalog description of a device: identity, images, slots and supported firmware.
    /// Per-revision detail comes from CreateDeviceMetaData.
    /// </summary>
    public interface IDeviceProfile
    {
        /// <summary>
        /// Gets the CatalogID for this profile.
        /// </summary>
        string CatalogID { get; }

        /// <summary>
        /// Gets a short description about the device,
        /// showing in the page of "New Device" dialog.
        /// </summary>
        /// <returns></returns>
        string GetDescription(CultureInfo cultureInfo);

        /// <summary>
        /// Get Additional description which will be in tips
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        string GetAdditionalDescription(CultureInfo cultureInfo);

        /// <summary>
        /// Gets the image associated with the device
        /// </summary>
        Image[] DeviceImage { get; }

        /// <summary>
        /// Retrieves the associated keywords that appear in the RSLinx project explorer.
        /// </summary>
        /// <returns></returns>
        string GetKeywords(CultureInfo cultureInfo);

        /// <summary>
        /// Gets the minimum CCW version required for this device.
        /// </summary>
        Version MinimumCcwVersion { get; }

        /// Vendor information.
        ushort VendorID { get; }
        /// <summary>
        /// VendorID, ProductType and ProductCode together identify the device, as used by
        /// IDeviceProfileManager.GetDeviceProfile.
        /// </summary>
        ushort ProductType { get; }
        ushort ProductCode { get; }

        ///Gets the AssemblyQualifiedName of the .net class that holds the UpgradeOperators
        string UpgradeOperatorsRepositoryClassName { get; }

        /// <summary>
        /// Gets a list of information about the physical plugin options for this device.
        /// </summary>
        /// 
        List<PluginSlotInfo> Slots { get; }

        /// <summary>
        /// Gets all the supported firmware revision for this device.
        /// </summary>
        /// 
        List<MajorMinorRevision> SupportedFirmwareRevisions { get; }

        /// <summary>
        /// Retrieve the meta data for a device given its catalog ID and revision.
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="rev"></param>
        /// <returns></returns>
        IDeviceMetaData CreateDeviceMetaData(
            string deviceID, MajorMinorRevision rev);

        /// <summary>
        /// Keys of the packages this profile depends on, returned for the catalog id.
        /// </summary>
        List<string> GetDependencyKeys();

    }
}
