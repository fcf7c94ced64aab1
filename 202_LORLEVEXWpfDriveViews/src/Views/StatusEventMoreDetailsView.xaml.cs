namespace LORLEVEX.WpfDriveViews.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.ViewModels;

    /// <summary>
    /// Interaction logic for StatusEventMoreDetailsView.xaml
    /// </summary>
    public partial class StatusEventMoreDetailsView : UserControl
        , IUDCModalDialog
        , IUDCHelp
    {
        /// <summary>
        /// 
        /// </summary>
        private Guid m_frameworkModalEventScope;

        /// <summary>
        /// 
        /// </summary>
        private IStatusEventMoreDetailsEventViewModel m_viewModel;
        
        /// <summary>
        /// 
        /// </summary>
        public UserControl DialogContent
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string DialogTitle
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsImmediateCommitDialog
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ICommand SubmitCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the help topic name of page
        /// </summary>
        public string HelpTopic
        {
            get
            {
                return "DeviceDetails_FaultsAlarms_MoreDetails";
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="statusEventModel"></param>
        /// <param name="frameworkModalEventScope"></param>
        public StatusEventMoreDetailsView(IEventEntryModel statusEventModel, Guid frameworkModalEventScope)
        {
            // Named elements must exist before HelpImage is set up from the event entry's help
            // file and topic.
            InitializeComponent();

            // statusEventModel is dereferenced here without a null check, so a null entry fails at
            // this point.
            this.HelpImage.HelpFilePath = statusEventModel.HelpFilePath;
            this.HelpImage.HelpTopicID = statusEventModel.HelpTopicID;

            // Set scope
            this.m_frameworkModalEventScope = frameworkModalEventScope;
           
            // ViewModel Container
            this.m_viewModel = new StatusEventMoreDetailsEventViewModel(statusEventModel, this.m_frameworkModalEventScope);
           
            // Watch for events and DataContext
            this.DataContext = null;

            // #119875 Service Condition Log Memory Leak
            this.Loaded += this.This_Loaded;
            // Loaded and Unloaded attach and detach the DataContext, so an unloaded dialog holds
            // no binding to its view model.
            this.Unloaded += this.This_Unloaded;

            // Dialog Properties
            this.DialogContent = this;
            // Unlike the date-time dialog, this one sets no SubmitCommand or immediate-commit
            // flag; the title comes from the event's view model.
            this.DialogTitle = this.m_viewModel.DialogTitle;
        }

        /// <summary>
        /// This page Loaded event
        /// -> Subscribe for events
        /// -> Set DataContexts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            #region Set Handlers for children and our own DataContext

            // Set on every load because Unloaded clears it; the view model is created once in the
            // constructor.
            this.DataContext = this.m_viewModel;
            
            #endregion
        }

        /// <summary>
        /// This page Unloaded event
        /// -> Suppress events
        /// -> Block the DataContext
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            #region Unset Handlers for children and our own DataContext

            this.DataContext = null;

            #endregion
        }
    }
}
