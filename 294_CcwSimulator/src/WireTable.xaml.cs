/*
 * Dialog that shows one wire-table view model in two tabs, one for digital records and one for
 * analog records. OK closes the dialog with DialogResult true and Cancel closes it with false.
 */
using System.Windows;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public partial class WireTable
    {
        public WireTable(IWireTableViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
            InitWireTableDataGrid(viewModel);
        }

        private void InitWireTableDataGrid(IWireTableViewModel viewModel)
        {
            // Both grids share the same view model, so a current-record change raised by it
            // reaches both tabs.
            digitalTab.Content = new WireTableDataGrid(viewModel, AdType.Digital);
            analogTab.Content = new WireTableDataGrid(viewModel, AdType.Analog);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
