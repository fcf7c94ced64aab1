/*
 * Offers a button that starts a device upload workflow. The constructor takes the upload workflow
 * from the view model's operation manager, which it casts to IDeviceDefinitionOperations, only
 * when a manager exists. Clicking the button makes that workflow the manager's current operation.
 * ButtonsEnabled reflects whether the workflow can run, and is re-announced each time the view
 * model raises ViewModelChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Framework;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultUploadView
    {
        private readonly IOperationsViewModel m_viewModel;

        /// <summary>
        /// The workflow is captured once, in the constructor. It stays null if there was no
        /// operation manager then.
        /// </summary>
        private IWorkflow m_uploadWorkflow;

        public bool ButtonsEnabled
        {
            get
            {
                // This is false when there is no workflow, so the button stays disabled rather
                // than failing on click.
                return m_uploadWorkflow != null && m_uploadWorkflow.CanRun;
            }
        }

        public DefaultUploadView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            m_viewModel = (IOperationsViewModel) viewModel;

            if (m_viewModel.OperationManager.IsNotNull())
            {
                var definitionOperationManager = (IDeviceDefinitionOperations)m_viewModel.OperationManager;
                m_uploadWorkflow = definitionOperationManager.UploadWorkflow;
            }
            
            DataContext = this;
            InitializeComponent();
            // CanRun can change as the view model changes, so the binding has to be told to
            // re-read it.
            m_viewModel.ViewModelChanged += ViewModelChanged;
        }
        private void ViewModelChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("ButtonsEnabled");
        }
        /// <summary>
        /// Handles the upload workflow cycling.
        /// </summary>
        /// <param name="sender">The object requesting a load.</param>
        public void LaunchUpload(object sender)
        {
            // Without a workflow the call does nothing. With one, assigning CurrentOperation is
            // what starts the upload through the manager.
            if (m_uploadWorkflow != null)
            {
                var definitionOperationManager = (IDeviceDefinitionOperations)m_viewModel.OperationManager;
                m_viewModel.OperationManager.CurrentOperation = m_uploadWorkflow;
            }
        }

        private void UploadButtonClick(object sender, RoutedEventArgs e)
        {
            LaunchUpload(sender);
        }
        /// <summary>
        /// Builds the default upload view.
        /// </summary>
        /// <param name="componentViewModel">The component view model.</param>
        /// <param name="eventScopes">The scope.</param>
        /// <param name="frameworkModalEventScope">Dialog Event Scope.</param>
        /// <returns>The user control componentViewModel.</returns>
        public static UserControl BuildDefaultUploadView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultUploadView(componentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
