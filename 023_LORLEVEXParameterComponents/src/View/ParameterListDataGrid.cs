/*
 * Extends the WPF DataGrid for parameter lists so that rows act as groups of cells, typing starts
 * an edit, and column sorting follows a custom priority order. Each loaded row gets selection,
 * double-click and mouse-enter handlers. Selecting a row selects and focuses its cells, and
 * hovering shows a read-only reason as a tooltip. Double-clicking a read-only cell runs the row
 * item's parameter properties command. Clicking a sortable column sorts by it first and then by
 * every other sortable column, and the primary sort is stored so it can be reapplied on load or
 * when ItemsSource changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.View
{
    /// <summary>
    /// Scroll offsets are recorded through ScrollOffsets and restored whenever a scroll event
    /// reports no movement.
    /// </summary>
    public class ParameterListDataGrid : DataGrid, IDisposable
    {
        #region Fields

        /// <summary>
        /// True between a PreviewKeyDown of an arrow or Tab key and the next PreviewKeyUp. While it
        /// is set, OnCanExecuteBeginEdit refuses to start an edit.
        /// </summary>
        private bool m_arrowKeyOrTabKeySelected;

        #endregion

        #region Constructors

        public ParameterListDataGrid()
        {
            // Uses AddHandler because ScrollChanged is raised by the ScrollViewer inside the
            // template and bubbles up to the grid.
            AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParameterListDataGrid_ScrollChanged));
            Sorting += new DataGridSortingEventHandler(ParameterListDataGrid_Sorting);
            // On load, SortColumns reapplies the stored primary sort, or shows default ascending
            // arrows on the first two columns when nothing is stored.
            Loaded += SortColumns;

            // When the grid is handed a new context, TurnVisibleParametersToNone is called on the
            // previous ParameterListViewModel, if the old context was one.
            DataContextChanged += ParameterListDataGrid_DataContextChanged;
        }

        private void ParameterListDataGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as ParameterListViewModel)?.TurnVisibleParametersToNone();
        }

        private void SortColumns(object sender, RoutedEventArgs e)
        {
            SortColumns();
        }

        #endregion

        #region Overridden methods

        /// <summary>
        ///     Sets the row tooltip to display read only parameter warnings
        ///     Sets the focus to the first cell to get cell behavior when clicking on the row
        ///     Adds a mouse double-click event to initiate progress properties dialog
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoadingRow(DataGridRowEventArgs e)
        {
            base.OnLoadingRow(e);

            // These handlers are attached to each generated row. OnUnloadingRow detaches the
            // Selected and MouseDoubleClick handlers.
            e.Row.Selected += Row_Selected;
            e.Row.MouseDoubleClick += Row_DoubleClick;
            // MouseEnter is attached here but is not detached in OnUnloadingRow.
            e.Row.MouseEnter += Row_MouseEnter;
        }

        private void Row_MouseEnter(object sender, MouseEventArgs e) {
            var datagridRow = sender as DataGridRow;
            if (datagridRow.IsNull()) {
                return;
            }

            // Check both parameter display types
            DpiParameterDataDisplay dpiParameter = datagridRow.DataContext as DpiParameterDataDisplay;
            // Row items can be either display type, so both casts are tried. At most one of them
            // is non-null.
            DsiParameterDataDisplay dsiParameter = datagridRow.DataContext as DsiParameterDataDisplay;

            if (dpiParameter.IsNull() && dsiParameter.IsNull()) {
                datagridRow.ToolTip = null;
                return;
            }

            // When the item is a DpiParameterDataDisplay, its reason is used; otherwise the
            // DsiParameterDataDisplay reason is used. A null reason clears the tooltip, so a row
            // that is not read-only shows nothing.
            string parameterIsReadOnlyReason = dpiParameter.IsNotNull() ? dpiParameter.ParameterIsReadOnlyReason : dsiParameter.ParameterIsReadOnlyReason;

            if (parameterIsReadOnlyReason.IsNull()) {
                datagridRow.ToolTip = null;
                return;
            }

            datagridRow.ToolTip = parameterIsReadOnlyReason;
        }

        private void Row_Selected(object sender, RoutedEventArgs e)
        {
            var row = sender as DataGridRow;
            if (row.IsNotNull())
            {
                // Returns null when the row's cells presenter cannot be found even after the
                // template is applied. Individual entries may also be null if a cell container was
                // not generated.
                var cells = GetCellsForRow(row);

                if (cells.IsNotNull())
                {
                    // Replaces the whole selection with this row's cells and moves keyboard focus
                    // to the first cell, so the row behaves like a range of cells. The Contains
                    // check prevents duplicate entries.
                    SelectedCells.Clear();
                    Keyboard.Focus(cells.First());
                    foreach (var cell in cells)
                    {
                        if (cell.IsNotNull())
                        {
                            var dataGridCellInfo = new DataGridCellInfo(cell);
                            if (!SelectedCells.Contains(dataGridCellInfo))
                            {
                                SelectedCells.Add(dataGridCellInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the DataGridCellsPresenter below the row with a depth-first search, then collects
        /// one cell container per presenter item, in column order.
        /// </summary>
        private IEnumerable<DataGridCell> GetCellsForRow(DataGridRow row)
        {
            if (row != null)
            {
                var cells = new List<DataGridCell>();
                var presenter = GetVisualChild<DataGridCellsPresenter>(row);

                // try to get the presenter again if the cells haven't loaded yet
                if (presenter == null)
                {
                    // Forces the row template to build so the presenter exists before the search
                    // is retried.
                    row.ApplyTemplate();
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }

                // A row whose cells are not in the visual tree yet has no cells to return.
                if (presenter == null)
                {
                    return null;
                }
                var itemCount = presenter.Items.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    // ContainerFromIndex returns null for an item that has no generated container,
                    // and that null is added to the list as is.
                    var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                    cells.Add(cell);
                }

                return cells;
            }

            return null;
        }

        protected override void OnUnloadingRow(DataGridRowEventArgs e)
        {
            // Detaches the handlers attached in OnLoadingRow before the row is unloaded or
            // recycled.
            e.Row.Selected -= Row_Selected;
            e.Row.MouseDoubleClick -= Row_DoubleClick;

            base.OnUnloadingRow(e);
        }

        private void ParameterListDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // A real scroll, with a non-zero change on either axis, records the new offsets. A
            // ScrollChanged event with zero change comes from an extent or viewport change, and in
            // that case the recorded offsets are pushed back to the ScrollViewer.
            if (e.HorizontalChange != 0 || e.VerticalChange != 0)
            {
                ScrollOffsets.SetHorizontalOffset(this, e.HorizontalOffset);
                ScrollOffsets.SetVerticalOffset(this, e.VerticalOffset);
            }
            else
            {
                // get scrollviewer from the template creation
                var scrollViewer = GetVisualChild<ScrollViewer>(this);
                // The ScrollViewer is null if the template has not produced one yet. In that case
                // nothing is restored.
                if (scrollViewer != null)
                {
                    var verticalOffset = ScrollOffsets.GetVerticalOffset(this);
                    var horizontalOffset = ScrollOffsets.GetHorizontalOffset(this);

                    scrollViewer.ScrollToVerticalOffset(verticalOffset);
                    scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
                }
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant assignable to T.
        /// Children are checked in index order, and each child's subtree is searched before its
        /// next sibling. Returns null when no match exists.
        /// </summary>
        private static T GetVisualChild<T>(DependencyObject parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                // This node is not a T, so its subtree is searched before moving on to the next
                // sibling.
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }

        #region Shadow DockPanel Margin Removal

        /// <summary>
        /// Reads the optional ShrinkMargins setting once per process from the current user's
        /// registry hive. The setting stays false when the key or value is absent.
        /// </summary>
        static ParameterListDataGrid()
        {
            try
            {
                var shrinkMargins = false;
                using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Fenlevio Automation\UDC", false))
                {
                    if (key.IsNotNull())
                    {
                        var isEnabled = key.GetValue("ShrinkMargins");
                        if (isEnabled.IsNotNull())
                        {
                            // The value must be a DWORD. A string value makes the int cast throw,
                            // the catch below swallows it, and ShrinkMargins keeps its default of
                            // false.
                            shrinkMargins = (int)isEnabled == 1 ? true : false; // 1 is enabled
                        }
                    }
                }
                ShrinkMargins = shrinkMargins;
            }
            catch
            {
                // The registry setting is optional.
            }
        }

        /// <summary>
        /// Set only by the static constructor. It is true only when the registry value equals 1.
        /// </summary>
        public static bool ShrinkMargins { get; private set; }

        #endregion

        #region Keyboard editing

        /// <summary>
        /// Allows a contiguous list of datagrid cells to be entered by simply typing after a single click is made on a cell.
        /// The initial keypress becomes the first character in the cell edit textbox.
        /// This works for textboxes, combo box items and checkboxes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e) {
            base.OnPreviewTextInput(e);

            var dataGridCell = e.OriginalSource as DataGridCell;
            // Typing is ignored for a null source, a cell already in edit mode, or a disabled
            // cell. The text then flows to whatever has focus.
            if (dataGridCell.IsNull() || dataGridCell.IsEditing == true || (dataGridCell.IsEnabled == false))
            {
                return; // only operate on normal unedited cells 
            }
            // Ignore the input if the cell is readonly
            if (((LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces.IParameterData)dataGridCell.DataContext).Value.IsReadOnly == true) {
                // The cell's DataContext is the row item, cast to IParameterData. Marking the
                // event handled swallows the keystroke for a read-only value, so no edit starts.
                e.Handled = true;
            }
            else if (!IsEscapeKey(e))
            {
                // Passing the text event to BeginEdit lets the column's editing element receive
                // the typed character as its first input.
                BeginEdit(e);
            }
        }

        /// <summary>
        /// Checks only the first character of the composed text. A blank or whitespace-only text is
        /// not treated as Escape.
        /// </summary>
        private static bool IsEscapeKey(TextCompositionEventArgs e) {
            if (e.Text.HasNonWhiteSpace()) {
                var keyPressed = e.Text.ToCharArray().First();
                if (keyPressed == 27) { // ASCII 27 is escape key
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Highlighting and Selection of DataGridCells

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            var src = e.OriginalSource as DependencyObject;
            if (src != null)
            {
                // don't select cell if an image is clicked
                if (src is Image) {
                    // Leaves clicks on images to the image itself, without changing CurrentCell or
                    // the selection.
                    return;
                }
                // determine originating control: check if the control is a cell or if the control is descendant of cell
                var dataGridCell = SelectedDataGridCell(src);
                if (dataGridCell.IsNotNull() && !dataGridCell.IsEditing && dataGridCell.IsEnabled)
                {

                    // Makes the clicked, non-editing, enabled cell current and adds it to the
                    // selection.
                    CurrentCell =new DataGridCellInfo(dataGridCell);

                    if (!SelectedCells.Contains(CurrentCell))
                    {
                        SelectedCells.Add(CurrentCell);
                    }

                    // Reads the cell just clicked to decide whether to begin editing.
                    DataGridCellInfo currentParameterCell = CurrentCell;
                    // An edit starts on a single click only when the column defines a CellStyle.
                    // Columns without one keep the default DataGrid behavior.
                    if (currentParameterCell.Column?.CellStyle != null)
                    {
                        BeginEdit();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cell itself, or the nearest DataGridCell ancestor when the source is an
        /// element inside a cell. Returns null if there is neither.
        /// </summary>
        private DataGridCell SelectedDataGridCell(DependencyObject src)
        {
            var dataGridCell = src as DataGridCell;
            if (dataGridCell.IsNull()) {
                dataGridCell = src.FindAncestor<DataGridCell>();
            }

            return dataGridCell;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // When focus arrives from another element, the previous selection is cleared first, so
            // only the newly focused cell ends up selected.
            RemoveSelectedCells(e);
            var src = e.OriginalSource as DependencyObject;
            var dataGridCell = SelectedDataGridCell(src);

            if (dataGridCell.IsNotNull())
            {
                var dataGridCellInfo = new DataGridCellInfo(dataGridCell);
                if (!SelectedCells.Contains(dataGridCellInfo))
                {
                    SelectedCells.Add(dataGridCellInfo);
                }
            }
        }

        private void RemoveSelectedCells(KeyboardFocusChangedEventArgs e)
        {
            // Nothing is cleared when focus had no previous owner.
            if (SelectedCells.IsNullOrEmpty() == false && e.OldFocus != null)
            {
                // The cells are copied first because removing items from SelectedCells while
                // enumerating it would invalidate the enumeration.
                var selectedCellsRemoveTemporaryList = new List<DataGridCellInfo>();

                foreach (var oldCell in SelectedCells)
                {
                    selectedCellsRemoveTemporaryList.Add(oldCell);
                }

                foreach (var cell in selectedCellsRemoveTemporaryList)
                {
                    SelectedCells.Remove(cell);
                }
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            // If the user is trying to hit the cancel button, don't blow up current edits
            if (e.NewFocus != null)
            {
                var tbrItem = e.NewFocus as DependencyObject;
                // Moving focus to another element inside the grid never cancels the edit.
                if (this.IsDescendant(tbrItem))
                    return;

                var treeViewItem = tbrItem.FindAncestor<TreeViewItem>();
                var button = tbrItem as Button;

                // Focus moving to any TreeViewItem, or to a button whose content text matches the
                // localized Close or Cancel string, cancels the pending value edit of the current
                // row item.
                if (CancelParameterWrite(treeViewItem, button))
                {
                    if (CurrentCell.Item is LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces.IParameterData)
                    {
                        ((LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces.IParameterData)CurrentCell.Item).Value.CancelEdit();
                    }

                }
            }
        }

        private static bool CancelParameterWrite(TreeViewItem treeViewItem, Button button)
        {
            // A TreeViewItem ancestor alone is enough to cancel. A button counts only when
            // CancelRequested confirms its caption.
            return treeViewItem.IsNotNull() || (button.IsNotNull() && CancelRequested(button));
        }

        private static bool CancelRequested(Button button)
        {
            // Matches on the button's content string, so a button with non-text content, or a
            // differently worded caption, does not cancel.
            return button?.Content?.ToString() == Properties.Resources.Button_Close || button?.Content?.ToString() == Properties.Resources.Button_Cancel;
        }

        //Overriding method to keep focus rectangle while selecting cell with arrow keys
        protected override void OnCanExecuteBeginEdit(CanExecuteRoutedEventArgs e)
        {
            // Leaving the event unanswered keeps CanExecute false, so BeginEdit cannot run while
            // an arrow or Tab key is held down.
            if (m_arrowKeyOrTabKeySelected == false)
            {
                base.OnCanExecuteBeginEdit(e);
            }
        }

        //Overriding methods to keep focus rectangle while selecting cell with arrow keys PART 1
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Only the four arrow keys and Tab set the flag. Other keys leave it unchanged.
            if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right ||
            e.Key == Key.Tab)
            {
                m_arrowKeyOrTabKeySelected = true;
            }
        }

        //Overriding methods to keep focus rectangle while selecting cell with arrow keys PART 2
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Any key release clears the flag, including keys other than arrows and Tab.
            m_arrowKeyOrTabKeySelected = false;
            base.OnPreviewKeyUp(e);
        }
        #endregion

        #endregion

        #region columnSorting

        /// <summary>
        /// Holds at most one entry, the primary sort of the last column the user clicked.
        /// SortColumns reuses it when the grid reloads or gets a new ItemsSource.
        /// </summary>
        private SortDescriptionCollection m_sortDescriptions = new SortDescriptionCollection();

        private void ParameterListDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Before the first user sort, the default arrows that ResetDefaultColumnSorting set on
            // the first two columns are cleared.
            if (m_sortDescriptions.Count == 0)
            {
                ClearColumnSorting();
            }

            var theSelectedColumn = e.Column;
            // Built-in sorting is always suppressed. When the column is not sortable or Shift is
            // held, the click therefore changes nothing.
            e.Handled = true;

            // Ignore custom sorting if the column can't be sorted or the shift key is down
            if (theSelectedColumn.CanUserSort && !ShiftKeyPressedDown())
            {
                CreatePrioritySort(theSelectedColumn, (System.Windows.Controls.DataGrid)sender);
            }
        }

        private void CreatePrioritySort(DataGridColumn theSelectedColumn, System.Windows.Controls.DataGrid dataGrid)
        {
            // Ascending becomes Descending, and Descending or null becomes Ascending. For example,
            // a first click on an unsorted column gives Ascending and a second click gives
            // Descending.
            var direction = ToggleColumnSortDirection(theSelectedColumn);
            // Sorting acts on the default collection view of the items. It is skipped when that
            // view is null or cannot sort.
            var collView = System.Windows.Data.CollectionViewSource.GetDefaultView(dataGrid.ItemsSource);

            if (collView != null && collView.CanSort)
            {
                var propertyName = theSelectedColumn.SortMemberPath;
                // The view's previous sort is discarded, so the new order is rebuilt from scratch.
                collView.SortDescriptions.Clear();

                // Append each column after the previously selected columns in the UI
                collView.SortDescriptions.Add(new SortDescription(propertyName, direction));
                // Only the clicked column's description is remembered for later reapplication.
                m_sortDescriptions.Clear();
                m_sortDescriptions.Add(new SortDescription(propertyName, direction));
                foreach (var column in dataGrid.Columns)
                {
                    if (column.CanUserSort && column.SortMemberPath != propertyName)
                    {
                        // The other sortable columns are added as tie-breakers in column order,
                        // all with the clicked column's direction. For example, a Descending click
                        // on column B with sortable columns A, B and C sorts by B, then A, then C,
                        // all descending.
                        collView.SortDescriptions.Add(new SortDescription(column.SortMemberPath, direction));
                    }
                }

            }
        }

        private bool ShiftKeyPressedDown()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        private ListSortDirection ToggleColumnSortDirection(DataGridColumn selectedColumn)
        {
            ListSortDirection direction;

            // Toggle sort direction
            direction = selectedColumn.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            // The new direction is stored on the column so its header shows the matching arrow.
            selectedColumn.SortDirection = direction;

            return direction;
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Sorting is reapplied only once columns exist, since the sort matches against column
            // SortMemberPath values.
            if (Columns.Count > 0)
            {
                SortColumns();
            }
        }

        /// <summary>
        /// Uses the stored primary sort when there is one. Otherwise only the default header arrows
        /// are shown, and the view itself is not sorted.
        /// </summary>
        private void SortColumns()
        {
            if (m_sortDescriptions.Count > 0)
            {
                AddExistingSorting();
            }
            else
            {
                ResetDefaultColumnSorting();
            }
        }

        /// <summary>
        /// Adds the stored description to the new view and restores the direction arrow on every
        /// column whose SortMemberPath matches it. The tie-breaker columns from CreatePrioritySort
        /// are not restored.
        /// </summary>
        private void AddExistingSorting()
        {
            var collView = System.Windows.Data.CollectionViewSource.GetDefaultView(ItemsSource);
            if (collView == null)
            {
                return;
            }
            foreach (var column in Columns)
            {
                if (column.SortMemberPath == m_sortDescriptions.First().PropertyName)
                {
                    collView.SortDescriptions.Add(m_sortDescriptions.First());
                    column.SortDirection = m_sortDescriptions.First().Direction;
                }
            }
        }

        /// <summary>
        /// Sets ascending arrows on the first two columns as the initial display. It indexes
        /// Columns[1] whenever any column exists.
        /// </summary>
        private void ResetDefaultColumnSorting()
        {
            if (Columns.Count > 0)
            {
                Columns[0].SortDirection = ListSortDirection.Ascending;
                Columns[1].SortDirection = ListSortDirection.Ascending;
            }
        }

        /// <summary>
        /// Removes the arrows from the first two columns. It is called from the Sorting handler
        /// while no user sort is stored.
        /// </summary>
        private void ClearColumnSorting()
        {
            if (Columns.Count > 0)
            {
                Columns[0].SortDirection = null;
                Columns[1].SortDirection = null;
            }
        }

        #endregion

        #region Dispose

        public void Dispose() {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // Detaches the Sorting and Loaded handlers added in the constructor. The scroll
                // and DataContextChanged handlers stay attached.
                Sorting -= ParameterListDataGrid_Sorting;
                Loaded -= SortColumns;
            }
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Opens the properties dialog for the double-clicked row when the clicked cell is
        /// read-only or its read-only state cannot be found.
        /// </summary>
        private void Row_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Launch the ParameterProperties dialog if the item is readonly

            var clickedDataGridRow = sender as DataGridRow;

            var src = e.OriginalSource as DependencyObject;
            var dataGridCell = SelectedDataGridCell(src);

            // Reads IsReadOnly from the ParameterCell behind the clicked cell's content. It yields
            // null when there is no cell, no FrameworkElement content, or a different DataContext
            // type.
            bool? isReadOnly = (((dataGridCell?.Content as FrameworkElement)?.DataContext) as DeviceObjects.Parameter.ParameterCell)?.IsReadOnly;

            // A null state is treated like read-only, so a double-click outside a recognizable
            // cell still opens the dialog.
            if (isReadOnly == true || isReadOnly == null)
            {
                //Can't edit the row, open the parameter properties dialog instead.
                if (clickedDataGridRow.Item is DeviceObjects.Parameter.DsiParameterDataDisplay)
                {
                    DeviceObjects.Parameter.DsiParameterDataDisplay dsiParameterDataDisplay = clickedDataGridRow.Item as DeviceObjects.Parameter.DsiParameterDataDisplay;

                    var parameterPropertiesLaunchVM = dsiParameterDataDisplay.ParameterPropertiesVM;
                    // Runs the launch command with this grid as the command parameter. Only
                    // DsiParameterDataDisplay and DpiParameterDataDisplay rows are handled, and
                    // other item types are ignored.
                    parameterPropertiesLaunchVM.ParameterPropertiesLaunchCommand.Execute(this);
                }
                else if (clickedDataGridRow.Item is DeviceObjects.Parameter.DpiParameterDataDisplay)
                {
                    DeviceObjects.Parameter.DpiParameterDataDisplay dpiParameterDataDisplay = clickedDataGridRow.Item as DeviceObjects.Parameter.DpiParameterDataDisplay;

                    var parameterPropertiesLaunchVM = dpiParameterDataDisplay.ParameterPropertiesVM;
                    parameterPropertiesLaunchVM.ParameterPropertiesLaunchCommand.Execute(this);
                }
            }
        }

        #endregion
    }
}
