namespace LORLEVEX.WpfViews
{
    using System.Windows.Controls;
    using System;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.Utilities;
    using LORLEVEX.WpfViews.ComponentViews;
    using LORLEVEX.Utilities.WPF;
    using System.Windows;

    /// <summary>
    /// Interaction logic for AdvancedSafetyConnectionView.xaml
    /// </summary>
    public partial class AdvancedSafetyConnectionView : UserControl
    {
        #region Private Members

        private AdvancedSafetyConnectionViewModel m_viewModel;

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the view model
        /// </summary>
        public AdvancedSafetyConnectionViewModel AdvancedViewModel
        {
            get { return m_viewModel; }
        }
        #endregion

        #region ctor / dtor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSafetyConnectionView"/> class.
        /// </summary>
        /// <param name="connection">The Safety connection to show in this view</param>
        /// <param name="frameworkModalEventScope">The modal event scope for the UI</param>
        public AdvancedSafetyConnectionView(ISafetyConnection connection, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            m_viewModel = new AdvancedSafetyConnectionViewModel(connection, frameworkModalEventScope);

            DataContext = m_viewModel;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Both multiplier spinners share this handler, so changing either one recomputes the limit
        /// from the current cached values.
        /// </summary>
        private void ComputeReactionLimit(object sender, EventArgs e)
        {
            m_viewModel.ComputeConnectionReactionLimit();
        }

        #endregion
    }
}
