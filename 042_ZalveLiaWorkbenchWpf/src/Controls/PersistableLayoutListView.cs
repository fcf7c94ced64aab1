/*
 * Keeps the column layout of a GridView-based list view in a XAML string and applies it again.
 * When layout persistence is on, column adds, removals and moves, and finished header-splitter
 * drags call SaveLayout. SaveLayout copies each column's Tag, Name, Visibility and Width into a
 * detached GridViewColumnCollection, serializes it with XamlWriter and stores the text in
 * PersistableLayout. Setting PersistableLayout runs LoadLayout, which parses the string and
 * reorders, resizes, hides or removes the live columns to match. A right-click on a column header
 * opens a rebuilt menu with a visibility toggle for each column, followed by copies of the
 * SupplementaryHeaderContextMenu items.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace ZalveLia.Workbench.Wpf.Controls {
    public class PersistableLayoutListView : SortableListView {
        #region Private Members

        /// <summary>
        /// One menu instance is reused for every header right-click. It is created in
        /// OnApplyTemplate, and until then no header menu is shown.
        /// </summary>
        private ContextMenu _headerContextMenu;

        /// <summary>
        /// Width a column gets back when it is shown after being collapsed to width 0. Only
        /// LoadLayout writes entries, so a column that never came from a loaded layout returns to
        /// auto width (NaN).
        /// </summary>
        private readonly Dictionary<GridViewColumn, double> _originalColumnWidths = new Dictionary<GridViewColumn, double>();

        /// <summary>
        /// Kept in a field so that the same delegate can later be passed to RemoveHandler.
        /// </summary>
        private RoutedEventHandler _columnsResizeHandler;

        private NotifyCollectionChangedEventHandler _columnsCollectionChangedHandler;

        /// <summary>
        /// Runs AdjustWidth for a header whose IsVisible changed. It is null while persistence is
        /// off, so visibility toggles then change neither the width nor the saved layout.
        /// </summary>
        private DependencyPropertyChangedEventHandler _isVisibleChangedHandler;

        /// <summary>
        /// True while LoadLayout is applying a layout, so the moves and width changes it makes do
        /// not call SaveLayout and overwrite the string being read.
        /// </summary>
        private bool _freezeChanging;
        #endregion

        #region IsLayoutPersistable

        public static DependencyProperty IsLayoutPersistableProperty = DependencyProperty.Register("IsLayoutPersistable",
                                                                                                   typeof(bool),
                                                                                                   typeof(PersistableLayoutListView),
                                                                                                   new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnIsLayoutPersistableChanged));

        public bool IsLayoutPersistable {
            get { return (bool)GetValue(IsLayoutPersistableProperty); }
            set { SetValue(IsLayoutPersistableProperty, value); }
        }

        #region OnIsLayoutPersistableChanged

        private static void OnIsLayoutPersistableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            var persistable = (bool)e.NewValue;

            var persistableListView = sender as PersistableLayoutListView;
            // Without a View there are no columns to hook; OnApplyTemplate applies the current
            // value later.
            if (persistableListView == null || persistableListView.View == null) { return; }
            persistableListView.AddRemoveHandlers(persistable);
        }
        #endregion
        #endregion

        #region PersistableLayout

        public static DependencyProperty PersistableLayoutProperty = DependencyProperty.Register("PersistableLayout",
                                                                                                 typeof(string),
                                                                                                 typeof(PersistableLayoutListView),
                                                                                                 new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnLayoutChanged));

        public string PersistableLayout {
            get { return (string)GetValue(PersistableLayoutProperty); }
            set { SetValue(PersistableLayoutProperty, value); }
        }

        private static void OnLayoutChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            var persistableListView = sender as PersistableLayoutListView;
            if (persistableListView == null || persistableListView.View == null || !persistableListView.IsLayoutPersistable || e.NewValue == null) { return; }

            var layout = e.NewValue.ToString();
            // Tag acts as a key: a layout is applied only when DataContext and Tag are both
            // non-null and their ToString results are equal, e.g. Tag "Orders" with a DataContext
            // whose ToString returns "Orders".
            if (string.IsNullOrEmpty(layout) || persistableListView.DataContext == null || persistableListView.Tag == null || !persistableListView.DataContext.ToString().Equals(persistableListView.Tag.ToString())) {
                return;
            }

            // SaveLayout also assigns this property, so this can reapply a layout that was just
            // saved; _freezeChanging stops that reload from saving again.
            persistableListView.LoadLayout(layout);
        }
        #endregion

        #region SupplementaryHeaderContextMenu

        public static DependencyProperty SupplementaryHeaderContextMenuProperty = DependencyProperty.Register("SupplementaryHeaderContextMenu",
                                                                                                              typeof(ContextMenu),
                                                                                                              typeof(PersistableLayoutListView),
                                                                                                              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public ContextMenu SupplementaryHeaderContextMenu {
            get { return (ContextMenu)GetValue(SupplementaryHeaderContextMenuProperty); }
            set { SetValue(SupplementaryHeaderContextMenuProperty, value); }
        }
        #endregion

        public PersistableLayoutListView() : base()
        {
            ContextMenuOpening += PersistableLayoutListViewContextMenuOpening;
        }

        static PersistableLayoutListView() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PersistableLayoutListView), new FrameworkPropertyMetadata(typeof(PersistableLayoutListView)));
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Hooks handlers for the current IsLayoutPersistable value, since a change raised
            // before the View existed was ignored.
            AddRemoveHandlers(IsLayoutPersistable);
            _headerContextMenu = new ContextMenu();
        }

        #region PersistableLayoutListViewContextMenuOpening

        private void PersistableLayoutListViewContextMenuOpening(object sender, ContextMenuEventArgs e) {
            var listView = sender as PersistableLayoutListView;
            // Before OnApplyTemplate, or while the list is empty, the event is left to the default
            // context menu handling.
            if (listView == null || listView.Items.Count <= 0 || _headerContextMenu == null) {
                return;
            }
            
            // Clicks that do not lie inside a column header fall through to the normal context
            // menu.
            var columnHeader = WpfLinq.TryFindParent<GridViewColumnHeader>((DependencyObject)e.OriginalSource);
            if (columnHeader == null) { return; }

            var gridView = listView.View as GridView;

            // The shared menu is cleared and rebuilt on every opening, so it reflects the current
            // columns and their visibility.
            columnHeader.ContextMenu = _headerContextMenu;
            columnHeader.ContextMenu.Items.Clear();
            foreach (var headerItem in gridView.Columns.ToArray().Select(gridColumn => gridColumn.Header).OfType<GridViewColumnHeader>()) {
                // The item Name comes from the header Tag, which is how MenuItemChecked and
                // MenuItemUnchecked find the column again. Tag must therefore be a valid element
                // name, because MenuItem.Name rejects other strings. An item starts checked unless
                // its header is Collapsed.
                var item = new MenuItem {
                    Header = headerItem.Content.ToString(),
                    Name = headerItem.Tag.ToString(),
                    IsChecked = headerItem.Visibility != Visibility.Collapsed
                };

                columnHeader.ContextMenu.Items.Add(item);
                item.Click += MenuItemClick;
                item.Checked += MenuItemChecked;
                item.Unchecked += MenuItemUnchecked;
            }

            if (SupplementaryHeaderContextMenu != null) {
                // Set first so that bindings on the supplementary items can resolve against the
                // list's DataContext before their values are copied.
                SupplementaryHeaderContextMenu.DataContext = listView.DataContext;
                columnHeader.ContextMenu.Items.Add(new Separator());
                // Items are copied rather than moved because an element can have only one logical
                // parent. Only MenuItem children are taken, so separators and other entries are
                // dropped.
                foreach (var menuItem in SupplementaryHeaderContextMenu.Items.OfType<MenuItem>()) {
                    var image = menuItem.Icon as Image;
                    Image icon = null;
                    if (image != null) {
                        // The Image is cloned for the same reason; an icon of any other type is
                        // not carried over.
                        icon = new Image() {
                                               Source = image.Source,
                                               Width = image.Width,
                                               Height = image.Height,
                                           };
                    }
                    // Copies the current values, not bindings, so later changes to the
                    // supplementary item do not show here.
                    columnHeader.ContextMenu.Items.Add(new MenuItem() {
                        Header = menuItem.Header, 
                        Command = menuItem.Command, 
                        CommandParameter = menuItem.CommandParameter, 
                        Visibility = menuItem.Visibility,
                        Icon = icon
                    });
                }
            }
            // Opened by hand and marked handled, so the list view's own ContextMenu does not open
            // for a header click.
            columnHeader.ContextMenu.IsOpen = true;
            e.Handled = true;
        }
        #endregion

        #region MenuItemUnchecked

        private void MenuItemUnchecked(object sender, RoutedEventArgs e) {
            var menuItem = sender as MenuItem;
            var grid = View as GridView;
            if (menuItem == null || grid == null) { return; }

            // Every GridViewColumnHeader must have a non-null Tag, or Equals throws.
            var columnHeader = grid.Columns.Select(column => column.Header).OfType<GridViewColumnHeader>().FirstOrDefault(chColumnHeader => chColumnHeader.Tag.Equals(menuItem.Name));
            if (columnHeader != null) {
                // The visibility handler is attached only around the assignment. A change raised
                // by this Visibility set runs AdjustWidth (width 0, then a save), and the header
                // does not stay subscribed afterwards.
                if (_isVisibleChangedHandler != null) { columnHeader.IsVisibleChanged += _isVisibleChangedHandler; }

                columnHeader.Visibility = Visibility.Collapsed;

                if (_isVisibleChangedHandler != null) { columnHeader.IsVisibleChanged -= _isVisibleChangedHandler; }
            }
        }
        #endregion

        #region MenuItemChecked

        /// <summary>
        /// Same lookup and handler wrapping as MenuItemUnchecked; AdjustWidth then restores the
        /// remembered width, or auto width.
        /// </summary>
        private void MenuItemChecked(object sender, RoutedEventArgs e) {
            var menuItem = sender as MenuItem;
            var grid = View as GridView;
            if (menuItem == null || grid == null) { return; }

            var columnHeader = grid.Columns.Select(column => column.Header).OfType<GridViewColumnHeader>().FirstOrDefault(chColumnHeader => chColumnHeader.Tag.Equals(menuItem.Name));
            if (columnHeader != null) {
                if (_isVisibleChangedHandler != null) { columnHeader.IsVisibleChanged += _isVisibleChangedHandler; }

                columnHeader.Visibility = Visibility.Visible;

                if (_isVisibleChangedHandler != null) { columnHeader.IsVisibleChanged -= _isVisibleChangedHandler; }
            }
        }
        #endregion

        #region MenuItemClick

        /// <summary>
        /// Toggles by hand, because the generated items do not set IsCheckable.
        /// </summary>
        private void MenuItemClick(object sender, RoutedEventArgs e) {
            var menuItem = sender as MenuItem;
            if (menuItem != null) { menuItem.IsChecked = !menuItem.IsChecked; }
        }
        #endregion

        #region AdjustWidth

        /// <summary>
        /// Sets the width from the header's visibility, then saves. Example: with 120 remembered,
        /// Collapsed gives 0 and shown gives 120; with no entry, or 0 remembered, showing gives
        /// NaN, which is auto width. Hidden is treated like Visible.
        /// </summary>
        private void AdjustWidth(object sender) {
            var columnHeader = sender as GridViewColumnHeader;
            if (columnHeader == null) { return; }

            if (_originalColumnWidths.ContainsKey(columnHeader.Column) && _originalColumnWidths[columnHeader.Column] > 0) {
                columnHeader.Column.Width = columnHeader.Visibility == Visibility.Collapsed ? 0 : _originalColumnWidths[columnHeader.Column];
            }
            else {
                columnHeader.Column.Width = columnHeader.Visibility == Visibility.Collapsed ? 0 : Double.NaN;
            }
            SaveLayout();
        }
        #endregion

        #region AddRemoveHandlers

        /// <summary>
        /// When persistable is true this needs a GridView and attaches the save handlers. When it
        /// is false it removes the stored delegates and clears the visibility handler.
        /// </summary>
        private void AddRemoveHandlers(bool persistable) {
            var gridView = View as GridView;

            if (persistable) {
                if (gridView == null) { return; }
                _columnsResizeHandler = ((sender, e) => {
                                            // Registered with handledEventsToo; it saves only when
                                            // the source is a Thumb and the event is already
                                            // marked handled.
                                            if (e.OriginalSource is Thumb && e.Handled) { SaveLayout(); }
                                         });

                _columnsCollectionChangedHandler = ((o, ea) => SaveLayout());

                _isVisibleChangedHandler = ((o, args) => AdjustWidth(o));

                gridView.Columns.CollectionChanged += _columnsCollectionChangedHandler;

                AddHandler(Thumb.DragCompletedEvent, _columnsResizeHandler, true);
            }
            else {
                if (_columnsCollectionChangedHandler != null) {
                    gridView.Columns.CollectionChanged -= _columnsCollectionChangedHandler;
                    _columnsCollectionChangedHandler = null;
                }
                if (_columnsResizeHandler != null) {
                    RemoveHandler(Thumb.DragCompletedEvent, _columnsResizeHandler);
                    _columnsResizeHandler = null;
                }
                _isVisibleChangedHandler = null;
            }
        }
        #endregion

        #region LoadLayout

        /// <summary>
        /// Applies a string produced by SaveLayout. Each live column is matched to a saved column
        /// by key, moved to the saved index and given the saved width and visibility. A column the
        /// layout does not mention is removed from the view.
        /// </summary>
        private void LoadLayout(string xamlText) {
            var gridView = View as GridView;

            // Blocks SaveLayout for the whole load; finally clears the flag even if parsing or
            // moving throws.
            _freezeChanging = true;
            try {
                // Parsed text that is not a GridViewColumnCollection is ignored. Malformed XAML
                // throws XamlParseException, which is caught below.
                var loadedColumns = XamlReader.Parse(xamlText) as GridViewColumnCollection;
                if (loadedColumns != null) {
                    foreach (var column in gridView.Columns.ToArray()) {
                        var header = column.Header as GridViewColumnHeader;
                        if (header == null) { continue; }

                        // The key is the DisplayMemberBinding path when there is one, else the
                        // header Tag if it is a string, else the header Content text. SaveLayout
                        // stores only Tag, so a bound column matches only when its saved Tag
                        // equals its binding path.
                        var displayMemberTag = column.DisplayMemberBinding == null || ((Binding)column.DisplayMemberBinding).Path == null ? header.Tag as string ?? header.Content.ToString() : ((Binding)column.DisplayMemberBinding).Path.Path;
                        var loadedColumn = loadedColumns.FirstOrDefault(loadedColumn2 => {
                                                                                       var loadedHeader = (GridViewColumnHeader)(loadedColumn2.Header);
                                                                                       return loadedHeader != null && loadedHeader.Tag.Equals(displayMemberTag);
                        });
                        if (loadedColumn != null) {
                            var oldPosition = gridView.Columns.IndexOf(column);
                            var newDisplayIndex = loadedColumns.IndexOf(loadedColumn);
                            // Example: live [A,B,C], saved [C,A,B]. A moves from 0 to 1, giving
                            // [B,A,C]; B moves from 0 to 2, giving [A,C,B]; C moves from 1 to 0,
                            // giving [C,A,B]. A saved index past the end throws
                            // ArgumentOutOfRangeException; the catch below ends the load, and
                            // earlier columns keep their changes.
                            gridView.Columns.Move(oldPosition, newDisplayIndex);

                            // The remembered width is the saved width; if that is 0, the current
                            // width; if that is also 0, the width remembered earlier. Example:
                            // saved 0 and current 80 remember 80, then set the column to 0.
                            var currentWidth = loadedColumn.Width == 0 ? column.Width : loadedColumn.Width;
                            double originalWidth;
                            if (_originalColumnWidths.TryGetValue(column, out originalWidth) && currentWidth == 0) { 
                                currentWidth = originalWidth;
                            }
                            _originalColumnWidths[column] = currentWidth;

                            column.Width = loadedColumn.Width;

                            var loadedColumnHeader = loadedColumn.Header as GridViewColumnHeader;
                            if (loadedColumnHeader != null) {
                                if (_isVisibleChangedHandler != null) { header.IsVisibleChanged += _isVisibleChangedHandler; }

                                header.Visibility = loadedColumnHeader.Visibility;

                                if (_isVisibleChangedHandler != null) { header.IsVisibleChanged -= _isVisibleChangedHandler; }
                            }
                        }
                        else {
                            // A column missing from the saved layout is taken out of the view, not
                            // just hidden.
                            gridView.Columns.Remove(column);
                        }
                    }
                }
            }
            catch (XamlParseException) {
            }
            catch (ArgumentOutOfRangeException) {
            }
            finally {
                _freezeChanging = false;
            }
        }
        #endregion

        #region SaveLayout

        private void SaveLayout() {
            if (_freezeChanging) { return; }

            lock (this) {
                var gridView = View as GridView;
                // New columns are built because the live ones already belong to the view's
                // collection. Only the fields LoadLayout reads back are copied, plus Name.
                var gridViewCollection = new GridViewColumnCollection();
                foreach (var gridViewColumn in gridView.Columns.ToArray()) {
                    var header = gridViewColumn.Header as GridViewColumnHeader;
                    if (header == null) { continue; }

                    var modified = new GridViewColumn() {
                        Header = new GridViewColumnHeader(),
                    };
                    var wmodified = modified.Header as GridViewColumnHeader;
                    // Copied unchanged, so a collapsed column saves as 0 and an auto-sized column
                    // as NaN.
                    modified.Width = gridViewColumn.Width;

                    if (wmodified != null) {
                        wmodified.Tag = header.Tag;
                        if (!string.IsNullOrEmpty(header.Name)) { wmodified.Name = header.Name; }
                        wmodified.Visibility = header.Visibility;
                    }
                    gridViewCollection.Add(modified);
                }

                try {
                    // An empty view writes nothing and keeps the previous layout; a failure of
                    // either caught kind also leaves it unchanged.
                    if (gridViewCollection.Any()) {
                        var serializedContent = XamlWriter.Save(gridViewCollection);
                        // Raises OnLayoutChanged, which may reload this string through LoadLayout.
                        PersistableLayout = serializedContent;
                    }
                }
                catch (InvalidOperationException) {
                }
                catch (ArgumentOutOfRangeException) {
                }
            }
        }
        #endregion
    }
}
