/*
 * Lets the value cell of a bit parameter row be edited as soon as it gains focus: GotFocus
 * switches the row's parameter value to its edit display form, puts the cell into edit mode and
 * hooks that cell's Unselected event, which switches the value back to its normal display form
 * when the cell loses selection.
 */
namespace LORLEVEX.WpfDriveViews.Components
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Resources;
    using Properties;
    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Interaction logic for StatusEventParameterDatagrid.xaml
    /// </summary>
    public partial class StatusEventParameterDatagrid : UserControl
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusEventParameterDatagrid"/> class.
        /// </summary>     
        public StatusEventParameterDatagrid()
        {
            InitializeComponent();
        }

        private void StatusEventParameterDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only focus landing on a cell itself counts; focus on an element inside a cell has
            // that element as its original source and is ignored.
            if (e.OriginalSource.GetType() == typeof(DataGridCell))
            {
                var currentDataGrid = sender as DataGrid;
                var currentCell = currentDataGrid.CurrentCell;
                
                // The value column is found by comparing its header with the localized resource
                // text, so matching only works while the header shows that same text.
                if (currentCell.Column.Header.Equals(Properties.Resources.StatusEventParameterDatagrid_ValueHeader))
                {
                    var item = currentCell.Item as IParameterStatusEventModel;
                    if (item.IsNotNull() && item.ParameterValue.IsBit)
                    {
                        item.ParameterValue.UseEditDisplayValue();

                        (e.OriginalSource as DataGridCell).IsEditing = true;
                        (e.OriginalSource as DataGridCell).Unselected += StatusEventParameterDatagrid_Unselected;
                    }
                }
            }
        }

        private void StatusEventParameterDatagrid_Unselected(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(DataGridCell))
            {
                var currentCell = e.OriginalSource as DataGridCell;
                var currentCellInfo = new DataGridCellInfo(currentCell);

                // Cell info built from the cell gives its column and row item; leaving the value
                // cell restores the normal display value.
                if (currentCellInfo.Column.Header.Equals(Properties.Resources.StatusEventParameterDatagrid_ValueHeader))
                {
                    (currentCellInfo.Item as IParameterStatusEventModel).ParameterValue.UseDisplayValue(); 
                }
            }
        }
    }
}
