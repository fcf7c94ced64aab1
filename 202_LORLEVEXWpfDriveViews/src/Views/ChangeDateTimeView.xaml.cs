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
    /// Interaction logic for ChangeDateTimeView.xaml
    /// </summary>
    public partial class ChangeDateTimeView : UserControl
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
        private IChangeDateTimeViewModel m_viewModel;
        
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
                return "DeviceDetails_DateTime_ChangeDateTime";
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="currentTimeModel"></param>
        /// <param name="frameworkModalEventScope"></param>
        public ChangeDateTimeView(ICurrentTimeModel currentTimeModel, Guid frameworkModalEventScope)
        {
            // Builds the named children from XAML first, so CustomTimeZone exists before the
            // Loaded handler assigns its DataContext.
            InitializeComponent();
            
            // Set scope
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            
            // ViewModel Container
            this.m_viewModel = new ChangeDateTimeViewModel(currentTimeModel, this.m_frameworkModalEventScope);

            // DataContext you be set at Loaded event
            this.DataContext = null;
            
            // #119875 Service Condition Log Memory Leak
            this.Loaded += this.This_Loaded;
            // Unloaded clears the DataContexts that Loaded sets, so the view and its time-zone
            // child drop their bindings while off screen and pick them up again on the next load.
            this.Unloaded += this.This_Unloaded;

            // Dialog Properties
            this.DialogContent = this;

            // The dialog host reads these properties; Submit runs the view model's OK command, and
            // the dialog is marked to commit immediately.
            this.DialogTitle = Properties.Resources.ChangeDateTime_HeaderText;
            this.SubmitCommand = this.m_viewModel.OKButton;
            this.IsImmediateCommitDialog = true;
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

            // Both DataContexts are set on every load because This_Unloaded nulls them; the view
            // model itself is created once in the constructor and reused.
            this.DataContext = this.m_viewModel;
            // The time-zone child binds to its own nested view model rather than inheriting the
            // page's DataContext.
            this.CustomTimeZone.DataContext = this.m_viewModel.CustomTimeZoneVM;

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

            // Clearing the child as well as the page matters, since the child holds an explicit
            // DataContext that would not be released by clearing the parent alone.
            this.DataContext = null;
            this.CustomTimeZone.DataContext = null;

            #endregion
        }
    }
}
