/*
 * Shows an export button that starts the device definition export workflow. The constructor
 * fetches that workflow from the view model's operation manager, when one exists, and binds the
 * control to itself so the markup can read ButtonsEnabled. A click goes through LaunchExport,
 * which makes the workflow the manager's current operation. Without an operation manager or
 * workflow, ButtonsEnabled is false and clicks do nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultExportView : ComponentUserControl
    {
        #region local variables
        IOperationsViewModel m_viewModel = null;
        IWorkflow m_exportWorkflow = null;
        #endregion local variables

        #region Constructors and Init
        public DefaultExportView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;
            this.m_viewModel = (IOperationsViewModel)viewModel;

            if (m_viewModel.OperationManager.IsNotNull())
            {
                // The cast requires the operation manager to implement
                // IDeviceDefinitionOperations, or it throws InvalidCastException.
                var dataDefOps = (IDeviceDefinitionOperations)m_viewModel.OperationManager;
                this.m_exportWorkflow = dataDefOps.ExportWorkflow;
            }

            // Set before InitializeComponent so bindings created from the markup resolve against
            // this control immediately.
            this.DataContext = this;
            InitializeComponent();

            m_viewModel.ViewModelChanged += ViewModelChanged;
        }
        #endregion Constructors and Init

        #region Methods

        private void ViewModelChanged(object sender, EventArgs e)
        {
        }

        private void LaunchExport(object sender)
        {
            if (m_exportWorkflow != null)
            {
                // Hands the workflow to the operation manager as its current operation; when no
                // workflow was found, the click has no effect.
                m_viewModel.OperationManager.CurrentOperation = m_exportWorkflow;
            }
        }

        /// <summary>
        /// Static method to build the Default Export View.
        /// </summary> 
        /// <param name="componentViewModel">the export component viewModel</param>
        /// <param name="eventScopes">the device component manager</param>
        /// <param name="frameworkModalEventScope">the current framework modal event scope</param>
        /// <returns></returns>
        public static UserControl BuildDefaultExportView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() =>
            {   // we want a new WPF object; supporting Warm Edit requirements...no edit/cancel or two-stage edit
                return new DefaultExportView(componentViewModel, eventScopes, frameworkModalEventScope);
            });
        }

        #endregion

        private void ExportButtonClick(object sender, RoutedEventArgs e)
        {
            LaunchExport(sender);
        }

        public bool ButtonsEnabled
        {
            get
            {
                // True only when a workflow was found and it reports CanRun.
                return (m_exportWorkflow != null && m_exportWorkflow.CanRun);
            }
        }

    }
}
