using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Container for all operations that can be performed on device logix.
    /// </summary>
    public class DeviceLogixOperationModel : IDeviceLogixOperation, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        #region Constructor

        /// <summary>
        /// Constructor. For use in creating a model instance for generic UDC.
        /// </summary>
        /// <param name="node">node</param>
        public DeviceLogixOperationModel(Model.DPI.Node.IDpiNode node)
        {
            WorkingNode = node;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The device logix operation to be performed
        /// </summary>
        public IWorkflow CurrentOperation { get; set; }

        /// <summary>
        /// Gets the operations.
        /// </summary>
        /// <value>The operations.</value>
        public ObservableCollection<IOperation> Operations { get; private set; }

        /// <summary>
        /// This workflow is supposed to be performed when addin launched 
        /// </summary>
        public IWorkflow LaunchWorkflow { get; private set; }

        /// <summary>
        /// This workflow is performed when editor operation is handled
        /// </summary>
        public IWorkflow EditorOperationWorkflow { get; private set; }

        /// <summary>
        /// This workflow is peformed when an Aoi is Downloaded using DeviceLogix
        /// </summary>
        public IWorkflow DownloadWorkflow { get; private set; }

        /// <summary>
        /// Gets the workflow manager.
        /// </summary>
        /// <value>The workflow manager.</value>
        public IWorkflowManager WorkflowManager { get; private set; }

        /// <summary>
        /// Gets the working node.
        /// </summary>
        /// <value>The working node.</value>
        public INode WorkingNode { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the framework to be used by OperationManager. This should be called only once
        /// </summary>
        /// <param name="framework">The framework.</param>
        public void SetPresentationFramework(UDCFramework framework)
        {
            // Must run before StartWorkflow, which dereferences WorkflowManager; calling again
            // replaces the manager and all three workflows.
            WorkflowManager = new WorkflowManager(framework, WorkingNode, null);

            DeviceLogixBuilder deviceLogixBuilder = new DeviceLogixBuilder(WorkflowManager.Configuration);

            // All three workflows are built from the same manager configuration, so they share one
            // configuration.
            LaunchWorkflow = deviceLogixBuilder.GetDeviceLogixLaunchWorkflow(true);
            EditorOperationWorkflow = deviceLogixBuilder.GetDeviceLogixEditorOperationWorkflow(true);
            DownloadWorkflow = deviceLogixBuilder.GetDeviceLogixDownloadWorkflow(true);
        }

        /// <summary>
        /// Starts the workflow.
        /// </summary>
        /// <returns></returns>
        public async Task<Result> StartWorkflow()
        {
            Model.DPI.Node.IDpiNode node = WorkingNode as Model.DPI.Node.IDpiNode;
            Model.DPI.DeviceLogix.IDpiDeviceLogixClass deviceLogix = GetDeviceLogixClass(node);

            Result result;

            // Only a port whose DeviceLogix reports IsSupported qualifies; with none, the method
            // returns an error result instead of starting a workflow.
            if (deviceLogix.IsNotNull())
            {
                TaskToken token = null;
                // An existing progress token is reused as is; a new one is created only when none
                // is set, and only that one is disposed afterwards.
                if (deviceLogix.ProgressDialogTaskData.IsNull())
                {
                    token = new TaskToken();
                    deviceLogix.ProgressDialogTaskData = token;
                }
                result = await LongTask.AsResult(WorkflowManager.StartWorkflow(CurrentOperation, deviceLogix.ProgressDialogTaskData), true);
                // Cleared even when a caller supplied the token, so the next run starts without
                // progress data.
                deviceLogix.ProgressDialogTaskData = null;
                if (token.IsNotNull())
                {
                    token.Dispose();
                }
            }
            else 
            {
                result = new LORLEVEX.Utilities.Result("DeviceLogix is not supported");
            }

            // Both workflow failures and the unsupported case are logged before being returned.
            if (result.IsError())
            {
                Logger.Instance.Error(result);
            }

            return result;
        }

        private Model.DPI.DeviceLogix.IDpiDeviceLogixClass GetDeviceLogixClass(Model.DPI.Node.IDpiNode node)
        {
            // Takes the first supported DeviceLogix in port dictionary order; throws if node is
            // null or a port has no default module.
            return node.Ports.Values.Select(a => a.DefaultModule.DeviceLogix).FirstOrDefault(dlx => dlx.IsSupported);
        }
        #endregion
    }
}
