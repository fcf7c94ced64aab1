/*
 * Sorts the IO device list when a column header is clicked, marks the sorted column with an
 * adorner, and selects an item on navigation. Each click drops the previous sort and adorner and
 * then applies one sort on the property named by the header's Tag. The two fields carry the sort
 * state from one click to the next, and on load the list is sorted by the name column.
 */
namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.Wpf.Adorners;

    /// <summary>
    /// Interaction logic for IODeviceUC.xaml.
    /// </summary>
    public partial class IODeviceUC : UserControl, IWbNavigate{
        /// <summary>
        /// Stays null until the first sort, together with _CurSortCol; both are always set together
        /// in SortClick.
        /// </summary>
        private SortAdorner _CurAdorner;
        private GridViewColumnHeader _CurSortCol;

        /// <summary>
        /// Initializes a new instance of the <see cref="IODeviceUC"/> class.
        /// </summary>
        public IODeviceUC() {
            this.InitializeComponent();
        }

        void SortClick(object sender, RoutedEventArgs e) {
            var column = (sender as GridViewColumnHeader);
            var sortBy = column.Tag as string;

            // Removes the old arrow and sort key, so only one column sorts the list at a time.
            if (this._CurSortCol != null) {
                AdornerLayer.GetAdornerLayer(this._CurSortCol).Remove(this._CurAdorner);
                this.ioDevicesListView.Items.SortDescriptions.Clear();
            }

            var newDir = ListSortDirection.Ascending;
            // Clicking the same column while it is ascending gives descending; a descending column
            // or a different column gives ascending. For example, clicking Name three times gives
            // ascending, descending, ascending.
            if (this._CurSortCol == column && this._CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            this._CurSortCol = column;
            this._CurAdorner = new SortAdorner(this._CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(this._CurSortCol).Add(this._CurAdorner);
            this.ioDevicesListView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
        }

        private void ioDevicesListView_Loaded(object sender, RoutedEventArgs e){
            // The Header object of columnName is passed as the sender, so SortClick handles it as
            // if that header had been clicked.
            SortClick(this.columnName.Header, e);
        }

        /// <summary>
        /// Navigates to the object passed as parameter in the <c>IODeviceUC</c>.
        /// </summary>
        /// <param name="parameters">Target objetct for navigation.</param>
        public void NavigateTo(params object[] parameters) {
            // Calls with zero or several parameters leave the selection unchanged.
            if (parameters.Length == 1) {
                this.ioDevicesListView.SelectedItem = parameters[0];
            }
        }
    }
}
