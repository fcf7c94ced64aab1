using System;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// IDeviceDataManager is a top level interface for manging device data. It is a
    /// Facade interface that will manage the interfaces of IDeviceProfileManager, IObjectStore
    /// and IFileConfigManager.
    /// 
    /// <example>
    /// Some typical use cases:
    /// <code>
    /// 1) Creating a new IDeviceConfiguration from an instance of ICIPDevice:
    ///        IDeviceDataManager.CreateDevice(device);
    /// 
    /// 2) Creating a new IDeviceConfiguration from a DeviceId:
    ///        IDeviceDataManager.CreateDevice(deviceId); // deviceID must exit otherwise exception
    /// 
    /// 3) Creating a new IConfigObject instance from string content:
    ///        IDeviceDataManager.CreateCIPObj(content);
    /// 
    /// 4) Creating an exact non-safety configration object through key. As PATH and I/O processor
    ///    can differ in the meaning according to core characteriestic:
    ///        IDeviceDataManger.CreateCIPObjByKey(key);
    /// </code>
    /// </example>
    /// </summary>
    public interface IDeviceDataManager
    {
        /// <summary>
        /// Gets the Identifier of the active IDeviceConfiguration
        /// </summary>
        string ActiveDeviceId { get; }

        /// <summary>
        /// Meta data of the device given by ActiveDeviceId; it carries the catalog id and revisions
        /// used to build configurations.
        /// </summary>
        IDeviceMetaData ActiveDeviceMetaData { get; }

        /// <summary>
        /// Gets the current active device data set.
        /// </summary>
        IDeviceConfiguration ActiveDeviceConfiguration { get; }

        /// <summary>
        /// Gets the directory where the GSR project resources are stored.
        /// </summary>
        string GSRProjectDirectory { get; }

        /// <summary>
        /// Creates a new device of specified type. The device will be persisted
        /// with the given file name.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="firmwareMajorRev"></param>
        /// <param name="firmwareMinorRev"></param>
        /// <param name="persistFileName"></param>
        /// <returns></returns>
        bool CreateDevice(string catalogId, ushort firmwareMajorRev, ushort firmwareMinorRev, string persistFileName);

        /// <summary>
        /// Create a new device, given string value of catalogID and versions.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="firmwareMajorRev"></param>
        /// <param name="firmwareMinorRev"></param>
        /// <returns></returns>
        CIPDevice CreateDevice(string catalogId, ushort firmwareMajorRev, ushort firmwareMinorRev);
        /// <summary>
        /// Creates a CIPObject associated with the content.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        IConfigObject CreateCIPObj(string content);

        /// <summary>
        /// Creates a CIPObject associated with the specified key.
        /// </summary>
        /// <param name="cipObjectKey"></param>
        /// <returns>A CIPObject being created. Or null if there exists no CIPObject associated with the key.</returns>
        IConfigObject CreateCIPObjByKey(string cipObjectKey);

        /// <summary>
        /// Check if any device already exists.
        /// </summary>
        /// <returns></returns>
        bool IsActiveDeviceExistent();

        /// <summary>
        /// Check if a device exists by its device id.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        bool IsDeviceExistent(string deviceId);

        /// <summary>
        /// To check if device is compatible with gsr software or not
        /// </summary>
        /// <returns></returns>
        bool CheckSWCompatibility(string fileName = null);

        /// <summary>
        /// Releases the active device and the data held for it.
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Raised after a device is removed, so views bound to it can let go of it.
        /// </summary>
        event EventHandler<EventArgs> DeviceDeleted;

        /// <summary>
        /// Raised after a device is created or read, so views can bind to it.
        /// </summary>
        event EventHandler<EventArgs> DeviceAdded;

        /// <summary>
        /// Read the device meta data and configuration from the persisted store.
        /// </summary>
        void Read();

        /// <summary>
        /// Read the device meta data and configuration from the persisted store.
        /// </summary>
        /// <param name="fileName">specifying the source data path</param>
        void Read(string fileName);

        /// <summary>
        /// Write device meta data and configuration to the persisted store.
        /// </summary>
        void Write();

        /// <summary>
        /// Write device meta data and configuration to a persisted store.
        /// </summary>
        /// <param name="fileName">specifying the destination data path</param>
        void Write(string fileName);

        /// <summary>
        /// Read all configuration objects from backup and assign them to their associated property,
        /// by ClassCode and InstanceId of each configuration object. If any configuration
        /// object instance is not correctly congiured in backup file, it is the caller,
        /// who knowns which configuration object instance specify the actual hardware device,
        /// to decide how to react, not the implementor of this method.
        /// </summary>
        /// <param name="filePath">Full path of the session file.</param>
        /// <param name="deviceConfig">an instance of IDeviceConfiguration</param>
        bool ReadFromSessionFile(string filePath, MajorMinorRevision revision, IDeviceConfiguration deviceConfig);

        /// <summary>
        /// Read one configuration object from backup, by identified by ClassCode and InstanceId,
        /// and load the content into the place pointed by param configObject.
        /// 
        /// In this method, specific configuration object implementor instance must be retrieved
        /// by its {ClassCode, InstanceId}, notice, not the raw configuration object data, from
        /// the backup.
        /// </summary>
        /// <param name="filePath">Full path of session file to read from.</param>
        /// <param name="classCode">Class that the configuration object belongs to.</param>
        /// <param name="instanceId">Instance Id of config object to read.</param>
        /// <param name="configObject">an instance of IConfigObject, refferring to container where the configuration
        /// object read from backup.</param>
        bool ReadFromSessionFile(string filePath, ushort classCode, ushort instanceId, IConfigObject configObject);

        /// <summary>
        /// Write all configuration objects to backup file,
        /// Any existed information will be override by this method.
        /// It should be called only when:
        ///  1) new device configuration is created for the first time;
        ///  2) a firmware revison is upgraded and the corresponding device configuration is written 
        /// The information of current context used by this method are:
        ///  1) firmware revision literal set by method WriteFirmwareRevision()
        ///  2) information loaded and cached by user of this method in merry past
        ///  3) the working status of a configuration object(working or safety)
        /// </summary>
        /// <param name="filePath">Full path of session file to write to.</param>
        /// <param name="deviceConfig">an instance of newly created or upgraded IDeviceConfiguration from where the configuration objects list are referred to.</param>
        bool WriteToSessionFile(string filePath, MajorMinorRevision revision, IDeviceConfiguration deviceConfig);

        /// <summary>
        /// Tell if the device managed could do upgrade operation.
        /// </summary>
        /// <returns></returns>
        /// <param name="allowUserInteraction">true will invoke interface ICanFirmwareRevisionUpgraded, false will turn off.</param>
        /// 
        bool CanDoUpgrade(bool allowUserInteraction = true);

        /// <summary>
        /// Upgrades the managed device to the newest revision; check CanDoUpgrade before calling.
        /// </summary>
        bool UpgradeToLatest();
    }
}
