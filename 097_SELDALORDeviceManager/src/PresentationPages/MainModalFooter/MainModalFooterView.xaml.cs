/*
 * Footer view of the main modal. It fills the help button with a help drop-down at construction
 * and binds its view model only between Loaded and Unloaded.
 */
using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.WpfDriveViews.Views;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Framework.API.Objects;

namespace SELDALOR.DeviceManager.PresentationPages.MainModalFooter
{
    /// <summary>
    /// Interaction logic for MainModalFooterView.xaml
    /// </summary>
    public partial class MainModalFooterView : UserControl
    {        
        private MainModalFooterViewModel m_viewModel;

        public MainModalFooterView(MainModalFooterViewModel mainModalFooterViewModel, UDCFramework framework)
        {
            InitializeComponent();

            m_viewModel = mainModalFooterViewModel;

            // The drop-down takes its HelpDropDownTool from the view model's repository, so the
            // view model must be given before this line runs.
            HelpButton.Content = new HelpDropDown(m_viewModel.Repository.Get<HelpDropDownTool>(), framework);
            // Left unbound here; This_Loaded sets the view model as DataContext and This_Unloaded
            // clears it again.
            this.DataContext = null;

            Loaded += This_Loaded;
            Unloaded += This_Unloaded;
      
         }

        #region Load and Unload event handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = m_viewModel;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }

        #endregion

        /// <summary>
        /// Moves keyboard focus onto ControlBarGrid when the left mouse button is released over the
        /// grid.
        /// </summary>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlBarGrid.Focus();
        }

    }
}
