using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.DeviceLanguage;
using LORLEVEX.Model.DSI.DisplayLanguage;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Class that represents a DSI Node that can be used in UDC.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public class DsiNode : LORLEVEX.Model.Core.Node, IDsiNode
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected static readonly Version s_Version1 = new Version(1, 0);
        private DsiControl m_control;
        private DsiUploadNode m_uploadNode;
        private DsiDownloadNode m_downloadNode;
        private DsiXmlLimiting m_dsiXmlLimiting;
        private ISendDpiGenericAdapter m_sendGenericAdapter;
        private const string s_PathPrefix = "Port_";

        /// <summary>
        /// Gets a value indicating whether <see cref="INode"/> can handle automatic language changes.
        /// </summary>
        public bool SupportAutomaticLanguageChanges
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the catalog data.
        /// </summary>
        public DsiXmlLimiting CatalogData
        {
            get { return m_dsiXmlLimiting; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                m_dsiXmlLimiting = value;
            }
        }

        /// <summary>
        /// Type Safe Accessor to the port management object.
        /// </summary>
        public IDsiPortManagement PortManagement { get; private set; }

        IStdDrivePortManagement IStdDriveNode.PortManagement
        {
            get { return PortManagement; }
        }


        /// <summary>
        /// behaves in exactly the same way as comm, but send msgs are not attempted when this is offline
        /// </summary>
        public IIgnoreOfflineComm IgnoreOfflineComm
        {
            get;
            private set;
        }

        /// <summary>
        /// returns true if this node can be a multi drive
        /// </summary>
        public bool IsMultiDrive
        {
            get
            {
                var primary = PrimaryModule as IDsiModule;
                if (primary.IsNull())
                {
                    return false;
                }
                IDsiHostInfoClass hostInfo;
                if (!primary.Data.TryGetValue(out hostInfo))
                {
                    return false;
                }
                if (hostInfo.AppCatalogData.IsNull())
                {
                    return false;
                }
                return hostInfo.AppCatalogData.IsMultidrive;
            }
        }

        public bool IsPf52x
        {
            get
            {
                // This assumes the primary module exists and carries host info; unlike
                // IsMultiDrive, there is no null check.
                return PrimaryModule.Data.GetValue<IDsiHostInfoClass>().IsPf520_Single;
            }
        }

        /// <summary>
        /// Gets the utility object of the node.
        /// </summary>
        public IStdDriveNodeUtility Utility
        {
            get { return (IStdDriveNodeUtility)base.Utility; }
        }

        #region IDsiNode Members

        // All of these explicit implementations are TypeSafe Accessors
        IDsiModule IDsiNode.PrimaryModule
        {
            get { return (IDsiModule)PrimaryModule; }
        }

        IDsiModule IDsiNode.ConnectedModule
        {
            get { return (IDsiModule)ConnectedModule; }
        }

        IStdDriveModule IStdDriveNode.PrimaryModule
        {
            get { return (IDsiModule)PrimaryModule; }
        }

        IStdDriveModule IStdDriveNode.ConnectedModule
        {
            get { return (IDsiModule)ConnectedModule; }
        }

        #endregion

        private StdDrivePortDictionary m_stdDrivePorts;

        /// <summary>
        /// static constructor to register the adapters of <see cref="DsiNode"/>
        /// </summary>
        static DsiNode()
        {
            // The adapters are keyed by the IDsiNode interface guid together with the DPI message
            // type, and InitializeNode finds them with its own data guid and connection type.
            var id = typeof(IDsiNode).GUID;
            var changingDataToSource = new DataToConnectionId(id, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[changingDataToSource] = new NodeDpiLiveAdapterFactory();
            //providing cache push ability
            IuxmlAdapters.IuuxNodeAdapters[id] = new DsiNodeCacheIuuxAdapter();
            Adapters.CatalogAdapters[typeof(DsiNode)] = new NodeCatalogAdapter();
            Adapters.RecordDownloadAdapters[changingDataToSource] = new DsiNodeCacheIuuxAdapter();
        }
        #region c'tors & d'tors

        /// <summary>
        /// Initializes a new instance of the <see cref="DsiNode"/> class.
        /// </summary>
        public DsiNode()
            : base(typeof(IDsiNode).GUID)
        {
            // StdDrivePortDictionary wraps the same PortDictionary, so both views always show the
            // current sub-elements.
            Ports = new PortDictionary(this);
            m_stdDrivePorts = new StdDrivePortDictionary(Ports as PortDictionary);

            m_uploadNode = new DsiUploadNode(this);
            m_downloadNode = new DsiDownloadNode(this);
            IgnoreOfflineComm = new IgnoreOfflineComm(this);
        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first; the control exists only after InitializeNode, hence the
            // null check.
            base.Dispose(disposing);
            if (disposing)
            {
                if (m_control.IsNotNull())
                {
                    m_control.Dispose();
                }
               
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the upload node.
        /// </summary>
        public IDsiUploadNode UploadNode
        {
            get { return m_uploadNode; }
        }

        /// <summary>
        /// Gets the download node.
        /// </summary>
        public IDsiDownloadNode DownloadNode
        {
            get { return m_downloadNode; }
        }


        /// <summary>
        /// Gets the mapping of <see cref="IDsiModule"/>s to thier port numbers.
        /// </summary>
        public IReadOnlyDictionary<byte, IDsiModule> Ports { get; private set; }

        /// <summary>
        /// see <see cref="IStdDriveNode.Ports"/>
        /// </summary>
        IReadOnlyDictionary<byte, IStdDriveModule> IStdDriveNode.Ports
        {
            get { return m_stdDrivePorts; }
        }

        /// <summary>
        /// see <see cref="IStdDriveNode.LegalBrand"/>
        /// </summary>
        public DraroVioBrandCode LegalBrand
        {
            get { return m_dsiXmlLimiting.Brand; }
        }

        /// <summary>
        /// see <see cref="IStdDriveNode.IsDeviceHidden"/>
        /// </summary>
        public bool IsDeviceHidden(DsiId id)
        {
            return m_dsiXmlLimiting.IsDeviceHidden(id);
        }

        /// <summary>
        /// Gets the name of the <see cref="DsiNode"/>.
        /// </summary>
        /// <value>The name of the <see cref="DsiNode"/>.</value>
        public override string Name
        {
            get
            {
                if (base.PrimaryModule == null)
                {
                    return string.Empty;
                }

                string name = null;
                IDsiHostInfoClass hostData;
                if (base.PrimaryModule.Data.TryGetValue(out hostData))
                {
                    if (hostData.AppCatalogData.IsNotNull())
                    {
                        name = hostData.AppCatalogData.Name;
                    }
                }

                // The family text is used when the catalog name is missing or empty. Unknown is
                // shown only when there is no device info.
                if (string.IsNullOrEmpty(name))
                {
                    IDsiDeviceInfoClass deviceData;
                    if (base.PrimaryModule.Data.TryGetValue(out deviceData))
                    {
                        name = deviceData.FamilyText;
                    }
                    else
                    {
                        return Resources.UnkDevice;
                    }
                }

                return name;
            }
        }

        /// <summary>
        /// Gets the description of the <see cref="DsiNode"/>.
        /// </summary>
        /// <value>The description of the <see cref="DsiNode"/>.</value>
        public override string Description
        {
            get
            {
                if (base.PrimaryModule == null)
                {
                    return string.Empty;
                }

                IDsiDeviceInfoClass deviceData;
                if (!base.PrimaryModule.Data.TryGetValue(out deviceData))
                {
                    return Resources.UnkDevice;
                }

                return deviceData.DeviceDescription;
            }
        }

        /// <summary>
        /// Gets the image that represents the node and its modules.
        /// </summary>
        /// <value>The image that represents the node and its modules.</value>
        public override Image LargeImage
        {
            get
            {
                if (base.PrimaryModule == null)
                {
                    return null;
                }

                Image image = null;
                IDsiHostInfoClass hostData;
                if (base.PrimaryModule.Data.TryGetValue(out hostData))
                {
                    if (hostData.AppCatalogData.IsNotNull())
                    {
                        image = hostData.AppCatalogData.Icon;
                    }
                }

                // The device image is the fallback for a missing catalog icon, and the
                // unknown-device image is used when there is no device info.
                if (image.IsNull())
                {
                    IDsiDeviceInfoClass deviceData;
                    if (base.PrimaryModule.Data.TryGetValue(out deviceData))
                    {
                        image = deviceData.Image;
                    }
                    else
                    {
                        image = Resources.UnknownDevice;
                    }
                }

                return image;
            }
        }

        #endregion

        /// <summary>
        /// Gets the port number of the specified module, or null if it is not a part of this node.
        /// </summary>
        public byte? GetPort(IModule port)
        {
            // The port number is the module's Index cast to byte, so it is only meaningful for
            // modules that belong to this node.
            if (port.IsNull() || !port.Node.RefEquals(this))
            {
                return null;
            }
            return (byte)((Module)port).Index;
        }

        /// <summary>
        /// see <see cref="IStdDriveNode.GetPort(byte?)"/>
        /// </summary>
        IStdDriveModule IStdDriveNode.GetPort(byte? port)
        {
            return GetPort(port);
        }

        /// <summary>
        /// Gets the <see cref="IDsiModule"/> for the port at the specified index.
        /// </summary>
        /// <param name="port">The port number (index) of the module to return</param>
        /// <returns>the <see cref="IDsiModule"/> for that port number</returns>
        public IDsiModule GetPort(byte? port)
        {
            if (!port.HasValue)
            {
                return null;
            }
            SubElement subElement;
            if (!SubElements.TryGetValue(port.Value, out subElement))
            {
                return null;
            }

            return subElement as IDsiModule;
        }


        #region Overrides

        /// <summary>
        /// <para>Returns 1 for drives and 0.2 for all other devices, so that accessories are shown small
        /// compared to drives.</para>
        /// </summary>
        /// <param name="module">the module to scale</param>
        /// <returns>0.2 or 1</returns>
        protected override double GetInitializeScalingOfModule(IModule module)
        {
            // Accessories start at one fifth the scale of drives; any id that is not a DSI id
            // counts as an accessory here.
            if (IsDrive(((IModuleNode)module).ModuleId))
            {
                return 1;
            }
            return 0.2;
        }

        /// <summary>
        /// <para>By default, checks the ModuleId attribute to make sure they are the same module</para>
        /// </summary>
        /// <param name="module1">the first module to compare</param>
        /// <param name="module2">the second module to compare</param>
        /// <returns><c>true</c> if modules are compatible, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="module1"/> or <paramref name="module2"/> is <c>null</c>.</exception>
        public override bool AreModulesCompatible(IModule module1, IModule module2)
        {
            var id1 = module1.ModuleId as DsiId;
            var id2 = module2.ModuleId as DsiId;
            if (id1.IsNull() || id2.IsNull())
            {
                return false;
            }
            if (id1.Equals(id2))
            {
                return true;
            }

            // For ids that have several config codes, a matching family code is enough. Otherwise
            // the config code must match too. An exact Equals match is accepted first.
            if (!((IStdDriveNode)this).Utility.IdHasMultipleConfigCodes(id1))
            {
                if ((id1.FamilyCode == id2.FamilyCode)
                    && (id1.ConfigCode == id2.ConfigCode))
                {
                    return true;
                }
            }
            else
            {
                if (id1.FamilyCode == id2.FamilyCode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether specified device is a drive, i.e. not an accessory module.
        /// </summary>
        /// <param name="id">The <see cref="ModuleId"/> of the device to check.</param>
        /// <returns><c>true</c> if given device is a drive; otherwise, <c>false</c>.</returns>
        public bool IsDrive(ModuleId id)
        {
            DsiId dsiId = id as DsiId;
            if (dsiId == null)
            {
                return false;
            }
            // Everything outside the accessory range counts as a drive, but a non-DSI id is
            // neither a drive nor an accessory.
            return !m_dsiXmlLimiting.AccessoryModules.IsIdInRange(dsiId);
        }

        /// <summary>
        /// Determines whether specified device is a accessory like I/O Modules or interface modules.
        /// </summary>
        /// <param name="id">The <see cref="ModuleId"/> of the device to check.</param>
        /// <returns><c>true</c> if given device is a accessory; otherwise, <c>false</c>.</returns>
        public bool IsAccessory(ModuleId id)
        {
            DsiId dsiId = id as DsiId;
            if (dsiId == null)
            {
                return false;
            }
            return m_dsiXmlLimiting.AccessoryModules.IsIdInRange(dsiId);
        }

        /// <summary>
        /// Sends the generic DPI message, settings must be provided in the message
        /// </summary>
        /// <param name="message">the message object to send.</param>
        /// <returns>The <see cref="Result"/> of the operation.</returns>
        public OnlineResponseMessage SendGeneric(DpiMessage message)
        {
            if (m_sendGenericAdapter.IsNull())
            {
                OnlineResponseMessage resp = new OnlineResponseMessage();
                resp.Result = new Result("Connection does not support DPI messages");
                return resp;
            }
            return m_sendGenericAdapter.SendGeneric(message);
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// <para>Reads all the modules on this node from the Device.</para>
        /// </summary>
        /// <param name="token">The <see cref="TaskToken"/> to use.</param>
        /// <exception cref="ArgumentNullException"><paramref name="token"/> is <c>null</c>.</exception>
        /// <exception cref="OperationCanceledException"><paramref name="token"/> is cancelled.</exception>
        /// <exception cref="InvalidOperationException">Not connected to a device.</exception>
        /// <exception cref="TimeoutException">Device did not respond in time.</exception>
        public override void UploadModuleData(TaskToken token)
        {
            UploadNode.Read(token, DsiUploadDataOptions.ConfigData);
        }

        #endregion EventHandlers
        #region Methods

        /// <summary>
        /// Loads the configuration data for the specified module (without connection).
        /// </summary>
        /// <param name="id"><see cref="ModuleId"/> of the device module in question.</param>
        /// <returns>The <see cref="Result"/> of the operation</returns>
        /// <exception cref="ArgumentException">If ID is not valid.</exception>
        protected override Result LoadConfigurationData(ModuleId id)
        {
            if (!(id is DsiId))
            {
                throw new ArgumentException("ID must be a DSI ID", "id");
            }

            // The brand must match the catalog data's brand; an id of another brand raises an
            // exception instead of giving a failed Result.
            if (!(id as DsiId).BrandCode.Equals(m_dsiXmlLimiting.Brand))
            {
                throw new ArgumentException("ID must have proper brand code: "
                    + m_dsiXmlLimiting.Brand.ToString(), "id");
            }

            if (!IsCompatiblePrimaryModule(id))
            {
                return new Result("requested ID is not compatible with this node",
                    Resources.InvalidID_Header,
                    Resources.InvalidId_Message);
            }
            var module = new DsiModule((DsiId)id);
            // Accessory ids are placed on port 5 and every other id on port 0. For example, an
            // accessory id gives ports {5: id} with 5 as the primary port.
            byte newDrivePortIndex = (byte)(this.m_dsiXmlLimiting.AccessoryModules.IsIdInRange((DsiId)id) ? 5 : 0);
            var ports = new Dictionary<byte, DraroVioId>();
            ports.Add(newDrivePortIndex, (DraroVioId)id);
            FullPortArrangement fpa = new FullPortArrangement(ports, newDrivePortIndex, null);
            // The port arrangement is set and all modules are initialized inside one
            // UpdatedDataSet, so a failing init result returns before the lock is released.
            using (var @lock = new UpdatedDataSet(this))
            {
                this.PortManagement.SetData(fpa, DateTime.UtcNow, @lock);
                using (var token = new TaskToken())
                {
                    InitAllModules(token);
                }
                var r = DataInitResult.Result;
                if (!r.IsSuccess())
                {
                    return r;
                }
            }

            // Loading every revision and config of this id is started in the background; success
            // is returned without waiting for it.
            ThreadInvoker.BeginInvoke<DatabaseV2Searcher, DsiId>((a, b) => DsiId.GetAllRevCfg(a, b),
                DatabasesV2.DefaultSearcher, (DsiId)id);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Initializes the node with the specified settings.
        /// </summary>
        /// <exception cref="NodeInitializationException">Initialize has already been called on this node.</exception>
        protected override InitResult InitializeNode()
        {
            // CatalogData must be set before initialization, because the port management and every
            // IsDrive, IsAccessory and LegalBrand call read it.
            PortManagement = new DsiPortManagement(this, m_dsiXmlLimiting, new NodePortHelpers(this));

            StatusFeedback = new DsiStatusFeedback(this);

            m_control = new DsiControl(this);
            CommandReference = new DsiCommandReferenceValue(this);
            PreInitModuleSteps.Add(PreInitDeviceInfoStep.Instance);
            PreInitModuleSteps.Add(PreInitDeviceLanguageStep.Instance);
            InitModuleDataSteps.Add(UpgradeLanguageDBStep.Instance);
            PostInitModuleSteps.Add(SaveLanguageDataStep.Instance);
            PostInitModuleSteps.Add(SetDisplayLanguageStep.Instance);
            //setup the live data adapters and reading conenction
            object tmp;
            // The live adapters are looked up by this node's data guid together with the
            // connection type. When no factory is registered, the read and write sources stay
            // unset and SendGeneric reports that DPI messages are unsupported.
            var dataToConn = new DataToConnectionId(this.DataGuid, this.Connection.PrimaryConnectionType);
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(dataToConn, out tmp);

            var nodeLiveData = tmp as INodeDpiLiveAdapterFactory;
            if (nodeLiveData.IsNotNull())
            {
                (PortManagement as DsiPortManagement).ReadSource = nodeLiveData.GetPortManagementRead(this.PortManagement);
                (StatusFeedback as DsiStatusFeedback).ReadSource = nodeLiveData.GetStatusFeedbackRead(this.StatusFeedback);
                (CommandReference as DsiCommandReferenceValue).WriteSource = nodeLiveData.GetCommandReferenceWriter(this.CommandReference);
                m_control.WriteSource = nodeLiveData.GetControlAdapter(m_control);
                m_sendGenericAdapter = nodeLiveData.GetSendGenericAdapter(this);
            }

            return new InitResult(DsiModuleData.Version1);
        }

        /// <summary>
        /// <para>Reads the port arrangement from the device.</para>
        /// </summary>
        /// <param name="token">the <see cref="TaskToken"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="token"/> is <c>null</c>.</exception>
        /// <exception cref="OperationCanceledException">operation has been cancelled</exception>
        public override void UploadConfigData(TaskToken token)
        {
            PortManagement.ReadRetry(token, true);
        }

        /// <summary>
        /// abstract helper function, must be overridden in a subclass.  Use this to create a clean version of this
        /// including it's primary + connected modules
        /// </summary>
        /// <returns>a clean cacheable object</returns>
        protected override CacheableObject CloneWithoutData()
        {
            return new DsiNode();
        }

        #endregion

        #region Command Writes/Reads

        /// <summary>
        /// <para>Type-safe accessor to the <see cref="StatusFeedback"/>.</para>
        /// </summary>
        public IDsiStatusFeedback StatusFeedback { get; private set; }

        /// <summary>
        /// <para>Type-Safe accessor to the <see cref="CommandReference"/>.</para>
        /// </summary>
        public IDsiCommandReferenceValue CommandReference { get; private set; }

        /// <summary>
        /// <para>Type-Safe Accessor to Control object.</para>
        /// </summary>
        public IStdDriveControl Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// Checks to see whether this.Ports contains port with matching id.
        /// </summary>
        /// <param name="otherNode">the node that should be looked at</param>
        /// <param name="thisPort">the port number this needs to match</param>
        /// <returns>matching port number, or -1 if no match found</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     if you call GetMatchingPortInOtherNode on a port that isn't in this node's port collection.
        /// </exception>
        public int GetMatchingPortInOtherNode(IDsiNode otherNode, byte thisPort)
        {
            // The byte argument chooses the GetPort(byte?) overload, which looks up a port number
            // and not a module.
            var port = GetPort(thisPort);
            if (port.IsNull())
            {
                throw new ArgumentOutOfRangeException("thisPort", "GetMatchingPortInOtherNode can only work with ports that currently exist in this Node");
            }
            // The other node must be a DsiNode; any other IDsiNode makes this cast throw.
            return ((DsiNode)otherNode).GetMatchingPort(thisPort, (DsiId)port.ModuleId);
        }

        private int GetMatchingPort(byte oldPort, DsiId id)
        {
            return GetMatchingPort(oldPort, id, Ports);
        }



        /// <summary>
        /// The old port number is kept when its module is still compatible. Otherwise the first
        /// compatible module found in enumeration order is used, and -1 means there was none.
        /// </summary>
        private int GetMatchingPort(byte oldPort, DsiId id, IReadOnlyDictionary<byte, IDsiModule> ports)
        {
            IDsiModule oldModule;
            ports.TryGetValue(oldPort, out oldModule);
            if (oldModule.IsNotNull() && Utility.AreIdsCompatible((ModuleId)id, oldModule.ModuleId))
            {
                return oldPort;
            }
            foreach (KeyValuePair<byte, IDsiModule> module in ports)
            {
                if (Utility.AreIdsCompatible((ModuleId)id, module.Value.ModuleId))
                {
                    return module.Key;
                }
            }
            return -1;
        }
        #endregion

        #region Node Comparison
        /// <summary>
        /// Returns a List of NodeAddresses that are represented by the current node
        /// </summary>
        public List<NodeAddress> GetNodeAddresses()
        {
            var addresses = new List<NodeAddress>();

            foreach (var port in Ports.Values)
            {
                IDsiRouterClass routerData;
                if (port.Data.TryGetValue(out routerData))
                {
                    switch (routerData.Network)
                    {
                        case NetworkType.EthernetIP:
                            IPv4Address ipAddress = routerData.Ipv4.IPAddressConfig.Data.Value;
                            addresses.Add(new NodeAddress(NodeAddress.EthernetIPNodeTypeGuid, ipAddress));
                            break;
                        case NetworkType.ControlNet:
                            addresses.Add(new NodeAddress(NodeAddress.ControlNetNodeTypeGuid,
                                routerData.SingleByte.SingleByteAddressConfig));
                            break;
                        case NetworkType.DeviceNet:
                            addresses.Add(new NodeAddress(NodeAddress.DeviceNetNodeTypeGuid, routerData.SingleByte.SingleByteAddressConfig));
                            break;
                    }
                }
            }
            return addresses;
        }

        /// <summary>
        /// Get a list of missing languages.
        /// </summary>
        public List<string> GetMissingLanguages(DbLanguagesToCreate langs)
        {
            // Any condition that returns early inside the loop gives back only what was gathered
            // from earlier ports, without removing duplicates.
            List<StdDriveLanguage> missingLanguages = new List<StdDriveLanguage>();
            List<string> supportedLanguages = new List<string>();
            foreach (var port in Ports.Values)
            {
                // With None, the first port returns an empty list. When there are no ports at all,
                // the loop never runs and the list is also empty.
                if (langs == DbLanguagesToCreate.Current)
                {
                    return missingLanguages.Select(l => l.ToLocalString()).ToList();
                }
                IDsiDisplayLanguageClass displayLanguage;
                // A port without display language data ends the search for all later ports as
                // well.
                if (!port.Data.TryGetValue(out displayLanguage))
                {
                    return missingLanguages.Select(l => l.ToLocalString()).ToList();
                }
                IDsiDeviceLanguageClass deviceLanguage;
                if (!port.Data.TryGetValue(out deviceLanguage))
                {
                    // Display data with no device language data is treated as a failure and
                    // throws.
                    throw new Exception(Resources.CannotCreateDatabases, new Exception(Resources.FailedToAccessLanguageData));
                }
                var deviceLanguageSetting = deviceLanguage.Language.Data.Value;
                if (langs == DbLanguagesToCreate.Software)
                {
                    //databse is created with English and musta languages in all cases, even if English/Must
                    //aren't supported languages
                    if (!displayLanguage.AvailableLanguages.Contains(StdDriveLanguage.English))
                    {
                        missingLanguages.Add(StdDriveLanguage.English);
                    }

                    //create the database for the Device Language setting
                    if (!displayLanguage.AvailableLanguages.Contains(deviceLanguage.Language.Data.Value))
                    {
                        missingLanguages.Add(deviceLanguage.Language.Data.Value);
                    }

                    //create the database for the current ui language.
                    StdDriveLanguage currentUiLanguage;
                    if (DsiDisplayLanguageClass.TryGetLanguageForLcid(System.Globalization.CultureInfo.CurrentUICulture.LCID,
                        out currentUiLanguage))
                    {
                        if (!displayLanguage.AvailableLanguages.Contains(currentUiLanguage))
                        {
                            missingLanguages.Add(currentUiLanguage);
                        }
                    }
                }

                // With All, the list is replaced on each port and not added to. Only the last port
                // reached counts, minus that port's own device language.
                if (langs == DbLanguagesToCreate.All)
                {
                    missingLanguages = displayLanguage.AvailableLanguages.ToList();
                    if (missingLanguages.Contains(deviceLanguageSetting))
                    {
                        missingLanguages.Remove(deviceLanguageSetting);
                    }
                }
            }
            // Duplicates added by several ports under AllDeviceLanguages are removed here, after
            // conversion to local strings.
            return missingLanguages.Select(l => l.ToLocalString()).Distinct().ToList();
        }

        internal string[] GetCatalogClassification(DsiId id)
        {
            string[] classification;
            if (!m_dsiXmlLimiting.Try_GetCatalogClassification(id, out classification))
            {
                classification = new[] { LORLEVEX.Model.StdDrive.Properties.Resources.Drives };
            }
            return classification;
        }

        /// <summary>
        /// see <see cref="Node.TryGetChangingDataOfSelf"/>
        /// </summary>
        protected override bool TryGetChangingDataOfSelf(string pathId, out IChangingData changingData)
        {
            changingData = null;
            switch (pathId)
            {
                case "StatusFeedback":
                    changingData = StatusFeedback;
                    break;
                case "CommandReference":
                    changingData = CommandReference;
                    break;
                case "PortManagement":
                    changingData = PortManagement;
                    break;
                default:
                    break;
            }
            return changingData.IsNotNull();
        }

        /// <summary>
        /// see <see cref="Node.GetPathToModule"/>
        /// </summary>
        /// <exception cref="ArgumentException"><paramref name="module"/> is not owned by this <see cref="Node"/></exception>
        public override string GetPathToModule(IModule module)
        {
            var port = GetPort(module);
            if (!port.HasValue)
            {
                throw new ArgumentException("module is null or not a part of this node", "module");
            }

            return DsiExtensions.GetPathToModule(port.Value);
        }

        /// <summary>
        /// see <see cref="Node.TryGetModule"/>
        /// </summary>
        public override bool TryGetModule(string path, out IModule module)
        {
            byte port;
            if (!DsiExtensions.TryParsePathToModule(path, out port))
            {
                // A path that does not parse as a port path is handed to the version 1 lookup, so
                // older path formats still resolve.
                return TryGetModuleV1(path, out module);
            }

            IDsiModule dsiModule;
            if (!Ports.TryGetValue(port, out dsiModule))
            {
                module = null;
                return false;
            }

            module = dsiModule;
            return true;
        }

        /// <summary>
        /// <para>For Connection Multicast</para>
        /// <para>updates MaximumOutstandingMessages of a multi drive node to be 1 when node is being controlled, or 2 when
        /// not controlling.</para>
        /// </summary>
        public void UpdateMaxPendingMessages()
        {
            // An offline connection or a missing primary module leaves the limit unchanged.
            if (Connection.IsOffline())
            {
                return;
            }

            if (PrimaryModule.IsNull())
            {
                return;
            }

            var pId = PrimaryModule.ModuleId as DsiId;
            if (pId.IsNull())
            {
                Logger.Instance.Error("DSI primary module doesn't have a DSI ID");
                return;
            }

            var response = ObjectCatalog.Default.GetCatalogData(pId, typeof(IDsiHostInfoClass).GUID);
            var hostData = response.Data as HostInfoCatalogData;
            if (hostData.IsNull() || !hostData.AppCatalogData.IsMultidrive)
            {
                return;
            }

            // A multi drive allows 2 outstanding messages, or 1 while this node is controlling.
            // Any other node keeps its present limit.
            uint newMaxPending = 2;
            if (Control.IsControlling)
            {
                newMaxPending = 1;
            }
            Connection.MaximumOutstandingMessages = newMaxPending;
        }

        /// <summary>
        /// Checks in order: the other node is a DSI node, the brands match, then
        /// AreModulesCompatible. The first failure records one DeviceType difference and ends the
        /// check.
        /// </summary>
        private CompareResult ArePortsCompatible(byte thisPort, byte otherNodePort, IStdDriveNode nodeToCompare,
            Dictionary<CompareAttribute, Tuple<string, string>> compareDifferences)
        {
            var otherNode = nodeToCompare as IDsiNode;
            if (otherNode.IsNull())
            {
                compareDifferences.Add(CompareAttribute.Type,
                    new Tuple<string, string>(((DraroVioId)PrimaryModule.ModuleId).RaStandardDriveType.GetLocalizedDescription(),
                    nodeToCompare.PrimaryModule.ModuleId.RaStandardDriveType.GetLocalizedDescription()));

                return new CompareResult(compareDifferences, false);
            }
            // The indexers throw KeyNotFoundException when either port is absent.
            var thisPortModule = Ports[thisPort];
            var otherPortModule = otherNode.Ports[otherNodePort];
            if (!(LegalBrand == nodeToCompare.LegalBrand))
            {
                compareDifferences.Add(CompareAttribute.Type,
                    new Tuple<string, string>(LegalBrand.GetVendorName(),
                        otherNode.LegalBrand.GetVendorName()));
                return new CompareResult(compareDifferences, false);
            }

            else if (!AreModulesCompatible(Ports[thisPort], otherNode.Ports[otherNodePort]))
            {
                compareDifferences.Add(CompareAttribute.Type, new Tuple<string, string>(thisPortModule.DeviceInfo.FamilyText,
                    otherPortModule.DeviceInfo.FamilyText));
                return new CompareResult(compareDifferences, false);
            }
            else
            {
                return new CompareResult(compareDifferences, true);
            }
        }

        /// <summary>
        /// <para>This method compares the ports of this node and the other node. Compatibility checks are made for modules
        /// with the same index as control condition,family code, config code and version.</para>
        /// </summary>
        /// <param name="node">Node to be compared.</param>
        /// <param name="thisPort">The ports to compare must be passed.</param>
        /// <param name="otherNodePort">The ports of the other node must be passed.</param>
        /// <returns>An instance of <see cref="CompareResult"/> with compare result and a collection of attributes that differ.</returns>
        ///<exception cref="ArgumentNullException"><paramref name="node"/> is null.</exception>
        ///<exception cref="KeyNotFoundException">Port to be compared on the current node will not be found, not connected.</exception>
        public CompareResult ComparePorts(IStdDriveNode node, byte thisPort, byte otherNodePort)
        {
            Guard.ArgumentNotNull(node, "Node");
            var compareDifferences = new Dictionary<CompareAttribute, Tuple<string, string>>();
            var res = ArePortsCompatible(thisPort, otherNodePort, node, compareDifferences);
            // Version and config code are compared only after a compatible match. Differences
            // found here are listed, but the result is still marked compatible.
            if (res.IsCompatible)
            {
                var dsiNode = node as IDsiNode;

                var thisDsiModule = Ports[thisPort];
                var otherDsiModule = dsiNode.Ports[otherNodePort];
                var thisDsiModuleId = thisDsiModule.ModuleId;
                var otherModuleId = otherDsiModule.ModuleId;

                if (thisDsiModuleId.Version != otherModuleId.Version)
                {
                    compareDifferences.Add(CompareAttribute.Revision,
                        new Tuple<string, string>(thisDsiModuleId.Version.ToStdDriveString(), otherModuleId.Version.ToStdDriveString()));
                }
                // Under multiple config codes, family-only compatibility lets differing config
                // codes reach this point, where they are reported as a difference.
                if (thisDsiModuleId.ConfigCode != otherModuleId.ConfigCode)
                {
                    compareDifferences.Add(CompareAttribute.Rating,
                        new Tuple<string, string>(thisDsiModule.DeviceInfo.ConfigText, otherDsiModule.DeviceInfo.ConfigText));
                }
                return new CompareResult(compareDifferences, true);
            }
            return res;
        }

        /// <summary>
        /// Returns the help URL location for a specific DSI device
        /// </summary>
        /// <param name="id">id of DSI device</param>
        /// <returns>string URL, otherwise null</returns>
        public string GetDeviceHelpLocation(DraroVioId id)
        {
            var mulitCfgDevice = Utility.IdHasMultipleConfigCodes(id);
            return StdDriveHelper.GetDeviceHelpLocation(id, mulitCfgDevice);
        }
        #endregion//Node Comparison

        #region Helpers

        private class NodePortHelpers : INodePortHelpers
        {
            private DsiNode m_owner;

            public NodePortHelpers(DsiNode owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// see <see cref="INodePortHelpers.UpdatePorts(FullPortArrangement,TaskToken)"/>
            /// </summary>
            /// <param name="value"></param>
            /// <param name="initializeToken"></param>
            public void UpdatePorts(FullPortArrangement value, TaskToken initializeToken)
            {
                // The command reference goes back to its default before the ports change, so a
                // reference meant for the old arrangement is not kept for the new one.
                using (var set = new UpdatedDataSet(m_owner))
                {
                    m_owner.CommandReference.SetData(m_owner.CommandReference.Default, set);
                }


                //make sure that the modules list that was returned from the change is made into IReferenceCountable
                var tmpPortsAndStuff = m_owner.Ports.Values.ToList();

                //this shouldn't be too hard, first, set ports that don't exist in the new setting to null
                Dictionary<int, SubElement> newPortSetting = new Dictionary<int, SubElement>();

                // The first pass marks the old slot of every removed or re-identified module as
                // null so Rearrange drops it. A slot reused by another module is overwritten in
                // the second pass, because that pass writes by new port after this one has run.
                foreach (PortChange change in value.Changes)
                {
                    if (change.NewPort == null)//removed!
                    {
                        newPortSetting[change.OriginalPort.Value] = null;
                        continue;
                    }
                    // A change with no original id has no old module to clear, so the second pass
                    // alone places it.
                    if (change.OriginalId.IsNull())
                    {
                        continue;
                    }
                    if (change.OriginalId != change.NewId)
                    {
                        newPortSetting[change.OriginalPort.Value] = null;
                    }

                }

                //just assign the rest
                foreach (PortChange change in value.Changes)
                {
                    if (change.NewPort == null)//i.e. this change was a delete
                    {
                        continue;
                    }
                    if (change.OriginalPort == null)//new module
                    {
                        newPortSetting[change.NewPort.Value] = new DsiModule((DsiId)change.NewId);
                    }
                    else if (change.OriginalId == change.NewId)
                    {
                        // A module whose id is unchanged is moved to its new port as the same
                        // instance, so its data and attached properties stay with it; only a new
                        // or changed id gets a fresh DsiModule.
                        newPortSetting[change.NewPort.Value] = (Module)m_owner.Ports[change.OriginalPort.Value];
                    }
                    else //different module, it's the same as new
                    {
                        newPortSetting[change.NewPort.Value] = new DsiModule((DsiId)change.NewId);
                    }
                }

                // The primary and connected modules are looked up only after Rearrange, because
                // GetPort reads the new sub-elements.
                m_owner.SubElements.Rearrange(newPortSetting);
                // A port number that has no module after the change makes the primary or connected
                // module null.
                m_owner.PrimaryModule = m_owner.GetPort(value.PrimaryPort);
                m_owner.ConnectedModule = m_owner.GetPort(value.ConnectedPort);
                // This must follow the PrimaryModule assignment, since the pending-message limit
                // depends on the new primary module's catalog data.
                m_owner.UpdateMaxPendingMessages();

                // Modules are initialized before the editing data moves, because the new module's
                // changing data must exist for TryGetIChangingData to find it.
                m_owner.InitAllModules(initializeToken);
                UpdateEditingData(value.Changes);
                // This keeps the list, and with it the old modules, alive up to this point;
                // without it the list could be collected right after it was built.
                GC.KeepAlive(tmpPortsAndStuff);
            }

            /// <summary>
            /// Moves properties attached to changing data of disposed modules onto the same path in
            /// the module that now sits at that port. The property is removed when the port was
            /// deleted or the new module has no data at that path.
            /// </summary>
            private void UpdateEditingData(IEnumerable<PortChange> changedPorts)
            {
                var copiedData = m_owner.AttachedNodeProperties.CopyAllProperties();
                foreach (var dataAttachedProp in copiedData)
                {
                    IChangingData oldData;
                    uint oldPort;
                    object oldPath;
                    IModule oldModule;
                    if (dataAttachedProp.Key is IChangingData)
                    {
                        oldData = (IChangingData)dataAttachedProp.Key;
                        var dataManager = oldData.Manager as IDsiModuleData;
                        if (dataManager.IsNull())
                        {
                            continue;
                        }
                        // Data whose manager is still alive belongs to a module that was kept, so
                        // its properties need no move.
                        if (!dataManager.IsDisposed)
                        {
                            continue;
                        }
                        oldPort = ((IStdDriveModuleData)dataManager).PortNumber;
                        oldPath = oldData;
                        oldModule = dataManager.Owner;
                    }
                    else
                    {
                        continue;
                    }

                    // OriginalPort is compared as a nullable, so a change that added a module
                    // (null original port) never matches.
                    var newPortChange = changedPorts.FirstOrDefault(c => c.OriginalPort == oldPort);

                    if (newPortChange.IsNull())
                    {
                        continue;
                    }

                    int? newPort = null;
                    if (newPortChange.NewPort != null)
                    {
                        newPort = newPortChange.NewPort;
                    }

                    // A null new port means the module was deleted; its properties are dropped
                    // instead of moved.
                    if (newPort == null || newPort < 0)
                    {
                        m_owner.AttachedNodeProperties.RemoveAllProperties(oldPath);
                        continue;
                    }

                    var newModule = m_owner.Ports[newPortChange.NewPort.Value];
                    IChangingData newData = null;

                    if (oldPath is IChangingData)
                    {
                        var possiblePath = oldModule.GetPathToIChangingData(oldPath as IChangingData);
                        if (!newModule.TryGetIChangingData(possiblePath, out newData))
                        {
                            m_owner.AttachedNodeProperties.RemoveAllProperties(oldPath);
                            continue;
                        }

                    }
                    else
                    {
                        continue;
                    }

                    // When the lookup returns the same object, removing the old entry would delete
                    // the properties just set, so it is skipped.
                    if (oldPath.RefEquals(newData))
                    {
                        continue;
                    }

                    // The properties are set on the new data before the old entry is removed, so
                    // the values in the copy are never lost in between.
                    m_owner.AttachedNodeProperties.SetProperties(newData, dataAttachedProp.Value);
                    m_owner.AttachedNodeProperties.RemoveAllProperties(oldPath);
                }
            }
        }
        #endregion

        #region StdDrive Dictionaries
        class PortDictionary : IReadOnlyDictionary<byte, IDsiModule>
        {
            private DsiNode m_node;
            public PortDictionary(DsiNode owner)
            {
                m_node = owner;
            }
            public bool ContainsKey(byte key)
            {
                return m_node.SubElements.ContainsKey(key);
            }

            public IEnumerable<byte> Keys
            {
                // Sub-element keys are narrowed to byte; the port dictionaries assume port numbers
                // fit in 0 to 255.
                get { return m_node.SubElements.Keys.Select(a => (byte)a); }
            }

            public bool TryGetValue(byte key, out IDsiModule value)
            {
                SubElement subElement;
                bool foundIt = m_node.SubElements.TryGetValue(key, out subElement);
                // The cast runs even when the key is missing, leaving value null, so a non-module
                // sub-element throws here and not in the caller.
                value = (IDsiModule)subElement;
                return foundIt;
            }

            public IEnumerable<IDsiModule> Values
            {
                get
                {
                    return m_node.SubElements.Values.Select(a => (IDsiModule)a);
                }
            }

            public IDsiModule this[byte key]
            {
                get { return (IDsiModule)m_node.SubElements[key]; }
            }

            public int Count
            {
                get { return m_node.SubElements.Count; }
            }
            public IEnumerator<KeyValuePair<byte, IDsiModule>> GetEnumerator()
            {
                return m_node.SubElements.Keys.Select(k => new KeyValuePair<byte, IDsiModule>((byte)k,
                    (IDsiModule)m_node.SubElements[k])).GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        class StdDrivePortDictionary : IReadOnlyDictionary<byte, IStdDriveModule>
        {
            private PortDictionary m_wrapped;
            public StdDrivePortDictionary(PortDictionary wrapped)
            {
                m_wrapped = wrapped;
            }
            public bool ContainsKey(byte key)
            {
                return m_wrapped.ContainsKey(key);
            }

            public IEnumerable<byte> Keys
            {
                get { return m_wrapped.Keys; }
            }

            public bool TryGetValue(byte key, out IStdDriveModule value)
            {
                IDsiModule dsiValue;
                if (!m_wrapped.TryGetValue(key, out dsiValue))
                {
                    value = null;
                    return false;
                }
                // A stored module that is not an IStdDriveModule comes back as null while the
                // method still reports that it was found.
                value = dsiValue as IStdDriveModule; 
                return true;
            }

            public IEnumerable<IStdDriveModule> Values
            {
                get
                {
                    return m_wrapped.Values;
                }
            }

            public IStdDriveModule this[byte key]
            {
                get { return m_wrapped[key]; }
            }

            public int Count
            {
                get { return m_wrapped.Count; }
            }
            public IEnumerator<KeyValuePair<byte, IStdDriveModule>> GetEnumerator()
            {
                return m_wrapped.Select(a => new KeyValuePair<byte, IStdDriveModule>(a.Key,
                    a.Value)).GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }


        internal interface INodePortHelpers
        {
            void UpdatePorts(FullPortArrangement portUpdate, TaskToken initializeToken);
        }
        #endregion
    }
}
