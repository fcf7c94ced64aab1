/*
 * Offers import, upload and export operations for a device-definition node.
 * SetPresentationFramework must be called first: it records the event scope, creates a
 * WorkflowManager with no working node, and builds the three operations. Assigning
 * CurrentOperation runs that workflow, and a successful run publishes a
 * ConfiguredOperationEventArgs carrying ScopeIdentifier.
 */
using System;
using LORLEVEX.OperationComponents;
using LORLEVEX.Model.Core;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.StdDrive.Node;
using System.Threading.Tasks;

namespace SELDALOR.DeviceManager.DeviceObjects
{
    public class DeviceDefinitionOperations : IDeviceDefinitionOperations, IOperationManager
    {
        private IWorkflow m_currentOperation;
        private INode m_baseNode;
        private RADeviceNodeInfo m_nodeInfo;

        public void SetPresentationFramework(LORLEVEX.Framework.API.Objects.UDCFramework framework)
        {
            ScopeIdentifier = framework.EventScopeIdentifier;

            //Setup our workflow manager first, because we need it to build operations
            WorkflowManager = new WorkflowManager(framework, m_baseNode, null);

            // Each workflow property builds a new workflow on every read, so these operations
            // capture the online and temporary flags as they stand at this moment.
            Operations = new ObservableCollection<IOperation>
            {
                new DeviceDefinitionOperation(ImportWorkflow),
                new DeviceDefinitionOperation(UploadWorkflow),
                new DeviceDefinitionOperation(ExportWorkflow)
            };
        }

        #region Constructor
        public DeviceDefinitionOperations(RADeviceNodeInfo nodeInfo)
        {
            m_nodeInfo = nodeInfo;
            m_baseNode = nodeInfo.DeviceDefinitionNode;
        }

        /// <summary>
        /// Failures publish nothing; only a successful result notifies listeners in this scope.
        /// </summary>
        private void WorkflowCompleted(Result obj)
        {
           if(obj.IsSuccess())
            {
                EventAggregatorSingleton.Instance.EventAggregator.Publish(new ConfiguredOperationEventArgs(ScopeIdentifier));
            }
        }
        #endregion

        public IWorkflow ImportWorkflow
        {
            get
            {
                // Import and upload are enabled only while the node info is offline.
                return new ImportBuilder(WorkflowManager.Configuration).GetImportWorkflow(m_nodeInfo.IsOnline == false);
            }
        }

        public IWorkflow UploadWorkflow
        {
            get
            {
                return new UploadBuilder(m_baseNode, WorkflowManager.Configuration).GetDeviceDefinitionUpload(m_nodeInfo.IsOnline == false);
            }
        }

        public IWorkflow ExportWorkflow
        {
            get
            {
                // Export is enabled for any device that is not temporary, whether online or not.
                return new ExportBuilder(WorkflowManager.Configuration).GetExportWorkflow(m_nodeInfo.IsTemporaryDevice == false);
            }
        }

        public IWorkflow CurrentOperation
        {
            get
            {
                return m_currentOperation;
            }
            set
            {
                m_currentOperation = value;
                StartWorkflow();
            }
        }

        /// <summary>
        /// Runs the stored workflow inside LongTask and passes the result to WorkflowCompleted;
        /// m_currentOperation is not cleared here.
        /// </summary>
        private async void StartWorkflow()
        {
            var value = await LongTask.AsResult(WorkflowManager.StartWorkflow(m_currentOperation), true);
            WorkflowCompleted(value);
        }

        public ObservableCollection<IOperation> Operations
        {
            get;
            private set;
        }


        public IWorkflowManager WorkflowManager
        {
            get;
            private set;
        }


        public Guid ScopeIdentifier { get; set; }


        /// <summary>
        /// Reads through WorkflowManager, so it is usable only after SetPresentationFramework.
        /// </summary>
        public INode WorkingNode
        {
            get
            {
                return WorkflowManager.Configuration.BaseNode;
            }
        }
    }
}
