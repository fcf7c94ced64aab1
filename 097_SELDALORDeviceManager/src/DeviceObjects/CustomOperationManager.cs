/*
 * Builds and runs the device operations for one drive node, and keeps that node connected.
 * SetPresentationFramework is the entry point and must run before anything else, because every
 * workflow here reads WorkflowManager.Configuration. It creates the WorkflowManager, hooks the
 * working node's write and peripheral monitors, and builds four operations (upload, download,
 * synchronize, connect). When the owner is reconnecting, or a temporary device has no online node,
 * it also runs a connection workflow. Each operation's command runs its workflow through
 * SetOperation, and on success loads the configured node back into the owner. A failed
 * port-management read, a translator error or a changed port arrangement calls ReconnectDevice,
 * which closes the monitors and hands the reconnect to the owner.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.OperationComponents;
using System.Collections.ObjectModel;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Threading.Tasks;

namespace SELDALOR.DeviceManager.DeviceObjects
{
    /// <summary>
    /// This class is used to manage operations and connection information for a
    /// given module (axis) of a drive
    /// </summary>
    public class CustomOperationManager : NotifyPropertyChanged, IOperationManager
    {
        #region Fields

        /// <summary>
        /// Receives LoadNode, ReconnectDevice and RemoveConnection calls, and supplies the
        /// IsReconnecting and IsTemporaryDevice flags that choose which connection steps run.
        /// </summary>
        private ILoadNode m_owner;

        private SingleMgrWritesUpdater m_writeManager;
        private ProjectOwnedRADeviceNodes m_devices;
        private RADeviceNodeInfo m_nodeInfo;

        /// <summary>
        /// This field and the sync below are created only when the online node is an IStdDriveNode,
        /// so they can stay null; CloseReconnectUpdaters closes them with null-conditional calls.
        /// </summary>
        private SingleUpdater m_onlinePeripheralsUpdater;
        private SingleSync m_onlinePeripheralsSync;

        private INode m_baseNode;
        /// <summary>
        /// Null when the four-argument constructor is used; WorkingNode then falls back to
        /// m_baseNode.
        /// </summary>
        private INode m_workingNode;
        private ObservableCollection<IOperation> m_directToDeviceOperations = new ObservableCollection<IOperation>();
        /// <summary>
        /// Holds the workflow that is running; StartWorkflow clears it when that workflow finishes,
        /// and while it is set WorkflowDefaultValidation returns false.
        /// </summary>
        private IWorkflow m_currentOperation;

        public INode WorkingNode
        {
            get
            {
                if (m_workingNode.IsNotNull())
                {
                    return m_workingNode;
                }

                return m_baseNode;
            }
        }

        #endregion
        #region constructor
        public CustomOperationManager(INode baseNode, INode workingNode, ILoadNode owner, ProjectOwnedRADeviceNodes devices, RADeviceNodeInfo nodeInfo)
        {
            m_owner = owner;
            m_devices = devices;
            m_nodeInfo = nodeInfo;

            m_baseNode = baseNode;
            m_workingNode = workingNode;
        }
        /// <summary>
        /// Chains with a null working node, so WorkingNode resolves to baseNode.
        /// </summary>
        public CustomOperationManager(INode baseNode, ILoadNode owner, ProjectOwnedRADeviceNodes devices, RADeviceNodeInfo nodeInfo)
            : this(baseNode, null, owner, devices, nodeInfo)
        {
        }
        #endregion

        #region Operation Sorting

        /// <summary>
        /// The enable flags passed to the builders are plain bools, evaluated once here. A later
        /// change in connection state or current operation does not reach these operations until
        /// this method runs again.
        /// </summary>
        private void GenerateOperations()
        {
            m_directToDeviceOperations.Clear();

            var uploadWorkflow = new UploadBuilder(WorkingNode, WorkflowManager.Configuration).GetDeviceDetailsUpload(WorkflowDefaultValidation());

            // Download and synchronize use WorkflowOnlineDisabled, so they start enabled only when
            // the working node is offline.
            var downloadWorkflow = new DownloadBuilder(WorkflowManager.Configuration).GetDownloadWorkflow(WorkflowOnlineDisabled());

            var synchronizeWorkflow = new SynchronizeBuilder(WorkflowManager.Configuration).GetSynchronizeWorkflow(WorkflowOnlineDisabled());

            var connectWorkflow = new ConnectionBuilder(WorkingNode, WorkflowManager.Configuration).GetConnectionWorkflow(WorkflowDefaultValidation());

            #region Upload

            // Each command sends its workflow through SetOperation inside LongTask.AsResult, so a
            // successful run ends with the owner loading the configured node.
            m_directToDeviceOperations.Add(
                new DirectToDeviceOperation(uploadWorkflow, new LORLEVEX.Utilities.WPF.RelayCommand(
                (e) =>
                {
                    LongTask.AsResult(SetOperation(uploadWorkflow), true);
                })));

            #endregion
            #region Download


            m_directToDeviceOperations.Add(
                new DirectToDeviceOperation(downloadWorkflow, new LORLEVEX.Utilities.WPF.RelayCommand(
                (e) =>
                {
                    LongTask.AsResult(SetOperation(downloadWorkflow), true);
                })));

            #endregion
            #region Synchronize

            m_directToDeviceOperations.Add(
                new DirectToDeviceOperation(synchronizeWorkflow, new LORLEVEX.Utilities.WPF.RelayCommand(
                (e) =>
                {
                    LongTask.AsResult(SetOperation(synchronizeWorkflow), true);
                })));

            #endregion
            #region Disconnect

            m_directToDeviceOperations.Add(
                new DirectToDeviceOperation(connectWorkflow, new LORLEVEX.Utilities.WPF.RelayCommand(
                (e) =>
                {
                    LongTask.AsResult(SetOperation(connectWorkflow), true);
                })));

            #endregion
        }

        /// <summary>
        /// The online check comes first. For example, an online working node gives false even when
        /// no operation is running; an offline one falls through to the default checks.
        /// </summary>
        private bool WorkflowOnlineDisabled()
        {
            if (WorkingNode.Connection.IsOnline())
            {
                return false;
            }

            return WorkflowDefaultValidation();
        }
        /// <summary>
        /// False while any workflow is current or the node info is a temporary device; true
        /// otherwise.
        /// </summary>
        private bool WorkflowDefaultValidation()
        {
            if (CurrentOperation != null)
            {
                return false;
            }
            if (m_nodeInfo.IsTemporaryDevice)
            {
                return false;
            }
            return true;
        }
        #endregion


        /// <summary>
        /// The three host steps run first, in the reconnect variant when the owner is reconnecting.
        /// Then come the catalog routines "Online_CheckConfiguredDevice" and "MergeData" for the
        /// base node's module, in that order.
        /// </summary>
        private IWorkflowSubroutine CreateConnectSubroutines()
        {
            var connectSubroutines = new CompositeRoutine();

            if(m_owner.IsReconnecting)
            {
                connectSubroutines.Subroutines.AddRange(new List<IWorkflowSubroutine>{ 
                new ReconnectTryCreateFromPreviousConnection(),
                new GetPathEmbedded(),
                new HostCreateNode(m_devices)});
            }
            else
            {
                connectSubroutines.Subroutines.AddRange(new List<IWorkflowSubroutine>{ 
                    new TryCreateFromPreviousConnection(),
                    new GetPathEmbedded(),
                    new HostCreateNode(m_devices)});
            }
            
            connectSubroutines.InitializeRecursive(WorkflowManager.Configuration);
            
            var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Online_CheckConfiguredDevice", m_baseNode.ModuleId, WorkflowManager.Configuration);
            // ThrowIfNotSuccess throws when the catalog lookup fails, so no connection subroutine
            // is returned and the caller's workflow is never built.
            response.Result.ThrowIfNotSuccess();
            connectSubroutines.Subroutines.Add(response.Data);

            response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "MergeData", m_baseNode.ModuleId, WorkflowManager.Configuration);
            response.Result.ThrowIfNotSuccess();
            connectSubroutines.Subroutines.Add(response.Data);

            return connectSubroutines;
        }

        /// <summary>
        /// Does nothing for a null node. The static TranslatorStatusChanged subscription made here
        /// is removed only by CloseReconnectUpdaters.
        /// </summary>
        void SetupOnlineNode(INode node)
        {
            if (node.IsNotNull())
            {
                TranslatorConnection.TranslatorStatusChanged += UpdateOnlinePeripherals;

                //Setup peripheral changes
                SetupOnlineWrites(node);
                SetupListeningToOnlinePeripherals(node);
            }
        }

        #region Current Operation
        public IWorkflow CurrentOperation
        {
            get
            {
                return m_currentOperation;
            }
            // Assigning a workflow starts it at once; the returned task is not awaited here.
            set
            {
                m_currentOperation = value;                
                StartWorkflow();
            }
        }
        /// <summary>
        /// Runs the stored workflow, then clears m_currentOperation whether it succeeded or not.
        /// Errors are logged, and the result is returned so that SetOperation can decide whether to
        /// load the node.
        /// </summary>
        private async Task<Result> StartWorkflow()
        {
            var currentResult = await LongTask.AsResult(WorkflowManager.StartWorkflow(m_currentOperation), true);
            m_currentOperation = null;

            if(currentResult.IsError())
            {
                Logger.Instance.Error(currentResult);
            }

            return currentResult;
        }
        #endregion

        #region IOperationManager Members

        public ObservableCollection<IOperation> Operations
        {
            get { return m_directToDeviceOperations; }
        }

        #region IOperationManager Members


        /// <summary>
        /// Assigned only in SetPresentationFramework and null before that.
        /// </summary>
        public IWorkflowManager WorkflowManager
        {
            get;
            private set;
        }

        #endregion

        #endregion

        #region --------------------------- Reconnection to Online Peripherals  and peripheral changes  -----------------------

        #region Write updates to online node
        /// <summary>
        /// Sets up the ability to write changes to the online node
        /// </summary>
        /// <param name="node"></param>
        private void SetupOnlineWrites(INode node)
        {
            m_writeManager = new SingleMgrWritesUpdater(node);

            m_writeManager.WriteDone += new EventHandler<UpdatedDataSet>(WriteManager_WriteDone);
        }

        /// <summary>
        /// Each value written to the online node is pushed into the configuration's base node, and
        /// the effects are gathered in a result set that is disposed once the loop ends.
        /// </summary>
        void WriteManager_WriteDone(object sender, UpdatedDataSet e)
        {
            //only push out previously updated sources, so we don't affect the online node directly            
            using (var resultSet = new UpdatedDataSet(WorkflowManager.Configuration.BaseNode))
            {
                foreach (var update in e.Writes)
                {
                    DataExtensions.TryPushToNode(update.ChangingData, update.Data, WorkflowManager.Configuration.BaseNode, resultSet);
                }
            }          
        }
        #endregion
        #region Peripherals / Writes
        /// <summary>
        /// Any node that is not an IStdDriveNode gets no peripheral monitoring.
        /// </summary>
        private void SetupListeningToOnlinePeripherals(INode onlineNode)
        {

            //support certain devices we know about I guess?
            if (onlineNode is IStdDriveNode)
            {
                var standardNode = (IStdDriveNode)onlineNode;
                
                //Track online peripherals changes                
                m_onlinePeripheralsUpdater = SingleUpdater.Create(standardNode.PortManagement, TimeSpan.FromSeconds(10), PortManagementChange);

                m_onlinePeripheralsSync = SingleSync.Create(standardNode.PortManagement, PortManagement_PortManagementChanged);
                
                //triggered when a read done after a reconnect fails
                //this is to prevent automatic retrys after the failure of the first attempt
                m_onlinePeripheralsUpdater.ReportFailedUpdates = true;
            }
        }

        /// <summary>
        /// Only a failed read acts: it starts a reconnect, and ReconnectDevice closes this updater
        /// so no further polls follow.
        /// </summary>
        void PortManagementChange(Datum<FullPortArrangement> fullPortArrangement, UpdateInfo updateInfo)
        {
            if (updateInfo.UpdateSuccessful == false)
            {
                ReconnectDevice();
            }
        }

        void UpdateOnlinePeripherals(object sender, TranslatorStatusEventArgs e)
        {
            // Reacts only to an Error status on this working node's own connection; events for
            // other connections are ignored.
            if (WorkingNode.Connection.Status == StatusConnection.Error && WorkingNode.Connection == e.Connection)
            {
                //Try connection again
                //only handling errors here becuase online state handled in main command
                ReconnectDevice();
            }
        }

        /// <summary>
        /// Does the engineering ground work for setting up reconnect trigger changes
        /// </summary>
        private void ReconnectDevice()
        {
            //Close the updaters - we no longer want to listen to the peripherals now
            CloseReconnectUpdaters();

            // Disposes the configured node, if there is one, before the owner rebuilds the
            // connection.
            WorkflowManager.Configuration.ConfiguredNode?.Dispose();

            m_owner.ReconnectDevice();
        }

        /// <summary>
        /// Closes the updaters used to monitor peripheral changes
        /// </summary>
        private void CloseReconnectUpdaters()
        {
            m_onlinePeripheralsUpdater?.Close();
            m_onlinePeripheralsSync?.Close();
            TranslatorConnection.TranslatorStatusChanged -= UpdateOnlinePeripherals;
        }

        /// <summary>
        /// Reconnects only when every early return is passed: the update set has an entry for this
        /// sync's source, that entry changed the data, the base and working port arrangements
        /// differ, and the device is not temporary. When neither node is an IStdDriveNode, both
        /// sides are null and compare equal, so it returns.
        /// </summary>
        void PortManagement_PortManagementChanged(Datum<FullPortArrangement> arg1, UpdatedDataSet arg2)
        {
            UpdateInfo updateInfo;

            if(arg2.TryGetValue(m_onlinePeripheralsSync.SyncSource, out updateInfo) == false)
            {
                return;
            }

            if(updateInfo.IsDataChanged == false)
            {               
                return;
            }

            var baseNode = m_baseNode as IStdDriveNode;
            var workingNode = m_workingNode as IStdDriveNode;

            if(baseNode?.PortManagement.Data.Value == workingNode?.PortManagement.Data.Value)
            {
                return;
            }

            if (m_nodeInfo.IsTemporaryDevice)
            {
                return;
            }

            ReconnectDevice();
        }

        #endregion

        #endregion

        /// <summary>
        /// Sets the current workflow and runs it. Only on success does it pass the owner the
        /// configured node, or the base node when there is none.
        /// </summary>
        private async Task SetOperation(IWorkflow operation)
        {
            m_currentOperation = operation;

            var workflowCompleteResult = await StartWorkflow();

            if (workflowCompleteResult.IsSuccess() == false)
            {
                return;
            }

            m_owner.LoadNode(WorkflowManager.Configuration.ConfiguredNode ?? m_baseNode);
        }
        /// <summary>
        /// The order matters: the WorkflowManager must exist before GenerateOperations builds
        /// workflows from its Configuration.
        /// </summary>
        public async void SetPresentationFramework(LORLEVEX.Framework.API.Objects.UDCFramework framework)
        {
            WorkflowManager = new WorkflowManager(framework, m_baseNode, m_workingNode);           
            
            SetupOnlineNode(m_workingNode);

            GenerateOperations();

            //If we're on a reconnect, attempt it
            if (m_owner.IsReconnecting
                || (m_owner.IsTemporaryDevice && m_nodeInfo.OnlineNode.IsNull()))
            {
                IWorkflow connectWorkflow = GetConnectionWorkflow();
                m_currentOperation = connectWorkflow;
                var workflowCompleteResult = await LongTask.AsResult(WorkflowManager.StartWorkflow(connectWorkflow), true);

                // On failure, only a temporary device drops its connection and stops. A configured
                // device still loads, falling back to the base node.
                if (workflowCompleteResult.IsSuccess() == false)
                {
                    if (m_nodeInfo.IsTemporaryDevice)
                    {
                        m_owner.RemoveConnection();
                        return;
                    }
                }

                m_owner.LoadNode(WorkflowManager.Configuration.ConfiguredNode ?? m_baseNode);
            }
        }

        /// <summary>
        /// A temporary device gets a full-blocking auto-complete workflow: the temporary connect
        /// routine, then port verification, then verification of active configured values. Any
        /// other device gets the builder's connection workflow, using the subroutines from
        /// CreateConnectSubroutines.
        /// </summary>
        private IWorkflow GetConnectionWorkflow()
        {
            if (m_owner.IsTemporaryDevice)
            {
                var connectSubroutines = new CompositeRoutine();
                connectSubroutines.Subroutines.Add(GetTemporaryConnectRoutine());
                connectSubroutines.Subroutines.Add(new LORLEVEX.OperationComponents.StdDrive.VerifyPorts());
                connectSubroutines.Subroutines.Add(new LORLEVEX.OperationComponents.StdDrive.VerifyActiveConfiguredValues());
                connectSubroutines.InitializeRecursive(WorkflowManager.Configuration);

                return new AutoCompleteGenericWorkflow(OperationAttributes.Connect, true, connectSubroutines, WorkflowManager.Configuration, BlockingType.FullBlock);
            }

            return new ConnectionBuilder(m_baseNode, WorkflowManager.Configuration).GetConnectionWorkflow(true, CreateConnectSubroutines());
        }

        /// <summary>
        /// Both routines use the node info's stored connection; IsReconnecting picks the reconnect
        /// variant.
        /// </summary>
        private IWorkflowSubroutine GetTemporaryConnectRoutine()
        {
            if (m_owner.IsReconnecting)
            {
                return new HostTemporaryDeviceReconnect(m_devices, m_nodeInfo.Connection);
            }

            return new HostCreateNode(m_devices, m_nodeInfo.Connection);
        }

        /// <summary>
        /// Runs only for temporary devices. The monitors and translator subscription are closed
        /// first, so none of them can start a reconnect during the add-to-project workflow.
        /// </summary>
        public async Task AddDeviceToProject()
        {
            if (m_nodeInfo.IsTemporaryDevice)
            {
                CloseReconnectUpdaters();

                await WorkflowManager.StartWorkflow(GetAddToProject()).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// The HostAddToProject routine is initialized against the current configuration, then
        /// wrapped in a full-blocking online workflow with an auto-complete presentation.
        /// </summary>
        private IWorkflow GetAddToProject()
        {
            var setupRoutine = new HostAddToProject(m_nodeInfo);
            setupRoutine.Initialize(WorkflowManager.Configuration,null);

            return new OnlineGenericWorkflow(OperationAttributes.Connect, true,
                                              setupRoutine, WorkflowManager.Configuration,
                                              BlockingType.FullBlock,
                                              new AutoCompletePresentationBuilder());
        }
    }
}
