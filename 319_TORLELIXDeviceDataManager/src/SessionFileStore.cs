using System;
using TORLELIX.ModelInterface;
using TORLELIX.Logger;
using System.Reflection;
using TORLELIX.ModelInterface.Common;
using System.Diagnostics;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.DeviceDataManager
{
    /// <summary>
    /// This class between the program and the session file.
    /// It provides the interfaces to access and manipulate the session file.
    /// </summary>
    public class SessionFileStore
    {
        private static GSRLogger logger_;
        /// <summary>
        /// for debugging
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // Lazy creation is not synchronized, so concurrent first calls may each create
                    // a logger; the last one assigned is kept.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// The instance of the session file
        /// </summary>
        public IDeviceConfigurationPersist PersistFile
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="persist">The single instance of persist file.</param>
        public SessionFileStore(IDeviceConfigurationPersist persist)
        {
            PersistFile = persist;
        }

        #region Session file API

        #region Write API
        /// <summary>
        /// Write all objects to the session file
        /// </summary>
        /// <param name="firmwareRevision">Additional parameter to save in the session file.
        /// It contains the firmware version of the device.</param>
        /// <param name="deviceConfig">The device data to save in the session file.</param>
        public void Write(
            MajorMinorRevision firmwareRevision, 
            IDeviceConfiguration deviceConfig)
        {  
            //write all the data to the file
            try
            {
                // The revision is written before the objects, and each persist call saves the
                // file, so a failure during the object write leaves a file that holds only the
                // revision.
                Write(firmwareRevision);
                Write(deviceConfig);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The exception is logged and then rethrown unchanged, so callers still see the
                // original stack trace.
                throw;
            }
        }
        #endregion

        #region Read API

        /// <summary>
        /// Read all the objects
        /// </summary>
        /// <param name="metaDataFWRev">The firmware revision of the device.</param>
        /// <param name="deviceConfig">The read-only device data read from the session file.</param>
        /// <param name="message">The reason for the error if the read is not successful.</param>
        /// <returns>true if read successfully; else return false.</returns>
        public bool ReadAndUpdateAllConfiselmeBex(
            MajorMinorRevision metaDataFWRev,
            IDeviceConfiguration deviceConfig,
            out string message)
        {
            try
            {
                message = string.Empty;

                //Check file integrality
                if (!PersistFile.CheckIntegrality())
                {
                    message = string.Format(DeviceDataManagerRes.SessionFileErrorReadingSessionFile, deviceConfig.DeviceName);
                    return false;
                }

                //Get firmware rev from file
                MajorMinorRevision configFileRev = PersistFile.ReadFirmwareRevision();
                //compare the revision of the device and session file
                if (MajorMinorRevision.Compare(configFileRev, metaDataFWRev) > 0)
                {
                    message = string.Format(DeviceDataManagerRes.SessionFileDeviceFWRevIsSmall, metaDataFWRev, configFileRev);
                    return false;
                }

                //Calling this method, the user could get a method to persist all the 
                //read and parsing error records.
                PersistFile.ReadAndUpdateAllConfiselmeBex(deviceConfig);

                //Raise configuration change event
                deviceConfig.OnConfigurationChanged(this, null);

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Read a configuration object
        /// </summary>
        /// <param name="classCode">The class code</param>
        /// <param name="instanceId">The instance id</param>
        /// <param name="configObj">The configuration object</param>
        /// <returns>true if the read was successful; else return false.</returns>
        public bool ReadConfigObject(
            ushort classCode, 
            ushort instanceId, 
            IConfigObject configObj)
        {
            try
            {
                // A missing element throws InvalidDataException from the persist layer; it is
                // logged and rethrown here, so this method never returns false for a missing
                // object.
                return PersistFile.ReadConfigObject(classCode, instanceId, configObj);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }
        #endregion
        #endregion

        #region Private methods

        /// <summary>
        /// Writes the revision of the firmware in session file
        /// </summary>
        /// <param name="firmwareRevision">The firmware revision</param> 
        private void Write(MajorMinorRevision firmwareRevision)
        {
            PersistFile.WriteFirmwareRevision(firmwareRevision);
        }

        /// <summary>
        /// Write a device config data to the session file
        /// </summary>
        /// <param name="deviceConfig">The device data to be write</param>     
        private void Write(IDeviceConfiguration deviceConfig)
        {
            PersistFile.WriteAllConfiselmeBex(deviceConfig);
        }

        #endregion
    }
}
