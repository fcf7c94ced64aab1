/*
 * Offers an import button for an IOperationsViewModel whose operation manager, when present, must
 * be an IDeviceDefinitionOperations; clicking makes that manager's import workflow the current
 * operation. The workflow is fetched once at construction, and ViewModelChanged only announces
 * ButtonsEnabled again, so the button follows the workflow's CanRun.
 */
using System;
using System.Windows;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultImportView : ComponentUserControl
    {
        private IOperationsViewModel m_viewModel;
        private IWorkflow m_importWorkflow;

        public bool ButtonsEnabled
        {
            get
            {
               // The workflow is only set when the view model has an operation manager; without
               // one the button stays disabled.
               return m_importWorkflow != null && m_importWorkflow.CanRun;
            }
        }

        public DefaultImportView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            m_viewModel = (IOperationsViewModel)viewModel;

            if (m_viewModel.OperationManager.IsNotNull())
            {
                // The cast throws InvalidCastException if the operation manager does not implement
                // IDeviceDefinitionOperations.
                var deviceOps = (IDeviceDefinitionOperations)m_viewModel.OperationManager;
                m_importWorkflow = deviceOps.ImportWorkflow;                   
            }

            // DataContext is set before InitializeComponent, so the XAML bindings find this view
            // as their source as soon as they are created.
            DataContext = this;
            InitializeComponent();

            m_viewModel.ViewModelChanged += ViewModelChanged;
        }

        private void ViewModelChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("ButtonsEnabled");
        }
        /// <summary>
        /// Hands the workflow to the operation manager as its current operation; with no workflow a
        /// click does nothing.
        /// </summary>
        private void LaunchImport(object sender)
        {
            if (m_importWorkflow != null)
            {
                m_viewModel.OperationManager.CurrentOperation = m_importWorkflow;
            }
        }

        private void ImportButtonClick(object sender, RoutedEventArgs e)
        {
            LaunchImport(sender);
        }

        public static System.Windows.Controls.UserControl BuildDefaultImportView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultImportView(componentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
