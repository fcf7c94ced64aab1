/*
 * Toolbar control that binds the given toolbar view model as its DataContext before loading its
 * XAML.
 */
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for ToolBarView.xaml
    /// </summary>
    public partial class ToolBarView : UserControl
    {
        private IToolBarViewModel m_viewModel;

        public ToolBarView(IToolBarViewModel viewModel)
        {
            m_viewModel = viewModel;
            DataContext = m_viewModel;
            InitializeComponent();
        }
    }
}
