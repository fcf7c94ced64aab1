namespace LORLEVEX.WpfViews
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Input;

    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using WpfViews.PageLayoutViewModels;

    /// <summary>
    /// Interaction logic for AdvancedSafetyView.xaml
    /// </summary>
    public partial class AdvancedSafetyView : UserControl, IUDCModalDialog, IUDCHelp
    {
        #region Private Fields

        private IAdvancedSafetyViewModel m_viewModel;
        private Guid m_frameworkModalEventScope;
        private DefaultConnectionPageLayoutViewModel m_connectionPage;
        private ICollection<object> m_connections;
        private ICollection<IRpiConnectionViewModel> m_connectionViewModels;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the help topic.
        /// </summary>
        /// <value>
        /// The help topic.
        /// </value>
        public string HelpTopic
        {
            get
            {
                return "DeviceDetails_AdvancedSafetyConnection";
            }
        }

        /// <summary>
        /// Gets or sets the dialog content.
        /// </summary>
        /// <value>
        /// The dialog content.
        /// </value>
        public UserControl DialogContent { get; set; }

        /// <summary>
        /// Gets or sets the title of the dialog.
        /// </summary>
        /// <value>
        /// The title of the dialog.
        /// </value>
        public string DialogTitle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a dialog with 
        /// Immediate committ.
        /// </summary>
        /// <value>
        /// true if immediate commit dialog; otherwise, false.
        /// </value>
        public bool IsImmediateCommitDialog
        { get; set; }

        /// <summary>
        /// Gets or sets the submit command.
        /// </summary>
        /// <value>
        /// The submit command.
        /// </value>
        public ICommand SubmitCommand { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSafetyView"/> class.
        /// </summary>
        public AdvancedSafetyView(DefaultConnectionPageLayoutViewModel defaultConnectionPageLayoutViewModel, 
            Guid frameworkModalEventScope,
            ICollection<IRpiConnectionViewModel> connectionViewModels)
        {
            InitializeComponent();

            m_connectionPage = defaultConnectionPageLayoutViewModel;
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_connections = defaultConnectionPageLayoutViewModel.ConnectionViews;

            DialogContent = this;
            DialogTitle = LORLEVEX.WpfViews.Properties.Resources.Safety_ConnReactionLimit;
            SubmitCommand = new RelayCommand(SubmitData);
            IsImmediateCommitDialog = false;

            m_connectionViewModels = connectionViewModels;
            m_viewModel = new AdvancedSafetyViewModel(m_frameworkModalEventScope, connectionViewModels);

            DataContext = m_viewModel;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Validates and commits every advanced safety row, then refreshes the connection views,
        /// marks the page dirty and closes the modal; any failing row stops the whole submit.
        /// </summary>
        private void SubmitData(Object obj)
        {
            // First check for errors in any of the advanced safety connection view if we find an error, we cannot 
            // close the dialog
            var committedAny = false;
            foreach (var connection in m_viewModel.ConnectionsViews)
            {
                // Only the rows built as AdvancedSafetyConnectionView carry cached values, so
                // other controls in the list are skipped.
                if (connection is AdvancedSafetyConnectionView)
                {
                    var advancedSafetyConnection = ((AdvancedSafetyConnectionView)connection).AdvancedViewModel;

                    // Rows before a failing one have already written their values to the
                    // connection, because each row commits as soon as it validates.
                    var submitResult = advancedSafetyConnection.SubmitCachedValues();
                    if (!submitResult.IsSuccess())
                    {
                        BasicMessageHelper.ShowMessageBox(
                                new ImageStringMessage(
                                        LORLEVEX.WpfViews.Properties.Resources.Safety_OutOfRangeHeader,
                                        LORLEVEX.WpfViews.Properties.Resources.Safety_OutOfRangeMessage,
                                        MessageInputButtonData.GetOk())
                                {
                                    Image = System.Drawing.SystemIcons.Error.ToBitmap(),
                                });

                        // Rows committed before this one are reflected in the views and flagged
                        // dirty so they are not lost silently.
                        if (committedAny)
                        {
                            foreach (var connectionViewModel in m_connectionViewModels)
                            {
                                if (connectionViewModel is ISafetyConnectionViewModel)
                                {
                                    ((ISafetyConnectionViewModel)connectionViewModel).UpdateView();
                                }
                            }

                            m_connectionPage.AddDirtyFlag();
                        }

                        // Returning here keeps the dialog open so the user can correct the
                        // out-of-range value; no close event is published.
                        return;
                    }

                    committedAny = true;
                }
            }

            // update the view for the reaction limits and defaults
            foreach (var connection in m_connectionViewModels)
            {
                // Only safety connection view models know how to refresh their reaction limits and
                // defaults after the commit.
                if (connection is ISafetyConnectionViewModel)
                {
                    ((ISafetyConnectionViewModel)connection).UpdateView();
                }
            }

            // Set dirty before we close
            m_connectionPage.AddDirtyFlag();

            // The close event is scoped to this dialog's modal scope so that only the matching
            // modal host reacts to it.
            var eventArgs = new UdcFullBlockingEventArgs(m_frameworkModalEventScope);
            eventArgs.CloseModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(eventArgs);
        }

        #endregion
    }
}
