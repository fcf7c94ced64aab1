/*
 * Shows a tree of ITreeListViewItem models under grid columns. A header click switches the view
 * between the nested tree and a flat, sorted list of every node. The control also keeps its own
 * multi-selection list beside the TreeView's single selection. Init captures the bound
 * ICollectionView's source and a flattened enumeration of all nodes. The header click handler,
 * SortColumn, GetNextSort and InternalSort then swap ItemsSource between the source's default view
 * and a sorted view over the flattened nodes, collapsing nodes when leaving tree mode and
 * re-expanding them on return. Mouse, keyboard and selection-change overrides route to single,
 * Ctrl and Shift helpers, which set IsSelected on the models and mirror it in _selectedItems,
 * using LastSelectedItem as the Shift anchor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using ZalveLia.Workbench.Wpf.Adorners;

namespace ZalveLia.Workbench.Wpf.Controls
{
	//
	// Summary:
	//     A TreeView with columns, similar to a ListView
	public class TreeListView : TreeView
	{
		//
		// Summary:
		//     The name of the ColumnsProperty.
		public static readonly DependencyProperty ColumnsProperty;

		//
		// Summary:
		//     The name of the AllowsColumnReorderProperty.
		public static readonly DependencyProperty AllowsColumnReorderProperty;

		//
		// Summary:
		//     The name of the CanSortProperty.
		public static readonly DependencyProperty CanSortProperty;

		//
		// Summary:
		//     The name of the HierarchicalColumnProperty.
		public static readonly DependencyProperty HierarchicalColumnProperty;

		//
		// Summary:
		//     The name of the SortPrioritiesPropertyKey.
		private static readonly DependencyPropertyKey SortPrioritiesPropertyKey;

		//
		// Summary:
		//     The name of the SortPrioritiesProperty.
		public static readonly DependencyProperty SortPrioritiesProperty;

		//
		// Summary:
		//     The name of the AllowMultipleSelectionProperty.
		public static readonly DependencyProperty AllowMultipleSelectionProperty;

		//
		// Summary:
		//     The name of the LastSelectedItemProperty.
		public static readonly DependencyProperty LastSelectedItemProperty;

		//
		// Summary:
		//     The readonly IsSelectionChangeActive property.
		private static readonly PropertyInfo IsSelectionChangeActiveProperty;

		/// <summary>
		/// Nodes that were expanded when the view left tree mode. BackupExpandedItems fills this
		/// list, and HierarchicalSort uses it to re-expand the same instances and then empties it.
		/// </summary>
		private readonly IList<ITreeListViewItem> _expandedItems;

		/// <summary>
		/// Models this control counts as selected, kept in step with their IsSelected flags by the
		/// selection helpers. It holds no duplicates because every add first checks Contains or
		/// follows a Clear.
		/// </summary>
		private readonly IList<ITreeListViewItem> _selectedItems;

		/// <summary>
		/// Arrow drawn on the currently sorted header. It is removed from its adorner layer before
		/// the next sort and is not recreated in tree mode.
		/// </summary>
		private SortAdorner _sortAdorner;

		/// <summary>
		/// Hierarchical means the tree itself is shown unsorted. Ascending and Descending mean a
		/// flat, sorted list of all nodes.
		/// </summary>
		private enum SortDirection
		{
			Ascending,
			Descending,
			Hierarchical
		}

		//
		// Summary:
		//     This helps us keep track of what direction we are sorting by and also
		//     allows us to "reselect" the hierarchical exactly how it was before we sorted
		private SortDirection _sortDirection = SortDirection.Hierarchical;

		//
		// Summary:
		//     The GridViewColumnHeader that the user clicked on to perform a sort
		private GridViewColumnHeader _sortColumn;

		//
		// Summary:
		//     The source collection
		private IEnumerable _sourceCollection;

		/// <summary>
		/// Every node of the source at any depth, as produced by Flatten: the top-level items
		/// first, then each item's descendants. It is a deferred LINQ query, so each enumeration
		/// reads the current children.
		/// </summary>
		private IEnumerable<ITreeListViewItem> _flatSourceCollection;

		/// <summary>
		/// True while InternalSort swaps ItemsSource. This stops OnItemsChanged from treating the
		/// new view as a new source and running Init, which would reset the sort state.
		/// </summary>
		private bool _isSorting;

		/// <summary>
		/// IsSelected value chosen by a Ctrl-click, held until DoControlSelection applies it to the
		/// clicked item and clears it.
		/// </summary>
		private bool? _forceIsSelectedValue;

		//
		// Summary:
		//     Set or returns the GridViewColumnCollection of the grid.
		//
		// Returns:
		//     The GridViewColumnCollection that is to be used in the grid.
		public GridViewColumnCollection Columns
		{
			get
			{
				return (GridViewColumnCollection)GetValue(ColumnsProperty);
			}
			set
			{
				SetValue(ColumnsProperty, value);
			}
		}

		//
		// Summary:
		//     Get or sets whether the columns can be reordered by dragging headers.
		public bool AllowsColumnReorder
		{
			get
			{
				return (bool)GetValue(AllowsColumnReorderProperty);
			}
			set
			{
				SetValue(AllowsColumnReorderProperty, value);
			}
		}

		//
		// Summary:
		//     Gets/sets whether the columns are sortable
		public bool CanSort
		{
			get
			{
				return (bool)GetValue(CanSortProperty);
			}
			set
			{
				SetValue(CanSortProperty, value);
			}
		}

		//
		// Summary:
		//     Gets/sets the name of the Hierarchical Column
		public string HierarchicalColumn
		{
			get
			{
				return (string)GetValue(HierarchicalColumnProperty);
			}
			set
			{
				SetValue(HierarchicalColumnProperty, value);
			}
		}

		//
		// Summary:
		//     Gets/sets the Sort Priorities
		public IList<PropertyInfo> SortPriorities
		{
			get
			{
				return (IList<PropertyInfo>)GetValue(SortPrioritiesProperty);
			}
		}

		//
		// Summary:
		//     Get or sets whether multiple selection with the shift and ctrl keys is allowed.
		public bool MultipleSelection
		{
			get
			{
				return (bool)GetValue(AllowMultipleSelectionProperty);
			}
			set
			{
				SetValue(AllowMultipleSelectionProperty, value);
			}
		}

		//
		// Summary:
		//     Get or sets the last selected item.
		public ITreeListViewItem LastSelectedItem
		{
			get
			{
				return (ITreeListViewItem)GetValue(LastSelectedItemProperty);
			}
			set
			{
				SetValue(LastSelectedItemProperty, value);
			}
		}

		//
		// Summary:
		//     Initializes static members of the TreeListView class.
		static TreeListView()
		{
			ColumnsProperty = DependencyProperty.Register("Columns", typeof(GridViewColumnCollection), typeof(TreeListView), new UIPropertyMetadata(null));
			AllowsColumnReorderProperty = DependencyProperty.Register("AllowsColumnReorder", typeof(bool), typeof(TreeListView), new UIPropertyMetadata(null));
			CanSortProperty = DependencyProperty.Register("CanSort", typeof(bool), typeof(TreeListView), new UIPropertyMetadata(false));
			HierarchicalColumnProperty = DependencyProperty.Register("HierarchicalColumn", typeof(string), typeof(TreeListView), new PropertyMetadata(string.Empty));
			// Read-only outside the class. DefaultSort adds each listed property, other than the
			// clicked column's, as a further sort key in the same direction.
			SortPrioritiesPropertyKey = DependencyProperty.RegisterReadOnly("SortPriorities", typeof(IList<PropertyInfo>), typeof(TreeListView), new FrameworkPropertyMetadata(new List<PropertyInfo>()));
			SortPrioritiesProperty = SortPrioritiesPropertyKey.DependencyProperty;
			AllowMultipleSelectionProperty = DependencyProperty.Register("MultipleSelection", typeof(bool), typeof(TreeListView), new UIPropertyMetadata(false));
			LastSelectedItemProperty = DependencyProperty.Register("LastSelectedItem", typeof(ITreeListViewItem), typeof(TreeListView), new PropertyMetadata(null));
			// Non-public TreeView property, looked up once by reflection.
			// SelectionNotificationDisabler reads and writes it on each instance.
			IsSelectionChangeActiveProperty = typeof(TreeView).GetProperty("IsSelectionChangeActive", BindingFlags.Instance | BindingFlags.NonPublic);
			// Makes WPF look up a style keyed on TreeListView rather than using the TreeView
			// style.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
		}

		//
		// Summary:
		//     Constructor for the TreeListView
		public TreeListView()
		{
			Columns = new GridViewColumnCollection();
			// GridViewColumnHeader is a ButtonBase, so header clicks bubble up here as Click
			// events. The handler ignores clicks from any other source.
			AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeaderClickedHandler));
			_expandedItems = new List<ITreeListViewItem>();
			_selectedItems = new List<ITreeListViewItem>();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control)
			{
				_selectedItems.Clear();
				// Walks Items plus all children, so the whole tree is selected even when
				// MultipleSelection is false. UpdateSelectedItems keeps the flat sorted list from
				// adding duplicates.
				foreach (ITreeListViewItem item in Items.OfType<ITreeListViewItem>())
				{
					SelectRecursive(item, true);
				}
				// Marks the key handled and skips the base TreeView key handling for this
				// combination.
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			// Setting ItemsSource during a sort raises this too. Ignoring it keeps the sort state
			// that Init would reset.
			if (_isSorting)
			{
				return;
			}
			ICollectionView collectionView = ItemsSource as ICollectionView;
			if (collectionView == null)
			{
				return;
			}
			// Init runs only for a view over a different source. Example: a new view over list X
			// arrives while _sourceCollection is list Y, so Init runs.
			if (_sourceCollection == null || !ReferenceEquals(collectionView.SourceCollection, _sourceCollection))
			{
				Init();
			}
		}

		protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
		{
			// Modifiers must match exactly. Ctrl+Shift, or either key while MultipleSelection is
			// false, falls through to single selection.
			if (MultipleSelection && Keyboard.Modifiers == ModifierKeys.Control)
			{
				DoControlSelection(e.NewValue as ITreeListViewItem);
				return;
			}
			if (MultipleSelection && Keyboard.Modifiers == ModifierKeys.Shift)
			{
				DoShiftSelection(e.NewValue as ITreeListViewItem);
				return;
			}
			DoSingleSelection(e.NewValue as ITreeListViewItem);
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonDown(e);
			FrameworkElement element = e.OriginalSource as FrameworkElement;
			if (element == null)
			{
				return;
			}
			ITreeListViewItem clickedItem = element.DataContext as ITreeListViewItem;
			if (clickedItem == null)
			{
				return;
			}
			// A click inside a templated button leaves the selection alone. It only moves the
			// anchor when the item is already selected.
			if (element.TemplatedParent is ButtonBase)
			{
				if (clickedItem.IsSelected)
				{
					LastSelectedItem = clickedItem;
				}
				return;
			}
			// A plain click selects only this item at once, in the tunneling preview before the
			// TreeView handles the click.
			if (Keyboard.Modifiers == ModifierKeys.None)
			{
				DoSingleSelection(clickedItem);
				return;
			}
			// Shift and other combinations are left to OnSelectedItemChanged.
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				return;
			}
			// Ctrl toggles the clicked item. The new value is stored so that DoControlSelection,
			// if a selected-item change follows, applies it again instead of keeping whatever
			// IsSelected the item has by then.
			using (new SelectionNotificationDisabler(this))
			{
				clickedItem.IsSelected = !clickedItem.IsSelected;
				_forceIsSelectedValue = clickedItem.IsSelected;
				UpdateSelectedItems(clickedItem);
			}
		}

		// The way this works is as follows.
		// GridViewColumnHeaderClickedHandler is called when a GridViewColumnHeader is clicked
		// SortColumn is performed for the column that was clicked.
		// A new SortAdorner is created for the column that was clicked
		private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
		{
			if (!CanSort)
			{
				return;
			}
			GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
			// Padding headers fill the space right of the last column and carry no sort key.
			if (headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding)
			{
				return;
			}
			// Tag takes precedence over Content. DefaultSort reads the key the same way and uses
			// its string as a property name.
			object content = headerClicked.Tag ?? headerClicked.Content;
			if (content == null || string.IsNullOrEmpty(content.ToString()))
			{
				return;
			}
			SortColumn(headerClicked);
		}

		//
		// Summary:
		//     Sorts the grid when a column header is clicked.
		private void SortColumn(GridViewColumnHeader headerToSort)
		{
			if (headerToSort == null)
			{
				return;
			}
			// Remove arrow from previously sorted header
			if (_sortColumn != null && AdornerLayer.GetAdornerLayer(_sortColumn) != null && _sortAdorner != null)
			{
				AdornerLayer.GetAdornerLayer(_sortColumn).Remove(_sortAdorner);
			}
			// GetNextSort compares against the previous _sortColumn, so _sortColumn must be
			// updated only after this call.
			_sortDirection = GetNextSort(headerToSort);
			_sortColumn = headerToSort;
			InternalSort();
			if (_sortDirection != SortDirection.Hierarchical)
			{
				ListSortDirection direction = _sortDirection == SortDirection.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
				_sortAdorner = new SortAdorner(_sortColumn, direction);
				if (AdornerLayer.GetAdornerLayer(headerToSort) != null)
				{
					AdornerLayer.GetAdornerLayer(headerToSort).Add(_sortAdorner);
				}
			}
		}

		#region Sorting
		private SortDirection GetNextSort(IFrameworkInputElement nextColumn)
		{
			// When leaving tree mode, every node is collapsed and marked CanExpand false, and the
			// expanded ones are remembered for HierarchicalSort. This runs on any click made while
			// in tree mode.
			if (_sortColumn != null && _sortColumn.Name == HierarchicalColumn && _sortDirection == SortDirection.Hierarchical)
			{
				BackupExpandedItems();
			}
			// A different column starts at Ascending, or at Hierarchical if it is the hierarchical
			// column.
			if (nextColumn != _sortColumn)
			{
				if (!nextColumn.Name.Equals(HierarchicalColumn))
				{
					return SortDirection.Ascending;
				}
				return SortDirection.Hierarchical;
			}
			// Clicking the hierarchical column again cycles Ascending, Descending, Hierarchical,
			// then back to Ascending.
			if (nextColumn.Name.Equals(HierarchicalColumn, StringComparison.OrdinalIgnoreCase))
			{
				switch (_sortDirection)
				{
					case SortDirection.Ascending:
						return SortDirection.Descending;
					case SortDirection.Descending:
						return SortDirection.Hierarchical;
					default:
						return SortDirection.Ascending;
				}
			}
			// Any other column toggles between Ascending and Descending; from Hierarchical it goes
			// to Ascending.
			if (_sortDirection != SortDirection.Ascending)
			{
				return SortDirection.Ascending;
			}
			return SortDirection.Descending;
		}

		private void BackupExpandedItems()
		{
			_expandedItems.Clear();
			foreach (ITreeListViewItem item in _flatSourceCollection)
			{
				if (item.IsExpanded)
				{
					_expandedItems.Add(item);
					item.IsExpanded = false;
				}
				item.CanExpand = false;
			}
		}

		//
		// Summary:
		//     Sorts the grid.
		private void InternalSort()
		{
			ICollectionView collectionView = ItemsSource as ICollectionView;
			if (collectionView == null)
			{
				return;
			}
			if (_sortColumn == null)
			{
				return;
			}
			try
			{
				_isSorting = true;
				// When the flat view is the current ItemsSource, clearing here also empties its
				// descriptions, so DefaultSort does not add to keys left by an earlier column.
				collectionView.SortDescriptions.Clear();
				if (_sortDirection == SortDirection.Hierarchical)
				{
					HierarchicalSort();
				}
				else
				{
					DefaultSort();
				}
			}
			finally
			{
				_isSorting = false;
			}
		}

		private void DefaultSort()
		{
			// GetDefaultView returns the same cached view for the same flattened enumerable, so
			// repeated sorts reuse one view.
			ICollectionView view = CollectionViewSource.GetDefaultView(_flatSourceCollection);
			object content = _sortColumn.Tag ?? _sortColumn.Content;
			ListSortDirection sortDirection = _sortDirection == SortDirection.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
			// Example: header Tag "Name" with SortPriorities [Size, Name] gives the keys Name then
			// Size, both in the chosen direction.
			view.SortDescriptions.Add(new SortDescription(content.ToString(), sortDirection));
			foreach (PropertyInfo sortPriority in SortPriorities)
			{
				if (!sortPriority.Name.Equals(content.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					view.SortDescriptions.Add(new SortDescription(sortPriority.Name, sortDirection));
				}
			}
			// Showing the flat view replaces the tree with one row per node.
			ItemsSource = view;
		}

		private void HierarchicalSort()
		{
			ItemsSource = CollectionViewSource.GetDefaultView(_sourceCollection);
			foreach (ITreeListViewItem item in _flatSourceCollection)
			{
				item.CanExpand = true;
				ITreeListViewItem model = item;
				// Re-expands exactly the instances recorded by BackupExpandedItems, compared by
				// reference; every other node ends collapsed.
				item.IsExpanded = _expandedItems.Any((ITreeListViewItem o) => ReferenceEquals(o, model));
			}
			_expandedItems.Clear();
		}
		#endregion

		#region Selection
		private void DoControlSelection(ITreeListViewItem item)
		{
			// The clicked item becomes the Shift anchor even when it ends up deselected.
			LastSelectedItem = item;
			using (new SelectionNotificationDisabler(this))
			{
				// Sets IsSelected back to true on every tracked item except the clicked one, so
				// items already tracked stay selected across the selected-item change.
				foreach (ITreeListViewItem otherItem in _selectedItems.Where((ITreeListViewItem i) => !ReferenceEquals(i, item)))
				{
					otherItem.IsSelected = true;
				}
				// Returning here still disposes the disabler and skips the list update.
				if (item == null)
				{
					return;
				}
				if (_forceIsSelectedValue.HasValue)
				{
					// Equals the stored bool, so the Ctrl-click's toggle wins over the value the
					// item holds now.
					item.IsSelected = (_forceIsSelectedValue.GetValueOrDefault() && _forceIsSelectedValue.HasValue);
					_forceIsSelectedValue = null;
				}
			}
			UpdateSelectedItems(item);
		}

		private void DoSingleSelection(ITreeListViewItem item)
		{
			// Deselects every tracked item while the flag is raised; then only the new item is
			// selected.
			using (new SelectionNotificationDisabler(this))
			{
				foreach (ITreeListViewItem selectedItem in _selectedItems)
				{
					selectedItem.IsSelected = false;
				}
			}
			LastSelectedItem = item;
			_selectedItems.Clear();
			// A null item leaves nothing selected and no anchor.
			if (LastSelectedItem == null)
			{
				return;
			}
			LastSelectedItem.IsSelected = true;
			_selectedItems.Add(LastSelectedItem);
		}

		private void DoShiftSelection(ITreeListViewItem item)
		{
			IList<ITreeListViewItem> list;
			using (new SelectionNotificationDisabler(this))
			{
				// In tree mode the range follows depth-first order over the whole source,
				// including children of collapsed nodes. In a flat sort it follows the displayed
				// sorted order.
				if (_sortDirection == SortDirection.Hierarchical)
				{
					IList<ITreeListViewItem> flattenedSource = new List<ITreeListViewItem>();
					{
						// _sourceCollection stays null until Init has found an ICollectionView, so
						// Items is used instead.
						foreach (ITreeListViewItem sourceItem in (_sourceCollection ?? Items).OfType<ITreeListViewItem>())
						{
							FlattenByChild(sourceItem, flattenedSource);
						}
					}
					list = flattenedSource;
				}
				else
				{
					list = ItemsSource.OfType<ITreeListViewItem>().ToList();
				}
				// LastSelectedItem is not updated here, so further Shift-clicks extend from the
				// same anchor.
				SelectRange(LastSelectedItem, item, list);
			}
		}

		private static void FlattenByChild(ITreeListViewItem sourceItem, ICollection<ITreeListViewItem> flattenedList)
		{
			// Parent first, then each child's subtree. Example: A with children B (which has child
			// C) and D gives A, B, C, D.
			flattenedList.Add(sourceItem);
			foreach (ITreeListViewItem child in sourceItem.Children.OfType<ITreeListViewItem>())
			{
				FlattenByChild(child, flattenedList);
			}
		}

		private void SelectRange(ITreeListViewItem oldSelectedItem, ITreeListViewItem currentSelectedItem, IList<ITreeListViewItem> flattenedSource)
		{
			foreach (ITreeListViewItem selectedItem in _selectedItems)
			{
				selectedItem.IsSelected = false;
			}
			_selectedItems.Clear();
			// Starts from an empty selection. With no anchor, or an anchor that is not in the
			// list, nothing stays selected.
			if (oldSelectedItem == null || currentSelectedItem == null || !flattenedSource.Contains(oldSelectedItem))
			{
				return;
			}
			// The endpoints may come in either order. Example: with list A, B, C, D, anchor C and
			// clicked A, the indexes are 2 and 0, so A, B and C are selected.
			int firstIndex = Math.Min(flattenedSource.IndexOf(oldSelectedItem), flattenedSource.IndexOf(currentSelectedItem));
			int lastIndex = Math.Max(flattenedSource.IndexOf(oldSelectedItem), flattenedSource.IndexOf(currentSelectedItem));
			// Covers a clicked item that is not in the list.
			if (firstIndex == -1 || lastIndex == -1)
			{
				return;
			}
			for (int i = firstIndex; i <= lastIndex; i++)
			{
				ITreeListViewItem item = flattenedSource[i];
				if (!_selectedItems.Contains(item))
				{
					_selectedItems.Add(item);
				}
				item.IsSelected = true;
			}
		}
		#endregion

		private void Init()
		{
			// A new source always starts in tree mode. If a header's Name matches
			// HierarchicalColumn, ignoring case, that header becomes the sort column.
			_sortDirection = SortDirection.Hierarchical;
			foreach (GridViewColumn column in Columns)
			{
				GridViewColumnHeader header = column.Header as GridViewColumnHeader;
				if (header != null && header.Name.Equals(HierarchicalColumn, StringComparison.OrdinalIgnoreCase))
				{
					_sortColumn = header;
					break;
				}
			}
			if (ItemsSource == null)
			{
				return;
			}
			ICollectionView collectionView = ItemsSource as ICollectionView;
			if (collectionView == null)
			{
				return;
			}
			_sourceCollection = collectionView.SourceCollection;
			// The top level is taken from the bound view's current items, then every descendant
			// follows.
			_flatSourceCollection = collectionView.Cast<ITreeListViewItem>().Flatten();
		}

		private void SelectRecursive(ITreeListViewItem item, bool select)
		{
			item.IsSelected = select;
			UpdateSelectedItems(item);
			// Depth-first over every descendant, whether expanded or not.
			foreach (ITreeListViewItem childItem in item.Children.OfType<ITreeListViewItem>())
			{
				SelectRecursive(childItem, select);
			}
		}

		private void UpdateSelectedItems(ITreeListViewItem item)
		{
			if (item == null)
			{
				return;
			}
			// Brings the tracked list in line with this one item's flag, never adding a duplicate.
			if (item.IsSelected && !_selectedItems.Contains(item))
			{
				_selectedItems.Add(item);
			}
			else if (!item.IsSelected && _selectedItems.Contains(item))
			{
				_selectedItems.Remove(item);
			}
		}

		//
		// Summary:
		//     Small class help us keeping track of the condition.
		private class SelectionNotificationDisabler : IDisposable
		{
			private readonly TreeListView _treeListView;

			private readonly bool _previousValue;

			/// <summary>
			/// Saves the flag's current value and sets it to true. Dispose restores the saved
			/// value, so nested disablers unwind to the outer state.
			/// </summary>
			internal SelectionNotificationDisabler(TreeListView treeListView)
			{
				_treeListView = treeListView;
				_previousValue = (bool)IsSelectionChangeActiveProperty.GetValue(_treeListView, null);
				IsSelectionChangeActiveProperty.SetValue(_treeListView, true, null);
			}

			public void Dispose()
			{
				IsSelectionChangeActiveProperty.SetValue(_treeListView, _previousValue, null);
			}
		}
	}
}
