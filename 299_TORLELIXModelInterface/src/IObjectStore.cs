using System;
using System.Collections.Generic;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Summary description for IObjectStore.
    /// </summary>
    public interface IObjectStore : IDisposable
    {
        /// <summary>
        /// Other members of the store should be used only while this is true.
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Manifest of the store's contents; it is updated as devices and objects are written.
        /// </summary>
        IObjectManifest Manifest { get; }

        /// <summary>
        /// Writes the device to the physical object store.
        /// </summary>
        /// <param name="device"></param>
        void Write(IDeviceMetaData device);

        /// <summary>
        /// Writes the configuration objects under the given device name; ReadConfiselmeBex reads
        /// them back under the same name.
        /// </summary>
        void Write(string deviceName, IDeviceConfiguration deviceConfig);

        /// <summary>
        /// Reads the device from the physical object store.
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <returns></returns>
        IDeviceMetaData Read(string deviceID);

        /// <summary>
        /// Loads the configuration objects that were stored under the given device name.
        /// </summary>
        void ReadConfiselmeBex(string deviceName);

        /// <summary>
        /// Returns one meta data entry for every device in the store.
        /// </summary>
        List<IDeviceMetaData> ReadDevices();

        /// <summary>
        /// List readers return a value per stored device; the overloads taking an id return the
        /// value for one device only.
        /// </summary>
        List<MajorMinorRevision> ReadFWRevision();

        MajorMinorRevision ReadCCWRevision(string deviceID);

        List<MajorMinorRevision> ReadCCWRevision();

        MajorMinorRevision ReadGsrSWRevision(string deviceID);

        List<MajorMinorRevision> ReadGsrSWRevision();
        /// <summary>
        /// Catalog ids of the devices in the store.
        /// </summary>
        List<string> ReadCatalogId();
        /// <summary>
        /// Close the store when done; Dispose is available as well because the interface derives
        /// from IDisposable.
        /// </summary>
        void Close();
    }
}
