/*
 * Builds three workflows for the configuration's base node: launch, editor operation and download.
 * Each one looks up its named composite routine in the default object catalog and throws if the
 * lookup fails. It then wraps the routine in an online workflow with full blocking. None of them
 * accepts a caller-supplied subroutine.
 */
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class DeviceLogixBuilder
    {
        private IWorkflowConfiguration m_configuration;

        public DeviceLogixBuilder(IWorkflowConfiguration configuration)
        {
            m_configuration = configuration;
        }

        public IWorkflow GetDeviceLogixLaunchWorkflow(bool isEnabled)
        {
            var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "DeviceLogixLaunch", m_configuration.BaseNode.ModuleId, m_configuration);
            response.Result.ThrowIfNotSuccess();

            // A new auto-complete presentation builder is made for each workflow, so no two
            // workflows share a builder instance.
            return new OnlineGenericWorkflow(OperationAttributes.DeviceLogixLaunch, isEnabled, response.Data, m_configuration, BlockingType.FullBlock, new AutoCompletePresentationBuilder());
        }

        /// <summary>
        /// Same pattern, using the DeviceLogixEditorOperation routine.
        /// </summary>
        public IWorkflow GetDeviceLogixEditorOperationWorkflow(bool isEnabled)
        {
            var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "DeviceLogixEditorOperation", m_configuration.BaseNode.ModuleId, m_configuration);
            response.Result.ThrowIfNotSuccess();

            return new OnlineGenericWorkflow(OperationAttributes.DeviceLogixEditorOperation, isEnabled, response.Data, m_configuration, BlockingType.FullBlock, new AutoCompletePresentationBuilder());
        }

        /// <summary>
        /// Same pattern, using the DeviceLogixDownload routine.
        /// </summary>
        public IWorkflow GetDeviceLogixDownloadWorkflow(bool isEnabled)
        {
            var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "DeviceLogixDownload", m_configuration.BaseNode.ModuleId, m_configuration);
            response.Result.ThrowIfNotSuccess();

            return new OnlineGenericWorkflow(OperationAttributes.DeviceLogixDownload, isEnabled, response.Data, m_configuration, BlockingType.FullBlock, new AutoCompletePresentationBuilder());
        }
    }
}
