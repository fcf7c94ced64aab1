/*
 * Grid of wire-table records for one signal type. The digital type binds DigitalRecords and any
 * other type binds AnalogRecords. The grid and the view model keep the current record in step in
 * both directions.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public partial class WireTableDataGrid
    {
        private readonly IWireTableViewModel viewModel;
        public WireTableDataGrid(IWireTableViewModel viewModel, AdType adType)
        {
            this.viewModel = viewModel;
            this.DataContext = this.viewModel;
            InitializeComponent();
            // The cast to IEnumerable gives both branches of the conditional one common type.
            wireTableDataGrid.ItemsSource = (adType == AdType.Digital) ? viewModel.DigitalRecords : (IEnumerable)viewModel.AnalogRecords;
            viewModel.OnCurrentRecordChanged += OnCurrentRecordChanged;
        }

        private void OnCurrentRecordChanged(object sender, WireTableCurrentRecordChangedEventArgs e)
        {
            // All cells are cleared before selecting, so a null record leaves nothing selected and
            // nothing scrolled into view.
            wireTableDataGrid.UnselectAllCells();
            wireTableDataGrid.SelectedItem = e.CurrentRecordViewModel;
            if (e.CurrentRecordViewModel != null)
            {
                wireTableDataGrid.ScrollIntoView(e.CurrentRecordViewModel);
            }
        }

        private void OnCurrentCellChanged(object sender, System.EventArgs e)
        {
            // The pending edit is committed before the current record moves on.
            wireTableDataGrid.CommitEdit();
            if (wireTableDataGrid.CurrentItem == null)
            {
                return;
            }
            // A click in the column displayed first, or with no column, neither changes the
            // current record nor starts an edit; any other cell sets the record and opens it for
            // editing.
            if (wireTableDataGrid.CurrentCell.Column == null || wireTableDataGrid.CurrentCell.Column.DisplayIndex == 0)
            {
                return;
            }
            viewModel.CurrentRecord = wireTableDataGrid.CurrentItem as IWireTableRecordViewModel;
            wireTableDataGrid.BeginEdit();
        }
    }
}
