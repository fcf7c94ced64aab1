using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.Models;
using TorvaZa.UI.ViewModels;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace TorvaZa.UI.Views
{
    /// <summary>
    /// Data item browser: a search box above the tree of the items that a client manager puts in
    /// its query cache. An item that supports drill-in gets its items from the manager when it is
    /// opened, as a tree or as rows of the manager's columns. Typing searches the manager's
    /// checked columns (through the manager, or among the items under the selected one) and
    /// lists the matches; an empty search box shows the tree again. Double-click or Enter on a
    /// selectable item sets SelectedDataItemBase and raises ItemSelected.
    /// </summary>
    public class DataItemBrowser : UserControl
    {
        /// <summary>
        /// The resource type whose view type decides how search results are shown.
        /// </summary>
        private const string SearchResourceType = "searchtags";

        public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent(
            "ItemSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DataItemBrowser));

        private readonly TextBox _searchBox;
        private readonly TreeView _itemsView;
        private readonly DIBQueryCache _queryCache = new DIBQueryCache();
        private readonly DispatcherTimer _searchTimer = new DispatcherTimer();
        private DIBClientManager _manager;
        private DataItemBrowserViewModel _viewModel;
        private Path _searchPath;
        private List<DataItemBase> _searchScope;
        private readonly HashSet<TreeViewItem> _rowNodes = new HashSet<TreeViewItem>();

        public DataItemBrowser()
        {
            _searchBox = new TextBox { ContextMenu = new ContextMenu() };
            _searchBox.ContextMenu.Items.Add(new MenuItem { Command = ApplicationCommands.Cut });
            _searchBox.ContextMenu.Items.Add(new MenuItem { Command = ApplicationCommands.Copy });
            _searchBox.ContextMenu.Items.Add(new MenuItem { Command = ApplicationCommands.Paste });
            _searchBox.TextChanged += SearchBox_TextChanged;
            _itemsView = new TreeView();
            _itemsView.MouseDoubleClick += ItemsView_MouseDoubleClick;
            _itemsView.KeyDown += ItemsView_KeyDown;
            _searchTimer.Tick += SearchTimer_Tick;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(_searchBox, Dock.Top);
            panel.Children.Add(_searchBox);
            panel.Children.Add(_itemsView);
            Content = panel;
        }

        public event RoutedEventHandler ItemSelected
        {
            add { AddHandler(ItemSelectedEvent, value); }
            remove { RemoveHandler(ItemSelectedEvent, value); }
        }

        /// <summary>
        /// The kind of items the host browses, such as "tag".
        /// </summary>
        public string BrowserType { get; set; }

        /// <summary>
        /// The item last chosen.
        /// </summary>
        public DataItemBase SelectedDataItemBase { get; private set; }

        /// <summary>
        /// The item last chosen, as the manager's PathToString gives it.
        /// </summary>
        public string SelectedItem { get; private set; }

        /// <summary>
        /// True while a window that the browser opened is up; this browser opens none.
        /// </summary>
        public bool ChildWindowOpen { get; private set; }

        /// <summary>
        /// Drills in at the top level through the manager in the host's context.
        /// </summary>
        public void Initialize(DIBClientManager manager, DataItemBrowserContext context, string launchString)
        {
            Initialize(manager, launchString);
        }

        /// <summary>
        /// Drills in at the top level through the manager and selects the item that the launch
        /// string names, opening the folders above it.
        /// </summary>
        public void Initialize(DIBClientManager manager, string launchString)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            _manager = manager;
            _viewModel = new DataItemBrowserViewModel(manager);
            _searchPath = null;
            _queryCache.ClearDataItems();
            _manager.DrillInFor(null, _queryCache);
            ShowItems(_queryCache, null);
            DataItemBase launchItem = _queryCache.Find(launchString);
            if (launchItem != null)
            {
                TreeViewItem node = FindNode(_itemsView.Items, launchItem);
                for (TreeViewItem parent = node == null ? null : node.Parent as TreeViewItem; parent != null; parent = parent.Parent as TreeViewItem)
                {
                    parent.IsExpanded = true;
                }
                if (node != null)
                {
                    node.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Empties the search box, so the tree is shown.
        /// </summary>
        public void ClearSearch()
        {
            _searchBox.Text = string.Empty;
        }

        /// <summary>
        /// Lets go of the manager and its items when the host closes the browser.
        /// </summary>
        public void CleanupEventSubscriptions()
        {
            _searchBox.TextChanged -= SearchBox_TextChanged;
            _searchTimer.Stop();
            _searchTimer.Tick -= SearchTimer_Tick;
            _itemsView.MouseDoubleClick -= ItemsView_MouseDoubleClick;
            _itemsView.KeyDown -= ItemsView_KeyDown;
            _manager = null;
            _queryCache.ClearDataItems();
            _itemsView.Items.Clear();
            _rowNodes.Clear();
        }

        public bool IsSearchControlContextMenuOpen()
        {
            return _searchBox.ContextMenu.IsOpen;
        }

        public bool IsAnyContextMenuOpen()
        {
            return IsSearchControlContextMenuOpen();
        }

        public bool IsDataGridFocusedWithNoSelection()
        {
            return _itemsView.IsKeyboardFocusWithin && _itemsView.SelectedItem == null;
        }

        public void ProcessKeyboardRequestFocusToSearch()
        {
            Keyboard.Focus(_searchBox);
        }

        /// <summary>
        /// Moves the focus to the items, on the selected one or else the first.
        /// </summary>
        public void ProcessKeyboardRequestFocusToGrid()
        {
            TreeViewItem node = SelectedNode ?? _itemsView.Items.OfType<TreeViewItem>().FirstOrDefault();
            if (node != null)
            {
                node.IsSelected = true;
                Keyboard.Focus(node);
            }
        }

        /// <summary>
        /// Opens the selected folder and selects its first item.
        /// </summary>
        public void ProcessKeyboardRequestDrillIn()
        {
            TreeViewItem node = SelectedNode;
            if (node != null && node.Items.Count > 0)
            {
                node.IsExpanded = true;
                Select((TreeViewItem)node.Items[0]);
            }
        }

        /// <summary>
        /// Selects the folder above the selected item and closes it.
        /// </summary>
        public void ProcessKeyboardRequestDrillOut()
        {
            TreeViewItem parent = SelectedNode == null ? null : SelectedNode.Parent as TreeViewItem;
            if (parent != null)
            {
                parent.IsExpanded = false;
                Select(parent);
            }
        }

        public void ProcessKeyboardRequestSelectPrevious()
        {
            MoveSelection(-1);
        }

        public void ProcessKeyboardRequestSelectNext()
        {
            MoveSelection(1);
        }

        private TreeViewItem SelectedNode
        {
            get { return _itemsView.SelectedItem as TreeViewItem; }
        }

        private void MoveSelection(int step)
        {
            List<TreeViewItem> visible = new List<TreeViewItem>();
            CollectVisible(_itemsView.Items, visible);
            if (visible.Count == 0)
            {
                return;
            }
            int index = SelectedNode == null ? (step > 0 ? -1 : visible.Count) : visible.IndexOf(SelectedNode);
            Select(visible[Math.Max(0, Math.Min(visible.Count - 1, index + step))]);
        }

        private static void CollectVisible(ItemCollection items, List<TreeViewItem> visible)
        {
            foreach (TreeViewItem node in items.OfType<TreeViewItem>())
            {
                visible.Add(node);
                if (node.IsExpanded)
                {
                    CollectVisible(node.Items, visible);
                }
            }
        }

        private static void Select(TreeViewItem node)
        {
            node.IsSelected = true;
            node.BringIntoView();
            Keyboard.Focus(node);
        }

        private static TreeViewItem FindNode(ItemCollection items, DataItemBase dataItem)
        {
            foreach (TreeViewItem node in items.OfType<TreeViewItem>())
            {
                TreeViewItem found = node.Tag == dataItem ? node : FindNode(node.Items, dataItem);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the items of the cache under the given node (the roots for none) as a tree.
        /// </summary>
        private void ShowItems(DIBQueryCache cache, ItemsControl parent)
        {
            if (parent == null)
            {
                _itemsView.Items.Clear();
                AddNodes(_itemsView, cache, cache.GetChildren(null), false);
                return;
            }
            string parentId = ((DataItemBase)parent.Tag).GUITreeViewID;
            if (!string.IsNullOrEmpty(parentId))
            {
                AddNodes(parent, cache, cache.GetChildren(parentId), false);
            }
        }

        /// <summary>
        /// Adds a node for each item, with the items under it in the cache; rows are ordered by the
        /// manager's grid model on the first column and show the columns' values. An item that
        /// supports drill-in and has nothing under it is drilled into when it is opened.
        /// </summary>
        private void AddNodes(ItemsControl target, DIBQueryCache cache, IEnumerable<DataItemBase> items, bool asRows)
        {
            List<string> columns = _manager.DefaultFilterTypes.Select(f => f.Name).ToList();
            if (asRows && columns.Count > 0)
            {
                items = _manager.createDIBGridViewModel(_viewModel).Sort(items, columns[0]);
            }
            foreach (DataItemBase dataItem in items)
            {
                string rowText = string.Join("  ", columns.Select(dataItem.GetStringMapValue).Where(v => !string.IsNullOrEmpty(v)));
                TreeViewItem node = new TreeViewItem
                {
                    Header = asRows && rowText.Length > 0 ? rowText : dataItem.CommonName,
                    Tag = dataItem,
                    ToolTip = dataItem.GUIToolTip ?? dataItem.GUITreeViewID,
                    IsExpanded = IsTrue(dataItem.GUIIsExpanded),
                    FontWeight = dataItem.GUITextFontWeight == "Bold" ? FontWeights.Bold : FontWeights.Normal
                };
                target.Items.Add(node);
                if (asRows)
                {
                    _rowNodes.Add(node);
                }
                ShowItems(cache, node);
                if (node.Items.Count == 0 && IsTrue(dataItem.GUISupportsDrillIn))
                {
                    // A placeholder shows the expander until the items are fetched.
                    node.Items.Add(string.Empty);
                    node.Expanded += Node_Expanded;
                }
            }
        }

        private static bool IsTrue(string value)
        {
            return string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        private void Node_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem node = (TreeViewItem)sender;
            if (e.OriginalSource != node || _manager == null)
            {
                return;
            }
            node.Expanded -= Node_Expanded;
            DataItemBase dataItem = (DataItemBase)node.Tag;
            IDIBDataViewType viewType = _manager.GetDataViewTypeFor(_manager.GetResourceTypeString(dataItem));
            DIBQueryCache items = new DIBQueryCache();
            _manager.DrillInFor(dataItem, items);
            node.Items.Clear();
            AddNodes(node, items, items.GetChildren(null), viewType.ShowsGrid);
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_manager == null)
            {
                return;
            }
            _searchTimer.Stop();
            if (_manager.CustomAutoSearchTimerDelay > TimeSpan.Zero && !string.IsNullOrEmpty(_searchBox.Text))
            {
                _searchTimer.Interval = _manager.CustomAutoSearchTimerDelay;
                _searchTimer.Start();
                return;
            }
            Search();
        }

        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            if (_manager != null)
            {
                Search();
            }
        }

        /// <summary>
        /// Lists the items whose checked columns hold the search text; the path and the items
        /// under the selected node are taken when a search starts from the tree.
        /// </summary>
        private void Search()
        {
            if (string.IsNullOrEmpty(_searchBox.Text))
            {
                _searchPath = null;
                ShowItems(_queryCache, null);
                return;
            }
            if (_searchPath == null)
            {
                List<TreeViewItem> chain = new List<TreeViewItem>();
                for (TreeViewItem node = SelectedNode; node != null; node = node.Parent as TreeViewItem)
                {
                    chain.Insert(0, node);
                }
                List<IPathElement> elements = new List<IPathElement> { new PathElement(null, false) };
                elements.AddRange(chain.Select(n => (IPathElement)new PathElement((DataItemBase)n.Tag, IsTrue(((DataItemBase)n.Tag).GUISupportsDrillIn))));
                _searchPath = new Path(elements);
                _searchScope = new List<DataItemBase>();
                CollectItems(SelectedNode == null ? _itemsView.Items : SelectedNode.Items, _searchScope);
            }
            QueryConditionConfig.CreateBuilder condition = new QueryConditionConfig.CreateBuilder();
            foreach (FilterType filter in _manager.DefaultFilterTypes.Where(f => f.IsChecked))
            {
                condition.AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier(filter.Name)
                    .SetValue(_searchBox.Text).SetLogicOperator(LogicOperatorType.OR).Build());
            }
            QueryConditionConfig query = condition.Build();
            DIBQueryCache matches = new DIBQueryCache();
            if (_manager.ShouldSearchViaQuery(_searchPath))
            {
                _manager.SearchFor(query, matches);
            }
            else
            {
                matches.AddDataItems(_searchScope.Where(i => DIBQueryCache.Matches(query, i)));
            }
            // Matches are shown as one flat list: their parents are not in this cache.
            _itemsView.Items.Clear();
            AddNodes(_itemsView, matches, matches.GetChildren(null), _manager.GetDataViewTypeFor(SearchResourceType).ShowsGrid);
        }

        private static void CollectItems(ItemCollection nodes, List<DataItemBase> items)
        {
            foreach (TreeViewItem node in nodes.OfType<TreeViewItem>())
            {
                items.Add((DataItemBase)node.Tag);
                CollectItems(node.Items, items);
            }
        }

        private void ItemsView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ChooseSelected();
        }

        private void ItemsView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = ChooseSelected();
            }
        }

        private bool ChooseSelected()
        {
            DataItemBase dataItem = SelectedNode == null ? null : (DataItemBase)SelectedNode.Tag;
            if (dataItem == null || !DIBQueryCache.IsSelectable(dataItem))
            {
                return false;
            }
            List<IPathElement> path = new List<IPathElement> { new PathElement(null, false) };
            for (TreeViewItem node = SelectedNode; node != null; node = node.Parent as TreeViewItem)
            {
                path.Insert(1, new PathElement((DataItemBase)node.Tag, IsTrue(((DataItemBase)node.Tag).GUISupportsDrillIn)));
            }
            SelectedDataItemBase = dataItem;
            SelectedItem = _manager.PathToString(path, dataItem.CommonName,
                _rowNodes.Contains(SelectedNode) ? VisualPerspectiveEnum.DataGrid : VisualPerspectiveEnum.TreeView);
            RaiseEvent(new RoutedEventArgs(ItemSelectedEvent, this));
            return true;
        }
    }
}
