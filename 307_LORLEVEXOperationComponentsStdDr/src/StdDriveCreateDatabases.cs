using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Base class for creating drive language databases. Derived types supply the available,
    /// default and current languages.
    /// </summary>
    public abstract class StdDriveCreateDatabases : ICreateDatabases
    {
        private IStdDriveNode m_node;

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        /// <summary>
        /// Gets the available languages for the current device context.
        /// </summary>
        public abstract IEnumerable<StdDriveLanguage> AvailableLanguages { get; }

        /// <summary>
        /// Gets the current device default languages configured for the device context.
        /// </summary>
        public abstract IList<StdDriveLanguage> DefaultLanguages { get; }

        /// <summary>
        /// Gets the current language the device is in.
        /// </summary>
        public abstract StdDriveLanguage CurrentLanguage { get; }

        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            // The configured node must be a StdDrive node. Every other member relies on this field
            // being set by Initialize.
            m_node = (IStdDriveNode)workflowConfiguration.ConfiguredNode;

            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        /// <summary> Gets a value indicating whether a reset is required for changes to be picked up. </summary>
        public bool IsResetRequired
        {
            get
            {
                // Nodes that cannot switch language automatically must be reset before a new
                // database is used.
                return !m_node.SupportAutomaticLanguageChanges;
            }
        }

        /// <summary>
        /// Create Language Databases
        /// </summary>
        /// <param name="token"> The token. </param>
        /// <param name="desiredLanguages"> A list of desired languages. </param>
        public void CreateLanguageDatabases(TaskToken token, IList<StdDriveLanguage> desiredLanguages)
        {
            // The last argument is always passed as true by this class.
            m_node.Utility.CreateLanguageDbs(token, m_node.Connection, desiredLanguages, true);
        }

        /// <summary>Checks the language availability.</summary>
        /// <param name="portNumber">The selected port to change.</param>
        /// <param name="language">The language to check for availability.</param>
        public bool DoesPortContainLanguage(byte portNumber, StdDriveLanguage language)
        {
            // If a port returns null, default to true and the language does not need to change
            return !m_node.Ports.ContainsKey(portNumber) || StdDriveHelper.GetLanguagesWithDatabases(m_node.Ports[portNumber].ModuleId).Contains(language);
        }
    }
}
