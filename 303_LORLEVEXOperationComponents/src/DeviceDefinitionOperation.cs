/*
 * Operation wrapper that only carries the workflow it is given. The setter is private, and nothing
 * here changes it.
 */
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.OperationComponents
{
    public class DeviceDefinitionOperation : IOperation
    {
        public DeviceDefinitionOperation( IWorkflow workflow )
        {
            Workflow = workflow;
        }
        public IWorkflow Workflow { get; private set; }        
    }
}
