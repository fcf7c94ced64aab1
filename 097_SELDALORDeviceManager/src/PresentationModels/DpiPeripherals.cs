/*
 * Builds and keeps current the peripheral view of a DPI node: the peripherals on its ports, with
 * move and replacement choices for each, and the peripherals that can still be added. Loading
 * starts in the constructor. After that, updaters on the node's port management and on the primary
 * module's rating table reload the list, and database update events rebuild only the addable list
 * on the captured main invoker. Every write (add, move, remove) first validates a full port
 * arrangement, reports errors or asks about side effects through the node's user confirmation, and
 * then calls SetData inside an UpdatedDataSet. CleanInstance detaches everything, whether the
 * object or the node is disposed first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using SELDALOR.DeviceManager.PresentationModels.Peripherals;
using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.DefaultPresentationBuilders.DpiNode;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using ConnectionExtensions = LORLEVEX.Utilities.Message.ConnectionExtensions;

namespace SELDALOR.DeviceManager.PresentationModels
{
    #region klasa DpiPeripherals
    /// <summary>
    /// Klass sort peripherals
    /// </summary>
    class DpiPeripherals : NotifyPropertyChanged, IPeripherals, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        /// <summary>
        /// Captured on the thread that constructs the object; DatabasesV2_DatabasesUpdated posts
        /// the addable-list refresh back through it.
        /// </summary>
        private IThreadInvoker m_mainInvoker = ThreadInvoker.Current;
        /// <summary>
        /// Node whose ports are listed and written; every write operation in this class goes to
        /// this node.
        /// </summary>
        private IDpiNode m_workingNode;
        /// <summary>
        /// Root node of the device info, cast to IDpiNode (null if it is not one); only used to
        /// find optional temporary peripherals that it has and the working node lacks.
        /// </summary>
        private IDpiNode m_baseNode;
        /// <summary>
        /// Storage for ModelChanged handlers, which the event's add and remove accessors forward
        /// to.
        /// </summary>
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();
        private RADeviceNodeInfo m_deviceNodeInfo;
        /// <summary>
        /// Watches the working node's port management and calls PortsChanged; it exists from
        /// construction and is always closed in CleanInstance.
        /// </summary>
        private SingleUpdater m_portsUpdater;
        /// <summary>
        /// Watches the current primary module's rating table; replaced whenever
        /// SubscribeRatingListener runs, so it can be null only during that swap.
        /// </summary>
        private SingleUpdater m_ratingChangeUpdater;

        public DpiPeripherals(IDpiNode dpiNode, RADeviceNodeInfo deviceNodeInfo)
        {
            // Fields are assigned before loading and subscribing, because LoadPeripherals and the
            // updaters read m_workingNode and m_baseNode.
            IsAopHost = false;
            m_workingNode = dpiNode;
            m_deviceNodeInfo = deviceNodeInfo;
            m_baseNode = deviceNodeInfo.RootNode as IDpiNode;
            m_workingNode.Disposed += Node_Disposed;
            // Starts the first load of current and then available peripherals; until it succeeds
            // both collections stay null.
            LongTask.AsResult(LoadPeripherals(), true);
            PortSwaps = new List<IPortSwap>();
            // Infinite timeout with PortsChanged as the callback, so every port arrangement change
            // rebuilds the list through UpdatePortsChanged.
            m_portsUpdater = SingleUpdater.Create(m_workingNode.PortManagement, Timeout.InfiniteTimeSpan,
                                                  PortsChanged);
            // Limits port callbacks to changed values.
            m_portsUpdater.CallbackData = CallbackData.OnlyChanged;
            LORLEVEX.Model.Core.DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
            // Must follow creation of m_portsUpdater, since SubscribeRatingListener sets that
            // updater's CallbackData.
            SubscribeRatingListener();
        }

        public bool IsAddPeripheralEnabled
        {
            // Re-evaluated on every read, so it follows the node's current write permission rather
            // than a cached value.
            get { return m_workingNode.PortManagement.CanWrite.IsSuccess(); }
        }

        /// <summary>
        /// Set to false in the constructor and not changed anywhere else here.
        /// </summary>
        public bool IsAopHost { get; private set; }
        /// <summary>
        /// Replaced as a whole by UpdatePeripheralsList on success; a failed refresh keeps the
        /// previous list.
        /// </summary>
        public ICollection<IPeripheralToAdd> AvailablePeripherals { get; private set; }

        /// <summary>
        /// Replaced as a whole on each successful LoadPeripherals, sorted by port number.
        /// </summary>
        public ICollection<IPeripheralObject> CurrentPeripherals { get; private set; }

        public bool IsOnline
        {
            get { return m_deviceNodeInfo.IsOnline; }
        }

        private async Task LoadPeripherals()
        {
            // On failure CurrentPeripherals and AvailablePeripherals both keep their old values;
            // the addable list is refreshed only after current peripherals loaded.
            var current = await LongTask.AsResponse(CreateCurrentPeripherals(), true);
            if (current.Result.IsSuccess())
            {
                CurrentPeripherals = current.Data;
                RaisePropertyChanged("CurrentPeripherals");
                await UpdatePeripheralsList();
            }
        }

        private async Task<ICollection<IPeripheralObject>> CreateCurrentPeripherals()
        {
            List<IPeripheralObject> ret = new List<IPeripheralObject>();
            // A disposed working node yields an empty list instead of touching its port
            // management.
            if (m_workingNode.IsDisposed)
                return ret;
            
            var requiredPorts = m_workingNode.PortManagement.GetRequiredPorts();
            
            bool ignore = false;
            // The primary module's port is skipped in the loop below, so the primary device never
            // appears as a peripheral.
            var primaryPort = m_workingNode.GetPort(m_workingNode.PrimaryModule, out ignore);

            // Iterates a list copy of the node's port pairs, so the awaits inside the loop walk a
            // fixed sequence.
            var portCopyList = CreateInitialPortListFromNode();
            foreach (var port in portCopyList)
            {
                if (port.Key == primaryPort.Number)
                    continue;
                var peripheralInfo = port.Value.DefaultModule.DeviceInfo;
                // Replacements are requested by the dictionary key, moves by the device info's own
                // port number.
                var exchangeData = await
                    LongTask.AsResponse(m_workingNode.PortManagement.GetPortReplacements(port.Key), true);
                var availablePorts = await LongTask.AsResponse(m_workingNode.PortManagement.GetPortMoves(peripheralInfo.Port.Number), true);

                // A port is left out entirely when either query returns no data.
                if (exchangeData.Data != null && availablePorts.Data != null)
                {
                    var peripheralObject = InitializePeripheralObject(peripheralInfo, exchangeData, availablePorts);
                    ret.Add(peripheralObject);
                }
            }

            // Offline optional peripherals are added only when a base node exists and the working
            // connection is not offline.
            if (m_baseNode != null && !ConnectionExtensions.IsOffline(m_workingNode.Connection))
            {
                ret = await AddOfflineOptionalPeripheral(ret);
            }

            // Final order is by port number, e.g. peripherals on ports 5, 2 and 7 come out as 2,
            // 5, 7.
            return ret.OrderBy(x => x.PeripheralData.PortNumber).ToList();
        }

        /// <summary>
        /// Returns a new list holding the node's current port pairs.
        /// </summary>
        private List<KeyValuePair<byte, IDpiPort>> CreateInitialPortListFromNode()
        {
            List<KeyValuePair<byte, IDpiPort>> ret = new List<KeyValuePair<byte, IDpiPort>>();
            ret.AddRange(m_workingNode.Ports);
            return ret;
        }

        /// <summary>
        /// Builds data for a temporary device that is present on the working node: optional data
        /// with an OptionalPort editor (read-only when CanWrite fails) and IsInDevice true.
        /// CanReplace needs both a required port and at least two candidates, e.g. required ports
        /// {2,3}, port 2 with one candidate gives false.
        /// </summary>
        private IPeripheralObject InitializeOptionalPeripheralData(IDpiDeviceInfoClass peripheralInfo,
            List<MovePortData> availablePorts, List<AddPortData> exchangeData)
        {
            IPeripheralObject peripheralObject = new DpiPeripheralObject(this, m_workingNode, peripheralInfo.UserText);
            var moveList = SetPortMoves(availablePorts);
            var requiredPorts = m_workingNode.PortManagement.GetRequiredPorts().Data;
            List<IPeripheralToAdd> replaceable = ReplaceablePeripherals(peripheralInfo.Port.Number, exchangeData,
                m_workingNode);

            peripheralObject.PeripheralData = new OptionalPeripheralData()
            {
                Type = peripheralInfo.GetTypeString(),
                PortNumber = peripheralInfo.Port.Number,
                Ports = moveList,
                Vendor = ((DraroVioId)peripheralInfo.Port.BasicId).BrandCode.GetVendorName(),
                Series = peripheralInfo.SeriesNumber.Data.String[0],
                UserText = peripheralInfo.UserText.Data.String,
                CanReplace = requiredPorts.Contains(peripheralInfo.Port.Number) && (replaceable.Count > 1),
                ReplaceablePeripherals = replaceable,
                ModeSelect = null,
                OptionalPort = new PresentationModel_OptionalPort(peripheralInfo.Port.DefaultModule,!(m_workingNode.PortManagement.CanWrite.IsSuccess())),
                IsInDevice = true
            };
            return peripheralObject;
        }

        /// <summary>
        /// Same shape as the optional builder but everything is read from m_baseNode and IsInDevice
        /// is false; it applies revision info and move filtering itself because it does not pass
        /// through InitializePeripheralObject.
        /// </summary>
        private IPeripheralObject InitializeOfflineOptionalPeripheral(IDpiDeviceInfoClass peripheralInfo, List<MovePortData> availablePorts, List<AddPortData> exchangeData)
        {
            IPeripheralObject peripheralObject = new DpiPeripheralObject(this, m_baseNode, peripheralInfo.UserText);
            var moveList = SetPortMoves(availablePorts);
            var requiredPorts = m_baseNode.PortManagement.GetRequiredPorts().Data;
            List<IPeripheralToAdd> replaceable = ReplaceablePeripherals(peripheralInfo.Port.Number, exchangeData,
                m_baseNode);
            peripheralObject.PeripheralData = new OptionalPeripheralData()
            {
                Type = peripheralInfo.GetTypeString(),
                PortNumber = peripheralInfo.Port.Number,
                Ports = moveList,
                Vendor = ((DraroVioId)peripheralInfo.Port.BasicId).BrandCode.GetVendorName(),
                Series = peripheralInfo.SeriesNumber.Data.String[0],
                UserText = peripheralInfo.UserText.Data.String,
                CanReplace = requiredPorts.Contains(peripheralInfo.Port.Number) && (replaceable.Count > 1),
                ReplaceablePeripherals = replaceable,
                ModeSelect = null,
                OptionalPort = new PresentationModel_OptionalPort(peripheralInfo.Port.DefaultModule, !(m_workingNode.PortManagement.CanWrite.IsSuccess())),
                IsInDevice = false
            };
            SetRevisionInfo(peripheralInfo, peripheralObject, m_baseNode);
            SetupPortMoves(peripheralObject);
            return peripheralObject;
        }

        /// <summary>
        /// Builds plain PeripheralData for a non-temporary device; unlike the optional builders it
        /// has no OptionalPort, so RetrieveFromSourceObject and UpdateToSourceObject skip it.
        /// </summary>
        private IPeripheralObject InitializePeripheralData(IDpiDeviceInfoClass peripheralInfo,
            List<MovePortData> availablePorts, List<AddPortData> exchangeData)
        {
            IPeripheralObject peripheralObject = new DpiPeripheralObject(this, m_workingNode, peripheralInfo.UserText);
            var moveList = SetPortMoves(availablePorts);
            var requiredPorts = m_workingNode.PortManagement.GetRequiredPorts().Data;
            List<IPeripheralToAdd> replaceable = ReplaceablePeripherals(peripheralInfo.Port.Number, exchangeData,
                m_workingNode);

            peripheralObject.PeripheralData = new PeripheralData()
            {
                Type = peripheralInfo.GetTypeString(),
                PortNumber = peripheralInfo.Port.Number,
                Ports = moveList,
                Vendor = ((DraroVioId)peripheralInfo.Port.BasicId).BrandCode.GetVendorName(),
                Series = peripheralInfo.SeriesNumber.Data.String[0],
                UserText = peripheralInfo.UserText.Data.String,
                CanReplace = requiredPorts.Contains(peripheralInfo.Port.Number) && (replaceable.Count > 1),
                ReplaceablePeripherals = replaceable,
                ModeSelect = null
            };
            return peripheralObject;
        }

        /// <summary>
        /// Adds base-node ports that the working node lacks, excluding key 0, and only when the
        /// default module is both temporary and optional; the given list is modified in place and
        /// returned.
        /// </summary>
        private async Task<List<IPeripheralObject>> AddOfflineOptionalPeripheral(List<IPeripheralObject> peripheralList)
        {


            foreach (var port in m_baseNode.Ports)
            {
                if (( m_workingNode.Ports.ContainsKey(port.Key) == false) && (port.Key != 0x00))
                {
                    var peripheralInfo = port.Value.DefaultModule.DeviceInfo;
                    bool isTemporaryDevice = peripheralInfo.IsTemporaryDevice;
                    // The optional flag comes from the default module's name/description add-in
                    // data.
                    bool isOptional = port.Value.DefaultModule.Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().IsOptional.Data.Value;

                    if (isTemporaryDevice && isOptional)
                    {
                        var exchangeData = await m_baseNode.PortManagement.GetPortReplacements((int)port.Key);
                        // Moves come through the IStdDrivePortManagement view of the base node's
                        // port management.
                        var availablePorts = await ((IStdDrivePortManagement)m_baseNode.PortManagement).GetPortMoves(peripheralInfo.Port.Number);
                        peripheralList.Add(this.InitializeOfflineOptionalPeripheral(peripheralInfo, availablePorts, exchangeData));
                    }

                }

            }



                return peripheralList;
        }

        /// <summary>
        /// Turns each candidate move into a DpiPeripheralMove whose display name comes from
        /// GetPortMoveName.
        /// </summary>
        private List<DpiPeripheralMove> SetPortMoves(List<MovePortData> availablePorts)
        {
            List<DpiPeripheralMove> moveList = new List<DpiPeripheralMove>();
            moveList.AddRange(availablePorts.Select(peripheral => new DpiPeripheralMove(peripheral.PortNumber, peripheral.Arrangement, GetPortMoveName(peripheral.PortNumber))));
            return moveList;
        }

        /// <summary>
        /// For replaceable peripherals only moves whose target equals the peripheral's own port
        /// survive, e.g. moves to 3, 4 and 5 for a peripheral on port 4 leave just the port-4
        /// entry. The cast relies on Ports being the list built by SetPortMoves.
        /// </summary>
        private void SetupPortMoves(IPeripheralObject peripheralObject)
        {
            if (peripheralObject.PeripheralData.CanReplace)
            {
                var moveList = (List<DpiPeripheralMove>)peripheralObject.PeripheralData.Ports;
                peripheralObject.PeripheralData.Ports = moveList.FindAll(x => x.ToLocation == peripheralObject.PeripheralData.PortNumber);
            }
        }

        /// <summary>
        /// If the module id has several config codes, one DpiModuleDefinition serves as both
        /// Revision and DriveRating; otherwise only Revision is set and DriveRating is left as it
        /// was.
        /// </summary>
        private void SetRevisionInfo(IDpiDeviceInfoClass peripheralInfo, IPeripheralObject peripheralObject, IDpiNode node)
        {
            if (node.Utility.IdHasMultipleConfigCodes((DraroVioId)node.Ports[peripheralInfo.Port.Number].DefaultModule.ModuleId))
            {
                DpiModuleDefinition dpiModuleDefinition = new DpiModuleDefinition(node,peripheralInfo.Port.Number);

                peripheralObject.PeripheralData.Revision = dpiModuleDefinition;
                peripheralObject.PeripheralData.DriveRating = dpiModuleDefinition;

            }
            else
            {
                DpiRevisionModel revisionModel = new DpiRevisionModel(node,peripheralInfo.Port.Number);

                peripheralObject.PeripheralData.Revision = revisionModel;
            }

        }

        /// <summary>
        /// Temporary devices get optional data, all others plain data; both then receive revision
        /// info and the move filtering.
        /// </summary>
        private IPeripheralObject InitializePeripheralObject(IDpiDeviceInfoClass peripheralInfo, Response<List<AddPortData>> exchangeData, Response<List<MovePortData>> availablePorts)
        {
            IPeripheralObject peripheralObject;
            if (peripheralInfo.IsTemporaryDevice)
            {
                peripheralObject = InitializeOptionalPeripheralData(peripheralInfo, availablePorts.Data,
                    exchangeData.Data);
            }
            else
            {
                peripheralObject = InitializePeripheralData(peripheralInfo, availablePorts.Data,
                    exchangeData.Data);
            }
            SetRevisionInfo(peripheralInfo, peripheralObject, m_workingNode);
            SetupPortMoves(peripheralObject);
            return peripheralObject;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #region IPeripherals Members

        /// <summary>
        /// A null argument is ignored; otherwise the deletion arrangement for the peripheral's port
        /// is validated before anything is written.
        /// </summary>
        public void RemovePeripheral(IPeripheralObject peripheral)
        {
            if (peripheral == null)
            {
                return;
            }

            // The port number is narrowed to byte for TryGetDelete.
            var arrangement = m_workingNode.PortManagement.TryGetDelete((byte) peripheral.PeripheralData.PortNumber);

            // Validate the new arrangement
            ValidateResponse<FullPortArrangement> validate = m_workingNode.PortManagement.Validate(arrangement);
            if (validate.Result.IsSuccess() == false)
            {
                // Error - let the user know
                ErrorMessage message = new ErrorMessage(validate.Result, MessageInputButtonData.GetOk());
                m_workingNode.UserConfirmation.RequestInput(message);
                return;
            }


            // make sure if the user wants to continue if there are side affects
            if (validate.SideEffects.Count > 0)
            {
                ImageStringMessage question = new ImageStringMessage(validate.MainChangeDescription,
                    validate.GetConfirmationMessage(),
                    MessageInputButtonData.GetOkCancel());
                // Returns without writing only when RequestInput returns true and the answer is
                // not OK; when RequestInput returns false the write still goes ahead.
                if((m_workingNode.UserConfirmation.RequestInput(question) && (question.Response != MessageInputButtons.OK)))
                {
                    return;
                }
            }

            // OK - write the data
            using (var dataSet = new UpdatedDataSet(m_workingNode))
            {
                // The write happens inside the using block, so the UpdatedDataSet is disposed
                // right after SetData.
                m_workingNode.PortManagement.SetData(validate.Data, DateTime.UtcNow, dataSet);
            }
        }

        /// <summary>
        /// The move must be a DpiPeripheralMove; anything else is dropped by the IsNull check, and
        /// the stored arrangement is written through TryWritePortManagement.
        /// </summary>
        public void CommitPeripheralMove(IPeripheralMove move)
        {
            DpiPeripheralMove dpiMove = move as DpiPeripheralMove;

            if (dpiMove.IsNull())
            {
                return;
            }

            TryWritePortManagement(dpiMove.Move);
        }

        /// <summary>
        /// Same validate, confirm and write sequence as RemovePeripheral, but with the messages'
        /// default buttons, and it reports the outcome: false after a validation error or a
        /// declined confirmation, true after SetData.
        /// </summary>
        public bool TryWritePortManagement(FullPortArrangement newArrangement)
        {
            // Validate the new arrangement
            ValidateResponse<FullPortArrangement> validate = m_workingNode.PortManagement.Validate(newArrangement);
            if (validate.Result.IsSuccess() == false)
            {
                // Error - let the user know
                ErrorMessage message = new ErrorMessage(validate.Result);
                m_workingNode.UserConfirmation.RequestInput(message);
                return false;
            }


            // make sure if the user wants to continue if there are side affects
            if (validate.SideEffects.Count > 0)
            {
                ImageStringMessage question = new ImageStringMessage(validate.MainChangeDescription,
                    validate.GetConfirmationMessage());
                if (m_workingNode.UserConfirmation.RequestInput(question) &&
                    (question.Response != MessageInputButtons.OK))
                {
                    return false;
                }
            }

            // OK - write the data
            using (var dataSet = new UpdatedDataSet(m_workingNode))
            {
                m_workingNode.PortManagement.SetData(validate.Data, DateTime.UtcNow, dataSet);
            }

            return true;
        }

        #endregion

        #region supporters

        /// <summary>
        /// Wraps each new-peripheral entry in a DpiPeripheralObject whose Tag is the AddPortData
        /// that CommitPeripheralAdd later reads; a failed query gives an empty list.
        /// </summary>
        private async Task<ICollection<IPeripheralToAdd>> PopulateAvailablePeripherals()
        {
            List<IPeripheralToAdd> ret = new List<IPeripheralToAdd>();
            var addPorts = await LongTask.AsResponse(m_workingNode.PortManagement.GetNewPeripherals(), true);
            if (addPorts.Result.IsSuccess())
            {

                foreach (var data in addPorts.Data)
                {
                    IPeripheralToAdd peripheral = new DpiPeripheralObject(this, m_workingNode, null)
                    {
                        Category = data.GroupName,
                        Name = data.Name,
                        PeripheralData = new PeripheralData()
                        {
                            Tag = data,
                            Type = data.Name
                        }
                    };
                    ret.Add(peripheral);
                }
            }
            return ret;
        }

        /// <summary>
        /// Turns replacement candidates into addable objects bound to the given node and port,
        /// leaving out any candidate that CurrentPeripheral treats as already installed.
        /// </summary>
        private List<IPeripheralToAdd> ReplaceablePeripherals(byte port,
            List<AddPortData> replaceablePeripheralInfo, IDpiNode node)
        {
            List<IPeripheralToAdd> ret = new List<IPeripheralToAdd>();

            foreach (var replacePeripheral in replaceablePeripheralInfo)
            {
                if (CurrentPeripheral(port, replacePeripheral) == false)
                {
                    IPeripheralToAdd peripheralToAdd = new DpiPeripheralObject(this, node, null)
                    {
                        Category = replacePeripheral.GroupName,
                        Name = replacePeripheral.Name,
                        PeripheralData = new PeripheralData()
                        {
                            Tag = replacePeripheral,
                            Type = replacePeripheral.Name,
                            PortNumber = port
                        }
                    };
                    ret.Add(peripheralToAdd);
                }
            }
            return ret;
        }

        /// <summary>
        /// True means the candidate counts as the installed one and is excluded. For a port missing
        /// from the working node every candidate counts, so offline base-node ports get an empty
        /// list and CanReplace false. Otherwise config and family codes must both match, or both
        /// sides must be null.
        /// </summary>
        private bool CurrentPeripheral(byte port, AddPortData replacePeripheral)
        {
            if (m_workingNode.Ports.ContainsKey(port) == false)
            {
                return true;
            }
            if (replacePeripheral.Arrangement.Ports[port] != null &&
                m_workingNode.Ports[port].RealId != null)
            {
                return ((replacePeripheral.Arrangement.Ports[port].ConfigCode == ((DraroVioId)m_workingNode.Ports[port].RealId).ConfigCode) &&
                        (replacePeripheral.Arrangement.Ports[port].FamilyCode == ((DraroVioId)m_workingNode.Ports[port].RealId).FamilyCode));
            }
            return (replacePeripheral.Arrangement.Ports[port] == null && m_workingNode.Ports[port].RealId == null);
        }

        /// <summary>
        /// Produces "3 - description" when port 3 exists on the working node, else just "3", using
        /// invariant digits.
        /// </summary>
        private string GetPortMoveName(byte newPortNumber)
        {
            IDpiPort port;
            if (m_workingNode.Ports.TryGetValue(newPortNumber, out port))
            {
                return newPortNumber.ToString(CultureInfo.InvariantCulture) + " - " +
                       port.DefaultModule.DeviceInfo.DeviceDescription;
            }
            return newPortNumber.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        /// <summary>
        /// Cleanup runs only for disposing true; there is no finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanInstance();
            }
        }

        /// <summary>
        /// Called both from Dispose and when the node is disposed, so it detaches from the node and
        /// database events and closes the port and rating updaters.
        /// </summary>
        private void CleanInstance()
        {
            m_workingNode.Disposed -= Node_Disposed;
            LORLEVEX.Model.Core.DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
            m_portsUpdater.Close();
            if (m_ratingChangeUpdater != null)
                m_ratingChangeUpdater.Close();
        }

        /// <summary>
        /// Node disposal runs the same cleanup, so the object stops listening even if Dispose is
        /// never called.
        /// </summary>
        private void Node_Disposed(object sender, EventArgs e)
        {
            CleanInstance();
        }

        void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
        {
            // The refresh is posted to the main invoker; only AvailablePeripherals is rebuilt, not
            // the current list.
            m_mainInvoker.BeginThreadInvoke(async () => { await UpdatePeripheralsList(); }
        );
        }

        private async Task UpdatePeripheralsList()
        {
            var availabelPeripherals =
                await LongTask.AsResponse(PopulateAvailablePeripherals(), true);
            if (availabelPeripherals.Result.IsSuccess())
            {
                AvailablePeripherals = availabelPeripherals.Data;
                RaisePropertyChanged("AvailablePeripherals");
            }
        }

        /// <summary>
        /// Updater callback; the new arrangement in obj.Value drives the rebuild.
        /// </summary>
        private async void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            await UpdatePortsChanged(obj.Value);
        }

        private ConfiguredTaskAwaitable<Result> UpdatePortsChanged(FullPortArrangement updateInfo)
        {
            // On a pool thread: swaps are recorded first, then the list reloads, then the rating
            // source is checked for the new primary port.
            return LongTask.AsResult(Task.Run(async () =>
             {
                 UpdatePortSwaps(updateInfo.Changes);
                 await LoadPeripherals();

                 CheckForRatingSourceChange(updateInfo);
             }), true);
        }

        /// <summary>
        /// Re-subscribes when any change lands on the primary port; with nullable comparison a null
        /// NewPort also matches a null PrimaryPort.
        /// </summary>
        private void CheckForRatingSourceChange(FullPortArrangement updateInfo)
        {
            foreach (var change in updateInfo.Changes)
            {
                int? newPortValue = change.NewPort ;
                int? primaryPortValue = updateInfo.PrimaryPort;

                if (newPortValue == primaryPortValue)
                {
                    SubscribeRatingListener();
                }
            }
        }

        /// <summary>
        /// Closes the old rating updater before creating a new one, so only one is active, and
        /// binds to whichever module is primary at call time.
        /// </summary>
        private void SubscribeRatingListener()
        {
            if (m_ratingChangeUpdater != null)
                m_ratingChangeUpdater.Close();
            m_ratingChangeUpdater = null;
            var ratingTable = m_workingNode.PrimaryModule.RatingTable;
            m_ratingChangeUpdater = SingleUpdater.Create(ratingTable.RatingManagement, Timeout.InfiniteTimeSpan,
                                                  RatingChanged);
            m_portsUpdater.CallbackData = CallbackData.OnlyChanged;
        }

        /// <summary>
        /// A missing original or new port becomes -1, e.g. a newly added peripheral with
        /// OriginalPort null and NewPort 4 becomes swap (-1, 4).
        /// </summary>
        private void UpdatePortSwaps(IEnumerable<PortChange> readOnlyCollection)
        {
            List<IPortSwap> portSwaps = new List<IPortSwap>();
            foreach (var portChange in readOnlyCollection)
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
        /// Starts as an empty list in the constructor and is replaced on every port change.
        /// </summary>
        public List<IPortSwap> PortSwaps { get; private set; }

        /// <summary>
        /// Rating callback; any rating table change triggers a full reload.
        /// </summary>
        private async void RatingChanged(Datum<FullRatingData> obj)
        {
            await UpdateRatingChanged();
        }

        /// <summary>
        /// Reloads on a pool thread.
        /// </summary>
        private ConfiguredTaskAwaitable<Result> UpdateRatingChanged()
        {
            return LongTask.AsResult(Task.Run(async () =>
                                                  {
                                                      await LoadPeripherals();

                                                  }), true);
        }

        #region IPeripherals Members

        /// <summary>
        /// Expects an object from AvailablePeripherals or a replacement list; the explicit casts
        /// throw for other types, while a missing AddPortData tag returns quietly.
        /// </summary>
        public void CommitPeripheralAdd(IPeripheralToAdd peripheral)
        {
            if (peripheral == null)
            {
                return;
            }
            DpiPeripheralObject dpiPeripheral = (DpiPeripheralObject) peripheral;

            PeripheralData data = (PeripheralData) dpiPeripheral.PeripheralData;
            AddPortData peripheralToAdd = data.Tag as AddPortData;
            if (peripheralToAdd.IsNull())
            {
                return;
            }

            TryWritePortManagement(peripheralToAdd.Arrangement);
        }

        #endregion

        #region IDataPresentationModel Members

        /// <summary>
        /// Only optional peripherals have an OptionalPort to refresh from the device; plain ones
        /// are skipped.
        /// </summary>
        public void RetrieveFromSourceObject()
        {
            if (CurrentPeripherals.IsNotNull())
            {
                foreach (var peripheral in CurrentPeripherals)
                {
                    if (peripheral.PeripheralData is IOptionalPeripheralData)
                        ((IOptionalPeripheralData) peripheral.PeripheralData).OptionalPort.RetrieveFromSourceObject();
                }
            }
        }

        /// <summary>
        /// Pushes edits of optional ports back to the source, mirroring RetrieveFromSourceObject.
        /// </summary>
        public void UpdateToSourceObject()
        {
            if (CurrentPeripherals.IsNotNull())
            {
                foreach (var peripheral in CurrentPeripherals)
                {
                    if (peripheral.PeripheralData is IOptionalPeripheralData)
                        ((IOptionalPeripheralData) peripheral.PeripheralData).OptionalPort.UpdateToSourceObject();
                }
            }
        }

        /// <summary>
        /// Handlers are kept in the WeakEvent.
        /// </summary>
        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }

        #endregion

        #region extension class

        /// <summary>
        /// A move target: the port it goes to, the full arrangement to write, and its display name,
        /// which ToString returns.
        /// </summary>
        internal class DpiPeripheralMove : IPeripheralMove
        {
            public DpiPeripheralMove(byte newPort, FullPortArrangement move, string name)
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

        #endregion

        #region IValidationRulesSource Members

        /// <summary>
        /// Returns a new empty list on each read.
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get { return new List<IValidationRule>(); }
        }

        #endregion
    }
    #endregion
}
