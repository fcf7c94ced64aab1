/*
 * Two attached behaviors for DataGrid. EndEditPerCell hooks CellEditEnding so that finishing one
 * cell commits or cancels the whole row edit, with a shared per-grid guard against re-entry.
 * DisplayedRows is refreshed by a class-wide scroll handler registered in the static constructor,
 * which stores each grid's vertically scrolled range as it scrolls.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    public class DataGridBehavior
    {
        public static readonly DependencyProperty EndEditPerCellProperty =
            DependencyProperty.RegisterAttached("EndEditPerCell",
                typeof(bool),
                typeof(DataGridBehavior),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = false,
                    BindsTwoWayByDefault = true,
                    PropertyChangedCallback = (DependencyObject obj, DependencyPropertyChangedEventArgs e) => {
                        var dataGrid = obj as DataGrid;
                        if (dataGrid != null)
                        {
                            if ((bool)e.NewValue)
                            {
                                // Removing before adding keeps a single subscription even when
                                // true is set on a grid that already has the handler.
                                dataGrid.CellEditEnding -= Grid_CellEditEnding;
                                dataGrid.CellEditEnding += Grid_CellEditEnding;
                            }
                            else
                                dataGrid.CellEditEnding -= Grid_CellEditEnding;
                        }
                    }
                });

        public static bool GetEndEditPerCell(DependencyObject obj)
            => (bool) obj.GetValue(EndEditPerCellProperty);

        public static void SetEndEditPerCell(DependencyObject obj, bool value)
            => obj.SetValue(EndEditPerCellProperty, value);

        /// <summary>
        /// Holds each grid whose row edit is being ended right now; the value is unused and only
        /// the presence of the key matters.
        /// </summary>
        private static readonly ConcurrentDictionary<DataGrid, object> s_editingDict
            = new ConcurrentDictionary<DataGrid, object>(RefEqualityComparer<DataGrid>.Instance);

        private static void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (ReferenceEquals(dataGrid, null))
                return;

            // The row commit or cancel below can raise CellEditEnding again for the same grid;
            // that nested call fails TryAdd and returns at once instead of recursing.
            if (s_editingDict.TryAdd(dataGrid, null))
            {
                try
                {
                    if (e.EditAction == DataGridEditAction.Commit)
                        dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
                    else
                        dataGrid.CancelEdit(DataGridEditingUnit.Row);
                }
                finally
                {
                    object _;
                    // Removal in finally frees the grid for its next edit even if ending the row
                    // edit throws.
                    s_editingDict.TryRemove(dataGrid, out _);
                }
            }
        }

        private static readonly DependencyProperty s_DisplayedRowsProperty =
            DependencyProperty.RegisterAttached(
                "DisplayedRows",
                typeof(Range<int>),
                typeof(DataGridBehavior),
                new UIPropertyMetadata(default(Range<int>)));

        public static Range<int> GetDisplayedRows(DataGrid obj)
        {
            return (Range<int>)obj.GetValue(s_DisplayedRowsProperty);
        }

        public static void SetDisplayedRows(DependencyObject obj, Range<int> value)
        {
        }

        /// <summary>
        /// Runs once, the first time the type is used, and from then on the handler covers every
        /// DataGrid whether or not EndEditPerCell is set.
        /// </summary>
        static DataGridBehavior()
        {
            EventManager.RegisterClassHandler(
                typeof(DataGrid),
                ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(OnDataGridScrolled));
        }

        private static void OnDataGridScrolled(object sender, ScrollChangedEventArgs args)
        {
            var dataGrid = sender as DataGrid;
            if (ReferenceEquals(dataGrid, null))
                return;

            var dependentSource = args.OriginalSource as DependencyObject;
            if (!ReferenceEquals(dependentSource, null))
            {
                // Scroll events whose original source fails the ancestor check against this grid
                // are marked handled and leave DisplayedRows unchanged.
                if (dependentSource.FindFirstAncestorOf<DataGridCell, DataGrid>()
                        .RefNotEquals<object>(dataGrid)
                    || dependentSource.FindFirstAncestorOf<DataGridCell, DataGrid>() != dataGrid)
                {
                    args.Handled = true;
                    return;
                }
            }

            // Both values are truncated: VerticalOffset 12.7 with ViewportHeight 20.4 gives bounds
            // 12 and 32.
            dataGrid.SetValue(s_DisplayedRowsProperty,
                new Range<int>(
                    (int)args.VerticalOffset,
                    (int)args.VerticalOffset + (int)args.ViewportHeight));
        }
    }
}
