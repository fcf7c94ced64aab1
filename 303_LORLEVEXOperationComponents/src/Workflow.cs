using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Abstracts the work of updating a connected device
    /// </summary>
    public abstract class Workflow : IWorkflowSubroutine
    {
        /// <summary>
        /// Represents the runtime specific details
        /// of a given instance of a workflow
        /// </summary>
        public IWorkflowConfiguration WorkflowConfiguration { get; private set; }

        /// <summary>
        /// Stores the runtime configuration of the subroutine
        /// </summary>
        /// <param name="configurationInfo">Runtime configuration</param>
        /// <param name="xmlNode">Configuration options</param>
        public virtual void Initialize(IWorkflowConfiguration configurationInfo, XmlNode xmlNode)
        {
            // Derived types read this in Run and in GetProgressRatio, so Initialize must be called
            // before either.
            WorkflowConfiguration = configurationInfo;
        }

        /// <summary>
        /// Gets the weight of this subroutines percentage of progress.
        /// </summary>
        public abstract uint GetProgressRatio();

        /// <summary>
        /// Executes the subroutine.
        /// </summary>
        /// <param name="token">Token used for progress and cancellation</param>
        public abstract void Run(TaskToken token);

    }
}
