/*
 * Holds a base node and, once given a presentation framework, a workflow manager built for that
 * node. Assigning CurrentOperation immediately launches that workflow in the background and logs
 * any error result. SetPresentationFramework must be called before CurrentOperation is set,
 * because the constructor leaves WorkflowManager and Operations null.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.ObjectModel;
namespace LORLEVEX.DefaultPresentationBuilders
{
    public class CompareOperationManager : IOperationManager
    {
        private IWorkflow m_currentOperation;
        private INode m_baseNode;
        public void SetPresentationFramework(UDCFramework framework)
        {
            WorkflowManager = new WorkflowManager(framework, m_baseNode, null);
            Operations = new ObservableCollection<IOperation>();
        }
        public CompareOperationManager(INode baseNode)
        {
            m_baseNode = baseNode;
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
        /// Runs as async void, so the setter returns before the workflow ends. The result is
        /// wrapped by LongTask.AsResult, and only an error result is logged; nothing is reported
        /// back to the caller.
        /// </summary>
        private async void StartWorkflow()
        {
            var r = await LongTask.AsResult(WorkflowManager.StartWorkflow(m_currentOperation), true);

            if (r.IsError())
            {
                Logger.Instance.Error(r);
            }
        }
        public ObservableCollection<IOperation> Operations { get; private set; }
        public IWorkflowManager WorkflowManager { get; private set; }
        public INode WorkingNode
        {
            get
            {
                return m_baseNode;
            }
        }
    }
}
