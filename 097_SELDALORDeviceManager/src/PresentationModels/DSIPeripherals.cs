/*
 * Keeps a list of the peripherals on the ports of a DSI node, and a list of the peripherals that
 * can still be added, for display. The current list is built from the node's ports, plus temporary
 * optional modules that exist only on the root node. The available list comes from the node's port
 * management. Both lists are rebuilt when port management data changes or the databases are
 * updated. Add, move and remove requests all follow the same steps: build a port arrangement,
 * validate it, show errors or ask the user to confirm side effects, then write it back through
 * SetData. Disposing this object, or disposing the node, detaches its handlers and closes the
 * ports updater.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using SELDALOR.DeviceManager.PresentationModels.Peripherals;
using LORLEVEX.AOP.PresentationModels;
using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.DefaultPresentationBuilders.DsiNode;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager.PresentationModels
{
    /// <summary>
    /// The lists it exposes are replaced as a whole, never edited in place, and each replacement is
    /// announced through RaisePropertyChanged so bound views pick up the new instance.
    /// </summary>
    internal class DSIPeripherals : NotifyPropertyChanged, IPeripherals, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        //
        // variables
        //
        private IThreadInvoker m_mainInvoker = ThreadInvoker.Current;
        /// <summary>
        /// The node whose ports are listed and whose port management is validated and written by
        /// every commit method.
        /// </summary>
        private IDsiNode m_workingNode = null;
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();
        /// <summary>
        /// Created in the constructor and closed in CleanInstance; it calls PortsChanged when port
        /// management data changes.
        /// </summary>
        private SingleUpdater m_portsUpdater = null;
        /// <summary>
        /// The device's root node, taken with an as-cast, so it is null when the root is not an
        /// IDsiNode; in that case the offline optional peripherals are never added.
        /// </summary>
        private IDsiNode m_baseNode = null;
        private RADeviceNodeInfo m_deviceNodeInfo = null;
        /// <summary>
        /// Set to false in the constructor; CreateCurrentPeripherals lists the primary module only
        /// when this flag is true together with the multi-drive and drive checks.
        /// </summary>
        public bool IsAopHost { get; private set; }
        /// <summary>
        /// Rebuilt by UpdatePeripheralsList, and kept unchanged when that rebuild does not succeed.
        /// </summary>
        public ICollection<IPeripheralToAdd> AvailablePeripherals { get; private set; }
        /// <summary>
        /// Rebuilt by LoadPeripherals, sorted by port number.
        /// </summary>
        public ICollection<IPeripheralObject> CurrentPeripherals { get; private set; }

        public bool IsOnline
        {
            // Reads the online state from the device node info passed to the constructor.
            get { return m_deviceNodeInfo.IsOnline; }
        }
        /// <summary>
        /// Holds the peripheral most recently passed to CommitPeripheralAdd.
        /// </summary>
        private DSIPeripheralObject m_duplicatedPeripheral = null;

        /// <summary>
        /// Steps run in this order: subscribe to node disposal, load both lists, then start the
        /// ports updater, so the lists already exist before the first change callback can arrive.
        /// </summary>
        public DSIPeripherals(IDsiNode dsiNode, RADeviceNodeInfo deviceNodeInfo)
        {
            IsAopHost = false;
            m_workingNode = dsiNode;
            m_deviceNodeInfo = deviceNodeInfo;
            m_baseNode = deviceNodeInfo.RootNode as IDsiNode;
            m_workingNode.Disposed += Node_Disposed;

            // Loads the current peripherals here; LoadPeripherals then goes on to load the
            // available ones.
            LoadPeripherals().AsResult(true);

            // Watches the node's PortManagement with an infinite timeout and sends each update to
            // PortsChanged.
            m_portsUpdater = SingleUpdater.Create(m_workingNode.PortManagement,
                Timeout.InfiniteTimeSpan,
                (newData, updateInfo) => PortsChanged(newData, updateInfo), false);
            // Sets the updater to CallbackData.OnlyChanged.
            m_portsUpdater.CallbackData = CallbackData.OnlyChanged;

            // This is a static event, so the subscription has to be removed in CleanInstance, or
            // the static event keeps this instance reachable.
            DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
        }

        public bool IsAddPeripheralEnabled
        {
            // Adding is offered only while the port management data reports that it can be
            // written.
            get { return m_workingNode.PortManagement.CanWrite.IsSuccess(); }
        }

        /// <summary>
        /// Cleans up when the node is disposed, so the handlers and the updater are released even
        /// if Dispose is never called on this object.
        /// </summary>
        private void Node_Disposed(object sender, EventArgs e)
        {
            CleanInstance();
        }

        private void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
        {
            // Runs the refresh on the invoker captured when this object was constructed, not on
            // the thread that raised the database event.
            m_mainInvoker.BeginThreadInvoke(async () => await UpdatePeripheralsList());
        }

        /// <summary>
        /// Replaces AvailablePeripherals only when the response reports success; otherwise the
        /// previous list stays in place and no change notification is raised.
        /// </summary>
        private async Task UpdatePeripheralsList()
        {
            Response<ICollection<IPeripheralToAdd>> addPeripherals = await PopulateAvailablePeripherals().AsResponse(true);
            if (addPeripherals.Result.IsSuccess())
            {
                AvailablePeripherals = addPeripherals.Data;
                RaisePropertyChanged("AvailablePeripherals");
            }
        }

        /// <summary>
        /// Has async void because it is used as the updater's callback delegate; it passes on only
        /// the Value of the datum and ignores updateInfo.
        /// </summary>
        private async void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            await UpdatePortsChanged(obj.Value);
        }

        /// <summary>
        /// Runs the swap bookkeeping and the reload on the thread pool, and returns the task
        /// through AsResult(true).
        /// </summary>
        private ConfiguredTaskAwaitable<Result> UpdatePortsChanged(FullPortArrangement updateInfo)
        {
            return Task.Run(async () =>
            {
                // Records the swaps before reloading, so PortSwaps already reflects this change
                // when the lists are rebuilt.
                UpdatePortSwaps(updateInfo.Changes);
                await LoadPeripherals();
            }).AsResult(true);
        }

        /// <summary>
        /// Turns each PortChange into a PortSwap and uses -1 for a missing port; for example
        /// OriginalPort null and NewPort 5 gives OldPort -1 and NewPort 5.
        /// </summary>
        private void UpdatePortSwaps(IEnumerable<PortChange> readOnlyCollection)
        {
            List<IPortSwap> portSwaps = new List<IPortSwap>();
            foreach (PortChange portChange in readOnlyCollection)
            {
                portSwaps.Add(new PortSwap()
                {
                    OldPort = portChange.OriginalPort ?? -1,
                    NewPort = portChange.NewPort ?? -1
                });
            }
            PortSwaps = portSwaps;
        }

        /// <summary>
        /// Stays null until the first port management change arrives.
        /// </summary>
        public List<IPortSwap> PortSwaps { get; private set; }

        /// <summary>
        /// Refreshes the available peripherals only after the current list has loaded successfully,
        /// so a failed load leaves both lists unchanged.
        /// </summary>
        private async Task LoadPeripherals()
        {
            Response<ICollection<IPeripheralObject>> addPeripherals = await CreateCurrentPeripherals().AsResponse(true);
            if (addPeripherals.Result.IsSuccess())
            {
                CurrentPeripherals = addPeripherals.Data;
                RaisePropertyChanged("CurrentPeripherals");
                await UpdatePeripheralsList();
            }
        }

        /// <summary>
        /// Expects the DSIPeripheralObject built by PopulateAvailablePeripherals, whose
        /// PeripheralData is a PeripheralData with an AddPortData Tag; any other peripheral type
        /// makes the casts throw, and a missing Tag makes the method return without writing.
        /// </summary>
        public void CommitPeripheralAdd(IPeripheralToAdd peripheral)
        {
            if (peripheral == null) { return; }

            var pObj = (DSIPeripheralObject)peripheral;

            var peripheralData = (PeripheralData)pObj.PeripheralData;
            var addValue = peripheralData.Tag as AddPortData;
            if (addValue.IsNull()) { return; }

            m_duplicatedPeripheral = (DSIPeripheralObject)peripheral;

            TryWritePortManagement(addValue.Arrangement);
        }

        /// <summary>
        /// Builds one entry per qualifying port on the working node. Each entry gets its move
        /// options, display data, and a revision or module-definition model.
        /// </summary>
        private async Task<ICollection<IPeripheralObject>> CreateCurrentPeripherals()
        {
            List<IPeripheralObject> peripheralList = new List<IPeripheralObject>();
            // A disposed node yields an empty list, not an error.
            if (m_workingNode.IsDisposed) { return peripheralList; }

            // Copies the ports into a snapshot before the loop, so the awaits inside the loop do
            // not enumerate the node's live collection.
            List<KeyValuePair<byte, IDsiModule>> ports = new List<KeyValuePair<byte, IDsiModule>>();
            ports.AddRange(m_workingNode.Ports);

            foreach (KeyValuePair<byte, IDsiModule> port in ports)
            {
                // Because && binds tighter than ||, every non-primary module is included, and the
                // primary module is included only when the node is multi-drive, the module is a
                // drive, and IsAopHost is true.
                if (m_workingNode.Ports[port.Key] != m_workingNode.PrimaryModule
                    || m_workingNode.IsMultiDrive &&
                    m_workingNode.IsDrive(port.Value.ModuleId) && IsAopHost)
                {
                    IDsiDeviceInfoClass peripheralInfo = port.Value.DeviceInfo;
                    IDsiDpiExtensionsClass dpiExtension = port.Value.DpiExtensions;

                    // Gets the ports this peripheral can move to, and wraps each one as a
                    // DsiPeripheralMove labelled by GetPortMoveName.
                    Response<List<MovePortData>> currentMoveResponse =
                        await m_workingNode.PortManagement.GetPortMoves(peripheralInfo.PortNumber).AsResponse(true);
                    List<DsiPeripheralMove> availablePorts = new List<DsiPeripheralMove>();
                    availablePorts.AddRange(currentMoveResponse.Data.Select(peripheral => new DsiPeripheralMove(
                            peripheral.PortNumber, peripheral.Arrangement, GetPortMoveName(peripheral.PortNumber))));

                    IPeripheralObject peripheralObject = new DSIPeripheralObject(this, m_workingNode, dpiExtension.UserText);
                    peripheralObject.PortDeviceIdentity = new PortDeviceIdentity(peripheralObject);
                    // Temporary devices get OptionalPeripheralData marked IsInDevice; their
                    // optional-port model is read-only when port management cannot be written.
                    if (peripheralInfo.IsTemporaryDevice)
                    {
                        peripheralObject.PeripheralData = new OptionalPeripheralData()
                        {
                            // Display Type (Series & Rating only available when down-loaded to device
                            Type = DeviceInfoExtensions.GetTypeString(peripheralInfo),
                            PortNumber = peripheralInfo.PortNumber,
                            Ports = availablePorts,
                            Vendor = ((DraroVioId)port.Value.ModuleId).BrandCode.GetVendorName(),
                            IsMultiDrive = m_workingNode.IsMultiDrive,
                            UserText = PopulateUserText(dpiExtension.UserText),
                            Series = peripheralInfo.SeriesNumber.Data.String[0],
                            ModeSelect = null,
                            OptionalPort =
                            new PresentationModel_OptionalPort(port.Value,
                                                                 !m_workingNode.PortManagement.CanWrite.IsSuccess()),
                            IsInDevice = true
                        };
                    }
                    else
                    {
                        // Permanent devices get plain PeripheralData, without an optional-port
                        // model.
                        peripheralObject.PeripheralData = new PeripheralData()
                        {
                            // Display Type (Series & Rating only available when down-loaded to device
                            Type = DeviceInfoExtensions.GetTypeString(peripheralInfo),
                            PortNumber = peripheralInfo.PortNumber,
                            Ports = availablePorts,
                            Vendor = ((DraroVioId)port.Value.ModuleId).BrandCode.GetVendorName(),
                            IsMultiDrive = m_workingNode.IsMultiDrive,
                            UserText = PopulateUserText(dpiExtension.UserText),
                            Series = peripheralInfo.SeriesNumber.Data.String[0],
                            ModeSelect = null
                        };
                    }
                    // When the module ID has more than one config code, a single
                    // DsiModuleDefinition serves as both Revision and DriveRating; otherwise only
                    // a DsiRevisionModel is set and DriveRating is left unset.
                    if (m_workingNode.Utility.IdHasMultipleConfigCodes((DraroVioId)m_workingNode.Ports[peripheralInfo.PortNumber].ModuleId))
                    {
                        var driveOptionModel = new DsiModuleDefinition(
                            m_workingNode, peripheralInfo.PortNumber);
                        peripheralObject.PeripheralData.Revision = driveOptionModel;
                        peripheralObject.PeripheralData.DriveRating = driveOptionModel;
                    }
                    else
                    {
                        var revisionModel = new DsiRevisionModel(m_workingNode, peripheralInfo.PortNumber);
                        peripheralObject.PeripheralData.Revision = revisionModel;
                    }
                    peripheralList.Add(peripheralObject);
                }
            }

            // AOP case, connected to drive
            if (m_baseNode.IsNotNull() && !m_workingNode.Connection.IsOffline())
            {
                peripheralList = await AddOfflineOptionalPeripheral(peripheralList);
            }
            // Sorts the result by port number; for example, entries on ports 3, 1 and 2 come out
            // as 1, 2, 3.
            return peripheralList.OrderBy(x => x.PeripheralData.PortNumber).ToList();
        }

        /// <summary>
        /// Adds to the passed list in place and returns that same list.
        /// </summary>
        private async Task<List<IPeripheralObject>> AddOfflineOptionalPeripheral(List<IPeripheralObject> peripheralList)
        {
            foreach (KeyValuePair<byte, IDsiModule> port in m_baseNode.Ports)
            {
                // Considers only root-node ports that are missing from the working node and are
                // not the working node's primary port.
                if (!m_workingNode.Ports.ContainsKey(port.Key)
                    && port.Key != m_workingNode.PrimaryModule.PortNumber)
                {
                    IDsiDeviceInfoClass peripheralInfo = port.Value.DeviceInfo;
                    // AOP case, check if offline add is needed
                    bool isTemporaryDevice = peripheralInfo.IsTemporaryDevice;
                    // Reads the optional flag from the module's name-description data.
                    bool isOptional = port.Value.Data.GetValue<INameDescriptionClass>().IsOptional.Data.Value;
                    // Only modules that are both temporary and optional become offline entries.
                    if (isTemporaryDevice && isOptional)
                    {
                        //Get user text
                        IDsiDpiExtensionsClass dpiExtension = port.Value.DpiExtensions;

                        // Gets the move options from the root node's port management, not from the
                        // working node's.
                        var availablePorts = await m_baseNode.PortManagement.GetPortMoves(peripheralInfo.PortNumber);
                        peripheralList.Add(InitializeOfflineOptionalPeripheral(peripheralInfo, availablePorts, dpiExtension, port.Value));
                    }
                }
            }
            return peripheralList;
        }
        /// <summary>
        /// Builds an entry bound to the root node, marked as not in the device. Its optional port
        /// is read-only when the working node's port management cannot be written.
        /// </summary>
        private IPeripheralObject InitializeOfflineOptionalPeripheral(IDsiDeviceInfoClass peripheralInfo, List<MovePortData> availablePorts,
                                                                            IDsiDpiExtensionsClass dpiExtension, IDsiModule port)
        {
            IPeripheralObject peripheralObject = new DSIPeripheralObject(this, m_baseNode, dpiExtension.UserText);

            List<DsiPeripheralMove> availablePortsMoves = SetPortMoves(availablePorts);

            peripheralObject.PortDeviceIdentity = new PortDeviceIdentity(peripheralObject);
            peripheralObject.PeripheralData = new OptionalPeripheralData()
            {
                // Display Type (Series & Rating only available when down-loaded to device
                Type = DeviceInfoExtensions.GetTypeString(peripheralInfo),
                PortNumber = peripheralInfo.PortNumber,
                Ports = availablePortsMoves,
                Vendor = ((DraroVioId)port.ModuleId).BrandCode.GetVendorName(),
                IsMultiDrive = m_baseNode.IsMultiDrive,
                UserText = PopulateUserText(dpiExtension.UserText),
                Series = peripheralInfo.SeriesNumber.Data.String[0],
                ModeSelect = null,
                OptionalPort = new PresentationModel_OptionalPort(
                    port,
                    !m_workingNode.PortManagement.CanWrite.IsSuccess()),
                IsInDevice = false
            };

            // Applies the same config-code rule as CreateCurrentPeripherals, but checks the module
            // ID on the root node.
            if (m_baseNode.Utility.IdHasMultipleConfigCodes((DraroVioId)m_baseNode.Ports[peripheralInfo.PortNumber].ModuleId))
            {
                var driveOptionModel = new DsiModuleDefinition(m_baseNode, peripheralInfo.PortNumber);
                peripheralObject.PeripheralData.Revision = driveOptionModel;
                peripheralObject.PeripheralData.DriveRating = driveOptionModel;
            }
            else
            {
                var revisionModel = new DsiRevisionModel(m_baseNode, peripheralInfo.PortNumber);
                peripheralObject.PeripheralData.Revision = revisionModel;
            }

            // For a replaceable entry, keeps only the moves that target its own port; for example,
            // moves to ports 2, 4 and 4 with PortNumber 4 leave the two moves to port 4.
            if (peripheralObject.PeripheralData.CanReplace)
            {
                var availablePeripheralMove = (List<DsiPeripheralMove>)peripheralObject.PeripheralData.Ports;
                peripheralObject.PeripheralData.Ports = availablePortsMoves.FindAll(x => x.ToLocation == peripheralObject.PeripheralData.PortNumber);
            }
            return peripheralObject;
        }
        /// <summary>
        /// Applies the same projection CreateCurrentPeripherals uses inline: port number,
        /// arrangement, and a name from GetPortMoveName.
        /// </summary>
        private List<DsiPeripheralMove> SetPortMoves(List<MovePortData> availablePorts)
        {
            List<DsiPeripheralMove> availablePortsMoves = new List<DsiPeripheralMove>();
            availablePortsMoves.AddRange(availablePorts.Select(peripheral => new DsiPeripheralMove(
                                                peripheral.PortNumber, peripheral.Arrangement, GetPortMoveName(peripheral.PortNumber))));
            return availablePortsMoves;
        }
        private bool IsNewPeripheral(IDsiDeviceInfoClass peripheralInfo)
        {
            if (PortSwaps == null) { return false; }
            IPortSwap portSwap = PortSwaps.Where(port => port.NewPort == peripheralInfo.PortNumber && port.OldPort == -1).FirstOrDefault();
            return portSwap != null;
        }

        /// <summary>
        /// Builds the label "5 - &lt;device description&gt;" when port 5 is occupied on the working
        /// node, and just "5" when it is not; the number is formatted with the invariant culture.
        /// </summary>
        private string GetPortMoveName(byte newPortNumber)
        {
            IDsiModule port;
            string name;
            if (m_workingNode.Ports.TryGetValue(newPortNumber, out port))
            {
                name = newPortNumber.ToString(CultureInfo.InvariantCulture) + " - " + port.DeviceInfo.DeviceDescription;
            }
            else
            {
                name = newPortNumber.ToString(CultureInfo.InvariantCulture);
            }
            return name;
        }
        /// <summary>
        /// Lists the new peripherals that port management offers. On multi-drive nodes it also
        /// offers one duplicate for each drive already on a port.
        /// </summary>
        private async Task<ICollection<IPeripheralToAdd>> PopulateAvailablePeripherals()
        {
            List<IPeripheralToAdd> ret = new List<IPeripheralToAdd>();
            // If this request does not succeed, nothing is added and an empty list is returned.
            Response<List<AddPortData>> movePeripheralsResponse = await m_workingNode.PortManagement.GetNewPeripherals().AsResponse(true);

            if (movePeripheralsResponse.Result.IsSuccess())
            {
                foreach (AddPortData item in movePeripheralsResponse.Data)
                {
                    // Passes null user text; the Tag holds the AddPortData that
                    // CommitPeripheralAdd later reads.
                    IPeripheralToAdd peripheral = new DSIPeripheralObject(this, m_workingNode, null)
                    {
                        Category = item.GroupName,
                        Name = item.Name,
                        PeripheralData = new PeripheralData { Tag = item, Type = item.Name }
                    };

                    ret.Add(peripheral);
                }

                if (m_workingNode.IsMultiDrive)
                {
                    // Walks the port-to-ID map in port management's current data, casting each
                    // value to DsiId.
                    foreach (var item in m_workingNode.PortManagement.Data.Value.Ports)
                    {
                        var id = (DsiId)item.Value;
                        if (m_workingNode.IsDrive(id))
                        {
                            IDsiModule existingDrive;
                            // If a drive port has no module on the node, the error is logged and
                            // the entries collected so far are returned, skipping the remaining
                            // ports.
                            if (!m_workingNode.Ports.TryGetValue(item.Key, out existingDrive))
                            {
                                // this shouldn't happen considering that the IsDrive(id)
                                // is only true if the port is a drive and port item
                                // is the port number of a v7 drive, but that we're 
                                // going to play it safe and check whether it is in the node.
                                Logger.Instance.Error(new Result("Attempt to get a duplicate peripheral for add did not find the peripheral in the INode."));
                                return ret;
                            }
                            // The replacement ID keeps Version, BrandCode and ConfigCode and
                            // changes only the family code.
                            if (id.FamilyCode == 11)
                            {
                                // We want to make sure the IV7Drive interface will really be returned,
                                // therefore we want to duplicate the port item, and change the 
                                // family code to the first item in the port item list that is a
                                // V7 drive family.
                                id = new DsiId(id.Version, id.BrandCode, 9, id.ConfigCode);
                            }
                            // Unlike the other port management queries here, this call is made
                            // synchronously.
                            Response<AddPortData> movePeripheralResponse =
                                m_workingNode.PortManagement.GetNewPeripheral(id, true);
                            if (movePeripheralResponse.Result.IsSuccess())
                            {
                                // The label is built from the DuplicatePeriph resource, the port
                                // number and the existing module's name; the same resource string
                                // is also used as the category.
                                string name = string.Format(
                                    CultureInfo.CurrentCulture, Resources.DuplicatePeriph,
                                    item.Key,
                                    m_workingNode.Utility.GetModuleName(existingDrive));
                                IPeripheralToAdd peripheral = new DSIPeripheralObject(this, m_workingNode, null)
                                {
                                    Category = Resources.DuplicatePeriph,
                                    Name = name,
                                    PeripheralData = new PeripheralData { Tag = movePeripheralResponse.Data, Type = name },
                                    LoadInfo = ModuleCacheAdapter.Instance.GetData(
                                        existingDrive.Data, RecordTypes.StaticData, GetLiveDataOptions.None)
                                };
                                ret.Add(peripheral);
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds a delete arrangement for the entry's port number, cast to byte, and then
        /// validates and writes it the same way TryWritePortManagement does, but without returning
        /// a result.
        /// </summary>
        public void RemovePeripheral(IPeripheralObject peripheral)
        {
            if (peripheral == null) { return; }

            FullPortArrangement moveArrangement = m_workingNode.PortManagement.TryGetDelete((byte)peripheral.PeripheralData.PortNumber);
            ValidateResponse<FullPortArrangement> removeResponse = m_workingNode.PortManagement.Validate(moveArrangement);
            if (!removeResponse.Result.IsSuccess())
            {
                ErrorMessage dialog = new ErrorMessage(removeResponse.Result, MessageInputButtonData.GetOk());
                m_workingNode.UserConfirmation.RequestInput(dialog);
                return;
            }

            // Side effects trigger an OK/Cancel confirmation that shows the validator's main
            // change description and confirmation text.
            if (removeResponse.SideEffects.Count > 0)
            {
                // Verify with the people to verify whether they want to 
                // continue with the delete.
                ImageStringMessage question = new ImageStringMessage(
                    removeResponse.MainChangeDescription, removeResponse.GetConfirmationMessage(), MessageInputButtonData.GetOkCancel());
                // Returns without writing only when RequestInput returns true and the answer is
                // not OK; in every other case the delete is written.
                if (m_workingNode.UserConfirmation.RequestInput(question) && question.Response != MessageInputButtons.OK)
                {
                    return;  // Abort the move operation.
                }
            }

            // Write the updated Port Management
            using (UpdatedDataSet updatedData = new UpdatedDataSet(m_workingNode))
            {
                // The write happens inside an UpdatedDataSet for the node, which is disposed right
                // after SetData returns.
                m_workingNode.PortManagement.SetData(removeResponse.Data, DateTime.UtcNow, updatedData);
            }
        }

        /// <summary>
        /// Input that is not a DsiPeripheralMove is ignored.
        /// </summary>
        public void CommitPeripheralMove(IPeripheralMove move)
        {
            DsiPeripheralMove doMove = move as DsiPeripheralMove;
            if (doMove.IsNull()) { return; }

            TryWritePortManagement(doMove.Move);
        }

        /// <summary>
        /// A move option: the target port, the full arrangement to write, and the label that
        /// ToString returns so lists can show it directly.
        /// </summary>
        internal class DsiPeripheralMove : IPeripheralMove
        {
            public DsiPeripheralMove(byte newPort, FullPortArrangement move, string name)
            {
                ToLocation = newPort;
                Move = move;
                Name = name;
            }

            public FullPortArrangement Move { get; private set; }
            public string Name { get; private set; }
            public int ToLocation { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Returns false when validation fails (after showing the error) or when the confirmation
        /// check aborts; returns true once the validated arrangement has been written.
        /// </summary>
        public bool TryWritePortManagement(FullPortArrangement newArrangement)
        {
            ValidateResponse<FullPortArrangement> arrangement = m_workingNode.PortManagement.Validate(newArrangement);
            if (!arrangement.Result.IsSuccess())
            {
                ErrorMessage dialog = new ErrorMessage(arrangement.Result);
                m_workingNode.UserConfirmation.RequestInput(dialog);
                return false;
            }

            if (arrangement.SideEffects.Count > 0)
            {
                // Verify with the people to verify whether they want to 
                // continue with the change.
                ImageStringMessage question = new ImageStringMessage(
                    arrangement.MainChangeDescription, arrangement.GetConfirmationMessage());
                // Uses the same abort check as RemovePeripheral: it aborts only when RequestInput
                // returns true and the answer is not OK.
                if (m_workingNode.UserConfirmation.RequestInput(question) && question.Response != MessageInputButtons.OK)
                {
                    return false;  // Abort the operation.
                }
            }

            // Write the updated Port Management
            using (UpdatedDataSet updatedData = new UpdatedDataSet(m_workingNode))
            {
                m_workingNode.PortManagement.SetData(arrangement.Data, DateTime.UtcNow, updatedData);
            }
            return true;
        }

        /// <summary>
        /// Returns null when the user text cannot be written; otherwise returns its current string.
        /// </summary>
        private string PopulateUserText(IDsiUserText userText)
        {
            if (!userText.CanWrite.IsSuccess()) { return null; }
            return userText.Data.String;
        }

        #region Dispose Implementation
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Cleans up only when disposing is true; there is no finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanInstance();
            }
        }

        /// <summary>
        /// Reached from Dispose or from the node's Disposed event. It detaches from the node and
        /// from the static database event, then closes the ports updater.
        /// </summary>
        private void CleanInstance()
        {
            m_workingNode.Disposed -= Node_Disposed;
            DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
            DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
            m_portsUpdater.Close();
        }
        #endregion

        #region IDataPresentationModel Properties

        /// <summary>
        /// Handlers are stored in a WeakEvent instead of a normal delegate field.
        /// </summary>
        public event EventHandler<EventArgs> ModelChanged
        {
            add { this.m_modelChangedEventArgs.Add(value); }
            remove { this.m_modelChangedEventArgs.Remove(value); }
        }

        /// <summary>
        /// Forwards the call only to optional peripherals, through their OptionalPort; it does
        /// nothing while CurrentPeripherals is null.
        /// </summary>
        public void RetrieveFromSourceObject()
        {
            if (CurrentPeripherals.IsNotNull())
            {
                foreach (IPeripheralObject item in CurrentPeripherals)
                {
                    if (item.PeripheralData is IOptionalPeripheralData)
                    {
                        ((IDataPresentationModel)((IOptionalPeripheralData)item.PeripheralData).OptionalPort).RetrieveFromSourceObject();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RetrieveFromSourceObject but pushes the values to the source; only optional
        /// peripherals take part.
        /// </summary>
        public void UpdateToSourceObject()
        {
            if (CurrentPeripherals.IsNotNull())
            {
                foreach (IPeripheralObject item in CurrentPeripherals)
                {
                    if (item.PeripheralData is IOptionalPeripheralData)
                    {
                        ((IDataPresentationModel)((IOptionalPeripheralData)item.PeripheralData).OptionalPort).UpdateToSourceObject();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new empty rule list on every read.
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get { return new List<IValidationRule>(); }
        }

        #endregion IDataPresentationModel Properties
    }
}
