using Syncfusion.Windows.Forms.Grid.Grouping;

namespace ZalveLia.Workbench.SyncfusionGridCore.CustomItems.DynamicFilter
{
    /// <summary>
    /// Filters a grid as the user types in its filter bar: the records shown are those whose text in that
    /// column contains what was typed.
    /// </summary>
    public class GridDynamicFilter
    {
        private GridGroupingControl _grid;

        /// <summary>Shows the grid's filter bar and filters on each change of a filter bar cell.</summary>
        public void WireGrid(GridGroupingControl grid)
        {
            if (_grid != null)
            {
                _grid.TableControlCurrentCellChanged -= Grid_TableControlCurrentCellChanged;
            }
            _grid = grid;
            _grid.TopLevelGroupOptions.ShowFilterBar = true;
            _grid.TableControlCurrentCellChanged += Grid_TableControlCurrentCellChanged;
        }

        private void Grid_TableControlCurrentCellChanged(object sender, GridTableControlEventArgs e)
        {
            var cell = e.TableControl.GetNestedCurrentCell();
            var style = e.TableControl.GetTableViewStyleInfo(cell.RowIndex, cell.ColIndex);
            if (style == null || style.TableCellIdentity.TableCellType != GridTableCellType.FilterBarCell)
            {
                return;
            }
            var column = style.TableCellIdentity.Column;
            var editor = cell.Renderer.Control;
            if (column != null && column.AllowFilter && editor != null)
            {
                style.TableCellIdentity.Table.TableDescriptor.RecordFilters.SetFilter(column.MappingName, editor.Text);
            }
        }
    }
}
