namespace LORLEVEX.WpfViews
{
    using System.Windows.Controls;
    using System.Windows.Input;

    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.PresentationModels.ViewModels;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.WpfViews.PageLayoutViewModels;

    /// <summary>
    /// Interaction logic for SafetyConnectionView.xaml
    /// </summary>
    public partial class SafetyConnectionView : UserControl, IValidationState, ISetFocus
    {
        #region Private Members

        IRpiConnectionViewModel m_viewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyConnectionView"/> class.
        /// </summary>
        /// <param name="rpiConnectionViewModel">Safety Connection View model to base the view upon</param>
        public SafetyConnectionView(IRpiConnectionViewModel rpiConnectionViewModel)
        {
            this.InitializeComponent();

            m_viewModel = rpiConnectionViewModel;
            DataContext = m_viewModel;
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance has been loaded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has been loaded; otherwise, <c>false</c>.
        /// </value>
        public bool HasBeenLoaded
        {
            get 
            {
                // Always true, because the view has nothing to load after construction.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has validation errors.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance has errors; otherwise, <c>false</c> meaning no error exist. 
        /// </returns>
        public bool HasValidationErrors()
        {
            // Validation is delegated entirely to the RPI spinner, which is taken to be non-null
            // for these view models.
            if (m_viewModel.RpiSpinner.HasValidationErrors())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The focus handler to request focus for Validation errors.
        /// </summary>
        public void SetFocus()
        {
            // Focus moves only when the spinner has an error; otherwise focus is left where it is.
            if (m_viewModel.RpiSpinner.HasValidationErrors())
            {
                TraversalRequest transReq =
                    new TraversalRequest(FocusNavigationDirection.Next);

                // move the focus into the spinner
                RpiSpinner.MoveFocus(transReq);
                return;
            }
        }
    }
}
