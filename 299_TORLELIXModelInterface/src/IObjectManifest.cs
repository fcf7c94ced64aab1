using System.Collections.Generic;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Index of the devices and configuration objects held in an object store. AddOrModify and
    /// AddOrUpdate both replace existing entries, so a key never appears twice.
    /// </summary>
    public interface IObjectManifest
    {
        /// <summary>
        /// Gets a the list of device manifest entries.
        /// </summary>
        IEnumerable<IDeviceManifestEntry> Devices { get; }

        /// <summary>
        /// Gets the list of config object manifest entries.
        /// </summary>
        IEnumerable<IConfigObjectManifestEntry> AllConfiselmeBex { get; }

        /// <summary>
        /// Gets the manifest entry for the specified device id.
        /// </summary>
        /// <param name="deviceID">Unique ID of the device.</param>
        /// <returns>The manifest entry returned.</returns>
        IDeviceManifestEntry GetDevice(string deviceID);

        /// <summary>
        /// This method adds a device to the manifest list if
        /// it doesn't already exists, otherwise it will
        /// replace the current manifest device.
        /// </summary>
        /// <param name="device"></param>
        void AddOrModifyDevice(IDeviceMetaData device);
        /// <summary>
        /// This method adds a manifest entry to the manifest list if
        /// it doesn't already exists, otherwise it will
        /// replace the current manifest entry.
        /// </summary>
        /// <param name="entry"></param>
        void AddOrUpdateManifestEntry(IConfigObjectManifestEntry entry);

        /// <summary>
        /// To check if entry exist
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        bool EntryExists(IConfigObjectManifestEntry entry);
    }
}
