/*
 * Builds the three compare workflows: to default, to device and to file. Each method uses the
 * caller's subroutine when one is given. Otherwise it looks up a composite routine by name in the
 * default object catalog for the configuration's base-node module and throws if that lookup fails.
 * The routine is then wrapped in an auto-complete workflow with full blocking. The methods read
 * only the configuration given to the constructor.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class CompareBuilder
    {
        private INode m_node;
        private IWorkflowConfiguration m_configuration;
        public CompareBuilder(INode node, IWorkflowConfiguration configuration)
        {
            m_node = node;
            m_configuration = configuration;
        }
        
        public IWorkflow GetCompareToDefaultWorkflow( bool isEnabled, IWorkflowSubroutine subroutine )
        {
            // When a subroutine is supplied, the catalog lookup is skipped, so the routine name
            // below matters only when null is passed.
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "CompareToDefault", m_configuration.BaseNode.ModuleId, m_configuration);
                // Throws here, so no workflow is ever built from the data of a failed lookup.
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            return new AutoCompleteGenericWorkflow( OperationAttributes.CompareToDefault, isEnabled, subroutine, m_configuration, BlockingType.FullBlock );
        }
        
        /// <summary>
        /// Same steps as the default comparison, but with the CompareToDevice routine and
        /// attribute.
        /// </summary>
        public IWorkflow GetCompareToDeviceWorkflow( bool isEnabled, IWorkflowSubroutine subroutine )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "CompareToDevice", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            return new AutoCompleteGenericWorkflow( OperationAttributes.CompareToDevice, isEnabled, subroutine, m_configuration, BlockingType.FullBlock );
        }
        
        /// <summary>
        /// Same steps again, with the CompareToFile routine and attribute.
        /// </summary>
        public IWorkflow GetCompareToFileWorkflow( bool isEnabled, IWorkflowSubroutine subroutine )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "CompareToFile", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            return new AutoCompleteGenericWorkflow( OperationAttributes.CompareToFile, isEnabled, subroutine, m_configuration, BlockingType.FullBlock );
        }
    }
}
