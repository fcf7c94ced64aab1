/*
 * Builds the create-databases workflow. It is shown in a custom blocking region defined once per
 * builder, rather than with a standard blocking type.
 */
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

using BlockingMode = LORLEVEX.Framework.API.Contracts.BlockingMode;

namespace LORLEVEX.OperationComponents
{
    public class CreateDatabasesBuilder
    {
        private IWorkflowConfiguration m_configuration;
        /// <summary>
        /// The same region instance goes to every workflow this builder creates. It is fitted and
        /// placed 40% down the screen, with a negative margin and a width taken from resources.
        /// </summary>
        private BlockingItem m_blockingRegion = new BlockingItem
        {
            Margin = new System.Windows.Thickness(-100),
            Width = Properties.Resources.DeviceDefinitionOperation_Width,
            Mode = BlockingMode.FittedWithPosition,
            VerticalScreenPosition = 0.4
        };

        public CreateDatabasesBuilder(IWorkflowConfiguration configuration)
        {
            m_configuration = configuration;
        }

        public IWorkflow GetCreateDatabaseWorkflow(bool isEnabled)
        {
            // No caller-supplied subroutine is accepted; a failed lookup throws.
            var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "CreateDatabases", m_configuration.BaseNode.ModuleId, m_configuration);
            response.Result.ThrowIfNotSuccess();
            
            return new CustomPresentationWorkflow(OperationAttributes.CreateDatabases, isEnabled, response.Data, m_configuration, m_blockingRegion);
        }
    }
}
