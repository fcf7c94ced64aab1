/*
 * Presents a create-databases operation for one node. SetPresentationFramework builds a workflow
 * manager, builds the create-databases workflow from that manager's configuration, and wraps the
 * workflow as the single entry of Operations. Assigning CurrentOperation starts a workflow in the
 * background; on success it raises CreateDatabaseSuccessful. After every run, whatever the result,
 * it publishes a ConfiguredOperationEventArgs through the event aggregator.
 * SetPresentationFramework must run before CurrentOperation is set.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.ObjectModel;

namespace LORLEVEX.DefaultPresentationBuilders
{
    public class CreateDatabaseOperationModel : IRepositoryItem, ICreateDatabasesOperation
    {

        public CreateDatabaseOperationModel(INode baseNode)
        {
            WorkingNode = baseNode;
        }

        public IWorkflow CreateDatabasesWorkflow { get; private set; }

        private IWorkflow m_currentOperation;

        private WeakEvent<EventArgs> m_createDbFinishedEvent = new WeakEvent<EventArgs>();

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
        /// The setter does not wait for this method. An error result is logged and a success result
        /// raises the event, but neither outcome skips the publish at the end.
        /// </summary>
        private async void StartWorkflow()
        {
            var r = await LongTask.AsResult(WorkflowManager.StartWorkflow(m_currentOperation), true);

            if (r.IsError())
            {
                Logger.Instance.Error(r);
            }
            
            if(r.IsSuccess())
            {
                m_createDbFinishedEvent.Invoke(this, EventArgs.Empty);
            }

            // Published after success, error or any other result alike, and always carrying
            // Guid.Empty.
            EventAggregatorSingleton.Instance.EventAggregator.Publish(new ConfiguredOperationEventArgs(Guid.Empty));
        }

        public ObservableCollection<IOperation> Operations { get; private set; }

        public IWorkflowManager WorkflowManager { get; private set; }

        public INode WorkingNode { get; }

        public void SetPresentationFramework(UDCFramework framework)
        {
            WorkflowManager = new WorkflowManager(framework, WorkingNode, null);
            // The same workflow is exposed as CreateDatabasesWorkflow and wrapped in the only
            // DeviceDefinitionOperation in Operations.
            CreateDatabasesWorkflow = new CreateDatabasesBuilder(WorkflowManager.Configuration).GetCreateDatabaseWorkflow(true);
            Operations = new ObservableCollection<IOperation>()
            {
               new DeviceDefinitionOperation(CreateDatabasesWorkflow)
            };
        }

        /// <summary>
        /// Handlers are kept in m_createDbFinishedEvent through its Add and Remove. The event is
        /// raised only from StartWorkflow, after a success result.
        /// </summary>
        public event EventHandler<EventArgs> CreateDatabaseSuccessful
        { add { m_createDbFinishedEvent.Add(value); } remove { m_createDbFinishedEvent.Remove(value); } }
    }
}
