/*
 * Holds the universal-port configuration file: an array of per-slot module records, where ModuleID
 * 65535 marks an empty slot, serialized to and from a CIP packet. Adding or removing a module
 * follows a set order. First the module's CIP objects are created or deleted through a
 * UPCIPManager. Then the IO configuration is optionally updated, the slot record is written and
 * the valid-module count adjusted. Last, ConfigurationChanged is raised. SyncWithUPAutoConfig
 * compares each slot with the auto-detected configuration and adds, replaces or removes modules to
 * match it. HSC modules may be swapped for a plain module depending on the working mode stored in
 * the motion/HSC application object.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System.IO;
    using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

    [Serializable]
    [TypeVersion("9.0")]
    public class UniversalPortConfig : CIPFile 
    {  
        #region
        public delegate void ConfigChangedHandler(object obj, UPMConfigChangedEventArgs eventArg);
        /// <summary>
        /// The field target keeps the event's subscriber list out of serialization, so a
        /// deserialized instance starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event ConfigChangedHandler ConfigurationChanged;

        /// <summary>
        /// Suppresses ConfigurationChanged while FromPacket rebuilds the slot array; being
        /// non-serialized, it is false on a deserialized instance.
        /// </summary>
        [NonSerialized]
        private bool m_holdOnEvent = false;

        /// <summary>
        /// Raises ConfigurationChanged with a DataChanged hint, the slot and whether the module is
        /// an IO module. Nothing is raised while m_holdOnEvent is set or when no handler is
        /// attached.
        /// </summary>
        private void OnConfigurationChanged(int slot, bool isUPIOModule)
        {
            if (m_holdOnEvent)
            {
                return;
            }
            if (ConfigurationChanged != null)
            {
                UPMConfigChangedEventArgs e = new UPMConfigChangedEventArgs(DataModelEventArgs.eHint.DataChanged,
                    slot, isUPIOModule);

                ConfigurationChanged(this, e);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Catalog names returned by GetModuleNameString; Upm2080SdRtc and UPM2080MEMBAKRTC2 are
        /// not placed in the lookup dictionary, so they are never returned from it.
        /// </summary>
        public const string UPM2080BACKUPMEM = "2080-BACKUPMEM";
        public const string UPM2080MEMBAKRTC = "2080-MEMBAK-RTC";
        public const string Upm2080SdRtc = "2080-SDMEMRTC-SC";
        public const string UPM2080MEMBAKRTC2 = "2080-MEMBAK-RTC2";        
        public const string UPM2080RTC = "2080-RTC";
        public const string UPM2080SERIALISOL = "2080-SERIALISOL";
        public const string UPM2080LCD = "2080-LCD";
        public const string UPM2080TRIMPOT6 = "2080-TRIMPOT6";
        public const string UPM2080IF2 = "2080-IF2";
        public const string UPM2080IF4 = "2080-IF4";
        public const string UPM2080OF2 = "2080-OF2";
        public const string UPM2080TC2 = "2080-TC2";
        public const string UPM2080RTD2 = "2080-RTD2";

        /// <summary>
        /// Slot count. The constructors, the NumberOfUniversalPort and Modules setters, and
        /// FromPacket keep it equal to m_Modules.Length.
        /// </summary>
        private ushort m_NumberOfUP = 0;

        /// <summary>
        /// Maps physical module IDs to catalog names; filled once by the static constructor and
        /// only read afterwards.
        /// </summary>
        private static Dictionary<ushort, string> _moduleDictionary;

        /// <summary>
        /// Returns 65535, the empty-slot marker, when Modules is null or slot is past the end. For
        /// example, with 2 ports, slot 2 gives 65535. Slot must be non-negative.
        /// </summary>
        public ushort GetUPModuleModuleID(int slot)
        {
            ushort iModuleID = 65535;
            if ((this.Modules != null) && (slot < this.Modules.Length))
            {
                iModuleID = this.Modules[slot].ModuleID;            
            }

            return iModuleID;
        }

        /// <summary>
        /// Get the count of UP Module with the unique ModuleID
        /// </summary>
        public ushort GetModuleCount(ushort? upModuleID, ushort vendorID, ushort revision, bool ingoreRev)
        {
            // Counts slots whose record matches vendor and module ID, and also revision unless
            // ingoreRev is set. A null upModuleID never equals a ushort ModuleID under lifted
            // comparison, so the count is then 0.
            IEnumerable<UPModuleConfig> modules = Modules.Where(moduleConfig => IsSameUpm(upModuleID, vendorID, revision, moduleConfig, ingoreRev));

            return (ushort)modules.Count();
        }

        private bool IsSameUpm(ushort? upModuleID, ushort vendorID, ushort revision, UPModuleConfig moduleConfig, bool ignoreRev)
        {
            if (ignoreRev)
            {
                return moduleConfig.VendorID == vendorID && moduleConfig.ModuleID == upModuleID;
            }
            else
            {
                return moduleConfig.VendorID == vendorID && moduleConfig.ModuleID == upModuleID &&
                   moduleConfig.Revision == revision;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each ID may appear only once in this table;
        /// IDs not listed have no name.
        /// </summary>
        static UniversalPortConfig()
        {
            _moduleDictionary = new Dictionary<ushort, string>();

            // UPM
            _moduleDictionary.Add(0x0001, UPM2080BACKUPMEM);
            _moduleDictionary.Add(0x0002, UPM2080MEMBAKRTC);
            _moduleDictionary.Add(0x0003, UPM2080RTC);

            // UPS
            _moduleDictionary.Add(0x0020, UPM2080SERIALISOL);

            // UPD            
            _moduleDictionary.Add(0x0040, UPM2080LCD);                                  

            // UPI
            _moduleDictionary.Add(0x0048, UPM2080TRIMPOT6);   
            _moduleDictionary.Add(0x0060, UPM2080IF2);                                  
            _moduleDictionary.Add(0x0062, UPM2080IF4);
            _moduleDictionary.Add(0x0064, UPM2080OF2);
            _moduleDictionary.Add(0x0066, UPM2080TC2);
            _moduleDictionary.Add(0x0068, UPM2080RTD2);
        }

        /// <summary>
        /// Returns an empty string for an unknown ID instead of throwing.
        /// </summary>
        public static string GetModuleNameString(ushort moduleID)
        {
            string name = string.Empty;
            if ((_moduleDictionary != null) && (_moduleDictionary.ContainsKey(moduleID)))
            {
                name = _moduleDictionary[moduleID];
            }

            return name;
        }

        #endregion

        #region

        /// <summary>
        /// Order matters. CIP objects are added for the module exactly as passed, before an HSC IO
        /// module may be swapped for a plain module. The IO config sync, the slot record and the
        /// event then use the possibly swapped module. notFireIOWringEvent suppresses only the
        /// event.
        /// </summary>
        public virtual void AddUPModule(int slot, IUPModule upModule, bool bSyncWithIOConfig, bool notFireIOWringEvent = false)
        {
            AddConfigCIPObjectForUP(upModule, slot);
            if (PPICDConstants.IsUPIOHSC((ushort)upModule.PhysicalID))
            {
                upModule = FindHSCUpModule(slot, upModule);
            }

            if (bSyncWithIOConfig)
            {
                SyncWithIOConfigForAddOrReplaceModule(slot, upModule);
            }

            AddUPModuleForUniversalPortConfig(slot, upModule);

            if (!notFireIOWringEvent)
            {
                OnConfigurationChanged(slot, upModule as IUPIOModule != null);
            }
        }

        /// <summary>
        /// Only HSCCounting mode turns a UPIOModule into a plain UPModule; any other mode or module
        /// type comes back unchanged.
        /// </summary>
        private IUPModule FormatHSCModulePerWorkingMode(IUPModule upModule,eMotionHscMode workMode)
        {           
            if (workMode == eMotionHscMode.HSCCounting && upModule is UPIOModule)
            {
                upModule = ConstructNewUPModule(upModule);
            }
           
            return upModule;
        }

        /// <summary>
        /// Looks up the slot's configured working mode. The application object stores slots
        /// one-based, so slot 0 matches SlotID 1. Without that object or a matching entry, the
        /// module is returned unchanged.
        /// </summary>
        private IUPModule FindHSCUpModule(int slot, IUPModule upModule)
        {
            MotionHSCApplicationCIP motionHscAppCip = DeviceInfo.Instance.FindObject<MotionHSCApplicationCIP>
                                        (SuperTDBConstants.GUID_MotionHSCApplicationCIP);
            if (motionHscAppCip == null)
            {
                return upModule;
            }
            // FirstOrDefault returns null when no entry matches, which the next check turns into
            // the unchanged return.
            MotionHSCInfo motionHscInfo = motionHscAppCip.ConfiguredMotionHSC.FirstOrDefault(c => c.SlotID == slot + 1);
            if (motionHscInfo == null)
            {
                return upModule;
            }

            // The caller gets back the module reshaped for the configured working mode.
            upModule = FormatHSCModulePerWorkingMode(upModule, motionHscInfo.MotionHSCApplicationMode);
            return upModule;
        }

        /// <summary>
        /// Copies the identity fields into a new UPModule. A module that is not an IUPIOModule is
        /// returned as is.
        /// </summary>
        private IUPModule ConstructNewUPModule(IUPModule upIOModule)
        {
            if (upIOModule as IUPIOModule == null)
            {
                return upIOModule;
            }
         
            return new UPModule()
            {
                Name = upIOModule.Name,
                PhysicalID = upIOModule.PhysicalID,
                FWOSRevision = upIOModule.FWOSRevision,
                ModuleRev = upIOModule.ModuleRev,
                ProductCode = upIOModule.ProductCode,
                ProductType = upIOModule.ProductType,
                VendorID = upIOModule.VendorID
            };
        }

        /// <summary>
        /// Modules that SuperTDB does not know, as judged by IsIOFrameworkModule, get no CIP
        /// objects.
        /// </summary>
        private void AddConfigCIPObjectForUP(IUPModule upModule, int slot)
        {
            if (IsIOFrameworkModule(upModule))
            {
                return;
            }
            IUPCIPManager upCIPManager = GetUPCIPManager();
            upCIPManager.AddCIPUP(upModule, slot);
        }

        /// <summary>
        /// Virtual so subclasses can supply another IUPCIPManager; a new manager is created on
        /// every call.
        /// </summary>
        protected virtual IUPCIPManager GetUPCIPManager()
        {
            IUPCIPManager upCIPManager = new UPCIPManager();
            return upCIPManager;
        }

        /// <summary>
        /// IO modules are added to IOConfig at the slot, and any other module clears the slot
        /// there. The method does nothing when no IOConfig object exists.
        /// </summary>
        protected virtual void SyncWithIOConfigForAddOrReplaceModule(int slot, IUPModule iUP)
        {
            IOConfig ioConfig = DeviceInfo.Instance.FindObject<IOConfig>(i => ((IConfigObject)i).GetGuid() == SuperTDBConstants.GUID_IOConfig);
            if (ioConfig == null)
            {
                return;
            }

            if (iUP is IUPIOModule)
            {
                ioConfig.AddUPModule(slot, iUP);
            }
            else
            {
                ioConfig.DeleteUPModule(slot);
            }
        }
       
        /// <summary>
        /// Throws InvalidOperationException on an empty slot. Otherwise the steps mirror
        /// AddUPModule: CIP objects are removed using the stored module, the IO config is
        /// optionally cleared, the slot record is reset to empty, and the event is raised.
        /// </summary>
        public virtual void RemoveUPModule(int slot, bool bSyncWithIOConfig)
        {
            IUPModule moduleObject = GetUPModuleObject(slot);
            if (moduleObject == null)
            {
                throw new InvalidOperationException(string.Format("Cannot delete empty slot {0}", slot));
            }

            RemoveConfigCIPObjectForUP(moduleObject, slot);

            if (bSyncWithIOConfig)
            {
                SyncWithIOConfigForRemoveModule(slot);
            }

            RemoveUPModuleForUniversalPortConfig(slot);
            OnConfigurationChanged(slot, moduleObject as IUPIOModule != null);
        }

        private void RemoveConfigCIPObjectForUP(IUPModule upModule, int slot)
        {
            if (IsIOFrameworkModule(upModule))
            {
                return;
            }
            IUPCIPManager upCIPManager = GetUPCIPManager();
            upCIPManager.DeleteCIPUP(upModule, slot);
        }

        protected virtual void SyncWithIOConfigForRemoveModule(int slot)
        {
            IOConfig ioConfig = DeviceInfo.Instance.FindObject<IOConfig>(i => ((IConfigObject)i).GetGuid() == SuperTDBConstants.GUID_IOConfig);
            if (ioConfig != null)
            {
                ioConfig.DeleteUPModule(slot);
            }
        }

        /// <summary>
        /// Returns null for an empty slot (ModuleID 65535); slot must be a valid index into Modules
        /// because it is read without a range check.
        /// </summary>
        private IUPModule GetUPModuleObject(int slot)
        {
            UPModuleConfig moduleConfig = Modules[slot];
            if (moduleConfig.ModuleID != 65535)
            {
                return moduleConfig.UPModule;
            }
            return null;
            
        }

        #endregion       

        #region

        /// <summary>
        /// Returns the number of slots that were added, replaced or removed to match the auto
        /// configuration.
        /// </summary>
        public int SyncWithUPAutoConfig()
        {
            UPAutoConfig upAutoConfig = GetUPAutoConfig();
            return DiscoverUPConfigByAutoConfig(upAutoConfig);           
        }

        private int DiscoverUPConfigByAutoConfig(UPAutoConfig upAutoConfig)
        {
            int discoverUpCount = 0;
            // Each index up to the auto config's port count must also be valid in this object's
            // Modules, since GetUPModuleObject indexes it directly.
            for (int index = 0; index < upAutoConfig.NumberOfUniversalPort; index++)
            {
                if (DiscoverUPConfigBySlot(upAutoConfig, index))
                {
                    ++discoverUpCount;
                }
            }
            return discoverUpCount;
        }

        /// <summary>
        /// Cases: if the auto module is present and the slot is empty, add it. If both are present
        /// but the vendor or physical ID differ, replace. If the auto slot is empty but this slot
        /// is filled, remove. Otherwise nothing changes and the result is false. A revision
        /// difference alone does not cause a replace.
        /// </summary>
        private bool DiscoverUPConfigBySlot(UPAutoConfig upAutoConfig, int index)
        {
            IUPModule autoUPModule = GetAutoUPModule(upAutoConfig, index);
            IUPModule configUPModule = GetUPModuleObject(index);
            if (IsNotEmptyInAutoConfig(autoUPModule))
            {
                int autoVenderID = autoUPModule.VendorID;
                int autoPhysicalID = autoUPModule.PhysicalID;
                // The module that is added is the revision chosen by UPRevSelector, while the
                // comparison uses the auto module's vendor and physical IDs.
                IUPModule rightUPModule = GetRightModule(autoUPModule);
                if (HasDownloadUPConfigInSlot(configUPModule))
                {
                    if (IsDifferentModuleBetweenAutoAndConfig(configUPModule, autoVenderID, autoPhysicalID))
                    {
                        ReplaceUPModule(index, rightUPModule);
                        return true;
                    }
                }
                else
                {
                    AddUPModule(index, rightUPModule, true);
                    return true;
                }
            }
            else if (HasDownloadUPConfigInSlot(configUPModule))
            {
                RemoveUPModule(index, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replacement is remove then add. ConfigurationChanged therefore fires twice, and
        /// NumberOfValidUP drops by one and then rises by one.
        /// </summary>
        private void ReplaceUPModule(int index,IUPModule rightUPModule)
        {
            RemoveUPModule(index, true);
            AddUPModule(index, rightUPModule, true);    
        }

        private bool IsDifferentModuleBetweenAutoAndConfig(IUPModule configUPModule, int autoVenderID, int autoPhysicalID)
        {
            return configUPModule.VendorID != autoVenderID
                    || configUPModule.PhysicalID != autoPhysicalID;          
        }

        private bool HasDownloadUPConfigInSlot(IUPModule configUPModule)
        {
            return configUPModule != null;     
        }

        private bool IsNotEmptyInAutoConfig(IUPModule autoUPModule)
        {
            return autoUPModule != null;         
        }

        private IUPModule GetAutoUPModule(UPAutoConfig upAutoConfig, int index)
        {
            UPModuleConfig autoUPModuleConfig = upAutoConfig.Modules[index];
            return autoUPModuleConfig.UPModule;
        }

        private UPAutoConfig GetUPAutoConfig()
        {
            // Uses the overridable GetDeviceInfo, while the IO config lookups call
            // DeviceInfo.Instance directly.
            IDeviceInfo deviceInfo = this.GetDeviceInfo();
            UPAutoConfig upAutoConfig = deviceInfo.FindObject<UPAutoConfig>
                    (i => ((IConfigObject)i).GetGuid() == SuperTDBConstants.GUID_UPAutoConfig);
            return upAutoConfig;
        }

        protected virtual IDeviceInfo GetDeviceInfo()
        {
            IDeviceInfo deviceInfo = DeviceInfo.Instance;
            return deviceInfo;
        }

        private IUPModule GetRightModule(IUPModule upModule)
        {
            return UPRevSelector.GetSituableUPModuleForDiscover(upModule);
        }

        [NonSerialized]
        private IUPRevSelector _upRevSelector = null;
        /// <summary>
        /// Created lazily under a lock on this instance. Because the field is non-serialized, a
        /// deserialized instance builds a new UPSuitableRevSelector on first use. Virtual so
        /// subclasses can return a different selector.
        /// </summary>
        public virtual IUPRevSelector UPRevSelector
        {
            get
            {
                lock (this)
                {
                    if (_upRevSelector == null)
                    {
                        _upRevSelector = new UPSuitableRevSelector();
                    }
                }
                return _upRevSelector;
            }
        }
        #endregion

        /// <summary>
        /// True when a module is given but SuperTDB has no entry for its vendor, physical ID and
        /// revision; a null module gives false.
        /// </summary>
        protected virtual bool IsIOFrameworkModule(IUPModule iUP)
        {
            return (iUP != null && null == SuperTDB.Instance.GetUPModule((ushort)iUP.VendorID, (ushort)iUP.PhysicalID, (ushort)iUP.ModuleRev));
        }

        /// <summary>
        /// Count of occupied slots, maintained incrementally by add and remove rather than
        /// recomputed from m_Modules.
        /// </summary>
        private ushort m_NumberOfValidUP = 0;
        private UPModuleConfig[] m_Modules = null;

        /// <summary>
        /// Starts with no slots.
        /// </summary>
        public UniversalPortConfig()
            : base(310, 0, null)
        {
            m_NumberOfUP = 0;
            m_Modules = new UPModuleConfig[0];
        }

        public UniversalPortConfig(ushort numberOfUP)
            :this(numberOfUP,null)
        {
        }

        /// <summary>
        /// More than 5 ports throws ArgumentException. For a nonzero count, every slot starts as a
        /// new record marked empty with ModuleID 65535.
        /// </summary>
        public UniversalPortConfig(ushort numberOfUP, IMicro800Data data) 
            : base(310, 0, data)
        {
            if (numberOfUP > 5)
            {
                throw new ArgumentException();
            }
            if (m_Modules == null || m_NumberOfUP != numberOfUP)
            {
                if (numberOfUP == 0)
                {
                    m_Modules = new UPModuleConfig[0];
                }
                else
                {
                    m_Modules = new UPModuleConfig[numberOfUP];
                    for (int i = 0; i < numberOfUP; i++)
                    {
                        m_Modules[i] = new UPModuleConfig();
                        m_Modules[i].ModuleID = 65535;
                    }
                }
                m_NumberOfUP = numberOfUP;
            }
        }
        public ushort NumberOfUniversalPort
        {
            get
            {
                return m_NumberOfUP;
            }
            // Resizing keeps existing slot records, drops any beyond the new count, fills new
            // slots with empty records and recomputes FileSize. For example, going from 2 to 4
            // ports keeps slots 0–1, adds empty slots 2–3, and sets FileSize to 4 ×
            // UPMInfoBytesLen + UPMNumBytesLen.
            set
            {
                if (m_NumberOfUP != value)
                {
                    int curNumberOfUP = m_Modules.Length;
                    Array.Resize(ref m_Modules, value);

                    m_NumberOfUP = value;
                    for (int i = curNumberOfUP; i < value; i++)
                    {
                        m_Modules[i] = new UPModuleConfig();
                        m_Modules[i].ModuleID = 65535;
                    }

                    FileSize = m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen;
                }
            }
        }

        public ushort NumberOfValidUP
        {
            get
            {
                return m_NumberOfValidUP;
            }
            set
            {
                m_NumberOfValidUP = value;
            }
        }

        public UPModuleConfig[] Modules
        {
            get
            {
                return m_Modules;
            }
            // A value of a different length reallocates the array and recomputes FileSize; with
            // the same length the existing array is reused. Either way the elements of value are
            // copied in, and value must not be null.
            set
            {
                if (m_Modules.Length != value.Length)
                {
                    m_NumberOfUP = (ushort)value.Length;
                    m_Modules = new UPModuleConfig[m_NumberOfUP];
                    FileSize = m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen;
                }

                Array.Copy(value, m_Modules, m_NumberOfUP);
            }
        }

        /// <summary>
        /// Returns false without any change when slot is past the end; callers turn that into a
        /// change of 0 in NumberOfValidUP.
        /// </summary>
        private bool SetUPModule(int slot, ushort moduleID, ushort vendorID, ushort revisionID)
        {
            if (slot < Modules.Length)
            {
                Modules[slot].ModuleID = moduleID;
                Modules[slot].VendorID = vendorID;
                Modules[slot].Revision = revisionID;
                return true;
            }
            
            return false;
        }


        
        private void AddUPModuleForUniversalPortConfig(int slot, IUPModule iUP)
        {
            // Adds 1 to NumberOfValidUP only when the slot exists.
            NumberOfValidUP += SetUPModule(slot, (ushort)iUP.PhysicalID, (ushort)iUP.VendorID, (ushort)iUP.ModuleRev) ? (ushort)1:(ushort)0;
        }

        private void RemoveUPModuleForUniversalPortConfig(int slot)
        {
            // Resets the slot to the empty marker, with the invalid vendor and revision constants,
            // and subtracts 1 only when the slot exists.
            NumberOfValidUP -= SetUPModule(slot, 65535, 
                    (ushort)PPICDConstants.ModuleVendorID_INVALID, 
                    (ushort)PPICDConstants.ModuleProductRevision_INVALID) ? (ushort)1:(ushort)0;
        }

        /// <summary>
        /// Upload and download each name a single GUID and pass 12 as the final argument; any other
        /// type returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            switch (uploadDownloadType)
            {
                case eUploadDownload.Upload:
                    {
                        return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload },
                            12);
                    }
                case eUploadDownload.Download:
                    {
                        return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download },
                            12);
                    }
                default:
                {
                        return null; 
                    }
                
            }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_UPConfig;
        }

        /// <summary>
        /// Sets the record's Slot, then reshapes the stored module for the new mode. The reshaped
        /// module goes to the IO config sync and the event, but is not written back into Modules.
        /// The IO sync here always runs.
        /// </summary>
        public void ChangeHSCModuleMode(int slot, eMotionHscMode workMode)
        {
            Modules[slot].Slot = slot;
            IUPModule newrUpModule = FormatHSCModulePerWorkingMode(Modules[slot].UPModule, workMode);
            SyncWithIOConfigForAddOrReplaceModule(slot,newrUpModule);
            OnConfigurationChanged(slot, newrUpModule as IUPIOModule != null);
        }

        #region  CIPFile

        /// <summary>
        /// Events are held off while the slot array is rebuilt. The layout is a UInt16 port count,
        /// then one record per port, read in the controller's byte order. Data shorter than count ×
        /// UPMInfoBytesLen + UPMNumBytesLen throws ArgumentException. Setting NumberOfUniversalPort
        /// first creates padding records, which the loop then replaces.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            m_holdOnEvent = true;
            using (MemoryStream mstream = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(mstream, SuperTDB.Instance.IsBigEndianController))
                {
                    NumberOfUniversalPort = reader.ReadUInt16();
                    FileSize = m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen;
                    if (data.Length < FileSize)
                    {
                        throw new ArgumentException();
                    }
                    m_Modules = new UPModuleConfig[m_NumberOfUP];

                    for (int index = 0; index < m_NumberOfUP; index++)
                    {
                        m_Modules[index] = new UPModuleConfig();
                        m_Modules[index].FromPacket(reader);
                    }
                    m_holdOnEvent = false;
                }
            }
        }

        /// <summary>
        /// Writes the layout FromPacket reads, the count followed by each record in the
        /// controller's byte order, and updates FileSize to match.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);

            writer.Add(m_NumberOfUP);
            for (int index = 0; index < m_NumberOfUP; index++)
            {
                m_Modules[index].ToPacket(writer);
            }
            FileSize = m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen;
            return writer.Data.ToArray();
        }


        #endregion

        #region Object overrides
   
        /// <summary>
        /// Uses the base hash. Since Equals also requires base.Equals, objects equal here hash
        /// alike as long as the base keeps that rule.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
   
        /// <summary>
        /// Equal when the base considers the objects equal and both the port count and the slot
        /// records compare equal through Utility.ArrayCompare.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj)
            {
                return true;
            }

            bool isEqual = false;

            if (base.Equals(obj))
            {
                UniversalPortConfig upConfig = obj as UniversalPortConfig;

                if (upConfig != null)
                {
                    isEqual = (NumberOfUniversalPort == upConfig.NumberOfUniversalPort)
                                && (Utility.ArrayCompare(Modules, upConfig.Modules));
                }
            }

            return isEqual;
        }

        #endregion

    }
}
