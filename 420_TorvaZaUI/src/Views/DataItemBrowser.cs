using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace TorvaZa.UI.Views
{
    /// <summary>
    /// Data item browser: a search box above the tree of the items that a client manager puts in
    /// its query cache. Typing searches the names through the manager and lists the matches;
    /// an empty search box shows the tree again. Double-click or Enter on a selectable item sets
    /// SelectedDataItemBase and raises ItemSelected.
    /// </summary>
    public class DataItemBrowser : UserControl
    {
        /// <summary>
        /// The string-map key that the search box matches (DataItemBase.CommonName).
        /// </summary>
        private const string NameKey = "Name";

        public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent(
            "ItemSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DataItemBrowser));

        private readonly TextBox _searchBox;
        private readonly TreeView _itemsView;
        private readonly DIBQueryCache _queryCache = new DIBQueryCache();
        private DIBClientManager _manager;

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
        /// The tree ID of the item last chosen.
        /// </summary>
        public string SelectedItem
        {
            get { return SelectedDataItemBase == null ? null : SelectedDataItemBase.GUITreeViewID; }
        }

        /// <summary>
        /// True while a window that the browser opened is up; this browser opens none.
        /// </summary>
        public bool ChildWindowOpen { get; private set; }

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
            _itemsView.MouseDoubleClick -= ItemsView_MouseDoubleClick;
            _itemsView.KeyDown -= ItemsView_KeyDown;
            _manager = null;
            _queryCache.ClearDataItems();
            _itemsView.Items.Clear();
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
        /// Shows the items of the cache under the given ID: as a tree when the cache holds
        /// folders, as a plain list of matches for a search.
        /// </summary>
        private void ShowItems(DIBQueryCache cache, ItemsControl parent)
        {
            ItemsControl target = parent ?? _itemsView;
            if (parent == null)
            {
                _itemsView.Items.Clear();
            }
            string parentId = parent == null ? null : ((DataItemBase)parent.Tag).GUITreeViewID;
            foreach (DataItemBase dataItem in cache.GetChildren(parentId))
            {
                TreeViewItem node = new TreeViewItem
                {
                    Header = dataItem.CommonName,
                    Tag = dataItem,
                    ToolTip = dataItem.GUIToolTip ?? dataItem.GUITreeViewID,
                    IsExpanded = string.Equals(dataItem.GUIIsExpanded, bool.TrueString, StringComparison.OrdinalIgnoreCase),
                    FontWeight = dataItem.GUITextFontWeight == "Bold" ? FontWeights.Bold : FontWeights.Normal
                };
                target.Items.Add(node);
                ShowItems(cache, node);
            }
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_manager == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(_searchBox.Text))
            {
                ShowItems(_queryCache, null);
                return;
            }
            QueryConditionConfig condition = new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier(NameKey).SetValue(_searchBox.Text).Build())
                .Build();
            DIBQueryCache matches = new DIBQueryCache();
            _manager.SearchFor(condition, matches);
            // Matches are shown as one flat list: their parents are not in this cache.
            ShowItems(matches, null);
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
            SelectedDataItemBase = dataItem;
            RaiseEvent(new RoutedEventArgs(ItemSelectedEvent, this));
            return true;
        }
    }
}
