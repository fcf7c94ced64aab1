/*
 * Page for a device's DeviceLogix data that builds its view model lazily on the first Loaded event
 * and swaps in a launch-tool view on each load. ConfigureUpdates keeps view-model updates on only
 * while the page is loaded and the DLX editor is closed. It runs on load, on unload and whenever
 * IsDlxEditorOpen changes. The view model's EditorOperationEvent starts the editor workflow on the
 * UI dispatcher and shows any error in a message box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.PresentationModels.Models;
using System.Threading.Tasks;
using LORLEVEX.OperationComponents;
using LORLEVEX.Framework.API;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for DeviceLogixView.xaml
    /// </summary>
    public partial class DeviceLogixView : UserControl, IPageTitle, IUDCHelp
    {
        private ModelRepository m_modelRepository;
        private Guid m_frameworkModalEventScope;
        private UDCFramework m_framework;
        /// <summary>
        /// Tracks whether EnableUpdates has been called without a matching DisableUpdates, so
        /// neither is called twice in a row.
        /// </summary>
        private bool m_updatingEnabled;

        public IDeviceLogixViewModel ViewModel { get; set; }

        public string PageTitle
        {
            get { return Properties.Resources.DeviceLogix_PageTitle; }
        }

        public string HelpTopic
        {
            get { return "DeviceDetails_DeviceLogix"; }
        }

        public DeviceLogixView(ModelRepository repository, UDCFramework framework, Guid frameworkModalEventScope)
        {
            InitializeComponent();
            
            m_modelRepository = repository;
            m_framework = framework;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // No DataContext exists until Loaded creates the view model, so bindings stay empty
            // until then.
            DataContext = null;           

            Loaded += DeviceLogixPageLayoutView_Loaded;
            Unloaded += DeviceLogixPageLayoutView_Unloaded;

            m_updatingEnabled = false;
        }

        private void DeviceLogixPageLayoutView_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is created only once and kept across later loads, so its two handlers
            // are subscribed only once.
            if (ViewModel.IsNull())
            {
                ViewModel = new WpfViews.PageLayoutViewModels.DeviceLogixViewModel(m_modelRepository, m_framework, m_frameworkModalEventScope);
                ViewModel.EditorOperationEvent += ShowProgressBar;
                ViewModel.PropertyChanged += ViewModelChangedHandler; 
            }

            var context = new LaunchDlxToolModel(
                ViewModel, 
                m_modelRepository.Get<IDeviceLogixOperation>(), 
                m_framework);
            
            // A new SingleToolView is built on every load around a fresh LaunchDlxToolModel.
            LaunchTool.Content = new SingleToolView(context);

            ConfigureUpdates();
            this.DataContext = ViewModel;
        }

        private void ViewModelChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.IsDlxEditorOpen))
            {
                ConfigureUpdates();
            }
        }

        /// <summary>
        /// Example: loaded, updates off, editor closed gives EnableUpdates. Later IsDlxEditorOpen
        /// turns true, so the first test fails and the second disables. Unloaded with updates
        /// already off does nothing.
        /// </summary>
        private void ConfigureUpdates()
        {
            if (IsLoaded &&
               !m_updatingEnabled &&
               !ViewModel.IsDlxEditorOpen)
            {
                m_updatingEnabled = true;
                ViewModel.EnableUpdates();
            }
            else if (!IsLoaded || ViewModel.IsDlxEditorOpen)
            {
                if (m_updatingEnabled)
                {
                    m_updatingEnabled = false;
                    ViewModel.DisableUpdates();
                }
            }
        }

        private void ShowProgressBar(object sender, EventArgs e)
        {
            // Because the lambda is async, Invoke returns once it reaches its first await, and the
            // rest of the workflow continues on the dispatcher afterwards.
            Dispatcher.Invoke(new System.Action(async () =>
            {
                IDeviceLogixOperation dlxEditorManager = m_modelRepository.Get<IDeviceLogixOperation>();
                dlxEditorManager.SetPresentationFramework(m_framework);
                // The editor workflow is chosen as the current operation before StartWorkflow,
                // which runs whatever CurrentOperation holds.
                dlxEditorManager.CurrentOperation = ((IDeviceLogixOperation)dlxEditorManager).EditorOperationWorkflow;

                var result = await LongTask.AsResult((Task)dlxEditorManager.StartWorkflow(), true);
                if (result.IsError())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result));
                }
            }));
        }

        private void DeviceLogixPageLayoutView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Expects IsLoaded to be false here, so the second branch turns updates off if they
            // were on.
            ConfigureUpdates();
            DataContext = null;
        }
    }
}
