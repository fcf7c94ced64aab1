using System.Windows.Input;
using System.Windows.Media;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Framework.API.Objects;

namespace LORLEVEX.DefaultPresentationBuilders
{
    // ToolBase for Compare
    public class SubToolCompare : ISingleTool
    {
        private IOperationManager m_operationManager;

        private CompareBuilder m_compareBuilder;

        private CompareWorkflowType m_compareWorkflow;

        /// <summary>
        /// SubToolCompare constructor
        /// </summary>
        /// <param name="operationManager">operation manager</param>
        /// <param name="workflow">Compare workflow</param>
        public SubToolCompare(IOperationManager operationManager, CompareWorkflowType workflow)
        {
            Command = new RelayCommand(ExecuteTool);
            // Always enabled, so MultiToolCompare, which is enabled when any child is, is always
            // enabled too.
            IsEnabled = true;
            m_operationManager = operationManager;
            m_compareWorkflow = workflow;
        }

        private void ExecuteTool(object obj)
        {
            // A new builder is made on each run so it picks up the current working node and
            // configuration.
            m_compareBuilder = new CompareBuilder(m_operationManager.WorkingNode, m_operationManager.WorkflowManager.Configuration);

            // Assigning CurrentOperation is what starts the workflow; a workflow value not listed
            // leaves the current operation unchanged.
            switch (m_compareWorkflow)
            {
                case CompareWorkflowType.CompareDefault:
                    // The same arguments are passed for all three workflows; only the builder
                    // method differs.
                    m_operationManager.CurrentOperation = m_compareBuilder.GetCompareToDefaultWorkflow(true, null);
                    break;
                case CompareWorkflowType.CompareDevice:
                    m_operationManager.CurrentOperation = m_compareBuilder.GetCompareToDeviceWorkflow(true, null);
                    break;
                case CompareWorkflowType.CompareFile:
                    m_operationManager.CurrentOperation = m_compareBuilder.GetCompareToFileWorkflow(true, null);
                    break;
            }
        }

        /// <summary>
        /// Set presentation framework
        /// <param name="framework">Presentation framework</param>
        /// </summary>
        public void SetPresentationFramework(UDCFramework framework)
        {
            
        }

        /// <summary>
        /// Command executed by the tool
        /// </summary>
        public ICommand Command { get; set; }

        /// <summary>
        /// Image for the tool
        /// </summary>
        public ImageSource Image { get; set; }

        /// <summary>
        /// Boolean determining whether the tool will be enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Tool Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tooltip specific to the tool
        /// </summary>
        public string CustomToolTip
        {
            get; set;
        }
    }
}
