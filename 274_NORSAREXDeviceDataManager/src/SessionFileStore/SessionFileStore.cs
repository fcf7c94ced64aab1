/*
 * Wraps an IDeviceConfigurationPersist to save and restore a device's configuration. Writing
 * stores the firmware revision and then every configuration object. Reading first confirms that
 * the file exists and that its stored firmware revision is not newer than the device's. It then
 * updates the objects and raises the configuration-changed event. Persist failures surface as
 * LcException with the original as inner exception.
 */
using System;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Logger;

namespace NORSAREX.Device.DataManager.SessionFileStore
{
    public class SessionFileStore
    {
        #region Properties

        IDeviceConfigurationPersist PersistFile { get; set; }
        #endregion // Properties

        public SessionFileStore(IDeviceConfigurationPersist persist)
        {
            PersistFile = persist;
        }

        #region Methods

        /// <summary>
        /// The firmware revision is written before the objects. With the XML persist each step
        /// saves, so a failure in the object write can leave a file holding the new revision.
        /// </summary>
        public void Write(MajorMinorRevision firmwareRevision, IDeviceConfiguration deviceConfig)
        {
            try
            {
                Write(firmwareRevision);
                Write(deviceConfig);
            }
            catch (Exception e)
            {
                throw new LcException(ToString(), "Failed to write configuration.", e);
            }
        }

        public bool ReadAndUpdateAllConfiselmeBex(MajorMinorRevision firmwareRev, IDeviceConfiguration deviceConfig)
        {
            try
            {
                if (PersistFile.CheckIntegrality() == false)
                {
                    LcLogger.DebugFormat(ToString(),"Error occurred while reading the session file for device. WindowID : {0}",deviceConfig.WindowId);
                    return false;
                }

                var firmwareRevInFile = PersistFile.ReadFirmwareRevision();
                // Compare above zero means the stored revision is higher. For example, a file from
                // 2.1 read for a device at 2.0 returns false, while equal revisions or a newer
                // device proceed.
                if (MajorMinorRevision.Compare(firmwareRevInFile, firmwareRev) > 0)
                {
                    LcLogger.DebugFormat(ToString(),
                        "The device firmware revision ({0}) is lower than the firmware revision of stored device configurations ({1}).",
                        firmwareRev, firmwareRevInFile);
                    return false;
                }


                PersistFile.ReadAndUpdateAllConfiselmeBex(deviceConfig);
                // Raised only after every object has been updated, so listeners see the complete
                // configuration.
                deviceConfig.OnConfigurationChanged(this, EventArgs.Empty);

                return true;
            }
            catch (Exception e)
            {
                throw new LcException(ToString(), "Failed to read all config objects.", e);
            }
        }

        public bool ReadConfigObject(ushort classCode, ushort instanceId, IConfigObject configObj)
        {
            try
            {
                return PersistFile.ReadConfigObject(classCode, instanceId, configObj);
            }
            catch (Exception e)
            {
                // The message reports configObj's own codes, which can differ from the classCode
                // and instanceId that were looked up.
                string msg = string.Format("Failed to read config object. ClassCode:{0}, InstanceID:{1}"
                                            , configObj.ClassCode
                                            , configObj.InstanceId);
                throw new LcException(ToString(), msg, e);
            }
        }

        private void Write(MajorMinorRevision firmwareRevision)
        {
            PersistFile.WriteFirmwareRevision(firmwareRevision);
        }

        private void Write(IDeviceConfiguration deviceConfig)
        {
            PersistFile.WriteAllConfiselmeBex(deviceConfig);
        }

        #endregion
    }
}
