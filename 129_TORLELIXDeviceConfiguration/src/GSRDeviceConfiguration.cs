/*
 * Holds one device's working configuration as a set of CIP configuration objects keyed by string,
 * and derives CRCs, verification data and download lists from it. Objects enter through AddCIPObj
 * and are found by key prefix with GetCIPObj; the category properties filter and order them into
 * safety, non-safety, misc and Ethernet lists. UpdateDeviceConfig runs a fixed sequence (sync
 * processor B, verification CRCs, plugin IDs, project CRC and GUID) before the download methods
 * send those lists through the online session. Subscribing to the session's online-state changes
 * makes going online pull verification file A from the device, and going offline clear the
 * verification ID.
 */
namespace TORLELIX.DeviceConfiguration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using Logger;
    using ModelInterface;
    using ModelInterface.Common;

    using Utility;
    using Vsx.Globalization;

    public class GSRDeviceConfiguration : IDeviceConfiguration, ICleanable
    {
        /// <summary>
        /// Created on first use by the Logger property and shared by every instance.
        /// </summary>
        private static GSRLogger logger_;
        /// <summary>
        /// Read only through WorkingConfig, which creates it on demand, so callers never see null.
        /// </summary>
        private Dictionary<string, IConfigObject> workingConfig_;
        /// <summary>
        /// Changed only through IsWorkingConfigDirty so that WorkingConfigDirtyChanged fires on
        /// each real transition.
        /// </summary>
        private bool isWorkingConfigDirty;
        private IDeviceMetaData metaData_;
        private IOnlineSession onlineSession_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (null == logger_)
                {
                    // GetCurrentMethod is this getter, so DeclaringType resolves to
                    // GSRDeviceConfiguration and the logger is named after this class.
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        private Dictionary<string, IConfigObject> WorkingConfig
        {
            get
            {
                if (workingConfig_ == null)
                {
                    workingConfig_ = new Dictionary<string, IConfigObject>();
                }

                return workingConfig_;
            }
        }

        public GSRDeviceConfiguration(IDeviceMetaData metaData, IOnlineSession session)
        {
            metaData_ = metaData;
            onlineSession_ = session;

            // A null session is accepted; the members that use OnlineSession then need a session
            // to be set.
            if (session != null)
            {
                // Removing the handler before adding it means the handler is attached once, even
                // if this session already had it.
                onlineSession_.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                onlineSession_.IsOnlineChanged += OnlineSession_IsOnlineChanged;
            }
        }

        /// <summary>
        /// Detaches the online-state handler so the session stops calling into this object; call it
        /// when the configuration is discarded.
        /// </summary>
        public void Cleanup()
        {
            if (onlineSession_ == null)
                return;

            onlineSession_.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
        }

        #region IDeviceConfiguration Members
        public event EventHandler<TORLELIX.Utility.BoolEventArgs> WorkingConfigDirtyChanged;

        private void OnConfigDirtyChanged(object sender, TORLELIX.Utility.BoolEventArgs args)
        {
            if (WorkingConfigDirtyChanged != null)
            {
                WorkingConfigDirtyChanged(this, args);
            }
        }

        public bool IsWorkingConfigDirty
        {
            get { return isWorkingConfigDirty; }
            set
            {
                // Assigning the current value again raises nothing, so listeners see only
                // false-to-true or true-to-false changes.
                if (isWorkingConfigDirty != value)
                {
                    isWorkingConfigDirty = value;
                    OnConfigDirtyChanged(this, new TORLELIX.Utility.BoolEventArgs(value));
                }
            }
        }
        public IDeviceMetaData MetaData
        {
            get { return metaData_; }
        }
        public IOnlineSession OnlineSession
        {
            get { return onlineSession_; }
        }

        /// <summary>
        /// Returns a new list on each read, in dictionary order, so changing the list does not
        /// change the working configuration.
        /// </summary>
        public List<IConfigObject> DeviceConfig
        {
            get
            {
                return WorkingConfig.Values.ToList();
            }
        }

        public List<IConfigObject> SafetyConfig
        {
            get
            {
                // Orders by file kind and then processor, so the A and B copies of each safety
                // file kind are adjacent in the result.
                var safeties = from item in WorkingConfig.Values.ToList()
                               where item.Categories.Contains(ConfigObjCategory.CAT_Safety)
                               orderby (item as CIPSafetyConfigFile).FileKind, (item as CIPSafetyConfigFile).Processor
                               select item;
                return safeties.ToList();
            }
        }

        public List<IConfigObject> NonSafetyConfig
        {
            get
            {
                // Ethernet objects are left out here even when they are also non-safety; they
                // reach the device only through DownloadPortSettings and are not part of
                // GenerateConfigCRC.
                var nonSafeties = from item in WorkingConfig.Values.ToList()
                                  where item.Categories.Contains(ConfigObjCategory.CAT_NonSafety) && !item.Categories.Contains(ConfigObjCategory.CAT_Ethernet)
                                  orderby item.ClassCode, item.InstanceID
                                  select item;
                return nonSafeties.ToList();
            }
        }

        public List<IConfigObject> MiscConfig
        {
            get
            {
                var misc = from item in WorkingConfig.Values.ToList()
                           where item.Categories.Contains(ConfigObjCategory.CAT_Misc)
                           orderby item.ClassCode, item.InstanceID
                           select item;
                return misc.ToList();
            }
        }

        public List<IConfigObject> EthernetConfg
        {
            get
            {
                var ethernet = from item in WorkingConfig.Values.ToList()
                               where item.Categories.Contains(ConfigObjCategory.CAT_Ethernet)
                               orderby item.ClassCode, item.InstanceID
                               select item;
                return ethernet.ToList();
            }
        }

        /// <summary>
        /// Compares the project CRC stored in the device's misc file with the one in the working
        /// misc file; if the upload returns null the result is true, so an unreadable device counts
        /// as a mismatch.
        /// </summary>
        public bool IsCRCMismatch
        {
            get
            {
                IConfigObject miscOnline = OnlineSession.UploadCIPObject(CIPDefConsts.CIP_MiscFile);
                IConfigObject miscOffline = GetCIPObj(CIPDefConsts.CIP_MiscFile);
                if (miscOnline != null)
                {
                    ICIPDataType onlineCRC = miscOnline.GetCIPDataType(MiscConfigFullNames.ProjectCRC);
                    ICIPDataType offlineCRC = miscOffline.GetCIPDataType(MiscConfigFullNames.ProjectCRC);
                    return !offlineCRC.Compare((ICIPElement)onlineCRC);
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Copies the module ID fields of the host plugin file and the processor A safety plugin
        /// file into the matching members of the configuration assembly's GUID-and-module-IDs
        /// attribute. It throws if the attribute, either member or either field cannot be found.
        /// </summary>
        private void UpdateConfigAssemblyPluginIds()
        {
            ICIPComposeDataType configAssemblyData = this.GetConfigAssemblyDataType(ConfigAssemblyObjAttributeID.GuidAndModuleIDs) as ICIPComposeDataType;
            if (configAssemblyData == null)
            {
                string errorMessage = string.Format("Failed to find the GUID attribute in Configuration Assembly Object, FW:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(errorMessage);
                throw new Exception(errorMessage);
            }
            var hostPluginID = configAssemblyData.GetItem((uint)ConfigAssemblyObjAttributeID.GuidAndModuleIDs_PluginHostModuleMember);
            var safetyPluginID = configAssemblyData.GetItem((uint)ConfigAssemblyObjAttributeID.GuidAndModuleIDs_PluginSafetyModuleMember);
            var safetyPluginIDField = this.GetSafetyPluginIdField();
            var hostPluginIDField = this.GetHostPluginIdField();

            if (hostPluginID == null || safetyPluginID == null || safetyPluginIDField == null || hostPluginIDField == null)
            {
                string errorMessage = string.Format("Failed to get one of plugin config data, FW:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(errorMessage);
                throw new Exception(errorMessage);
            }

            hostPluginID.SetBuffer(hostPluginIDField.GetBuffer());
            safetyPluginID.SetBuffer(safetyPluginIDField.GetBuffer());
        }

        /// <summary>
        /// Resets the field to its default, then writes the CRC as a decimal string, e.g. 4660 is
        /// stored as "4660".
        /// </summary>
        private void SetProjectCRC(ICIPDataType projectCrc, UInt16 crc)
        {
            if (projectCrc == null)
            {
                Logger.Debug("The project CRC is NULL in Misc file");
                throw new ArgumentNullException("projectCrc");
            }

            projectCrc.SetDefaultValue();
            projectCrc.SetValue(crc.ToString());
        }

        /// <summary>
        /// Writes a freshly generated GUID string into the configuration GUID member, so each call
        /// yields a distinct configuration identity.
        /// </summary>
        private void SetNewConfigurationGuid()
        {
            var configAssemblyData = this.GetConfigAssemblyDataType(ConfigAssemblyObjAttributeID.GuidAndModuleIDs) as ICIPComposeDataType;
            if (configAssemblyData == null)
            {
                string errorMessage = string.Format("Failed to find the GUID attribute in Configuration Assembly Object, FW:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(errorMessage);
                throw new Exception(errorMessage);
            }

            var configAssemblyGuid = configAssemblyData.GetItem((uint)ConfigAssemblyObjAttributeID.GuidAndModuleIDs_ConfigurationGuidMember);
            configAssemblyGuid.Value = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Looks up the configuration assembly object by key prefix and returns the data type of
        /// the requested instance attribute; throws when the object is absent.
        /// </summary>
        private ICIPDataType GetConfigAssemblyDataType(int attributeId)
        {
            var configAssemblyObj = this.GetCIPObj(CIPDefConsts.CIP_ConfigurationAssemblyObj) as ICIPObject;
            if (configAssemblyObj == null)
            {
                string nullObjErrorMessage = string.Format("Failed to get configuration assembly object. FW version:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(nullObjErrorMessage);
                throw new Exception(nullObjErrorMessage);
            }

            var data = configAssemblyObj.GetInstanceAttribute(attributeId).DataType;
            return data;
        }

        private ICIPField GetHostPluginIdField()
        {
            // Throws rather than returning null, so UpdateConfigAssemblyPluginIds reaches its null
            // check only for a missing field.
            ICIPFile hostPluginFile = this.GetCIPObj(CIPDefConsts.CIP_PluginHostFile) as ICIPFile;
            if (hostPluginFile == null)
            {
                string nullObjErrorMessage = string.Format("Failed to get Host Plugin File. FW version:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(nullObjErrorMessage);
                throw new Exception(nullObjErrorMessage);
            }

            var field = hostPluginFile.GetField(PluginHostConsts.PluginHost_ModuleID);
            return field;
        }

        private ICIPField GetSafetyPluginIdField()
        {
            // Only the processor A plugin file is read; its module ID is the one copied into the
            // configuration assembly.
            ICIPFile sftPluginFile = this.GetCIPObj(CIPDefConsts.CIP_PluginFileA) as ICIPFile;
            if (sftPluginFile == null)
            {
                string nullObjErrorMessage = string.Format("Failed to get Safety Plugin File. FW version:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(nullObjErrorMessage);
                throw new Exception(nullObjErrorMessage);
            }

            var field = sftPluginFile.GetField(PluginSafetyConsts.PluginSafetyA_ModuleID);
            return field;
        }

        /// <summary>
        /// Yields the live dictionary values; adding objects while enumerating makes the dictionary
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            foreach (var obj in this.WorkingConfig.Values)
            {
                yield return obj;
            }
        }

        public IConfigObject GetCIPObj(string partialKey)
        {
            // Matches by prefix and returns the first key that starts with partialKey, in the key
            // order of the dictionary; an empty dictionary or no match gives null.
            var fullKey = WorkingConfig.Keys.ToList().Find(item => item.StartsWith(partialKey));

            if (!string.IsNullOrWhiteSpace(fullKey) && WorkingConfig.ContainsKey(fullKey))
                return WorkingConfig[fullKey];
            else
                return null;
        }

        public void AddCIPObj(IConfigObject obj)
        {
            // A second object with the same key is not stored; the first one stays in the working
            // configuration.
            if (!WorkingConfig.ContainsKey(obj.Key))
            {
                WorkingConfig.Add(obj.Key, obj);
            }

            // Only identity objects are watched, because ConfigObject_PropertyChanged reacts only
            // to the assigned-name attribute.
            if (obj.Key.StartsWith(CIPDefConsts.CIP_IdentityObj))
            {
                obj.PropertyChanged += ConfigObject_PropertyChanged;
            }
        }

        public event EventHandler<EventArgs> ConfigurationChanged;

        /// <summary>
        /// Raises ConfigurationChanged with this object as sender, then DeviceNameChanged with the
        /// original sender whether or not the name changed, and finally marks the configuration
        /// dirty.
        /// </summary>
        public void OnConfigurationChanged(object sender, EventArgs args)
        {
            if (null != ConfigurationChanged)
            {
                ConfigurationChanged(this, new EventArgs());
            }

            OnDeviceNameChanged(sender, args);
            this.IsWorkingConfigDirty = true;
        }

        public string DeviceName
        {
            get
            {
                // Throws when no identity object is present, so DeviceName needs the identity
                // object to have been added first.
                var idObj = this.GetCIPObj(CIPDefConsts.CIP_IdentityObj) as ICIPObject;
                if (idObj == null)
                {
                    throw new Exception("Get identity object failed.");
                }
                return idObj.GetInstanceAttribute(IdentityConsts.AssignedName).DataType.Value;
            }
            set
            {
                var idObj = this.GetCIPObj(CIPDefConsts.CIP_IdentityObj) as ICIPObject;
                if (idObj == null)
                {
                    throw new Exception("Get identity object failed.");
                }
                var attr = idObj.GetInstanceAttribute(IdentityConsts.AssignedName);
                var name = attr.DataType.Value;
                // An ordinally equal name returns early, leaving the dirty flag untouched; the
                // setter raises no DeviceNameChanged itself.
                if (string.CompareOrdinal(name, value) == 0)
                {
                    return;
                }
                attr.DataType.Value = value;
                this.IsWorkingConfigDirty = true;
            }
        }

        public event EventHandler<EventArgs> DeviceNameChanged;

        /// <summary>
        /// The sender is expected to be the changed attribute; any other sender, or any attribute
        /// other than the assigned name, is ignored.
        /// </summary>
        public void ConfigObject_PropertyChanged(object sender, EventArgs args)
        {
            var attr = sender as ICIPAttribute;
            if (attr == null || attr.AttrID != IdentityConsts.AssignedName)
            {
                return;
            }

            OnDeviceNameChanged(sender, args);
        }

        public void OnDeviceNameChanged(object sender, EventArgs args)
        {
            if (DeviceNameChanged != null)
            {
                DeviceNameChanged(sender, args);
            }
        }

        /// <summary>
        /// Returns a DeviceNotCompatible code cast to int, comparing the identity uploaded from the
        /// device with the working identity object.
        /// </summary>
        public int CheckCompatibility(IConfigObject onlineIdentity)
        {
            if (onlineIdentity == null)
                return (int)DeviceNotCompatible.OfflineDeviceNotCompatible;

            ushort onlineDeviceTypeCode = (ushort)onlineIdentity.GetCIPDataType(IdentityObjectFullNames.DeviceType).RealValue;

            ushort onlineProductCode = (ushort)onlineIdentity.GetCIPDataType(IdentityObjectFullNames.ProductCode).RealValue;
            // For example, a device reporting product code 0 returns OfflineDeviceNotCompatible
            // before the offline identity is read.
            if (onlineProductCode == 0) // In case of new, the product type and product code are zero
            {
                return (int)DeviceNotCompatible.OfflineDeviceNotCompatible;
            }

            IConfigObject offlineIdentity = GetCIPObj(CIPDefConsts.CIP_IdentityObj);

            CIPProductID.DeviceCompatibilityCode compatibilityCode = CIPProductID.GetConnectionCompatibilityCode(onlineIdentity, offlineIdentity);

            if (compatibilityCode != CIPProductID.DeviceCompatibilityCode.OK)
            {
                // A product type, product code or older-device bit rejects the device even when
                // the revision bit is also set, so these flags are tested before the revision
                // flag.
                if ((compatibilityCode & (CIPProductID.DeviceCompatibilityCode.ProductType | CIPProductID.DeviceCompatibilityCode.ProductCode | CIPProductID.DeviceCompatibilityCode.DeviceCodeIsOlder)) != 0)
                {
                    return (int)DeviceNotCompatible.DeviceNotCompatible;
                }

                // Only the revision bit left set means the working configuration can be converted;
                // any other non-OK bits fall through to Compatible.
                if ((compatibilityCode & CIPProductID.DeviceCompatibilityCode.Revision) == CIPProductID.DeviceCompatibilityCode.Revision)
                {
                    return (int)DeviceNotCompatible.WorkingConfigNeedsConversion;
                }
            }
            return (int)DeviceNotCompatible.Compatible;
        }

        /// <summary>
        /// Fills the CRC fields of verification file A with the current FileCRC of every processor
        /// A and B safety file, then copies A's whole user data to verification file B so both hold
        /// the same content.
        /// </summary>
        public void UpdateVerificationConfig()
        {
            var verifyConfigObj = this.GetCIPObj(CIPDefConsts.CIP_VerifyConfigFileA) as CIPSafetyConfigFile;

            Action<int, string> setCRC = (fieldID, fileID) =>
                {
                    var crcField = verifyConfigObj.GetField(fieldID);
                    var configFile = this.GetCIPObj(fileID) as CIPSafetyConfigFile;

                    // Each CRC is stored big-endian in its field.
                    crcField.SetBuffer(ConvertUtil.ToBigEndianBytes(configFile.FileCRC));
                };
            setCRC(VerificationConfigConsts.ProcessorA_IOConfigCRC, CIPDefConsts.CIP_IOConfigFileA);
            setCRC(VerificationConfigConsts.ProcessorA_APPConfigPart1CRC, CIPDefConsts.CIP_APPConfigPart1FileA);
            setCRC(VerificationConfigConsts.ProcessorA_APPConfigPart2CRC, CIPDefConsts.CIP_APPConfigPart2FileA);
            setCRC(VerificationConfigConsts.ProcessorA_LedConfigCRC, CIPDefConsts.CIP_LedConfigFileA);
            setCRC(VerificationConfigConsts.ProcessorA_PluginCRC, CIPDefConsts.CIP_PluginFileA);
            setCRC(VerificationConfigConsts.ProcessorB_IOConfigCRC, CIPDefConsts.CIP_IOConfigFileB);
            setCRC(VerificationConfigConsts.ProcessorB_APPConfigPart1CRC, CIPDefConsts.CIP_APPConfigPart1FileB);
            setCRC(VerificationConfigConsts.ProcessorB_APPConfigPart2CRC, CIPDefConsts.CIP_APPConfigPart2FileB);
            setCRC(VerificationConfigConsts.ProcessorB_LedConfigCRC, CIPDefConsts.CIP_LedConfigFileB);
            setCRC(VerificationConfigConsts.ProcessorB_PluginCRC, CIPDefConsts.CIP_PluginFileB);

            CIPSafetyConfigFile verifyConfigFileB = this.GetCIPObj(CIPDefConsts.CIP_VerifyConfigFileB) as CIPSafetyConfigFile;
            // Runs after all fields of A are set, so B receives the finished CRCs.
            verifyConfigFileB.ConfigUserData = verifyConfigObj.ConfigUserData;
        }

        /// <summary>
        /// Marks both verification files as verified and stores the same application code in each.
        /// </summary>
        public void SetVerificationID()
        {
            Action<string, UInt16> updateVerifyConfig = (fileID, ApplicationCode) =>
            {
                CIPSafetyConfigFile verifyConfigObj = this.GetCIPObj(fileID) as CIPSafetyConfigFile;

                ICIPField verificationStatusField = verifyConfigObj.GetField(VerificationConfigConsts.VerifiedStatus);
                ICIPField verificationIdField = verifyConfigObj.GetField(VerificationConfigConsts.ApplicationCode);

                verificationStatusField.SetBuffer(new byte[] { 0xAA }); // According to requirements, 0xAA indicates configuration has been verified
                // The code is byte-swapped before BitConverter turns it into the field buffer.
                verificationIdField.SetBuffer(BitConverter.GetBytes(EndianConvertor.Swap(ApplicationCode)));
            };

            UInt16 decimalAppCode = GenerateApplicationCode();
            // Reinterprets the decimal digits as hex: application code 4321 becomes 0x4321
            // (17185), so each decimal digit occupies one hex nibble.
            UInt16 epath = ConvertUtil.UInt16Parse(decimalAppCode.ToString(), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentUICulture);

            updateVerifyConfig(CIPDefConsts.CIP_VerifyConfigFileA, epath);
            updateVerifyConfig(CIPDefConsts.CIP_VerifyConfigFileB, epath);
        }

        /// <summary>
        /// Reverses SetVerificationID for file A: the buffer is read, byte-swapped, formatted as
        /// hex and parsed as a decimal integer, so a stored 0x4321 returns 4321.
        /// </summary>
        public UInt16 GetVerificaitonID()
        {
            CIPSafetyConfigFile verifyConfigObj = this.GetCIPObj(CIPDefConsts.CIP_VerifyConfigFileA) as CIPSafetyConfigFile;
            if(verifyConfigObj != null)
            {
                ICIPField verificationIdField = verifyConfigObj.GetField(VerificationConfigConsts.ApplicationCode);
                UInt16 tmp = BitConverter.ToUInt16(verificationIdField.GetBuffer(), 0);
                UInt16 epath = EndianConvertor.Swap(tmp);
                string hexAppCode = String.Format("{0:x}", epath);
                return ConvertUtil.UInt16Parse(hexAppCode, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentUICulture);
            }
            else
            {
                // Only file A is read; a configuration without it throws GsrException instead of
                // returning a value.
                throw new GsrException(this.GetType().Name, "Verification CIP file 0x1257 does not exist in configuration.");
            }
        }

        /// <summary>
        /// Writes the not-verified status and a zero application code into both verification files;
        /// also called when the session goes offline.
        /// </summary>
        public void ClearVerificationID()
        {
            Action<string> clearVerify = (fileID) =>
                {
                    CIPSafetyConfigFile verifyConfigObj = this.GetCIPObj(fileID) as CIPSafetyConfigFile;

                    ICIPField verificationStatelField = verifyConfigObj.GetField(VerificationConfigConsts.VerifiedStatus);
                    ICIPField verificationIdField = verifyConfigObj.GetField(VerificationConfigConsts.ApplicationCode);

                    verificationStatelField.SetBuffer(new byte[] { 0x3C }); // According to requirements, 0x3C = ASCII '<' indicates configuration HAS NOT been verified
                    verificationIdField.SetBuffer(BitConverter.GetBytes((UInt16)0x0));
                };

            clearVerify(CIPDefConsts.CIP_VerifyConfigFileA);
            clearVerify(CIPDefConsts.CIP_VerifyConfigFileB);
        }

        /// <summary>
        /// Updates the project CRC in the MISC file and the configuration GUID
        /// </summary>
        public void UpdateProjectCRCAndGuid()
        {
            // Fails with an exception, logging the firmware revision, when the misc file or its
            // project CRC entry is missing.
            var miscFile = this.GetCIPObj(CIPDefConsts.CIP_MiscFile) as CIPFile;
            if (miscFile == null)
            {
                string errorMessage = string.Format("Failed to get misc file, FW version:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(errorMessage);
                throw new Exception(errorMessage);
            }

            ICIPDataType projectCrc = miscFile.GetCIPDataType(MiscConfigFullNames.ProjectCRC);
            if (projectCrc == null)
            {
                string errorMessage = string.Format("Failed to get project crc data type, FW version:{0}", this.MetaData.GsrFWRevision);
                Logger.Debug(errorMessage);
                throw new Exception(errorMessage);
            }


            // The old value is kept so that it can be compared with a freshly computed CRC.
            var projectCrcValue = projectCrc.RealValue;
            if (this.MetaData.IsFeatureSupported(FeatureMatrix.NewConfigAssemblyFileSupported))
            {
                // The CRC field is reset before GenerateConfigCRC runs, so the CRC does not cover
                // the old CRC value it is being compared with.
                projectCrc.SetDefaultValue();
                // only update configuration guid in new config product
                // when crc is changed
                if (!this.GenerateConfigCRC().Equals(projectCrcValue))
                {
                    this.SetNewConfigurationGuid();
                }
            }
            // Reset again and recomputed because a new GUID may change the buffers that feed the
            // CRC, and the stored value must match the final content.
            projectCrc.SetDefaultValue();
            SetProjectCRC(projectCrc, GenerateConfigCRC());
        }

        /// <summary>
        ///  Copy processor A safety file user data to the matching processor B files.
        /// </summary>
        public void SyncSafetyConfigFiles()
        {
            // Each processor A file is matched to the B file of the same FileKind; a missing B
            // file throws a NullReferenceException on the assignment.
            foreach (ICIPSafetyConfigFile safetyFile in SafetyConfig)
            {
                if (safetyFile.Processor == eProcessorType.Processor_A)
                {
                    ICIPSafetyConfigFile safetyFileB = SafetyConfig.Find(
                        item => 
                        (((ICIPSafetyConfigFile)item).Processor == eProcessorType.Processor_B) && 
                        ((ICIPSafetyConfigFile)item).FileKind == safetyFile.FileKind) as ICIPSafetyConfigFile;
                    safetyFileB.ConfigUserData = safetyFile.ConfigUserData;
                }
            }
        }

        /// <summary>
        /// Generates the Configuration CRC
        /// </summary>
        public UInt16 GenerateConfigCRC()
        {
            // Concatenates the non-safety, safety and misc buffers in that order, so reordering
            // the loops or the category sorting changes the CRC.
            List<byte> configBuffer = new List<byte>();
            foreach (var item in NonSafetyConfig)
            {
                configBuffer.AddRange(item.GetDownloadableBuffer());
            }

            foreach (IConfigObject item in SafetyConfig)
            {
                ICIPSafetyConfigFile sftConfigObj = item as CIPSafetyConfigFile;
                // Verification files are left out because they hold the CRCs and verification
                // status written from this data.
                if ((sftConfigObj != null) && (sftConfigObj.FileKind != SafetyFileKind.VerficationConfig))
                {
                    configBuffer.AddRange(sftConfigObj.ConfigUserData);
                }
            }

            foreach (var item in MiscConfig)
            {
                configBuffer.AddRange(item.GetDownloadableBuffer());
            }

            // Ethernet objects are not in any of the three lists, so port settings do not affect
            // the project CRC.
            return CRCCalculator.CalculateCRC(configBuffer.ToArray());
        }

        /// <summary>
        /// Generates the Application Code
        /// </summary>
        public UInt16 GenerateApplicationCode()
        {
            // Covers every object in the working configuration, Ethernet and verification files
            // included, unlike GenerateConfigCRC.
            List<byte> appBuffer = new List<byte>();
            foreach (var item in WorkingConfig.Values)
            {
                appBuffer.AddRange(item.GetDownloadableBuffer());
            }

            // Append timestamp to guarantee CRC uniqueness
            Int64 timestamp = DateTime.Now.Ticks;
            // The tick count makes two calls on the same content give different codes.
            appBuffer.AddRange(BitConverter.GetBytes(timestamp));
            UInt16 crc = CRCCalculator.CalculateCRC(appBuffer.ToArray());
            // Keeps the last four decimal digits of the CRC: 54321 formats as "54321" and becomes
            // 4321, and 123 formats as "00123" and becomes 123, so the result is 0 to 9999.
            string decimalCRC = crc.ToString("00000").Substring(1);
            return ConvertUtil.UInt16Parse(decimalCRC);
        }


        /// <summary>
        /// Updates the Device Configuration including the MISC, APP CRC
        /// </summary>
        public void UpdateDeviceConfig()
        {
            // Order matters: B files are synced before the verification CRCs are taken, and the
            // project CRC and GUID are updated last so they cover the values written by the
            // earlier steps.
            SyncSafetyConfigFiles();
            UpdateVerificationConfig();

            if (this.MetaData.IsFeatureSupported(FeatureMatrix.NewConfigAssemblyFileSupported))
            {
                UpdateConfigAssemblyPluginIds();
            }

            UpdateProjectCRCAndGuid();
        }

        /// <summary>
        /// Downloads the Safety Configuration to the device
        /// </summary>
        public bool DownloadSafetyConfig()
        {
            // Sends the safety files in SafetyConfig order, by file kind and then processor.
            return OnlineSession.DownloadConfiguration(SafetyConfig);
        }

        /// <summary>
        /// Downloads the Non-Safety Configuration to the device
        /// </summary>
        public bool DownloadNonSafetyConfig()
        {
            // Non-safety objects are sent before misc objects in a single call; Ethernet objects
            // are not included.
            List<IConfigObject> nonSafetyAndMisc = new List<IConfigObject>();
            nonSafetyAndMisc.AddRange(NonSafetyConfig);
            nonSafetyAndMisc.AddRange(MiscConfig);            

            return OnlineSession.DownloadConfiguration(nonSafetyAndMisc);
        }
        #endregion

        private void OnlineSession_IsOnlineChanged(object sender, TORLELIX.ModelInterface.Comms.OnlineChangeEventArgs e)
        {
            // On going online, the device's verification file A replaces the working copy, keeping
            // the device's verified status and application code, and UpdateVerificationConfig then
            // rewrites the CRC fields from the working files.
            if (e.IsOnline)
            {
                IConfigObject offlineVerifyA = this.GetCIPObj(CIPDefConsts.CIP_VerifyConfigFileA);
                IConfigObject verifyObjA = this.onlineSession_.UploadCIPObject(CIPDefConsts.CIP_VerifyConfigFileA);

                // A failed upload logs an error and returns early, leaving the working
                // verification file and identity object unchanged.
                if (null == verifyObjA)
                {
                    Logger.Error("Upload verification file A failed");
                    return;
                }

                verifyObjA.CopyTo(offlineVerifyA);
                
                this.UpdateVerificationConfig();

                var identityObj = this.GetCIPObj(CIPDefConsts.CIP_IdentityObj);
                // Passes the working identity object to the session's upload overload that takes
                // an object.
                this.OnlineSession.UploadCIPObject(identityObj);

                return;
            }
            else
            {
                // Going offline drops the verified state from the working configuration.
                ClearVerificationID();
            }
        }

        /// <summary>
        /// Sets goOffline to true when the device's Ethernet objects differ from the working ones;
        /// over a non-Ethernet port nothing is compared and goOffline stays false.
        /// </summary>
        public void ProposePortSettingsDownload(out bool goOffline, ref string message)
        {
            Logger.DebugFormat("Propose communication configuration download - STARTED.");

            goOffline = false;

            if (this.OnlineSession.IsCurrentEthernetPort)
            {
                try
                {
                    // The warning text is assigned only when the Ethernet port is in use;
                    // otherwise the caller's message is left as passed in.
                    message = CommsRes.EthernetDownloadWarning;

                    // Only TCP/IP interface and Ethernet link objects are compared; other class
                    // codes leave goOffline unchanged.
                    foreach (IConfigObject offlineObj in this.EthernetConfg)
                    {
                        IConfigObject onlineObj = this.OnlineSession.UploadCIPObject(offlineObj.Key);

                        if (offlineObj.ClassCode == EthernetObjectsClassCode.TCPIPInterfaceObjClassCode)
                        {
                            ModelInterface.Module.TCPIPObject offlineTcpIpObject = new ModelInterface.Module.TCPIPObject(offlineObj);
                            ModelInterface.Module.TCPIPObject onlineTcpIpObject = new ModelInterface.Module.TCPIPObject(onlineObj);

                            goOffline = ! offlineTcpIpObject.Equals(onlineTcpIpObject);
                        }

                        if (offlineObj.ClassCode == EthernetObjectsClassCode.EthernetLinkObjectClassCode)
                        {
                            ModelInterface.Module.EthernetLinkObject offlineEthernetLinkObject = new ModelInterface.Module.EthernetLinkObject(offlineObj);
                            ModelInterface.Module.EthernetLinkObject onlineEthernetLinkObject = new ModelInterface.Module.EthernetLinkObject(onlineObj);

                            goOffline = ! offlineEthernetLinkObject.Equals(onlineEthernetLinkObject);
                        }

                        // Stops at the first difference so a later equal object cannot reset
                        // goOffline to false.
                        if (goOffline)
                            break;
                    }
                }
                catch (Exception e)
                {
                    // In case any exception occurs during proposing the download, default return will be go offline:
                    goOffline = true;
                    Logger.DebugFormat("Propose download exception: {0}.", e.Message);
                }
            }
            else
            {
                Logger.DebugFormat("USB port will not be checked.");
            }
            Logger.DebugFormat("Propose communication configuration download - Completed: GoOffline = {0}.", goOffline);
        }

        /// <summary>
        /// With ignoreChanges set, the device's current Ethernet objects are uploaded and sent back
        /// unchanged instead of the working ones.
        /// </summary>
        public bool DownloadPortSettings(bool ignoreChanges = false)
        {
            List<IConfigObject> configFiles = this.EthernetConfg;

            if (ignoreChanges)
            {
                try
                {
                    // Upload the Port Settings objects to ensure there is no change downloaded accidentally:
                    configFiles = new List<IConfigObject>();
                    foreach (IConfigObject offlineObj in this.EthernetConfg)
                    {
                        IConfigObject onlineObj = this.OnlineSession.UploadCIPObject(offlineObj.Key);
                        configFiles.Add(onlineObj);
                    }
                }
                catch (Exception e)
                {
                    // In case any exception occurs during uploading the port settings, default return will be false:
                    Logger.DebugFormat("Propose download exception: {0}.", e.Message);
                    // A failed upload returns false and nothing is downloaded.
                    return false;
                }
            }
            
            // Without ignoreChanges this sends the working Ethernet objects, ordered by class code
            // and instance ID.
            return this.OnlineSession.DownloadConfiguration(configFiles);
        }
    }
}
