using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.StdDrive;
using System.Linq;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.DPI.DeviceInfo;
using System.Globalization;
using LORLEVEX.Model.DPI.DisplayLanguage;
using System.Threading;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.StdDrive.Node;
using CompareResult = LORLEVEX.Model.StdDrive.Node.CompareResult;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.Node
{
    internal class DpiNode : Model.Core.Node, IDpiNode, IStdDriveNode, INetworkSettings
    {
        static DpiNode()
        {
            // The key pairs the node type with the DPI message type. Both the read-source factory
            // and the record-download adapter are registered under it.
            DataToConnectionId idMessageToNodeStatus = new DataToConnectionId(typeof(IDpiNode).GUID, typeof(DpiMessage).GUID);

            Adapters.CatalogAdapters[typeof(DpiNode)] = new NodeCatalogAdapter();

            Adapters.ChangingDataToSourceAdapterFactories[idMessageToNodeStatus] = new DpiReadSourceFactory();
            Adapters.RecordDownloadAdapters[idMessageToNodeStatus] = new DpiNodeCacheIuxmlAdapter();

            Model.Core.Iuxml.IuxmlAdapters.IuuxNodeAdapters[typeof(IDpiNode).GUID] = new DpiNodeCacheIuxmlAdapter();
        }

        #region fields
        private NodeCatalogData m_catalogData = new NodeCatalogData();
        public readonly static Version Version1 = new Version(1, 0);

        private DpiUploadNode m_uploadNode;
        private DpiDownloadNode m_downloadNode;
        private DpiStatusFeedbackValue m_statusFeedback;
        private DpiCommandReferenceValue m_commandReference;
        private DpiControl m_control;
        private DpiWriteEnabledValue m_writeEnabled;

        private StdDrive.Node.ISendDpiGenericAdapter m_sendGenericAdapter;

        private StdDrivePortDictionary m_stdDrivePorts;
        private PortDictionary m_ports;
        #endregion fields

        #region Catalog Data
        public bool SupportAutomaticLanguageChanges
        {
            get
            {
                return true;
            }
        }

        public NodeCatalogData CatalogData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_catalogData; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                m_catalogData = value;
            }
        }

        public DraroVioBrandCode LegalBrand
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.CatalogData.Brand; }
        }
        #endregion Catalog Data

        #region IDpiNode Members
        public IDpiPortManagement PortManagement { get; private set; }

        StdDrive.Node.IStdDrivePortManagement StdDrive.Node.IStdDriveNode.PortManagement
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.PortManagement; }
        }

        public IIgnoreOfflineComm IgnoreOfflineComm { get; private set; }

        public IDpiUploadNode UploadNode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_uploadNode; }
        }

        public IDpiDownloadNode DownloadNode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_downloadNode; }
        }

        public IDpiWriteEnabledValue WriteEnabled
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_writeEnabled; }
        }

        public IReadOnlyDictionary<byte, IDpiPort> Ports
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_ports; }
        }

        IReadOnlyDictionary<byte, IStdDriveModule> StdDrive.Node.IStdDriveNode.Ports
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_stdDrivePorts; }
        }

        public IDpiStatusFeedbackValue StatusFeedback
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_statusFeedback; }
        }

        public IDpiCommandReferenceValue CommandReference
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_commandReference; }
        }

        public StdDrive.Node.IStdDriveControl Control
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_control; }
        }

        public StdDrive.Node.IStdDriveNodeUtility Utility
        {
            get { return (StdDrive.Node.IStdDriveNodeUtility)base.Utility; }
        }
        #endregion IDpiNode Members

        public DpiNode()
            : base(typeof(IDpiNode).GUID)
        {
            m_ports = new PortDictionary(this);
            m_stdDrivePorts = new StdDrivePortDictionary(m_ports);

            this.IgnoreOfflineComm = new IgnoreOfflineComm(this);
        }

        public string GetDeviceHelpLocation(DraroVioId moduleID, DraroVioId hostId)
        {
            // Looks for a help file in the common Fenlevio Help folder. The file name is built
            // from the culture LCID, brand, family, power structure, custom code, host family and
            // host config. The order tried is the exact UI culture, then its neutral culture, then
            // 0409, then 0009, and finally StdDriveHelper's location. Any exception is logged and
            // null is returned.
            try
            {
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\Fenlevio\\Help\\";
                string file;

                // A drive family with multiple config codes uses 0 for the power structure, so a
                // single help file covers every config in the family.
                byte drivePowerStructure = 0;
                bool drivePresent = this.Utility.IdHasMultipleConfigCodes(moduleID);

                if (!drivePresent)
                {
                    drivePowerStructure = moduleID.ConfigCode;
                }
              
                IDpiPort port = this.GetPort(0);

                byte hostFamilyCode, hostConfigCode;
                // If no host ID is given, the host codes are taken from port 0.
                if (RefEqualityExtensions.IsNull(hostId))
                {
                    DpiId hostda = port.BasicId;
                    hostFamilyCode = hostda.FamilyCode;
                    hostConfigCode = hostda.ConfigCode;
                }
                else
                {
                    hostFamilyCode = hostId.FamilyCode;
                    hostConfigCode = hostId.ConfigCode;
                }

                // As an example, LCID 0x0407, brand 1, family 0x20, power 0, custom 0x0003, host
                // family 0x20 and host config 0x04 give 0407012000000032004.chm.
                file = string.Format(CultureInfo.InvariantCulture, "{0:X4}{1:X2}{2:X2}{3:X2}{4:X4}{5:X2}{6:X2}.chm",
                    Thread.CurrentThread.CurrentUICulture.LCID, (byte)moduleID.BrandCode, moduleID.FamilyCode,
                    drivePowerStructure, moduleID.CustomCode, hostFamilyCode, hostConfigCode);

                if (System.IO.File.Exists(dir + file))
                {
                    return dir + file;
                }

                file = string.Format(CultureInfo.InvariantCulture, "{0:X4}{1:X2}{2:X2}{3:X2}{4:X4}{5:X2}{6:X2}.chm",
                    CultureExtensions.GetNeutralCulture(Thread.CurrentThread.CurrentUICulture).LCID, (byte)moduleID.BrandCode, moduleID.FamilyCode,
                    drivePowerStructure, moduleID.CustomCode, hostFamilyCode, hostConfigCode);

                if (System.IO.File.Exists(dir + file))
                {
                    return dir + file;
                }

                file = string.Format(CultureInfo.InvariantCulture, "0409{0:X2}{1:X2}{2:X2}{3:X4}{4:X2}{5:X2}.chm",
                    (byte)moduleID.BrandCode, moduleID.FamilyCode,
                    drivePowerStructure, moduleID.CustomCode, hostFamilyCode, hostConfigCode);

                if (System.IO.File.Exists(dir + file))
                {
                    return dir + file;
                }

                file = string.Format(CultureInfo.InvariantCulture, "0009{0:X2}{1:X2}{2:X2}{3:X4}{4:X2}{5:X2}.chm",
                    (byte)moduleID.BrandCode, moduleID.FamilyCode,
                    drivePowerStructure, moduleID.CustomCode, hostFamilyCode, hostConfigCode);

                if (System.IO.File.Exists(dir + file))
                {
                    return dir + file;
                }

                return StdDriveHelper.GetDeviceHelpLocation(moduleID, drivePresent);
            }
            catch (Exception ex)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unexpected exception: GetDeviceHelpLocation", ex);
                }

                return null;
            }
        }

        public string GetDeviceHelpLocation(DraroVioId id)
        {
            return this.GetDeviceHelpLocation(id, null);
        }

        #region IDpiNode Overrides
        /// <summary>
        /// Returns null when the module is null, belongs to another node, is disposed, or is not at
        /// sub-element 0 or 1. isReal is true only for sub-element 0.
        /// </summary>
        public IDpiPort GetPort(IModule port, out bool isReal)
        {
            if (port.IsNull() || !((INodeCacheable)port).Node.RefEquals(this) || ((ICacheableObject)port).IsDisposed)
            {
                isReal = false;
                return null;
            }
            int index = ((Module)port).Index;

            if (index != 0 && index != 1)
            {
                isReal = false;
                return null;
            }

            isReal = index == 0;

            // The first entry in the location index list is the port number that holds this module
            // set.
            byte portNum = (byte)GetLocationIndexList(port)[0];

            return GetPort(portNum);
        }

        public byte? GetPort(IModule port)
        {
            bool isReal;
            return this.GetPort(port, out isReal)?.Number;
        }

        public IDpiPort GetPort(byte? port)
        {
            if (!port.HasValue)
            {
                return null;
            }

            IDpiPort resposne;
            if (!this.Ports.TryGetValue(port.Value, out resposne))
            {
                return null;
            }

            return resposne;
        }

        IStdDriveModule StdDrive.Node.IStdDriveNode.GetPort(byte? port)
        {
            if (!port.HasValue)
            {
                return null;
            }

            IDpiPort resposne;
            if (!this.Ports.TryGetValue(port.Value, out resposne))
            {
                return null;
            }

            return resposne.DefaultModule;
        }

        public OnlineResponseMessage SendGeneric(DpiMessage message)
        {
            // Without a send adapter, a failed result is returned and no exception is thrown.
            if (this.m_sendGenericAdapter.IsNull())
            {
                return new OnlineResponseMessage() { Result = new Result("Connection does not support DPI messages") };
            }

            return this.m_sendGenericAdapter.SendGeneric(message);
        }

        protected override CacheableObject CloneWithoutData()
        {
            return new DpiNode();
        }

        public override string Name
        {
            get
            {
                if (this.PrimaryModule.IsNull())
                {
                    return string.Empty;
                }

                IDpiDeviceInfoClass devinfoClass;
                // Name falls back to the unknown-device text when there is no device info. It uses
                // the compatible family name when one is set, and otherwise the family text.
                if (!((IModuleNode)PrimaryModule).Data.TryGetValue(out devinfoClass))
                {
                    return Resources.UnkDevice;
                }

                if (devinfoClass.CatalogData.CompatibleFamilyName.HasContent())
                {
                    return devinfoClass.CatalogData.CompatibleFamilyName;
                }

                return devinfoClass.FamilyText;
            }
        }

        public override string Description
        {
            get
            {
                if (this.PrimaryModule.IsNull())
                {
                    return string.Empty;
                }

                LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass devinfoClass;
                if (!((IModuleNode)this.PrimaryModule).Data.TryGetValue(out devinfoClass))
                {
                    return Resources.UnkDevice;
                }

                return devinfoClass.DeviceDescription;
            }
        }

        public override System.Drawing.Image LargeImage
        {
            get
            {
                if (this.PrimaryModule.IsNull())
                {
                    return null;
                }

                LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass devinfoClass;
                if (!((IModuleNode)this.PrimaryModule).Data.TryGetValue(out devinfoClass))
                {
                    return Resources.UnknownDevice;
                }

                return devinfoClass.Image;
            }
        }

        IDpiModule IDpiNode.PrimaryModule
        {
            get { return ((IDpiModule)this.PrimaryModule); }
        }

        IDpiModule IDpiNode.ConnectedModule
        {
            get { return ((IDpiModule)this.ConnectedModule); }
        }

        IStdDriveModule StdDrive.Node.IStdDriveNode.PrimaryModule
        {
            get { return ((IDpiModule)this.PrimaryModule); }
        }

        IStdDriveModule StdDrive.Node.IStdDriveNode.ConnectedModule
        {
            get { return (IDpiModule)this.ConnectedModule; }
        }
        #endregion IDpiNode Overrides

        /// <summary>
        /// The owned value objects are created before the port management and the source adapters
        /// that wrap them.
        /// </summary>
        protected override InitResult InitializeNode()
        {
            this.m_uploadNode = new DpiUploadNode(this);
            this.m_downloadNode = new DpiDownloadNode(this);
            this.m_statusFeedback = new DpiStatusFeedbackValue(this);
            this.m_control = new DpiControl(this);
            this.m_commandReference = new DpiCommandReferenceValue(this);

            this.PortManagement = new DpiPortManagement(this, new NodePortHelpers(this));

            this.m_writeEnabled = new DpiWriteEnabledValue(this);

            // The pre-init, init-data and post-init steps run in the order they are added here.
            this.PreInitModuleSteps.Add(Model.DPI.DeviceInfo.PreInitDeviceInfoStep.Instance);
            this.PreInitModuleSteps.Add(Model.DPI.DeviceLanguage.PreInitDeviceLanguageStep.Instance);
            this.InitModuleDataSteps.Add(DisplayLanguage.UpgradeLanguageDBStep.Instance);
            this.PostInitModuleSteps.Add(Model.StdDrive.DisplayLanguage.SaveLanguageDataStep.Instance);
            this.PostInitModuleSteps.Add(Model.DPI.DisplayLanguage.SetDisplayLanguageStep.Instance);

            object sourceFactory;
            // Read and write sources are attached only if an adapter factory is registered for the
            // primary connection type. Without one, SendGeneric reports that DPI messages are not
            // supported.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(typeof(IDpiNode).GUID, this.Connection.PrimaryConnectionType), out sourceFactory);

            IReadSourceFactory rwf = sourceFactory as IReadSourceFactory;

            if (rwf.IsNotNull())
            {
                var ptWrite = (DpiPortManagement)this.PortManagement;
                ptWrite.WriteSource = rwf.GetPortManagementReaderWriter(this.PortManagement);
                // Port management reads and writes through the same source.
                ptWrite.ReadSource = (IReadable)ptWrite.WriteSource;

                this.m_statusFeedback.ReadSource = rwf.GetStatusFeedbackRead(this.StatusFeedback);
                this.m_commandReference.WriteSource = rwf.GetCommandReferenceWriter(this.m_commandReference);
                this.m_control.WriteSource = rwf.GetControlAdapter(this.m_control);
                this.m_sendGenericAdapter = rwf.GetSendGenericAdapter(this);
            }

            return new InitResult(Version1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_control.Dispose();
            }

            base.Dispose(disposing);
        }

        public override void UploadModuleData(TaskToken token)
        {
            var options = DpiUploadOptions.None;
            this.UploadNode.Read(token, options, this.Ports.Keys);
        }

        /// <summary>
        /// Builds the difference between two ports as flags. Missing, Type, BootMode and HostType
        /// end the comparison immediately. The Rating, Revision, Series and HostRevision flags add
        /// up as the checks go on.
        /// </summary>
        private DpiPortDifference ComparePorts(IDpiPort first, IDpiPort second)
        {
            DpiPortDifference difference = DpiPortDifference.None;

            if (first == null || second == null)
            {
                return DpiPortDifference.Missing;
            }

            if (first.IsDual != second.IsDual || first.IsPureReal != second.IsPureReal)
            {
                return DpiPortDifference.Type;
            }

            IDpiDeviceInfoClass firstInfo = first.DefaultModule.DeviceInfo;
            IDpiDeviceInfoClass secondInfo = second.DefaultModule.DeviceInfo;

            IDpiRatingTableClass firstRating = first.DefaultModule.RatingTable;
            IDpiRatingTableClass secondRating = second.DefaultModule.RatingTable;

            DpiId firstIdentifier = first.BasicId;
            DpiId secondIdentifier = second.BasicId;

            // For a family with multiple config codes, another family code passes only if it is
            // listed as compatible. A change of config code is reported as a Rating difference
            // rather than a Type difference.
            if (this.Utility.IdHasMultipleConfigCodes(firstIdentifier)) // drive family
            {
                if (firstIdentifier.FamilyCode != secondIdentifier.FamilyCode && (secondIdentifier.FamilyCode < byte.MinValue || secondIdentifier.FamilyCode > byte.MaxValue || !firstInfo.CompatibleFamilyCodes.Contains(secondIdentifier.FamilyCode)))
                {
                    return DpiPortDifference.Type;
                }

                if (firstIdentifier.ConfigCode != secondIdentifier.ConfigCode)
                {
                    difference |= DpiPortDifference.Rating;
                }
            }
            else if (!this.Utility.IdHasMultipleConfigCodes(firstIdentifier))
            {
                if (firstIdentifier.FamilyCode != secondIdentifier.FamilyCode || firstIdentifier.ConfigCode != secondIdentifier.ConfigCode)
                {
                    return DpiPortDifference.Type;
                }
            }
            else
            {
                if (Logger.Instance.IsWarnEnabled)
                {
                    Logger.Instance.Warn("Comparing Ports where it is unknown if they are family or config common (drive/peripheral/etc)");
                }

                return DpiPortDifference.Type;
            }

            // we cannot trust info read from the drive while in bootmode
            if (DpiInterpreter.IsInBootMode(firstInfo.SupportBits.Data.Value) || DpiInterpreter.IsInBootMode(secondInfo.SupportBits.Data.Value))
            {
                return DpiPortDifference.BootMode;
            }

            if (firstIdentifier.NormalVersion != secondIdentifier.NormalVersion || firstIdentifier.CustomVersion != secondIdentifier.CustomVersion) // SW dependency
            {
                difference |= DpiPortDifference.Revision;

                // Are we talking about different series?
                if (firstInfo.SeriesNumber.Data.Value != secondInfo.SeriesNumber.Data.Value)
                {
                    difference |= DpiPortDifference.Series;
                }
            }

            if (firstIdentifier.CustomCode != secondIdentifier.CustomCode) /* HW dependency */
            {
                difference |= DpiPortDifference.Rating;
            }

            // Host versions are compared inside this block because HostRevision is only checked
            // when the host IDs differ. A different brand, family or custom code on the host
            // counts as HostType. A config difference counts only when the host is not a
            // multi-config family.
            if ((ModuleId)first.HostId != (ModuleId)second.HostId)
            {
                if (first.HostId.Version != second.HostId.Version)
                {
                    difference |= DpiPortDifference.HostRevision;
                }

                if (first.HostId.BrandCode != second.HostId.BrandCode
                    || first.HostId.FamilyCode != second.HostId.FamilyCode
                    || first.HostId.CustomCode != second.HostId.CustomCode)
                {
                    return DpiPortDifference.HostType;
                }
                else if (!this.Utility.IdHasMultipleConfigCodes(first.HostId) && first.HostId.ConfigCode != second.HostId.ConfigCode)
                {
                    return DpiPortDifference.HostType;
                }
            }

            // Rating management is compared only when the first port supports a rating table. Any
            // mismatch adds Type to the flags gathered so far.
            if (firstRating.IsSupported && !firstRating.RatingManagement.Data.Value.Equals(secondRating.RatingManagement.Data.Value))
            {
                return (difference |= DpiPortDifference.Type);
            }

            return difference;
        }

        public override bool AreModulesCompatible(IModule module1, IModule module2)
        {
            if (module1.RefEquals(module2))
            {
                return true;
            }

            // Two nulls are compatible, but a null paired with a non-null module is not. Modules
            // without DPI IDs are never compatible.
            if (module1.IsNull() != module2.IsNull())
            {
                return false;
            }

            DpiId idOne = ((IModuleNode)module1).ModuleId as DpiId;
            DpiId idTwo = ((IModuleNode)module2).ModuleId as DpiId;

            if (idOne.IsNull() || idTwo.IsNull())
            {
                return false;
            }

            return this.Utility.AreIdsCompatible(idOne, idTwo);
        }

        protected override bool ModuleCanBePrimaryModule(ModuleId id)
        {
            var dpiId = id as DpiId;

            if (dpiId.IsNull())
            {
                return false;
            }

            // The catalog must allow this family and config as primary before the base rules are
            // checked.
            if (!this.CatalogData.CanBePrimaryModule(dpiId.FamilyCode, dpiId.ConfigCode))
            {
                return false;
            }

            return base.ModuleCanBePrimaryModule(id);
        }

        public IList<INewDeviceData> GetNewNodes()
        {
            var result = new List<INewDeviceData>();

            // A single offline clone is shared by every new-drive entry and is disposed once the
            // scan finishes.
            using (var nodeBuf = (DpiNode)this.CloneAndInitOffline())
            {
                var addedIds = new HashSet<uint>();

                foreach (var foundFamily in DpiId.GetAllFamilyCustomForId(DatabasesV2.DefaultSearcher, this.LegalBrand))
                {
                    if (!this.CatalogData.CanBePrimaryModule(foundFamily.Item1.FamilyCode))
                    {
                        continue;
                    }
                    else if (!this.Utility.IdHasMultipleConfigCodes(foundFamily.Item1))
                    {
                        foreach (var foundConfig in DpiId.GetAllConfigs(foundFamily.Item2, foundFamily.Item1))
                        {
                            if (!this.CatalogData.CanBePrimaryModule(foundConfig.Item1.FamilyCode, foundConfig.Item1.ConfigCode))
                            {
                                continue;
                            }

                            var someDrive = DpiId.GetAllDatabasesAtConfigLevel(foundConfig.Item2, null, foundConfig.Item1, DpiIdType.Unspecified).FirstOrDefault();
                            if (someDrive.IsNull())
                            {
                                continue;
                            }

                            var exclude = ObjectCatalog.Default.GetIfCatalogExclude(someDrive.Item1.AllIdParts, false);
                            // Entries are skipped if the catalog lookup fails or if the catalog
                            // marks them as excluded.
                            if (!exclude.Result.IsSuccess() || exclude.Data)
                            {
                                continue;
                            }

                            var driveConfData = GetNewNodeData(someDrive.Item1, nodeBuf, true, addedIds);

                            if (driveConfData != null)
                            {
                                result.Add(driveConfData);
                            }
                        }
                    }
                    else
                    {
                        var someDrive = DpiId.GetAllDatabasesAtCustomLevel(foundFamily.Item2, null, foundFamily.Item1, DpiIdType.Unspecified).FirstOrDefault();
                        if (someDrive.IsNull())
                        {
                            continue;
                        }

                        var exclude = ObjectCatalog.Default.GetIfCatalogExclude(someDrive.Item1.AllIdParts, false);
                        if (!exclude.Result.IsSuccess() || exclude.Data)
                        {
                            continue;
                        }

                        var driveData = GetNewNodeData(someDrive.Item1, nodeBuf, false, addedIds);
                        if (driveData != null)
                        {
                            result.Add(driveData);
                        }
                    }
                }
            }
            // Sorting uses natural order, so for example "Drive 2" comes before "Drive 10".
            result.Sort((a, b) => NaturalStringComparer.InvariantInstance.Compare(a.Name, b.Name));

            return result;
        }

        private INewDeviceData GetNewNodeData(DpiId foundDb, DpiNode nodeBuf, bool isConfigLevelDrive, HashSet<uint> alreadyAdded)
        {
            if (isConfigLevelDrive)
            {
                // The key for a config-level drive packs the family code into the low byte and the
                // config code into the next byte. For example, family 0x12 with config 0x05 gives
                // 0x0512. A family-level key is the family code alone, which stays below 256.
                if (!alreadyAdded.Add(foundDb.FamilyCode + ((uint)foundDb.ConfigCode << 8)))
                {
                    return null;
                }
            }
            else
            {
                if (!alreadyAdded.Add(foundDb.FamilyCode))
                {
                    return null;
                }

                // Compatible family codes are marked as added, so each group of compatible
                // families appears only once in the list.
                foreach (byte code in DpiDeviceInfoClass.GetCompatibleFamilyCodes(foundDb))
                {
                    alreadyAdded.Add(code);
                }
            }

            var dic = ObjectCatalog.Default.GetCatalogData(foundDb, typeof(IDpiDeviceInfoClass).GUID);
            var info = (DeviceInfoCatalogData)dic.Data;

            // When compatible types are listed, the entry is switched to the first of them that
            // has a database at config level. All the compatible types are marked as added so they
            // are not listed again.
            if (info.IsNotNull() && !((IEnumerable<DpiId>)info.CompatibleTypes).IsNullOrEmpty())
            {
                DatabaseV2Searcher configLevelSearcher = default(DatabaseV2Searcher);
                foreach (var typeId in info.CompatibleTypes)
                {
                    if (DpiId.TryGetConfigLevelForId(DatabasesV2.DefaultSearcher, typeId, out configLevelSearcher))
                    {
                        var found = DpiId.GetAllDatabasesAtConfigLevel(configLevelSearcher, null, typeId, DpiIdType.Unspecified).FirstOrDefault();
                        if (found.IsNotNull())
                        {
                            foundDb = found.Item1;
                            break;
                        }
                    }
                }
                foreach (var typeId in info.CompatibleTypes)
                {
                    if (isConfigLevelDrive)
                    {
                        alreadyAdded.Add(typeId.FamilyCode + ((uint)typeId.ConfigCode << 8));
                    }
                    else
                    {
                        alreadyAdded.Add(typeId.FamilyCode);
                    }
                }
            }

            // Returns null when this family or config has already been listed.
            return new DpiNewDrive(nodeBuf, foundDb);
        }

        protected override double GetInitializeScalingOfModule(IModule module)
        {
            bool isReal;
            IDpiPort port = this.GetPort(module, out isReal);

            // The primary port, port 0, counts fully toward initialization progress, and every
            // other module counts 0.2.
            if (port != null && port.Number == 0) // module is primary
            {
                return 1;
            }

            return .2;
        }

        protected override Result LoadConfigurationData(ModuleId id)
        {
            // A non-DPI ID, or an ID with the wrong brand, throws an exception. An ID that is
            // incompatible but otherwise valid returns a failed Result instead.
            if (!(id is DpiId))
            {
                throw new ArgumentException("ID must be a DPI ID", "id");
            }

            if ((id as DpiId).BrandCode != this.LegalBrand)
            {
                throw new ArgumentException("ID must have proper brand code: " + this.LegalBrand, "id");
            }

            if (!this.IsCompatiblePrimaryModule(id))
            {
                return new Result("requested ID is not compatible with this node", Resources.InvalidID_Header, Resources.InvalidId_Message);
            }

            // Port management is set to a single arrangement with the given ID on port 0, modules
            // and then module data are initialized, and after that the required fixed peripherals
            // are added. All of this happens inside one UpdatedDataSet.
            using (var updater = new UpdatedDataSet(this))
            {
                try
                {
                    // set the Port Management status to the given ID
                    var ports = new LORLEVEX.Model.StdDrive.Node.FullPortArrangement(new Dictionary<byte, DraroVioId>() { { 0, (DraroVioId)id } }, 0, null);

                    // DateTime.MinValue is passed as the timestamp here. Later peripheral
                    // additions use the current UTC time.
                    this.PortManagement.SetData(this.PortManagement.GetData(ports, DateTime.MinValue), updater);

                    // Now, Init everything
                    using (var token = new TaskToken())
                    {
                        this.InitModulesOnly(token);
                    }
                    using (var token = new TaskToken())
                    {
                        this.InitModuleDataOnly(token);
                    }

                    Result result = this.DataInitResult.Result;
                    if (!result.IsSuccess())
                    {
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error("Unexpected exception: LoadConfigData1", ex);
                    }

                    return ex.GetAsResult();
                }

                var portDataRequired = this.PortManagement.GetRequiredPorts();
                // Fixed peripherals are created only when the required-port query succeeds and
                // returns at least one port.
                if (portDataRequired.Result.IsSuccess() && portDataRequired.Data.Count > 0)
                {
                    this.CreateFixedPeripherals(portDataRequired.Data, updater);
                }
            }

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// For each required port, the first replacement that validates is applied and the rest are
        /// ignored. A port with no replacements is logged and skipped.
        /// </summary>
        private void CreateFixedPeripherals(List<byte> portList, UpdatedDataSet updater)
        {
            foreach (byte port in portList)
            {
                List<AddPortData> peripherals;

                using (var token = new TaskToken())
                {
                    peripherals = this.PortManagement.GetPortReplacements(token, port);
                }

                if (peripherals.Count == 0)
                {
                    Logger.Instance.Error(string.Format(CultureInfo.InvariantCulture, "Port management returned no peripherals for required port: {0}", port));
                    continue;
                }

                foreach (var data in peripherals)
                {
                    var validate = this.PortManagement.Validate(data.Arrangement);
                    if (validate.Result.IsSuccess())
                    {
                        this.PortManagement.SetData(validate.Data, DateTime.UtcNow, updater);
                        break;
                    }
                }
            }
        }

        public override void UploadConfigData(TaskToken token)
        {
            var options = MessageInputButtonData.GetRetryCancel();

            this.PortManagement.ReadRetry(token, true, options);
        }

        public SortedList<byte, DpiPortDifference> ComparePorts(IDpiNode otherNode)
        {
            var result = new SortedList<byte, DpiPortDifference>();

            // Ports that exist only on the other node are compared against null afterwards, so
            // they show up as Missing. This is done only when the other node is a DpiNode.
            var otherPorts = new List<byte>(otherNode.Ports.Keys);

            foreach (var port in this.Ports.Values)
            {
                IDpiPort otherPort = otherNode.GetPort(port.Number);
                result.Add(port.Number, this.ComparePorts(port, otherPort));
                if (otherPort.IsNotNull())
                {
                    otherPorts.Remove(otherPort.Number);
                }
            }

            if ((otherNode as DpiNode).IsNotNull())
            {
                foreach (var port in otherPorts)
                {
                    result.Add(port, ((DpiNode)otherNode).ComparePorts(otherNode.GetPort(port), null));
                }
            }

            return result;
        }

        public DpiPortDifference ComparePort(byte portNumber, IDpiNode otherNode)
        {
            return this.ComparePorts(((IDpiNode)this).GetPort(portNumber), otherNode.GetPort(portNumber));
        }

        public List<NodeAddress> GetNodeAddresses()
        {
            var addresses = new List<NodeAddress>();

            foreach (var port in this.Ports.Values)
            {
                IDpiRouterClass deviceIf;
                // Only ports with router data provide an address. Network types other than
                // Ethernet, ControlNet primary and DeviceNet are skipped.
                if (port.DefaultModule.Data.TryGetValue(out deviceIf))
                {
                    NetworkType network = deviceIf.Network;
                    switch (network)
                    {
                        case NetworkType.EthernetIP:
                            IPv4Address ipAddress = deviceIf.Ipv4.IPAddressConfig.Data.Value;
                            addresses.Add(new NodeAddress(NodeAddress.EthernetIPNodeTypeGuid, ipAddress));
                            break;
                        case NetworkType.ControlNet:
                            byte addressControl = deviceIf.SingleByte.SingleByteAddressConfig.Data.Value;
                            addresses.Add(new NodeAddress(NodeAddress.ControlNetNodeTypeGuid, addressControl));
                            break;
                        case NetworkType.DeviceNet:
                            addressControl = deviceIf.SingleByte.SingleByteAddressConfig.Data.Value;
                            addresses.Add(new NodeAddress(NodeAddress.DeviceNetNodeTypeGuid, addressControl));
                            break;
                    }
                }
            }

            return addresses;
        }

        //This is the Languages currently in another drive that we don't have
        public List<string> GetMissingLanguages(DbLanguagesToCreate langs)
        {
            HashSet<StdDriveLanguage> ourLanguages = new HashSet<StdDriveLanguage>();

            foreach (var port in this.Ports.Values)
            {
                // With AllLanguages, the loop returns right away on the first port with an empty
                // list. A node with no ports ends with the same empty list.
                if (langs == DbLanguagesToCreate.All)
                {
                    return ourLanguages.Select(l => StdDriveHelper.ToLocalString(l)).ToList();
                }

                IDpiDisplayLanguageClass displayLang;
                if (!((IModuleNode)port.DefaultModule).Data.TryGetValue(out displayLang))
                {
                    // Each port must provide display-language data and device-language data, or
                    // creating databases fails.
                    throw new Exception(Resources.CannotCreateDatabases, new Exception(Resources.FailedToAccessLanguageData));
                }

                IDpiDeviceLanguageClass devLangClass;
                if (!((IModuleNode)port.DefaultModule).Data.TryGetValue(out devLangClass))
                {
                    throw new Exception(Resources.CannotCreateDatabases, new Exception(Resources.FailedToAccessLanguageData));
                }

                StdDriveLanguage supportedLanguage = devLangClass.Language.Data.Value;

                // With UnsupportedLanguages, the result collects English, the device's current
                // language and the current UI language whenever the display database lacks them.
                // The set is shared across all ports, so duplicates are merged.
                if (langs == DbLanguagesToCreate.Software)
                {
                    if (!displayLang.AvailableLanguages.Contains(StdDriveLanguage.English))
                    {
                        ourLanguages.Add(StdDriveLanguage.English);
                    }

                    if (!displayLang.AvailableLanguages.Contains(devLangClass.Language.Data.Value))
                    {
                        ourLanguages.Add(devLangClass.Language.Data.Value);
                    }

                    StdDriveLanguage language;
                    if (DpiDisplayLanguageClass.TryGetLanguageForLcid(CultureInfo.CurrentUICulture.LCID, out language))
                    {
                        if (!displayLang.AvailableLanguages.Contains(language))
                        {
                            ourLanguages.Add(language);
                        }
                    }
                }
                // With OnlyDeviceSupportedLanguages, the set is replaced for each port, so only
                // the last port's supported languages are returned, minus its current language.
                if (langs == DbLanguagesToCreate.Current)
                {
                    ourLanguages = new HashSet<StdDriveLanguage>(devLangClass.SupportedLanguages.Data.Value);
                    ourLanguages.Remove(supportedLanguage);
                }
            }

            return ourLanguages.Select(l => StdDriveHelper.ToLocalString(l)).ToList();
        }

        public String[] GetCatalogClassification(DpiId id)
        {
            String[] classification;
            // Unclassified IDs fall under Drives.
            if (!this.CatalogData.Try_GetCatalogClassification(id, out classification))
            {
                classification = new string[] { LORLEVEX.Model.StdDrive.Properties.Resources.Drives };
            }

            return classification;
        }
        #region IDataManager Overrides
        protected override bool TryGetChangingDataOfSelf(string pathId, out IChangingData changingData)
        {
            changingData = null;

            switch (pathId)
            {
                case nameof(StatusFeedback):
                    changingData = this.StatusFeedback;
                    break;
                case nameof(CommandReference):
                    changingData = this.CommandReference;
                    break;
                case nameof(WriteEnabled):
                    changingData = this.WriteEnabled;
                    break;
                case nameof(PortManagement):
                    changingData = this.PortManagement;
                    break;
            }

            // An unknown path ID leaves changingData null, and the method returns false.
            return (changingData.IsNotNull());
        }
        #endregion
        #region IDataManager Overrides
        public override string GetPathToModule(IModule module)
        {
            bool isReal;
            var port = this.GetPort(module, out isReal);

            if (port.IsNull())
            {
                throw new ArgumentException("module is not a member of this node");
            }

            return DpiExtensions.GetPathToModule(port.Number, !isReal);
        }

        public override bool TryGetModule(string path, out IModule module)
        {
            byte port; bool isVirtual;
            if (!DpiExtensions.TryParsePathToModule(path, out port, out isVirtual))
            {
                // A path that does not parse in the DPI format falls back to the V1 path format.
                return this.TryGetModuleV1(path, out module);
            }

            IDpiPort p;
            if (!this.Ports.TryGetValue(port, out p))
            {
                module = null;
                return false;
            }

            // The path decides whether the virtual module (sub-element 1) or the real module
            // (sub-element 0) is returned. It fails when that module is absent.
            module = isVirtual ? p.Virtual : p.Real;

            return (module.IsNotNull());
        }
        #endregion
        #region IDataManager Overrides

        public override Result CanWrite(IChangingData writable)
        {
            // A write is refused first by the node's write-enabled state, and only then by the
            // base checks.
            Result result = this.WriteEnabled.Data.Value.WriteResult;

            if (!result.IsSuccess())
            {
                return result;
            }

            return base.CanWrite(writable);
        }
        #endregion

        private CompareResult ArePortsCompatible(byte port1, byte port2, IStdDriveNode nodeToCompare, Dictionary<CompareAttribute, Tuple<string, string>> compareDifferences)
        {
            var node2 = nodeToCompare as IDpiNode;

            if (node2.IsNull())
            {
                // Comparing with a node that is not DPI is always incompatible, and the difference
                // is reported as the drive type.
                compareDifferences.Add(CompareAttribute.Type, new Tuple<string, string>(((DraroVioId)((IModuleNode)this.PrimaryModule).ModuleId).RaStandardDriveType.GetLocalizedDescription(), nodeToCompare.PrimaryModule.ModuleId.RaStandardDriveType.GetLocalizedDescription()));
                return new CompareResult(compareDifferences, false);
            }

            IDpiModule module1 = this.Ports[port1].DefaultModule;
            IDpiModule module2 = node2.Ports[port2].DefaultModule;

            // A brand mismatch is checked before module compatibility, and it reports the vendor
            // names.
            if (this.LegalBrand != nodeToCompare.LegalBrand)
            {
                compareDifferences.Add(CompareAttribute.Type, new Tuple<string, string>(this.LegalBrand.GetVendorName(), nodeToCompare.LegalBrand.GetVendorName()));
                return new CompareResult(compareDifferences, false);
            }


            if (!this.AreModulesCompatible(module1, module2))
            {
                IDpiDeviceInfoClass devInfo1 = module1.DeviceInfo;
                IDpiDeviceInfoClass devInfo2 = module2.DeviceInfo;
                compareDifferences.Add(CompareAttribute.Type, new Tuple<string, string>(devInfo1.GetConfigTextString(), devInfo2.GetConfigTextString()));
                return new CompareResult(compareDifferences, false);
            }

            return new CompareResult(compareDifferences, true);
        }

        public CompareResult ComparePorts(IStdDriveNode node, byte thisPort, byte otherNodePort)
        {
            Guard.ArgumentNotNull(node, "Node");
            var differenceDetails = new Dictionary<CompareAttribute, Tuple<string, string>>();
            var ret = ArePortsCompatible(thisPort, otherNodePort, node, differenceDetails);
            if (ret.IsCompatible)
            {
                IDpiNode node2 = node as IDpiNode;
                IDpiModule module1 = this.Ports[thisPort].DefaultModule;
                IDpiModule module2 = node2.Ports[otherNodePort].DefaultModule;

                DraroVioId id1 = module1.ModuleId;
                DraroVioId id2 = module2.ModuleId;

                IDpiRatingTableClass ratingTable1 = module1.RatingTable;
                IDpiRatingTableClass ratingTable2 = module2.RatingTable;

                if (id1.Version != id2.Version)
                {
                    differenceDetails.Add(CompareAttribute.Revision, new Tuple<string, string>(id1.Version.ToStdDriveString(), id2.Version.ToStdDriveString()));
                }

                if (id1.FamilyCode != id2.FamilyCode || id1.ConfigCode != id2.ConfigCode)
                {

                    // Families with multiple config codes do not report a different frame size or
                    // config as a device difference. If neither side has a rating table, the
                    // config text is reported.
                    if (!Utility.IdHasMultipleConfigCodes(id1))//Family devices won't show dif. frame size (or power structure or config)
                    {
                        string deviceName1 = module1.DeviceInfo.FamilyText;
                        string deviceName2 = module2.DeviceInfo.FamilyText;

                        differenceDetails.Add(CompareAttribute.Type, new Tuple<string, string>(deviceName1, deviceName2));
                    }
                    else if (!ratingTable1.IsSupported && !ratingTable2.IsSupported)
                    {
                        differenceDetails.Add(CompareAttribute.Rating, new Tuple<string, string>(module1.DeviceInfo.ConfigText, module2.DeviceInfo.ConfigText));
                    }
                }
                CompareRatingTables(differenceDetails, ratingTable1, ratingTable2);

                return new CompareResult(differenceDetails, true);
            }
            return ret;
        }

        private void CompareRatingTables(Dictionary<CompareAttribute, Tuple<string, string>> compareDifferences, IDpiRatingTableClass ratingTable1, IDpiRatingTableClass ratingTable2)
        {
            //If the Rating Table Data is not the same, need to tell user Rating Data is different.
            if (ratingTable1.IsSupported && ratingTable2.IsSupported)
            {
                // Rating data is compared only when both sides support a rating table.
                if (ratingTable1.RatingManagement.Data.Value != ratingTable2.RatingManagement.Data.Value)
                {
                    compareDifferences.Add(CompareAttribute.Rating, new Tuple<string, string>(ratingTable1.ActiveRatingText.Data.String, ratingTable2.ActiveRatingText.Data.String));
                }
            }
        }

        internal interface INodePortHelpers
        {
            void UpdatePorts(DpiExactArrangement portInfo, TaskToken initializeToken, UpdatedDataSet updater);
        }

        private class NodePortHelpers : INodePortHelpers
        {
            private DpiNode m_owner;

            public NodePortHelpers(DpiNode owner)
            {
                this.m_owner = owner;
            }

            /// <summary>
            /// Rebuilds the node's module sets so they match the exact port arrangement, keeping
            /// the sets of ports that did not change, and then moves attached editing data onto the
            /// new modules.
            /// </summary>
            public void UpdatePorts(DpiExactArrangement portInfo, TaskToken initializeToken, UpdatedDataSet updater)
            {
                // The command reference is reset to its default before the ports are rebuilt.
                this.m_owner.CommandReference.SetData(this.m_owner.CommandReference.Default, updater);
                var oldPorts = this.m_owner.Ports.Values.ToList();

                var newNodes = new Dictionary<int, SubElement>();

                foreach (var origPort in this.m_owner.Ports)
                {
                    // Ports missing from the new arrangement are entered with a null value so that
                    // Rearrange removes them.
                    if (!portInfo.PortArrangement.Ports.ContainsKey(origPort.Key))
                    {
                        newNodes.Add(origPort.Key, null);
                    }
                }

                foreach (var change in portInfo.PortArrangement.Changes)
                {
                    // if the port is to be removed, it has already been excluded from this.m_owner.Ports

                    if (!change.IsDelete)
                    {
                        byte? oldPortCheck = change.OriginalPort;

                        // if no changes for this port...
                        if (oldPortCheck.HasValue
                            && change.OriginalId == change.NewId
                            && this.m_owner.Ports[oldPortCheck.Value].RealId == portInfo.ExactIds[change.NewPort.Value].Item1
                            && this.m_owner.Ports[oldPortCheck.Value].VirtualId == portInfo.ExactIds[change.NewPort.Value].Item2)
                        {
                            // just copy over old module to new node
                            newNodes[change.NewPort.Value] = ((DpiPort)this.m_owner.Ports[change.OriginalPort.Value]).ModuleSet;
                            continue; // and, we are done
                        }

                        // this port has to be a new drive, so create it

                        var module = new ModuleSet();

                        if (portInfo.ExactIds[change.NewPort.Value].Item1.IsNotNull())
                        {
                            Module m = new DpiModule(portInfo.ExactIds[change.NewPort.Value].Item1);
                            // Sub-element 0 holds the real module and sub-element 1 holds the
                            // virtual module. GetPort(IModule, out bool) depends on these indices.
                            module.AddSubElement_NoInit(0, m);
                        }

                        if (portInfo.ExactIds[change.NewPort.Value].Item2.IsNotNull())
                        {
                            Module m = new DpiModule(portInfo.ExactIds[change.NewPort.Value].Item2);
                            module.AddSubElement_NoInit(1, m);
                        }

                        newNodes.Add(change.NewPort.Value, module);
                    }
                }

                // rebuild the ports whose virtual module changed
                foreach (var origPort in portInfo.ExactIds)
                {
                    IDpiPort oldPort;
                    // This handles a port with no listed change whose virtual module ID differs
                    // from before. It is rebuilt so that the virtual module matches. Ports that
                    // had no virtual module are left alone.
                    if (!newNodes.ContainsKey(origPort.Key)
                        && this.m_owner.Ports.TryGetValue(origPort.Key, out oldPort)
                        && oldPort.VirtualId.IsNotNull()
                        && oldPort.VirtualId != origPort.Value.Item2)
                    {
                        var module = new ModuleSet();

                        if (origPort.Value.Item1.IsNotNull())
                        {
                            Module m = new DpiModule(origPort.Value.Item1);
                            module.AddSubElement_NoInit(0, m);
                        }

                        if (origPort.Value.Item2.IsNotNull())
                        {
                            Module m = new DpiModule(origPort.Value.Item2);
                            module.AddSubElement_NoInit(1, m);
                        }

                        newNodes.Add(origPort.Key, module);
                    }
                }

                // Ports absent from the new arrangement were added with a null value, and ports
                // with no change reuse their existing module set; every other entry is a freshly
                // built module set. Rearrange applies all of these in a single step.
                this.m_owner.SubElements.Rearrange(newNodes);

                // Now assign the PrimaryModule
                if (portInfo.PortArrangement.PrimaryPort.HasValue)
                {
                    // The primary and connected modules are reassigned only after Rearrange,
                    // because the old port wrappers refer to module sets that may have been
                    // replaced.
                    this.m_owner.PrimaryModule = this.m_owner.GetPort(portInfo.PortArrangement.PrimaryPort.Value).DefaultModule;
                }
                else
                {
                    this.m_owner.PrimaryModule = null;
                }

                // Now assign the Connected Module
                if (portInfo.PortArrangement.ConnectedPort.HasValue)
                {
                    this.m_owner.ConnectedModule = this.m_owner.GetPort(portInfo.PortArrangement.ConnectedPort.Value).DefaultModule;
                }
                else
                {
                    this.m_owner.ConnectedModule = null;
                }

                // Now, Init everything
                this.m_owner.InitAllModules(initializeToken);

                UpdateEditingData(portInfo.PortArrangement.Changes);

                // oldPorts holds the port wrappers taken before the rearrange, and this call keeps
                // that list reachable until the migration of editing data has finished.
                GC.KeepAlive(oldPorts);
            }

            private void UpdateEditingData(IEnumerable<PortChange> changedPorts)
            {
                // we have to move all of the IChangingData properties on the ports to their new nodes
                var allProps = this.m_owner.AttachedNodeProperties.CopyAllProperties();
                foreach (var kvp in allProps)
                {
                    // we are only interested in IChangingData
                    if (kvp.Key is IChangingData)
                    {
                        var oldData = (IChangingData)kvp.Key;

                        var oldManager = oldData.Manager as IDpiModuleData;

                        // Only data whose module data has been disposed gets migrated. Data that
                        // is still live belongs to a port that was kept unchanged.
                        if (oldManager.IsNotNull() && oldManager.IsDisposed)
                        {
                            byte oldPort = oldManager.Port.Number;

                            object valueMigrate = oldData;
                            IModule oldModule = oldManager.Owner;

                            var changedPort = changedPorts.FirstOrDefault(c => (int?)c.OriginalPort == oldPort);

                            if (changedPort.IsNotNull())
                            {
                                // A deleted port has its properties dropped instead of
                                // being moved.
                                if (changedPort.IsDelete) // removed
                                {
                                    this.m_owner.AttachedNodeProperties.RemoveAllProperties(valueMigrate);
                                    continue;
                                }

                                IDpiPort newPort = this.m_owner.Ports[changedPort.NewPort.Value];

                                if (valueMigrate is IChangingData)
                                {
                                    var pathToOldData = oldModule.GetPathToIChangingData((valueMigrate as IChangingData));

                                    IChangingData newData = null;
                                    if (!newPort.DefaultModule.TryGetIChangingData(pathToOldData, out newData))
                                    {
                                        // If the default module has no data at the same path, the
                                        // virtual module of a dual port is tried next. When
                                        // neither has it, the property is discarded.
                                        if (!(newPort.IsDual && newPort.Virtual.TryGetIChangingData(pathToOldData, out newData)))
                                        {
                                            this.m_owner.AttachedNodeProperties.RemoveAllProperties(valueMigrate);
                                            continue;
                                        }
                                    }

                                    var valueCopy = newData;

                                    // When the lookup resolves to the same instance, the property
                                    // is already attached to the live data and must not be
                                    // removed.
                                    if (!valueMigrate.RefEquals(valueCopy))
                                    {
                                        this.m_owner.AttachedNodeProperties.SetProperties(valueCopy, kvp.Value);
                                        this.m_owner.AttachedNodeProperties.RemoveAllProperties(valueMigrate);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private class PortDictionary : IReadOnlyDictionary<byte, IDpiPort>
        {
            private DpiNode m_node;

            public PortDictionary(DpiNode owner)
            {
                this.m_node = owner;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public bool ContainsKey(byte key)
            {
                return this.m_node.SubElements.ContainsKey(key);
            }

            public IEnumerable<byte> Keys
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_node.SubElements.Keys.Select(a => (byte)a); }
            }

            /// <summary>
            /// Even when the key is missing, value is set to a wrapper around a null module set.
            /// Callers must check the return value.
            /// </summary>
            public bool TryGetValue(byte key, out IDpiPort value)
            {
                SubElement subElement;
                var b = this.m_node.SubElements.TryGetValue(key, out subElement);
                // Each access makes a new DpiPort wrapper, so wrapper instances are never the same
                // object between calls.
                value = new DpiPort((ModuleSet)subElement);
                return b;
            }

            public IEnumerable<IDpiPort> Values
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_node.SubElements.Values.Select(a => new DpiPort((ModuleSet)a)); }
            }

            public IDpiPort this[byte key]
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return new DpiPort((ModuleSet)this.m_node.SubElements[key]); }
            }

            public int Count
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_node.SubElements.Count; }
            }

            public IEnumerator<KeyValuePair<byte, IDpiPort>> GetEnumerator()
            {
                // Keys are narrowed to byte. Sub-element keys are expected to fit into port
                // numbers 0 to 255.
                return this.m_node.SubElements.Keys.Select(k => new KeyValuePair<byte, IDpiPort>((byte)k, new DpiPort((ModuleSet)this.m_node.SubElements[k]))).ToList().GetEnumerator();
            }

            [System.Diagnostics.DebuggerStepThrough]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }

        private class StdDrivePortDictionary : IReadOnlyDictionary<byte, IStdDriveModule>
        {
            private PortDictionary m_wrapped;

            public StdDrivePortDictionary(PortDictionary wrapped)
            {
                this.m_wrapped = wrapped;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public bool ContainsKey(byte key)
            {
                return this.m_wrapped.ContainsKey(key);
            }

            public IEnumerable<byte> Keys
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_wrapped.Keys; }
            }

            public bool TryGetValue(byte key, out IStdDriveModule value)
            {
                IDpiPort val;
                if (!this.m_wrapped.TryGetValue(key, out val))
                {
                    value = null;
                    return false;
                }

                value = val.DefaultModule;
                return true;
            }

            public IEnumerable<IStdDriveModule> Values
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_wrapped.Values.Select(a => a.DefaultModule); }
            }

            public IStdDriveModule this[byte key]
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_wrapped[key].DefaultModule; }
            }

            public int Count
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return this.m_wrapped.Count; }
            }

            public IEnumerator<KeyValuePair<byte, IStdDriveModule>> GetEnumerator()
            {
                return this.m_wrapped.Select(a => new KeyValuePair<byte, IStdDriveModule>(a.Key, a.Value.DefaultModule)).GetEnumerator();
            }

            [System.Diagnostics.DebuggerStepThrough]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
