/*
 * Shows an RPI connection view model, bound only between Loaded and Unloaded. Validation and focus
 * depend only on the view model's RPI spinner.
 */
using System.Windows;
using System.Windows.Input;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for DefaultRpiConnectionView.xaml
    /// </summary>
    public partial class DefaultRpiConnectionView : ComponentUserControl
    {
        private IRpiConnectionViewModel m_viewModel;
        public DefaultRpiConnectionView(IRpiConnectionViewModel rpiConnectionViewModel)
        {
            InitializeComponent();
            this.Loaded += DefaultRpiConnectionView_Loaded;

            m_viewModel = rpiConnectionViewModel;
            // DataContext stays null until Loaded, and Unloaded clears it again.
            this.DataContext = null;
            this.Unloaded += This_Unloaded;
        }

        private void DefaultRpiConnectionView_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = m_viewModel;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }

        public override bool HasValidationErrors()
        {
            // Only the spinner is checked. If m_viewModel is null, this throws
            // NullReferenceException.
            if (m_viewModel.RpiSpinner.HasValidationErrors())
            {
                return true;
            }
            return false;
        }

        public override void SetFocus()
        {
            // Focus moves only when the spinner has errors.
            if (m_viewModel.RpiSpinner.HasValidationErrors() == true)
            {
                // Asks the RpiSpinner control to move focus in the Next traversal direction.
                var fn = new TraversalRequest(FocusNavigationDirection.Next);
                RpiSpinner.MoveFocus(fn);
            }
        }
    }
}
