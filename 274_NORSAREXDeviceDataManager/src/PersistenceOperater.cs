/*
 * Saves light curtain device data to a package file and reads it back through ObjectStore, with
 * one static lock around every read and write so that callers in this process never open the same
 * store at once. Write always rebuilds the file from scratch, and in builds that define
 * SESSION_FILE it also writes an XML copy beside it. RemoveLcFiles deletes every file matching a
 * filter in the folder that holds a given file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NORSAREX.Base;
using NORSAREX.Device.DataManager.ProjectFileStore;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Services;

namespace NORSAREX.Device.DataManager
{
    public static class PersistenceOperater
    {
        /// <summary>
        /// Extension handed to Path.ChangeExtension, so a package named dev.lc gets a session copy
        /// named dev.xml in the same folder.
        /// </summary>
        private const string SessionFileSurfix = "xml";

        /// <summary>
        /// Shared by Write and Read, so a read never sees a package that a write has only half
        /// finished; it only orders callers within this process.
        /// </summary>
        private static readonly object InternalLock = new object();

        /// <summary>
        /// Write a lc file, which is "*.lc".
        /// </summary>
        /// <param name="deviceData">Light Curtain device data.</param>
        /// <param name="persistFileName">The lc file name.</param>
        public static void Write(IDeviceData deviceData, string persistFileName)
        {
            // The using block disposes the store, which flushes and closes the package, before the
            // session copy is written, and the lock stays held through both.
            lock (InternalLock)
            {
                // Passing true deletes any existing file first, so the result holds only this
                // device's data and no parts left from an earlier save.
                using (var objectStore = new ObjectStore(persistFileName, true))
                {
                    objectStore.Write(deviceData);
                }

                //For debug, for store in parallel.
                WriteToSessionFile(deviceData, persistFileName);
            }
        }

        /// <summary>
        /// Read from lc file, which is "*.lc".
        /// </summary>
        /// <param name="lcFileName">The file name to be read.</param>
        /// <param name="deviceId">Device Id.</param>
        /// <returns>The read device data.</returns>
        public static IDeviceData Read(string lcFileName, int deviceId)
        {
            IDeviceData retVal;
            lock (InternalLock)
            {
                // Passing false keeps the file, but the store opens the package with OpenOrCreate
                // and read-write access, so a missing file is created instead of being reported.
                using (var objectStore = new ObjectStore(lcFileName, false))
                {
                    retVal = objectStore.Read(deviceId);
                }
                
                // Runs inside the lock and only after the store has been read and closed, so an
                // exception from Read skips the preference reload.
                DeviceServices.DevicesDataMgr.DevicePreferenceManagerInstance.ReadDevicePreferences();
            }

            return retVal;
        }

        /// <summary>
        /// Remove a set of files.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="filter">Filter, for example "*.lc"</param>
        public static void RemoveLcFiles(string fileName, string filter)
        {
            var directory = string.Empty;
            // Every failure, whether a null or invalid name, a missing folder, an IO error while
            // deleting or the LcException thrown just below, ends in the catch, so callers only
            // ever get the second message, with an empty directory when GetDirectory failed.
            try
            {
                directory = GetDirectory(fileName);
                if (string.IsNullOrWhiteSpace(directory))
                {
                    throw new LcException(typeof(PersistenceOperater).ToString(), string.Format("It's not able to find the directory of file {0}.", fileName));
                }

                Delete(directory, filter);
            }
            catch (Exception )
            {
                throw new LcException(typeof(PersistenceOperater).ToString(), string.Format("Existing Light Curtain Persistence files cannot be deleted. Directory: {0}, Filter: {1}.", directory, filter));
            }
        }

        private static void Delete(string directory, string filter)
        {
            // The filter is a wildcard pattern and only the top folder is searched. Files are
            // deleted one at a time, so a failure partway leaves the earlier deletions done.
            var files = Directory.GetFiles(directory, filter);
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Convert file name to directory.
        /// </summary>
        /// <param name="fileName">Persistence file name.</param>
        /// <returns>the directory to search</returns>
        private static string GetDirectory(string fileName)
        {
            var fileInfo = new FileInfo(fileName);
            // DirectoryName is null for a root path such as C:\, and the caller's whitespace check
            // turns that into an error.
            var directory = fileInfo.DirectoryName;
            return directory;
        }

        /// <summary>
        /// Write the device data to a session file again.
        /// </summary>
        /// <param name="deviceData">Light Curtain device data.</param>
        /// <param name="persistFileName">The lc file name.</param>
        [Conditional("SESSION_FILE")]
        private static void WriteToSessionFile(IDeviceData deviceData, string persistFileName)
        {
            // Because of the Conditional attribute, calls to this method are dropped unless
            // SESSION_FILE is defined, so other builds write only the package file.
            var sessionFileName = Path.ChangeExtension(persistFileName, SessionFileSurfix);
            var deviceConfigXmlPersist = new SessionFileStore.DeviceConfigXmlPersist(sessionFileName, true);
            var sessionFileStore = new SessionFileStore.SessionFileStore(deviceConfigXmlPersist);
            sessionFileStore.Write(deviceData.FirmwareRevision, deviceData.DeviceConfiguration);
        }
    }
}
