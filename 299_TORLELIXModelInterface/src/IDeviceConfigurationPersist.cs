using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// IDeviceConfigurationPersist is the interface to define the
    /// specific persistence engine of deviceConfig data.
    /// 
    /// ConfigMgr will hold an instance of this interface and invoke appropriate
    /// method to write or read whole set of configuration objects, or a single
    /// config object, of certain device configuration, through the interface
    /// regardless of persistence engine used.
    /// 
    /// Usage Notes for writting a IDeviceConfiguration.
    /// 1) before any write, invoke WriteFirmwareRevision(),
    ///    Because the write processs of all IConfigObject intances use information recorded
    ///    by this method. Make sure the parameter firmwareRevision is valid. Please check current
    ///    ICtrlFlash/IProgrammer object for it.
    /// </summary>
    public interface IDeviceConfigurationPersist
    {
        /// <summary>
        /// Check device config backup file, 
        /// if all configuration objects included by implementor interface are correctly backed and internal
        /// integrity is logically validate.
        /// </summary>
        bool
            CheckIntegrality();

        /// <summary>
        /// Write the cache of fireware revision literal, so the context of backup operation is correctly set. 
        /// If there are multiple revisions available and the targeted revision is not old one,
        /// this method should be executed once, and only once, before any Write Call.
        /// </summary>
        /// <param name="firmwareRevision"></param>
        void WriteFirmwareRevision(MajorMinorRevision firmwareRevision);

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
        /// <param name="deviceConfig">an instance of newly created or upgraded IDeviceConfiguration from where the configuration objects list are referred to.</param>
        void WriteAllConfiselmeBex(IDeviceConfiguration deviceConfig);

        /// <summary>
        /// Get the cached firmware revision literal.
        /// </summary>
        /// <returns></returns>
        MajorMinorRevision ReadFirmwareRevision();

        /// <summary>
        /// Read all configuration objects from backup and assign them to their associated property,
        /// by ClassCode and InstanceId of each configuration object. If any configuration
        /// object instance is not correctly congiured in backup file, it is the caller,
        /// who knowns which configuration object instance specify the actual hardware device,
        /// to decide how to react, not the implementor of this method.
        /// </summary>
        /// <param name="deviceConfig">an instance of IDeviceConfiguration</param>
        bool ReadAndUpdateAllConfiselmeBex(
            IDeviceConfiguration deviceConfig);

        /// <summary>
        /// Read one configuration object from backup, by identified by ClassCode and InstanceId,
        /// and load the content into the place pointed by param configObject.
        /// 
        /// In this method, specific configuration object implementor instance must be retrieved
        /// by its {ClassCode, InstanceId}, notice, not the raw configuration object data, from
        /// the backup.
        /// </summary>
        /// <param name="classCode">Class that the configuration object belongs to.</param>
        /// <param name="instanceId">Instance Id of config object to read.</param>
        /// <param name="configObject">an instance of IConfigObject, refferring to container where the configuration
        /// object read from backup.</param>
        bool
            ReadConfigObject(ushort classCode, ushort instanceId, IConfigObject configObject);
    }
}
