/*
 * Holds the per-device record for a node in a solution tree: its name, description, file location,
 * connection, display state and the root, online and device-definition nodes. Accepted changes to
 * Name, Description and State raise PropertyChanged, and Name and Description also fire
 * DeviceNodeInfoChanged. A rename succeeds only if the owning collection accepts the new name.
 * Node_ValidateValue is a validation handler that rejects duplicate port names and, while an
 * online node is attached, port-arrangement or rating writes that disagree with that node.
 * NodeInitHandling adds static post-init steps that flag router classes and give generated names
 * to modules of offline multi-drive nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using LORLEVEX.Comm;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Although the class implements ISerializable, GetObjectData adds no values, so none of the
    /// fields below are written into a serialized form.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "reviewed and repaired")]
    public class RADeviceNodeInfo : ISerializable, INotifyPropertyChanged
    {
        #region Private Fields

        private string m_name;
        private string m_description;
        private int m_windowID;
        private NodeState m_state;
        private Guid m_deviceGuid;
        private Guid m_onlineImageGuid;
        private Guid m_offlineImageGuid;
        /// <summary>
        /// The owning collection is set only by the collection constructor and is asked by the Name
        /// setter whether a rename keeps names unique.
        /// </summary>
        private ProjectOwnedRADeviceNodes m_projectOwnedRADeviceNodes;
        /// <summary>
        /// m_saving and m_creating both suppress the Dirty notification in RootNode_DirtyChanged
        /// while either is true.
        /// </summary>
        private bool m_saving;
        private bool m_closing;
        private bool m_creating;
        /// <summary>
        /// Turned on whenever Creating is set to true, and turned off only through
        /// DisplayDeviceDefinitionModal.
        /// </summary>
        private bool m_displayDeviceDefinitionModal;
        private bool m_isDeviceDefinitionOpen;

        #endregion

        #region public Properties
        
        [ReadOnly(true)] public bool Closing { get { return m_closing; } set { m_closing = value; } }

        /// <summary>
        /// With no connection assigned this yields an empty string rather than null.
        /// </summary>
        [ReadOnly(true)] public string ConnectionPath { get { return Connection != null ? Connection.ConnectionPath : string.Empty; } }

        /// <summary>
        ///     Public reference to the connection for this device
        /// </summary>
        [ReadOnly(true)] public CommConnection Connection { get; set; }

        internal Guid DeviceGuid { get { return m_deviceGuid; } set { m_deviceGuid = value; } }

        /// <summary>
        ///     Guid containing the image that should be displayed
        /// </summary>
        internal Guid OnlineImageGuid { get { return m_onlineImageGuid; } set { m_onlineImageGuid = value; } }

        /// <summary>
        /// ImageGuid returns this value when State is TemporaryDevice.
        /// </summary>
        internal Guid TemporaryImageGuid { get; set; }

        internal Guid OfflineImageGuid { get { return m_offlineImageGuid; } set { m_offlineImageGuid = value; } }

        public Guid ImageGuid
        {
            get
            {
                // Undefined and Creating share the creating image, and Offline, Online and
                // TemporaryDevice return the stored guids. Faulted uses a fixed image, and any
                // other state falls back to the plain node image.
                switch (State)
                {
                    case NodeState.Undefined:
                        return VSCT.GuidRADeviceNodeCreating;

                    case NodeState.Creating:
                        return VSCT.GuidRADeviceNodeCreating;

                    case NodeState.Offline:
                        return OfflineImageGuid;

                    case NodeState.Online:
                        return OnlineImageGuid;

                    case NodeState.TemporaryDevice:
                        return TemporaryImageGuid;

                    case NodeState.Faulted:
                        return VSCT.GuidRADeviceNodeFaulted;

                    default:
                        return VSCT.GuidRADeviceNode;
                }
            }
        }

        /// <summary>
        /// No separator is inserted between directory and name, so FilePath must already end with
        /// one. For example, @"Proj\" plus "Drive1" gives @"Proj\Drive1".
        /// </summary>
        internal string FullFileNameNoExtension { get { return FilePath + Name; } }

        private string m_filePath = string.Empty;

        /// <summary>
        ///     Directory path to where file is located
        /// </summary>
        private string FilePath { get { return m_filePath; } set { m_filePath = value; } }

        internal void SetFileInfoFromFile(string directoryName)
        {
            // The directory is stored exactly as given. Unlike CreateFromFile, no trailing
            // backslash is added here, so the caller must supply one for FullFileNameNoExtension
            // to form a valid path.
            FilePath = directoryName;
        }

        internal void CreateFromFile(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            // When the file does not exist, FilePath keeps its previous value, which is initially
            // empty.
            if (fileInfo.Exists)
            {
                FilePath = fileInfo.Directory.FullName + @"\";
            }
        }

        [ReadOnly(true)] public bool Saving { get { return m_saving; } set { m_saving = value; } }

        internal bool DisplayDeviceDefinitionModal { get { return m_displayDeviceDefinitionModal; } set { m_displayDeviceDefinitionModal = value; } }

        [ReadOnly(true)]
        public bool Creating
        {
            get { return m_creating; }
            set
            {
                m_creating = value;
                // Setting Creating to true forces the modal flag on, and setting it to false
                // leaves the flag as it was. For example, setting true and then false still leaves
                // DisplayDeviceDefinitionModal true.
                m_displayDeviceDefinitionModal = value || m_displayDeviceDefinitionModal;
            }
        }

        /// <summary>
        ///     Public Property to get and set the name of this node.
        ///     Try to handles Renaming for the solution tree.
        /// </summary>
        [ReadOnly(true)]
        public string Name
        {
            get { return m_name; }
            set
            {
                bool needToChangeOwnedNodes = true;
                // The first assignment, while m_name is still null, skips the uniqueness check and
                // is always accepted.
                if (m_name != null)
                {
                    needToChangeOwnedNodes = m_projectOwnedRADeviceNodes.TryUpdateUniqueName(m_name, value);
                }
                // When the collection refuses the rename, a warning is shown and the setter
                // returns. The old name then stays, and no event is raised.
                if (needToChangeOwnedNodes == false)
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, SELDALOR.DeviceManager.Resources.DuplicateDeviceCaption, m_name, value),
                                    SELDALOR.DeviceManager.Resources.DuplicateDeviceHeader,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button1,
                                    CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading : 0);
                    return;
                }
                m_name = value;
                // The root node's ApplicationName is kept equal to this name whenever a root node
                // is attached.
                if (m_rootNode.IsNotNull())
                {
                    m_rootNode.ApplicationName = value;
                }
                // PropertyChanged is raised first, then the DeviceNodeInfoChanged subscribers are
                // invoked.
                NotifyPropertyChanged(PropertyID.Name.ToString());
                m_deviceNodeInfoChangedEvent.Invoke(this, System.EventArgs.Empty);
            }
        }

        public string Description
        {
            get { return m_description; }
            set
            {
                // Every assignment raises both notifications, even when the value is unchanged.
                m_description = value;
                NotifyPropertyChanged("Description");
                m_deviceNodeInfoChangedEvent.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Name of the node, followed by '*' when the root node is dirty.
        /// </summary>
        [ReadOnly(true)]
        public string Caption { get { return RootNode.IsNotNull() && RootNode.IsDirty ? Name + "*" : Name; } }

        /// <summary>
        ///     Returns a unique identifier for this project owned DeviceNode.
        /// </summary>
        [Browsable(false)]
        public string UniqueID { get { return DeviceGuid.ToString(); } }

        /// <summary>
        /// Both constructors start this as a success result.
        /// </summary>
        public Result RootNodeCreateResult { get; set; }

        [NonSerialized]
        private INode m_rootNode;

        /// <summary>
        ///     Public reference to RootNode for this device
        /// </summary>
        public INode RootNode
        {
            get { return m_rootNode; }
            set
            {
                // The handler is detached from the previous node first, so a replaced node no
                // longer raises Dirty notifications here. Null is accepted and simply leaves
                // nothing subscribed.
                if (m_rootNode != null)
                {
                    m_rootNode.DirtyChanged -= RootNode_DirtyChanged;
                }
                m_rootNode = value;
                if (m_rootNode.IsNotNull())
                {
                    m_rootNode.DirtyChanged += RootNode_DirtyChanged;
                }
            }
        }

        /// <summary>
        ///     Public reference to OnlineNode for this device
        /// </summary>
        public INode OnlineNode { get; set; }

        /// <summary>
        ///     Public reference to DeviceDefinitions for this device
        /// </summary>
        public INode DeviceDefinitionNode { get; set; }

        /// <summary>
        ///     Validats values in the node as it changes.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Validation argument</param>
        internal void Node_ValidateValue(object sender, ValidateValueEventArgs e)
        {
            // Elements of a disposed node are not validated at all.
            if (e.Element.Manager.Node.IsDisposed == false)
            {
                var nameDescription = e.Element as INameValue;
                // Only name elements that are not the node-level name description are checked
                // against other port names.
                if (nameDescription.IsNotNull() && (nameDescription.Manager.IsNodeNameDescription == false))
                {
                    for (var ndx = 0; ndx < e.ToValidate.Count; ndx++)
                    {
                        var valueStr = (ValidateResponse<string>)e.ToValidate[ndx];
                        var tmpDat = ValidatePortName(nameDescription, valueStr.Data);

                        // The results are combined with |=, so a failure already recorded on the
                        // response is kept. Data is replaced by the data that ValidatePortName
                        // returns.
                        valueStr.Result |= tmpDat.Result;
                        valueStr.Data = tmpDat.Data;
                    }
                }
                // These two checks run for every element and return without effect unless the
                // element type matches and the device is online.
                ValidatePortManagement(e);
                ValidateRatingTable(e);
            }
        }

        /// <summary>
        ///     Validate values, when there is a response made from drive, by verifying the response
        /// </summary>
        /// <param name="e">Validation argument</param>
        private void ValidatePortManagement(ValidateValueEventArgs e)
        {
            // Port-arrangement writes are checked only while an online node is attached.
            if (!(e.Element is IStdDrivePortManagement && IsOnline))
            {
                return;
            }
            foreach (IValidateResponse valRespData in e.ToValidate)
            {
                var valData = (ValidateResponse<FullPortArrangement>)valRespData;
                var driveOnline = (IStdDriveNode)OnlineNode;
                var dpiOnline = driveOnline as IDpiNode;
                // Without dynamic peripheral support, any arrangement that differs from the online
                // node's current one is rejected.
                if (dpiOnline.IsNull() || !dpiOnline.PrimaryModule.DynamicPeripheral.IsSupported)
                {
                    if (!driveOnline.PortManagement.Data.Value.Equals(valData.Data))
                    {
                        valData.Result = new Result("Cannot write while the project is online ");
                    }
                    continue;
                }
                //  Since Dynamic Peripheral Present verify ports added/removed match what the dynamic
                //  Peripheral tells us.
                var port = dpiOnline.PrimaryModule.DynamicPeripheral.Items.Select(x => x.PortNumber).ToList();
                foreach (PortChange pc in valData.Data.Changes)
                {
                    // Both ends of each change are checked. For example, with reported ports {1,
                    // 2}, a change from port 2 to port 3 fails because port 3 is absent.
                    CheckPortValidation(valData, pc.OriginalPort, port);
                    CheckPortValidation(valData, pc.NewPort, port);
                }
            }
        }

        private void CheckPortValidation(ValidateResponse<FullPortArrangement> portData, byte? portNumber, IList<byte> dynamicPeripheralPorts)
        {
            // A port number with no value passes, and only a value missing from the reported list
            // marks the response as failed.
            if (portNumber.HasValue && !dynamicPeripheralPorts.Contains(portNumber.Value))
            {
                portData.Result = new Result("Cannot write while the project is online ");
            }
        }

        private void ValidateRatingTable(ValidateValueEventArgs e)
        {
            // While online, a rating write is rejected unless its rating code equals the one
            // currently held by the online node's primary module.
            if ((e.Element is IDpiRatingManagement) && IsOnline)
            {
                foreach (IValidateResponse valRespData in e.ToValidate)
                {
                    var valData = valRespData.Data as FullRatingData;
                    if (!OnlineNode.PrimaryModule.Data.GetValue<IDpiRatingTableClass>().RatingManagement.Data.Value.RatingCode.Equals(valData.RatingCode))
                        valRespData.Result = new Result("Cannot write while the project is online ");
                }
            }
        }

        private Response<string> ValidatePortName(INameValue nameWritable, string data)
        {
            // Only DSI nodes are checked, and any other node returns the data unchanged with a
            // success response.
            if (nameWritable.Manager != null && nameWritable.Manager.Node is IDsiNode)
            {
                foreach (IDsiModule module in ((IDsiNode)nameWritable.Manager.Node).Ports.Select(pr => pr.Value))
                {
                    INameDescriptionClass name = module.NameDescription;
                    IDsiDeviceInfoClass port = module.DeviceInfo;
                    INameValue deviceNameCurrent = name.DeviceName;
                    // The element being written is skipped by reference so it cannot conflict with
                    // itself.
                    if (!ReferenceEquals(deviceNameCurrent, nameWritable))
                    {
                        string pendingData = DataExtensions.GetPendingCommitValue(deviceNameCurrent);
                        // A conflict exists when the data equals another port's committed name
                        // while that port has no pending value, or equals its pending value. For
                        // example, if another port holds "A" with pending "B", writing "A" passes
                        // and writing "B" fails.
                        if ((data == deviceNameCurrent.Data.Value && pendingData == null) || (data == pendingData))
                        {
                            var result = new Result("two names with the same value exist",
                                                    SELDALOR.DeviceManager.Resources.Validation_PortNameIsInvalid,
                                                    string.Format(CultureInfo.CurrentCulture, SELDALOR.DeviceManager.Resources.Validation_PortNameIsDuplicate, data));
                            return new Response<string>(result);
                        }
                    }
                }
            }
            // The accepted value is returned with DateTime.MinValue as its timestamp.
            return new Response<string>(data, DateTime.MinValue);
        }

        /// <summary>
        ///     Public reference to DeviceNode for this device
        ///     If online use online node if its there.
        /// </summary>
        public INode DisplayNode { get { return OnlineNode.IsNull() ? RootNode : OnlineNode; } }

        [ReadOnly(true)]
        public int WindowID
        {
            get { return m_windowID; }
            set
            {
                m_windowID = value;
            }
        }

        internal string LastSavedFileName { get { return m_lastSavedFileName; } set { m_lastSavedFileName = value; } }

        private string m_lastSavedFileName = string.Empty;

        public bool IsDeviceDefinitionOpen { get { return m_isDeviceDefinitionOpen; } set { m_isDeviceDefinitionOpen = value; } }

        /// <summary>
        /// Handlers are kept in m_deviceNodeInfoChangedEvent, which the Name and Description
        /// setters invoke after each accepted change.
        /// </summary>
        public event EventHandler<System.EventArgs> DeviceNodeInfoChanged { add { m_deviceNodeInfoChangedEvent.Add(value); } remove { m_deviceNodeInfoChangedEvent.Remove(value); } }

        private WeakEvent<System.EventArgs> m_deviceNodeInfoChangedEvent = new WeakEvent<System.EventArgs>();

        #endregion
        
        #region Constructors

        /// <summary>
        ///     Default Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "LORLEVEX.Utilities.Result.#ctor(LORLEVEX.Utilities.Result,System.Int32,System.String,System.String)", Justification = "by design")]
        public RADeviceNodeInfo()
        {
            // Objects built here have no owning collection, yet the Name setter consults that
            // collection once a name is already set.
            m_windowID = 0;
            RootNodeCreateResult = Result.GetSuccessResult();
        }

        /// <summary>
        ///     Constructor sets up the node to be put into the solution tree.
        /// </summary>
        /// <param name="nodeCollection">Owning collection of nodes.</param>
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "LORLEVEX.Utilities.Result.#ctor(LORLEVEX.Utilities.Result,System.Int32,System.String,System.String)", Justification = "by design")]
        public RADeviceNodeInfo(ProjectOwnedRADeviceNodes nodeCollection)
        {
            OnlineNode = null;
            DeviceDefinitionNode = null;
            m_windowID = 0;
            m_projectOwnedRADeviceNodes = nodeCollection;
            RootNodeCreateResult = LORLEVEX.Utilities.Result.GetSuccessResult();
        }

        #endregion
                
        #region Private Methods
        /// <summary>
        /// The root node to required dirty flag has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RootNode_DirtyChanged(object sender, DirtyEventArgs e)
        {
            // Dirty changes that happen during saving or creation are not forwarded, so observers
            // see no Dirty notification for them.
            if ((m_saving == false) && (m_creating == false))
            {
                NotifyPropertyChanged(PropertyID.Dirty.ToString());
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        ///     Ensures that renaming works properly when told to do so.
        /// </summary>
        /// <param name="propertyID">
        ///     Propery ID changed by something while this element
        ///     is loaded in the solution tree.
        /// </param>
        public void NotifyPropertyChanged(string propertyID)
        {
            // Nothing happens when there are no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyID));
        }

        /// <summary>
        /// The NonSerialized field attribute keeps subscribers out of any serialized form.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISerializable Members

        /// <summary>
        ///     All files will be serialized with a default serialization (no arguments)
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "derived override required by interface")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context) { /******** NO FILE LEVEL SERIALIZATION IS REQUIRED -- SEE RasolutionResource::FileNameChanged ********/ }

        #endregion
        #region public Members
        /// <summary>
        ///     Drive State.  Online/Offline.
        /// </summary>
        [ReadOnly(true)]
        public NodeState State
        {
            get { return m_state; }
            set
            {
                // PropertyChanged is raised on every assignment, including a repeated value.
                // Observers can use it to re-read ImageGuid, which depends on State.
                m_state = value;
                NotifyPropertyChanged(PropertyID.State.ToString());
            }
        }

        /// <summary>
        /// PUblic static so the two access points use the same thing (Project Node Info and the virtual drive node
        /// </summary>
        public static void NodeInitHandling(INode node)
        {
            // DSI nodes get the naming step added first, and every node then gets SetupModule, so
            // the steps appear in that order in PostInitModuleSteps.
            if (node is IDsiNode)
            {
                node.PostInitModuleSteps.Add(new ModulePostInitStepAddName(DsiModulePostInit));
            }
            node.PostInitModuleSteps.Add(new ModulePostInitStepAddName(SetupModule));
        }


        private static void SetupModule(IModule module)
        {
            IStdDriveRouterClass perhapsClass;
            // Modules whose data holds no router class are left untouched.
            if (module.Data.TryGetValue(out perhapsClass))
            {
                perhapsClass.CompareClassNotParameters = true;
            }
        }

        private static void DsiModulePostInit(IModule module)
        {
            // Names are generated only for offline connections. Online modules keep the names the
            // device reports.
            if (module.Node.Connection.IsOffline())
            {
                IDsiNode msNode = module.Node as IDsiNode;
                if (msNode.IsNull())
                {
                    return;
                }
                // Single-drive nodes and accessory modules keep their default names, so only drive
                // modules of a multi-drive node reach the rename below.
                if (!msNode.IsMultiDrive)
                {
                    return; //leave it still default value
                }
                if (msNode.IsAccessory(module.ModuleId))
                {
                    return; //leave it still default value
                }
                using (UpdatedDataSet updated = new UpdatedDataSet(module.Node))// updates .Pending* of module.Node.Modules[i] so don't use module.Data
                {
                    IDsiDeviceInfoClass dpi = module.Data.GetValue<IDsiDeviceInfoClass>();
                    INameValue deviceName = module.Data.GetValue<INameDescriptionClass>().DeviceName;
                    // The generated name is written through the updated data set with
                    // DateTime.MinValue as its timestamp.
                    deviceName.SetData(GetDsiPeripheralName(dpi), DateTime.MinValue, updated);
                }
            }
        }

        private static string GetDsiPeripheralName(IDsiDeviceInfoClass peripheralInfo)
        {
            DsiId driveId = peripheralInfo.Owner.ModuleId;
            var allDrivesPeripheralNames = new List<string>();
            // Non-empty device names are collected from every port of the node, including the
            // module being named, and are used only to avoid collisions.
            foreach (var module in peripheralInfo.Node.Ports)
            {
                string name = module.Value.Data.GetValue<INameDescriptionClass>().DeviceName.Data.Value;
                if (!name.IsNullOrEmpty())
                {
                    allDrivesPeripheralNames.Add(name);
                }
            }
            string deviceName = null;
            bool hasCharacterToAppendToEnd = true;
            // The family code of the owning drive selects a prefix, with codes 9 and 11 sharing
            // one. Prefixed names always get a letter appended.
            switch (((DraroVioId)driveId).FamilyCode)
            {
                case 40:
                    deviceName = "PF40_";
                    break;

                case 41:
                    deviceName = "PF400_";
                    break;

                case 128:
                    deviceName = "PF400E_";
                    break;

                case 129:
                    deviceName = "PF40P_";
                    break;

                case 130:
                    deviceName = "PF400P_";
                    break;

                case 131:
                    deviceName = "PF400N_";
                    break;

                case 132:
                    deviceName = "PF4M_";
                    break;

                case 133:
                    deviceName = "PF4ME_";
                    break;

                case 39:
                    deviceName = "PF4_";
                    break;

                case 9:
                case 11:
                    deviceName = "PF525_";
                    break;

                case 8:
                    deviceName = "PF523_";
                    break;

                default:
                    {
                        // An unlisted family code uses "Drive_" followed by the port number text,
                        // and it is returned without a letter if that name is free.
                        deviceName = "Drive_" + peripheralInfo.PortNumber.ToDecString(); // generate a basic name from Drive_ + PortNumner
                        hasCharacterToAppendToEnd = false;
                        break;
                    }
            }
            // Existing names are matched to the prefix without regard to case, but the HashSet
            // lookups below use the default comparer and are case-sensitive.
            var conflictingDeviceNames = new HashSet<string>(allDrivesPeripheralNames.Where(s => s.StartsWith(deviceName, StringComparison.OrdinalIgnoreCase)));
            if (!hasCharacterToAppendToEnd && !conflictingDeviceNames.Contains(deviceName))
            {
                return deviceName;
            }
            // The first free letter wins. For example, with "PF525_A" and "PF525_B" taken the
            // result is "PF525_C", and a taken "Drive_" name gets a letter in the same way.
            for (char character = 'A'; character <= 'Z'; character++)
            {
                string uniqueDeviceName = deviceName + character;
                if (!conflictingDeviceNames.Contains(uniqueDeviceName))
                {
                    return uniqueDeviceName;
                }
            }
            // Reached only when all 26 letter suffixes are already in use.
            throw new Exception("Could not create Peripheral Name");
        }

        #endregion
        #region Module Init and Post Init Steps to clean up Names
        /// <summary>
        /// Wraps a static module callback so it can be placed in a node's PostInitModuleSteps list.
        /// The task token is not passed on.
        /// </summary>
        private class ModulePostInitStepAddName : IInitializeModule
        {
            private Action<IModule> m_toCall;

            public ModulePostInitStepAddName(Action<IModule> toCall)
            {
                m_toCall = toCall;
            }
            #region IInitializeModule Members
            public void Initialize(IModule toInitialize, TaskToken token)
            {
                m_toCall(toInitialize);
            }
            #endregion
        }
        #endregion
        #region Destructor/Finalization  Process

        /// <summary>
        /// This is the entry point into disposing of this node.
        /// </summary>
        internal void DisposeNodes()
        {
            // Each held node is disposed only if present and not already disposed, so calling this
            // twice is harmless. The references are not cleared, and RootNode still returns the
            // disposed node afterwards.
            if (m_rootNode.IsNotNull() && m_rootNode.IsDisposed == false)
            {
                m_rootNode.Dispose();
            }
            if (OnlineNode.IsNotNull() && OnlineNode.IsDisposed == false)
            {
                OnlineNode.Dispose();
            }
            if (DeviceDefinitionNode.IsNotNull() && DeviceDefinitionNode.IsDisposed == false)
            {
                DeviceDefinitionNode.Dispose();
            }
        }
        #endregion

        #region DeviceDefinition State

        /// <summary>
        /// Used as an event handler. It writes the same flag as the IsDeviceDefinitionOpen setter.
        /// </summary>
        public void DeviceDefinitionOpened(object sender, System.EventArgs e)
        {
            m_isDeviceDefinitionOpen = true;
        }

        public void DeviceDefinitionClosed(object sender, System.EventArgs e)
        {
            m_isDeviceDefinitionOpen = false;
        }
        #endregion

        /// <summary>
        /// The device counts as online whenever an online node is attached, whatever State says.
        /// The online validation checks depend on this.
        /// </summary>
        public bool IsOnline { get { return OnlineNode.IsNotNull(); } }
        /// <summary>
        /// A device counts as temporary only when its root node is a TempNode.
        /// </summary>
        public bool IsTemporaryDevice { get { return RootNode is TempNode; } }
    }
}
