/*
 * Code-behind for the symbol picker, which shows a grouped symbol list beside a list of category
 * names kept in step with it. Picking a category scrolls the list to the top of that group, and
 * scrolling the list selects the group now at the top. The two flags stop each direction from
 * re-triggering the other. A text filter narrows the symbols and rebuilds the category names.
 * Select and Cancel set the host window's DialogResult, which ends ShowDialog.
 */
using JALROTIX.PVcGlobalDataService.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Interaction logic for SymbolCategories.xaml
    /// </summary>
    public partial class SymbolCategories : UserControl
    {
        /// <summary>
        /// Set just before a programmatic scroll so that the resulting ScrollChanged event is
        /// skipped once instead of reselecting a category.
        /// </summary>
        bool m_isSelectingCategory = false;
        /// <summary>
        /// True only while ScrollChanged sets the category selection, so the SelectionChanged
        /// handler does not scroll the list back.
        /// </summary>
        bool m_isChangingScroll = false;

        /// <summary>
        /// Used by DisableMaxMinbox to read and rewrite the host window's style bits.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hwnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hMenu, int nIndex, int dwNewLong);

        public SymbolCategories(IPVcGlobalDataService globalDataSvc)
        {
            InitializeComponent();

            // The view model is the DataContext, and GetVM casts it back, so DataContext must not
            // be replaced with another type.
            var vm = new SymbolCategoriesVM(globalDataSvc);
            DataContext = vm;
            // Subscribed before InitSymbolCategoriesInfo so that changes raised during
            // initialisation also reach the handler.
            vm.PropertyChanged += OnViewModelPropertyChanged;
            vm.InitSymbolCategoriesInfo();

            // Temporary source; BindSymbolCategories replaces it with the group names once the
            // list has loaded.
            _viewSymbolCategories.ItemsSource = _viewSymbolList.Items.Groups;
        }


        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedSymbol")
            {
                // Deferred to Render priority so the list has built its items before
                // ScrollIntoView runs; clearing the flag lets the resulting scroll update the
                // category selection.
                _viewSymbolList.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    m_isSelectingCategory = false;
                    _viewSymbolList.UpdateLayout();
                    _viewSymbolList.ScrollIntoView(GetVM().SelectedSymbol);
                }));
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns d itself or the first ScrollViewer
        /// below it, or null if there is none.
        /// </summary>
        ScrollViewer FindScrollViewer(DependencyObject d)
        {
            if (d is ScrollViewer)
            {
                return d as ScrollViewer;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(d); i++)
            {
                var sv = FindScrollViewer(VisualTreeHelper.GetChild(d, i));
                if (sv != null)
                    return sv;
            }

            return null;
        }

        /// <summary>
        /// Collects GroupItems in visual order but does not look inside a GroupItem, so only
        /// top-level groups are returned.
        /// </summary>
        List<GroupItem> GetGroupItems(DependencyObject d)
        {
            List<GroupItem> groupItems = new List<GroupItem>();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(d); i++)
            {
                var child = VisualTreeHelper.GetChild(d, i);
                GroupItem item = child as GroupItem;
                if (item != null)
                {
                    groupItems.Add(item);
                }
                else
                {
                    var groupItemChildren = GetGroupItems(child);
                    groupItems.AddRange(groupItemChildren);
                }
            }

            return groupItems;
        }

        /// <summary>
        /// The offset is the sum of the ActualHeights of the groups before the match: with groups A
        /// at 100, B at 200 and then C, selecting C scrolls to 300. An unknown name does not
        /// scroll.
        /// </summary>
        void SelectCategory(string groupName)
        {
            var allGroupItems = GetGroupItems(_viewSymbolList);
            double height = 0;
            for (int i = 0; i < allGroupItems.Count; i++)
            {
                var groupItem = allGroupItems[i];
                var collectionViewGroup = groupItem.Content as CollectionViewGroup;
                if (collectionViewGroup == null || (string)collectionViewGroup.Name != groupName)
                {
                    height += groupItem.ActualHeight;
                    continue;
                }

                var scrollViewer = FindScrollViewer(_viewSymbolList);
                if (scrollViewer == null)
                    break;

                m_isSelectingCategory = true;
                scrollViewer.ScrollToVerticalOffset(height);
                break;
            }
        }

        /// <summary>
        /// Finds the group at the top by subtracting group heights from the vertical offset until
        /// the result is negative: an offset of 250 with heights 100 and 200 gives 150, then -50,
        /// so the second group is selected. Nothing changes if that group is already selected.
        /// </summary>
        private void SymbolList_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (m_isSelectingCategory)
            {
                m_isSelectingCategory = false;
                return;
            }

            var allGroupItems = GetGroupItems(_viewSymbolList);

            var height = e.VerticalOffset;
            for (int i = 0; i < allGroupItems.Count; i++)
            {
                height -= allGroupItems[i].ActualHeight;
                if (height < 0)
                {
                    var collectionViewGroup = allGroupItems[i].Content as CollectionViewGroup;
                    if (collectionViewGroup == null || (string)_viewSymbolCategories.SelectedItem == (string)collectionViewGroup.Name)
                    {
                        break;
                    }

                    m_isChangingScroll = true;
                    _viewSymbolCategories.SelectedItem = (string)(collectionViewGroup.Name);
                    m_isChangingScroll = false;
                    break;
                }
            }
        }

        internal SymbolCategoriesVM GetVM()
        {
            return (SymbolCategoriesVM)DataContext;
        }

        private void ButtonSelect_Click(object sender, RoutedEventArgs e)
        {
            var win = Window.GetWindow(this);
            if (win != null)
                win.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            var win = Window.GetWindow(this);
            if (win != null)
                win.DialogResult = false;
        }

        private void ButtonImport_Click(object sender, RoutedEventArgs e)
        {
            GetVM().ImportImage();
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            GetVM().DeleteImage();
        }

        private void Filter_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var view = CollectionViewSource.GetDefaultView(_viewSymbolList.ItemsSource);
            // Keeps symbols whose title contains the filter text, ignoring case, plus those with
            // an empty title; for example, the filter pump keeps Pump_01.
            view.Filter = item =>
            {
                SymbolInfo symbolInfo = item as SymbolInfo;
                if (symbolInfo == null)
                {
                    return false;
                }

                return ((symbolInfo.Title.ToLower().Contains(Filter.Text.ToLower())) || (symbolInfo.Title == ""));
            };
            view.Refresh();

            // Rebuilt after Refresh because filtering can change which groups exist.
            BindSymbolCategories();
        }

        private void BindSymbolCategories()
        {
            ObservableCollection<string> items = new ObservableCollection<string>();

            if (_viewSymbolList.Items.Groups != null)
            {
                // Each group Name is cast to string, so a group keyed by a non-string value would
                // add a null entry.
                foreach (var group in _viewSymbolList.Items.Groups.Select(g => g as CollectionViewGroup))
                {
                    items.Add(group.Name as string);
                }
            }
            _viewSymbolCategories.ItemsSource = items;
        }

        private void _viewSymbolList_OnLoaded(object sender, RoutedEventArgs e)
        {
            BindSymbolCategories();
        }

        private void _viewSymbolCategories_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_isChangingScroll)
            {
                return;
            }

            // A pure deselection has no added item, so nothing scrolls.
            if (e.AddedItems.Count <= 0)
            {
                return;
            }

            var selectedCategory = e.AddedItems[0] as string;

            if (_viewSymbolList.Items.Groups == null)
            {
                return;
            }

            SelectCategory(selectedCategory);
        }

        /// <summary>
        /// Clears the minimize-box and maximize-box bits of the window style so the host window
        /// shows neither button; a null window is ignored.
        /// </summary>
        void DisableMaxMinbox(Window win)
        {
            if (win != null)
            {
                var GWL_STYLE = -16;
                var WS_MINIMIZEBOX = 131072;
                var WS_MAXIMIZEBOX = 65536;
                var hwnd = new WindowInteropHelper(win).Handle;
                int style = GetWindowLong(hwnd, GWL_STYLE);
                style = style & ~WS_MAXIMIZEBOX;
                style = style & ~WS_MINIMIZEBOX;
                SetWindowLong(hwnd, GWL_STYLE, style);
            }
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Parent is a Window when the control is set directly as a window's Content, as
            // ImageEditorCategories does.
            DisableMaxMinbox(this.Parent as Window);
        }
    }
}
