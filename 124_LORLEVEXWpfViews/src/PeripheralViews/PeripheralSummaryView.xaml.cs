using System.Windows.Controls;
using LORLEVEX.WpfViews.PeripheralViewModels;

namespace LORLEVEX.WpfViews.PeripheralViews
{
    /// <summary>
    /// The dashboard's list of the device's peripherals, with a button that opens the peripherals
    /// page of the device definition.
    /// </summary>
    public partial class PeripheralSummaryView : UserControl
    {
        public PeripheralSummaryView(PeripheralSummaryViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
