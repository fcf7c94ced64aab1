/*
 * Code-behind for the channel list that lets a user wire variables to I/O channels by keyboard,
 * search popup, double-click or drag-and-drop. Typing in the search box opens a popup list of
 * available variables. Picking one with the mouse, or pressing Return, wires it to the selected
 * channel through WireVariableAndSelectNextChannel, which then moves the selection past the
 * channels the variable covers. The _selectionChangeKeyPressed flag is shared between the key
 * handlers and the list's selection handler, so selection changes made in code by the keys do not
 * wire anything by themselves. Dragging a wired channel onto another moves its variable, but only
 * while the tool is not running. Columns that appear only while running are added or removed
 * whenever the view model reports a change in online status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.IoWiringTool.ViewModel;
using ZalveLia.Workbench.Wpf.Controls;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace ZalveLia.Workbench.IoWiringTool.View
{
    /// <summary>
    /// Interaction logic for ChannelsView.xaml
    /// </summary>
    public partial class ChannelsView
    {
        /// <summary>
        /// Milliseconds after a wiring during which OnPrepareDrag refuses to start a drag; e.g. a
        /// drag attempt 150 ms after wiring is ignored, one at 250 ms proceeds.
        /// </summary>
        private const int MinimumDelayBetweenVarChanges = 200;
        /// <summary>
        /// Set by WireVariableAndSelectNextChannel and read by OnPrepareDrag; until the first
        /// wiring it holds DateTime's default, so the delay check does not block.
        /// </summary>
        private DateTime _timeVariableChanged;
        /// <summary>
        /// Columns that UpdateGridViewColumns inserts while the view model reports IsRunning and
        /// removes otherwise; filled in ChannelsViewLoaded.
        /// </summary>
        private readonly List<GridViewColumn> _columnsToShowWhenRunning = new List<GridViewColumn>();
        /// <summary>
        /// True while the key handlers change the available-variables selection in code, which
        /// tells AvailableVariablesListBoxSelectionChanged not to wire the variable; it is reset
        /// right after each change and again in finally blocks.
        /// </summary>
        private bool _selectionChangeKeyPressed;

        public ChannelsView()
        {
            InitializeComponent();
            // Anchors the popup to the search box so the variable list opens next to it.
            _availableVariablesPopup.PlacementTarget = _searchVariables;
            // Setup waits for Loaded because it needs the view model from the DataContext.
            Loaded += ChannelsViewLoaded;
        }

        private void ChannelsViewLoaded(object sender, RoutedEventArgs e)
        {
            // Without an IIoWiringViewModel the running-only columns are never registered and
            // changes in online status are not followed.
            var viewModel = DataContext as IIoWiringViewModel;
            if (viewModel == null)
            {
                return;
            }

            _columnsToShowWhenRunning.Add(_logicalColumn);
            _columnsToShowWhenRunning.Add(_physicalColumn);
            _columnsToShowWhenRunning.Add(_lockColumn);

            // The status event may arrive off the UI thread, which IoWiringOnlineStatusChanged
            // handles.
            viewModel.OnlineStatusChanged += IoWiringOnlineStatusChanged;

            // Matches the columns to the current running state at once instead of waiting for the
            // first status change.
            UpdateGridViewColumns();
        }

        private void IoWiringOnlineStatusChanged(object sender, EventArgs e)
        {
            // CheckAccess is true on the grid's dispatcher thread, where columns can be changed
            // directly; otherwise the update is queued asynchronously on that dispatcher.
            if (_channelsGridView.CheckAccess())
            {
                UpdateGridViewColumns();
                return;
            }

            _channelsGridView.Dispatcher.BeginInvoke(new Action(UpdateGridViewColumns));
        }

        private void OnPrepareDrag(object sender, DragDropEventArgs e)
        {
            // Time since the last wiring; e.g. wired at 10.000 s and dragged at 10.120 s gives 120
            // ms, below 200, so no drag starts.
            var span = DateTime.Now - _timeVariableChanged;
            if (span.TotalMilliseconds < MinimumDelayBetweenVarChanges)
            {
                return;
            }

            // Only a channel that already holds a variable can be dragged, since the drop moves
            // that variable.
            var channelViewModel = e.ItemData as ChannelViewModel;
            if (channelViewModel == null || channelViewModel.WiredVariable == null)
            {
                return;
            }

            // Only start to drag and drop if one object is selected and if the wired variable is not an array.
            if (_channelListView.SelectedItems.Count != 1 || channelViewModel.WiredVariable.IsAnArray())
            {
                return;
            }

            // Rewiring by drag is disabled while the tool is running.
            var viewModel = DataContext as IIoWiringViewModel;
            if (viewModel == null || viewModel.IsRunning)
            {
                return;
            }

            // The payload is keyed by the ChannelViewModel type, which OnCanDrop and OnDoDrop test
            // with GetDataPresent.
            var dragData = new DataObject(typeof(ChannelViewModel), channelViewModel);
            // DoDragDrop blocks until the drag ends, so it is queued on the dispatcher to start
            // after this handler returns.
            Dispatcher.BeginInvoke(new Action(() => DragDrop.DoDragDrop(sender as DependencyObject, dragData, DragDropEffects.Move)));
        }

        private void OnCanDrop(object sender, DragDropEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ChannelViewModel)))
            {
                return;
            }

            var draggedChannel = (ChannelViewModel)e.Data.GetData(typeof(ChannelViewModel));
            var dropChannel = (ChannelViewModel)e.OverData;
            // Dropping a channel onto itself returns before ItemData is set; any other target
            // channel gets the dragged channel as ItemData.
            if (draggedChannel == dropChannel)
            {
                return;
            }

            e.ItemData = draggedChannel;
        }

        private void OnDoDrop(object sender, DragDropEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ChannelViewModel)))
            {
                return;
            }

            var draggedChannel = (ChannelViewModel)e.Data.GetData(typeof(ChannelViewModel));
            // ItemData is set before the null check, so it holds the dragged channel even when no
            // channel is under the pointer.
            e.ItemData = draggedChannel;

            var dropChannel = (ChannelViewModel)e.OverData;
            if (dropChannel == null)
            {
                return;
            }

            // Captured before UnwireVariable runs so the same variable can still be given to the
            // drop channel afterwards.
            var draggedVariable = draggedChannel.WiredVariable;

            try
            {
                // Unwiring and wiring run inside one command block; the finally closes the block
                // even if WireVariable throws.
                draggedChannel.IoWiringInstance.CommandsManager.BeginBlock();

                if (draggedChannel.WiredVariable != null)
                {
                    draggedChannel.UnwireVariable();
                }

                dropChannel.WireVariable(draggedVariable);
            }
            finally
            {
                draggedChannel.IoWiringInstance.CommandsManager.CloseBlock();
            }

            // Ensure that the dragged item is selected instead of the drop item
            foreach (IChannelViewModel channelViewModel in _channelListView.Items.Cast<IChannelViewModel>())
            {
                // Afterwards only the drop channel, which now carries the moved variable, stays
                // selected.
                channelViewModel.IsSelected = channelViewModel == dropChannel;
            }

        }

        private void SearchVariablesPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any typed character opens the popup of available variables.
            _availableVariablesPopup.IsOpen = true;
        }

        private void SearchVariablesGotFocus(object sender, RoutedEventArgs e)
        {
            // Entering the box clears the list selection, so a Return with no Down press first
            // finds a null SelectedValue and wires nothing. ChannelListViewPreviewKeyDown focuses
            // the box before it selects index 0, so its preselection survives this reset.
            _availableVariablesListBox.SelectedIndex = -1;                
        }

        private void SearchVariablesLostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus closes the popup, and that includes the focus resets done on Escape and
            // Return.
            _availableVariablesPopup.IsOpen = false;
        }

        private void SearchVariablesKeyDown(object sender, KeyEventArgs e)
        {
            var searchBox = sender as SearchBox;
            if (searchBox == null)
            {
                return;
            }

            try
            {
                // Down opens the popup and selects the next variable unless the last one is
                // already selected. With an empty list Count-1 is -1, which equals the unselected
                // index, so nothing moves; from -1 the first press selects index 0.
                if (e.Key == Key.Down && _availableVariablesListBox.SelectedIndex != _availableVariablesListBox.Items.Count - 1)
                {
                    _availableVariablesPopup.IsOpen = true;
                    _selectionChangeKeyPressed = true;
                    _availableVariablesListBox.SelectedIndex += 1;
                    _selectionChangeKeyPressed = false;
                    e.Handled = true;
                }

                // Up stops at the first entry and does not change whether the popup is open.
                if (e.Key == Key.Up && _availableVariablesListBox.SelectedIndex > 0)
                {
                    _selectionChangeKeyPressed = true;
                    _availableVariablesListBox.SelectedIndex -= 1;
                    _selectionChangeKeyPressed = false;
                    e.Handled = true;
                }

                if (e.Key == Key.Escape)
                {
                    // hide the popup on pressing escape
                    _availableVariablesPopup.IsOpen = false;
                    e.Handled = true;

                    // resets the focus 
                    var focusScope = FocusManager.GetFocusScope(searchBox);
                    FocusManager.SetFocusedElement(focusScope, null);

                    // With an empty search text, keyboard focus goes back to the channel list so
                    // navigation can continue there.
                    if (string.IsNullOrEmpty(_searchVariables.Text))
                    {
                        _channelListView.Focus();
                    }
                }

                if (e.Key == Key.Return)
                {
                    _availableVariablesPopup.IsOpen = false;
                    e.Handled = true;

                    // The variable and the channel are read before the list selection is reset,
                    // because the reset changes SelectedValue.
                    var selectedAcfVariable = _availableVariablesListBox.SelectedValue as IAcfVariable;
                    var selectedChannelViewModel = _channelListView.SelectedItem as IChannelViewModel;

                    _selectionChangeKeyPressed = true;
                    // Preselects the first variable for the next search, or none when the list is
                    // empty, and the set flag keeps this from wiring it.
                    _availableVariablesListBox.SelectedIndex = _availableVariablesListBox.Items.Count == 0 ? -1 : 0;
                    _selectionChangeKeyPressed = false;

                    // resets the focus 
                    var focusScope = FocusManager.GetFocusScope(searchBox);
                    FocusManager.SetFocusedElement(focusScope, null);

                    // A null variable or channel makes this call do nothing.
                    WireVariableAndSelectNextChannel(
                        selectedAcfVariable,
                        selectedChannelViewModel);
                }
            }
            finally
            {
                _selectionChangeKeyPressed = false;
            }
        }

        private void SearchVariablesMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the search box toggles the popup.
            _availableVariablesPopup.IsOpen = !_availableVariablesPopup.IsOpen;
            e.Handled = true;
        }

        private void AvailableVariablesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = sender as ListBox;
            if (listBox != null)
            {
                // Scrolling follows every selection change, including the code-driven ones skipped
                // below.
                listBox.ScrollIntoView(listBox.SelectedItem);
            }

            // Do nothing since it is already done by keydown
            if (_selectionChangeKeyPressed)
            {
                return;
            }

            var availableVariableSelected = sender as Selector;
            if (availableVariableSelected == null)
            {
                return;
            }

            // Reached only for selections the key handlers did not make in code, such as a mouse
            // click in the popup list; the chosen variable is wired to the selected channel at
            // once.
            var selectedAcfVariable = availableVariableSelected.SelectedValue as IAcfVariable;
            if (selectedAcfVariable == null)
            {
                return;
            }

            var selectedChannelViewModel = _channelListView.SelectedItem as IChannelViewModel;
            if (selectedChannelViewModel == null)
            {
                return;
            }

            WireVariableAndSelectNextChannel(
                selectedAcfVariable,
                selectedChannelViewModel);
        }

        private void ChannelListViewPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var listView = sender as ListView;
            if (listView == null)
            {
                return;
            }

            // At the last channel Down is swallowed so focus does not leave the list; elsewhere
            // the ListView handles it itself.
            if (e.Key == Key.Down)
            {
                if (listView.SelectedIndex >= listView.Items.Count - 1)
                {
                    e.Handled = true;
                }

                return;
            }

            // Up is likewise swallowed on the first channel, or when nothing is selected (index
            // -1).
            if (e.Key == Key.Up && listView.SelectedIndex <= 0)
            {
                e.Handled = true;
                return;
            }

            // Return with exactly one channel selected starts keyboard wiring by moving to the
            // search box.
            if (e.Key != Key.Return || _channelListView.SelectedItems.Count != 1)
            {
                return;
            }

            // Do nothing if the key event is coming from an editbox
            if (e.OriginalSource is TextBox)
            {
                return;
            }

            var ioWiringViewModel = DataContext as IIoWiringViewModel;
            // There is nothing to offer when the tool is running or no variables are available.
            if (ioWiringViewModel == null || ioWiringViewModel.IsRunning || _availableVariablesListBox.Items.Count == 0)
            {
                return;
            }

            // Focus comes first because SearchVariablesGotFocus clears the list selection; index 0
            // is set only afterwards.
            _searchVariables.Focus();
            if (_availableVariablesListBox.Items.Count > 0)
            {
                try
                {
                    _availableVariablesPopup.IsOpen = true;
                    _selectionChangeKeyPressed = true;
                    // The flag keeps this preselection from wiring the first variable straight
                    // away.
                    _availableVariablesListBox.SelectedIndex = 0;
                }
                finally
                {
                    _selectionChangeKeyPressed = false;
                }
            }

            e.Handled = true;
        }

        private void ChannelMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_channelListView.SelectedItems.Count != 1)
            {
                return;
            }

            var selectedChannel = _channelListView.SelectedItem as ChannelViewModel;
            if (selectedChannel == null)
            {
                return;
            }

            var ioWiringViewModel = selectedChannel.IoWiringInstance;
            if (ioWiringViewModel == null)
            {
                return;
            }

            // Each command runs only if its CanExecute allows it for this channel; both may run,
            // in this order.
            if (ioWiringViewModel.SelectVariableCommand.CanExecute(selectedChannel))
            {
                ioWiringViewModel.SelectVariableCommand.Execute(selectedChannel);
            }

            if (ioWiringViewModel.SetOnlineVariableCommand.CanExecute(selectedChannel))
            {
                ioWiringViewModel.SetOnlineVariableCommand.Execute(selectedChannel);
            }
        }

        private void ChannelListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listView = sender as ListView;
            if (listView == null)
            {
                return;
            }

            // Keeps keyboard focus on the channel list after every selection change, so arrow keys
            // and Return reach ChannelListViewPreviewKeyDown.
            listView.Focus();
            if (listView.SelectedItem != null)
            {
                listView.ScrollIntoView(listView.SelectedItem);
            }
        }

        private void SearchVariablesLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var searchBox = sender as SearchBox;
            if (searchBox == null)
            {
                return;
            }

            var focusScope = FocusManager.GetFocusScope(searchBox);
            // Clears logical focus within the scope whenever keyboard focus leaves the search box.
            FocusManager.SetFocusedElement(focusScope, null);
        }

        private void WireVariableAndSelectNextChannel(
            IAcfVariable variable,
            IChannelViewModel selectedChannel)
        {
            if (variable == null)
            {
                return;
            }

            if (selectedChannel == null)
            {
                return;
            }

            // Taken before wiring; the next channel is counted from this index.
            var originalSelectedChannelIndex = _channelListView.SelectedIndex;

            selectedChannel.WireVariable(variable);
            // Starts the interval in which OnPrepareDrag ignores drags.
            _timeVariableChanged = DateTime.Now;

            int nextChannelIndex;

            if (variable.IsAnArray())
            {
                // The index of the channel after this one depends on whether the inserted variable was an array.  
                // This would signify that means that we need to skip the number of elements in the array.
                nextChannelIndex = originalSelectedChannelIndex + ((IAcfArrayType)variable.DataType).GetNumberOfArrayElements();
            }
            else
            {
                // if it was not an array it is safe to just use the next direct index
                nextChannelIndex = originalSelectedChannelIndex + 1;
            }

            // Example: a 4-element array wired at index 3 gives 7; with 7 channels listed, 7 is
            // past the end, so the selection stays on the wired channel. A scalar at index 3 gives
            // 4.
            if (nextChannelIndex >= _channelListView.Items.Count)
            {
                return;
            }

            // The old channel is deselected and the new one selected through their view models,
            // and then the ListView index is set to match.
            selectedChannel.IsSelected = false;
            selectedChannel = _channelListView.Items[nextChannelIndex] as IChannelViewModel;
            if (selectedChannel != null)
            {
                selectedChannel.IsSelected = true;

                // Moves keyboard focus one step down from the focused element, if there is one.
                var request = new TraversalRequest(FocusNavigationDirection.Down);
                var keyboardFocused = Keyboard.FocusedElement as UIElement;
                if (keyboardFocused != null)
                {
                    keyboardFocused.MoveFocus(request);
                }
            }

            _channelListView.SelectedIndex = nextChannelIndex;
        }

        private void UpdateGridViewColumns()
        {
            var viewModel = DataContext as IIoWiringViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Remove the comment field while changing columns if it is there
            var resetCommentField = false;
            // The comment column is taken out only when it is last, so the running-only columns
            // can be appended before it and it can be put back at the end.
            if (_channelsGridView.Columns.Contains(_commentColumn)
                && ReferenceEquals(_channelsGridView.Columns[_channelsGridView.Columns.Count - 1], _commentColumn))
            {
                _channelsGridView.Columns.Remove(_commentColumn);
                resetCommentField = true;
            }

            // While running, each missing column is added in list order (logical, physical, lock);
            // otherwise each present one is removed. Repeated calls change nothing.
            foreach (var column in _columnsToShowWhenRunning)
            {
                if (viewModel.IsRunning && !_channelsGridView.Columns.Contains(column))
                {
                    _channelsGridView.Columns.Add(column);
                }
                else if (!viewModel.IsRunning && _channelsGridView.Columns.Contains(column))
                {
                    _channelsGridView.Columns.Remove(column);
                }
            }

            // Make sure to add back the comment field if it was removed and put it at the end
            if (resetCommentField)
            {
                _channelsGridView.Columns.Add(_commentColumn);
            }
        }
    }
}
