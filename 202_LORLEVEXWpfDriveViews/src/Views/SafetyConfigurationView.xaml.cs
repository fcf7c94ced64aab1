namespace LORLEVEX.WpfDriveViews.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;

    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.ViewModels;
    using LORLEVEX.WpfViews.WpfUtilities;

    /// <summary>
    /// This is a WPF control for the safety configuration page
    /// </summary>
    public partial class SafetyConfigurationView : UserControl, IPageTitle, IClipboardMonitor, IUDCHelp
    {

        /// <summary>
        /// Declare modelRepository for use in page
        /// </summary>
        private ModelRepository m_modelRepository;

        /// <summary>
        /// Declare ViewModel for use in page
        /// </summary>
        private SafetyConfigurationViewModel m_viewModel;
        private Guid m_frameworkModalEventScope;

        /// <summary>
        /// 
        /// </summary>
        public string PageTitle => Properties.Resources.SafetyConfig_Configuration;

        /// <summary>
        /// 
        /// </summary>
        public string HelpTopic => "DeviceDetails_SafetyConfig";
        
        /// <summary>
        /// This is the constructor for the safety configuration part page
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="frameworkModalEventScope"></param>
        public SafetyConfigurationView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            // InitializeComponent is deferred to the Loaded handler, so named elements such as
            // ClipboardHost and PasteButton are not available until the first load.
            this.m_modelRepository = repository;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            
            // Load Safety Configuration Events
            this.Loaded += this.SafetyConfigurationView_Loaded;
        }

        /// <summary>
        /// This is the WPF form loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SafetyConfigurationView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.m_viewModel == null)
            {
                this.m_viewModel = new SafetyConfigurationViewModel(this.m_modelRepository, this.m_frameworkModalEventScope);
            }
            DataContext = this.m_viewModel;
            // Runs on every Loaded event, not just once; the view model, however, is created only
            // on the first load.
            InitializeComponent();

            // Hosts a Windows Forms control through WindowsFormsIntegration; this control is given
            // the page so it can call CheckClipboard.
            ClipboardHost.Child = new ClipboardForm(this);
            // Re-raised after binding so that both ownership-reset properties are read against the
            // newly set DataContext.
            this.m_viewModel.RaisePropertyChanged("IsResetOwnershipWarningVisible");
            this.m_viewModel.RaisePropertyChanged("IsResetOwnershipEnabled");
        }

        /// <summary>
        /// Reference #57691
        /// </summary>
        public void CheckClipboard()
        {
            // The Paste button is updated only while signatures are enabled; otherwise its enabled
            // state is left untouched.
            if (this.m_viewModel.IsSignatureEnabled)
            {
                PasteButton.IsEnabled = this.m_viewModel.IsClipboardDataValid();
            }
        }
    }
}
