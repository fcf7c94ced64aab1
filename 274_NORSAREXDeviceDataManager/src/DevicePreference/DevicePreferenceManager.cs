/*
 * Keeps a connection path per device id in memory and mirrors the whole set to DevicePref.xml in
 * the current project folder. Every change rewrites the entire file, and ReadDevicePreferences
 * replaces the in-memory set with the file's contents. Each entry stores two paths, and
 * LcConnectionPath reads or writes one of them depending on CCWUtilities.IsRsLinxClassic. File
 * errors are logged rather than thrown, so memory and file can differ after a failed write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Logger;
using NORSAREX.Utilities;

namespace NORSAREX.Device.DataManager.DevicePreference
{
    public class DevicePreferenceManager : IDevicePreferenceManager
    {
        /// <summary>
        /// Keyed by device id, which callers pass as the window id.
        /// </summary>
        private Dictionary<int, DevicePreferences> devicePreferencesDict_ = new Dictionary<int, DevicePreferences>();

        private const string DevicePreferencesXmlFileName = "DevicePref.xml";
        private string XmlConfigFilePath
        {
            get;
            set;
        }
        private void Write()
        {
            try
            {
                // The path is rebuilt from LcUtilities.ProjectPath on every write and read, so it
                // follows the current project.
                XmlConfigFilePath = Path.Combine(LcUtilities.ProjectPath, DevicePreferencesXmlFileName);

                using (StreamWriter writer = new StreamWriter(XmlConfigFilePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DevicePreferences[]));
                    // Fresh copies are serialized with DeviceId taken from the dictionary key, so
                    // the key wins over the DeviceId stored in the entry.
                    serializer.Serialize(writer, devicePreferencesDict_.Select(dp => new DevicePreferences
                    {
                        DeviceId = dp.Key,
                        LcConnectionPathRsLe = dp.Value.LcConnectionPathRsLe,
                        LcConnectionPathRsLinxClassic = dp.Value.LcConnectionPathRsLinxClassic,

                    }).ToArray());
                }
            }
            catch (Exception ex)
            {
                // A failed write leaves the in-memory change in place.
                LcLogger.Error(ToString(), "Error in writing device preferences file :" + ex.Message);
            }
        }

        public void ReadDevicePreferences()
        {
            try
            {
                XmlConfigFilePath = Path.Combine(LcUtilities.ProjectPath, DevicePreferencesXmlFileName);
                if (File.Exists(XmlConfigFilePath))
                {
                    FileStream fs = new FileStream(XmlConfigFilePath, FileMode.Open);
                    XmlSerializer serializer = new XmlSerializer(typeof(DevicePreferences[]));
                    using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fs))
                    {
                        // DTD processing is prohibited and no resolver is set, so the file cannot
                        // pull in external entities.
                        reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                        reader.XmlResolver = null;
                        // ToDictionary throws on a repeated DeviceId; the exception is caught and
                        // logged, and the old dictionary is kept because it is replaced only after
                        // the new one is complete.
                        devicePreferencesDict_ = ((DevicePreferences[])serializer.Deserialize(reader)).ToDictionary(dp => dp.DeviceId,
                            dp =>
                            new DevicePreferences
                            {
                                DeviceId = dp.DeviceId,
                                LcConnectionPathRsLinxClassic = dp.LcConnectionPathRsLinxClassic,
                                LcConnectionPathRsLe = dp.LcConnectionPathRsLe,
                            });
                        reader.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LcLogger.Error(ToString(), "Error in reading device preferences file :" + ex.Message);
            }
        }

        public void SetSelectedPath(int deviceId, string path)
        {
            if (devicePreferencesDict_.ContainsKey(deviceId))
            {
                // Only the path for the current mode is set; the entry's other path is kept and
                // written back out.
                devicePreferencesDict_[deviceId].LcConnectionPath = path;
            }
            else
            {
                devicePreferencesDict_.Add(deviceId, new DevicePreferences { DeviceId = deviceId, LcConnectionPath = path });
            }

            Write();
        }

        public void RemoveConnectionPath(int deviceId)
        {
            if (devicePreferencesDict_.ContainsKey(deviceId))
            {
                devicePreferencesDict_.Remove(deviceId);
            }
            else return;
            // The file is rewritten only when an entry was actually removed.
            Write();
        }

        public IDevicePreferences GetDevicePreferences(int deviceId)
        {
            // The stored object itself is returned, so changes made by callers affect the
            // in-memory data but are not saved until the next write. Unknown ids give null.
            if (devicePreferencesDict_.ContainsKey(deviceId)) return devicePreferencesDict_[deviceId];
            return null;
        }

        public void Cleanup()
        {
            // Only memory is cleared; the XML file is left as it is.
            devicePreferencesDict_.Clear();
        }
    }

    [Serializable]
    public class DevicePreferences : IDevicePreferences
    {
        [System.Xml.Serialization.XmlElement("DeviceId")]
        public int DeviceId { get; set; }

        [System.Xml.Serialization.XmlElement("LcConnectionPathRsLinxClassic")]
        public string LcConnectionPathRsLinxClassic { get; set; }

        [System.Xml.Serialization.XmlElement("LcConnectionPathRsLE")]
        public string LcConnectionPathRsLe { get; set; }

        /// <summary>
        /// Marked as ignored because it is derived from the two serialized paths and stores nothing
        /// of its own.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string LcConnectionPath
        {
            get { return CCWUtilities.IsRsLinxClassic ? LcConnectionPathRsLinxClassic : LcConnectionPathRsLe; }
            set
            {
                if (CCWUtilities.IsRsLinxClassic) LcConnectionPathRsLinxClassic = value;
                else LcConnectionPathRsLe = value;
            }
        }
    }
}
