/*
 * Holds a simulated device's configuration objects in memory, keyed by each object's Key, with no
 * device to read from or write to. Objects enter through AddCIPObj and are read back by key
 * prefix, by enumeration, or through category views that filter and sort fresh copies of the
 * stored values. OnConfigurationChanged passes change notices on to ConfigurationChanged
 * subscribers, and the device-facing operations do nothing or return fixed results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.Communication
{
    public class GSRSimulatorDeviceConfiguration : IDeviceConfiguration, ICleanable
    {
        #region private members

        /// <summary>
        /// Created on first access, so every member can use the store without a null check and no
        /// setup call is needed after construction.
        /// </summary>
        private Dictionary<string, IConfigObject> WorkingConfig
        {
            get { return workingConfig_ ?? (workingConfig_ = new Dictionary<string, IConfigObject>()); }
        }

        private Dictionary<string, IConfigObject> workingConfig_;

        #endregion

        #region ctor
        public GSRSimulatorDeviceConfiguration(IDeviceMetaData metaData)
        {
            MetaData = metaData;
        }
        #endregion

        #region IEnumerable

        /// <summary>
        /// Walks the live dictionary rather than a copy, so adding an object during the loop makes
        /// the Dictionary enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return WorkingConfig.Values.GetEnumerator();
        }
        #endregion

        #region IDeviceConfiguration

        public IConfigObject GetCIPObj(string partialKey)
        {
            // Takes the first key, in dictionary order, that starts with partialKey: with keys
            // "ABC1" and "ABD2", "AB" matches whichever was found first and "ABD" matches "ABD2".
            // A null partialKey makes StartsWith throw.
            string key = WorkingConfig.Keys.ToList().Find(item => item.StartsWith(partialKey));
            if (key == null || !WorkingConfig.ContainsKey(key))
                return null;
            return WorkingConfig[key];
        }

        public void AddCIPObj(IConfigObject obj)
        {
            // When the key is already present the stored object is kept and the new one is
            // silently dropped, so the first object added per key wins; a null obj throws
            // NullReferenceException on reading its Key.
            if(!WorkingConfig.ContainsKey(obj.Key))
                WorkingConfig.Add(obj.Key, obj);
        }

        public void OnConfigurationChanged(object sender, EventArgs args)
        {
            // Re-raises with this configuration as sender and fresh EventArgs, so handlers never
            // see the original sender or arguments.
            if (ConfigurationChanged != null)
                ConfigurationChanged(this, new EventArgs());
        }

        public void UpdateDeviceConfig()
        {
        }

        public void Cleanup()
        {
        }

        // No device stands behind the simulator: like UpdateDeviceConfig, these keep the objects
        // as they were handed in, build no CRC or verification ID (0, the cleared ID), and
        // download nothing (false, no device took it).
        public int CheckCompatibility(IConfigObject identityObj)
        {
            return 0; // compatible, as 193's CheckIdentityTransaction reads 0
        }

        public void UpdateVerificationConfig()
        {
        }

        public void UpdateProjectCRCAndGuid()
        {
        }

        public void SyncSafetyConfigFiles()
        {
        }

        public ushort GenerateConfigCRC()
        {
            return 0;
        }

        public ushort GenerateApplicationCode()
        {
            return UniqueIDGenerator.GenerateApplicationCode();
        }

        public void SetVerificationID()
        {
        }

        public ushort GetVerificaitonID()
        {
            return 0;
        }

        public void ClearVerificationID()
        {
        }

        public bool DownloadSafetyConfig()
        {
            return false;
        }

        public bool DownloadNonSafetyConfig()
        {
            return false;
        }

        public void ProposePortSettingsDownload(out bool goOffline, ref string message)
        {
            // An out parameter must be assigned before returning; message is passed by ref and
            // stays as the caller set it.
            goOffline = false;
        }

        public bool DownloadPortSettings(bool ignoreChanges)
        {
            return false;
        }

        /// <summary>
        /// Property: IsWorkingConfigDirty
        /// </summary>
        public bool IsWorkingConfigDirty { get; set; }

        /// <summary>
        /// Property: MetaData
        /// </summary>
        public IDeviceMetaData MetaData { get; private set; }

        /// <summary>
        /// Property: OnlineSession
        /// </summary>
        public IOnlineSession OnlineSession { get; private set; }

        /// <summary>
        /// Property: DeviceConfig
        /// </summary>
        public List<IConfigObject> DeviceConfig
        {
            // Returns a new list each call, so callers may change it without touching the stored
            // objects.
            get { return WorkingConfig.Values.ToList(); }
        }

        /// <summary>
        /// Property: NonSafetyConfig
        /// </summary>
        public List<IConfigObject> NonSafetyConfig
        {
            get
            {
                // Ethernet objects are left out here even when tagged non-safety, because
                // EthernetConfg lists them; results sort by ClassCode, then InstanceID, so (2,1),
                // (1,5), (1,2) come out as (1,2), (1,5), (2,1).
                var target = from IConfigObject item in WorkingConfig.Values.ToList()
                             where item.Categories.Contains(ConfigObjCategory.CAT_NonSafety) && !item.Categories.Contains(ConfigObjCategory.CAT_Ethernet)
                             orderby item.ClassCode, item.InstanceID
                             select item;
                return target.ToList();
            }
        }

        /// <summary>
        /// Property: SafetyConfig
        /// </summary>
        public List<IConfigObject> SafetyConfig
        {
            get
            {
                // The orderby casts each safety item to ICIPSafetyConfigFile, so a CAT_Safety
                // object not implementing it throws InvalidCastException once ToList runs the
                // query; sorting is by FileKind, then Processor.
                var target = from IConfigObject item in WorkingConfig.Values.ToList()
                             where item.Categories.Contains(ConfigObjCategory.CAT_Safety) 
                             orderby ((ICIPSafetyConfigFile)item).FileKind, ((ICIPSafetyConfigFile)item).Processor
                             select item;
                return target.ToList();
            }
        }

        public List<IConfigObject> MiscConfig
        {
            get
            {
                // Misc objects use the same ClassCode-then-InstanceID order as the non-safety and
                // Ethernet views; one object carrying several categories shows up in each matching
                // view.
                var target = from IConfigObject item in WorkingConfig.Values.ToList()
                             where item.Categories.Contains(ConfigObjCategory.CAT_Misc)
                             orderby item.ClassCode, item.InstanceID
                             select item;
                return target.ToList();
            }
        }

        public List<IConfigObject> EthernetConfg
        {
            get
            {
                var target = from IConfigObject item in WorkingConfig.Values.ToList()
                             where item.Categories.Contains(ConfigObjCategory.CAT_Ethernet)
                             orderby item.ClassCode, item.InstanceID
                             select item;
                return target.ToList();
            }
        }

        /// <summary>
        /// Property: IsCRCMismatch
        /// </summary>
        public bool IsCRCMismatch { get; private set; }

        /// <summary>
        /// Property: DeviceName
        /// </summary>
        public string DeviceName { get; set; }

        public event EventHandler<EventArgs> ConfigurationChanged;

        public event EventHandler<BoolEventArgs> WorkingConfigDirtyChanged;

        public event EventHandler<EventArgs> DeviceNameChanged;

        #endregion
    }
}
