/*
 * A ComboBox whose only item is a MyTreeData wrapper, with a tree shown inside its drop-down. The
 * closed box always shows the wrapper's StringToShow. TreeItemsSource is passed to
 * MyTreeData.ItemsSource, which makes the first element the CurrentItem. SelectedTreeItem pushes
 * into CurrentItem, and when the drop-down closes CurrentItem is pushed back into
 * SelectedTreeItem. The m_selRecursion flag keeps the two directions from feeding each other. The
 * tree view is looked up lazily inside the item's template, and its Tag records the last selected
 * TreeViewItem, which mouse-up and close handling then read.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System;
using System.Windows.Data;
using System.Threading;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;
using System.Windows.Media;
using System.Reflection;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// Interaction logic for GroupDropDown.xaml
    /// </summary>
    public partial class GroupDropDown : ComboBox
    {
        // Using a DependencyProperty as the backing store for TreeItemsSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TreeItemsSourceProperty =
            DependencyProperty.Register("TreeItemsSource",
            typeof(IEnumerable),
            typeof(GroupDropDown),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTreeItemsSourceChanged)));

        // Using a DependencyProperty as the backing store for SelectedTreeItem.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedTreeItemProperty =
            DependencyProperty.Register("SelectedTreeItem",
            typeof(object),
            typeof(GroupDropDown),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedTreeItemChanged)));


        /// <summary>
        /// Builds one TextBlock template bound to TreeData.StringToShow, then overrides the
        /// read-only SelectionBoxItemTemplate for this type through its non-public key, so the
        /// closed box shows that text.
        /// </summary>
        static GroupDropDown()
        {
            // The default of IsInDesignModeProperty is true only inside a designer, so the
            // template setup runs only at run time.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(FrameworkElement)).DefaultValue)
            {
                m_boxDataTemplate = new DataTemplate();
                FrameworkElementFactory txb_template = new FrameworkElementFactory(typeof(TextBlock));

                // FindAncestor resolves to the GroupDropDown that hosts the selection box, so the
                // text follows that instance's own MyTreeData.
                Binding txb_binding = new Binding() { Path = new PropertyPath("TreeData.StringToShow"), RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(GroupDropDown) } };
                txb_template.SetBinding(TextBlock.TextProperty, txb_binding);
                m_boxDataTemplate.VisualTree = txb_template;

                // Weird way to get at the private propertykey
                FieldInfo finfo = typeof(ComboBox).GetField("SelectionBoxItemTemplatePropertyKey", BindingFlags.Static | BindingFlags.NonPublic);

                // The key is a static field, so no instance is passed; holding it is what allows
                // metadata of the read-only property to be overridden.
                DependencyPropertyKey property_key = (DependencyPropertyKey)finfo.GetValue(null);

                // Overrides only for GroupDropDown, with the shared template as default and
                // CoerceTemplate as the coercion, so base ComboBox metadata is left as it was.
                property_key.OverrideMetadata(
                 typeof(GroupDropDown), new FrameworkPropertyMetadata(
                   m_boxDataTemplate,
                   TemplateChange,
                   CoerceTemplate)
                );
            }
        }

        private static void TemplateChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Static, so every GroupDropDown uses the same template; the per-instance text comes from
        /// the ancestor binding.
        /// </summary>
        private static DataTemplate m_boxDataTemplate;
        /// <summary>
        /// The single item in Items; it holds the tree source and the current tree item for this
        /// control.
        /// </summary>
        private MyTreeData m_treeData = new MyTreeData();

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MyTreeData TreeData { get { return m_treeData; } }

        /// <summary>
        /// Set to 1 while SelectedTreeItem and CurrentItem are being synchronised, so a change
        /// caused by the other direction is ignored.
        /// </summary>
        private int m_selRecursion = 0;
        /// <summary>
        /// Set to 1 while ItemGotFocus runs, because calling Focus can raise focus events that
        /// re-enter it.
        /// </summary>
        private int m_noRecursion = 0;

        /// <summary>
        /// Adding the wrapper and selecting index 0 gives the selection box a selected item to
        /// render through the overridden template; the wrapper stays the only ComboBox item.
        /// </summary>
        public GroupDropDown()
        {
            InitializeComponent();
            Items.Add(m_treeData);
            SelectedIndex = 0;

            m_treeData.PropertyChanged += TreeData_PropertyChanged;
        }



        /// <summary>
        /// Ignores baseValue and always yields the shared template, so any other value set on the
        /// property is replaced.
        /// </summary>
        private static object CoerceTemplate(DependencyObject d, object baseValue)
        {
            return m_boxDataTemplate;
        }

        private static void OnTreeItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GroupDropDown GroupDropDown = (GroupDropDown)d;
            GroupDropDown.OnTreeItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
        }

        /// <summary>
        /// Setting ItemsSource also resets CurrentItem, so a new source restarts the selection at
        /// its first element.
        /// </summary>
        protected virtual void OnTreeItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            m_treeData.ItemsSource = newValue;
        }

        [Bindable(true)]
        public IEnumerable TreeItemsSource
        {
            get { return (IEnumerable)GetValue(TreeItemsSourceProperty); }
            set { SetValue(TreeItemsSourceProperty, value); }
        }

        private static void OnSelectedTreeItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GroupDropDown GroupDropDown = (GroupDropDown)d;
            GroupDropDown.OnSelectedTreeItemChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Exchange returns the previous flag. A 1 means OnDropDownClosed is writing
        /// SelectedTreeItem from CurrentItem, so writing it back is skipped.
        /// </summary>
        protected virtual void OnSelectedTreeItemChanged(object oldValue, object newValue)
        {
            if (Interlocked.Exchange(ref this.m_selRecursion, 1) == 1)
            {
                return;
            }

            try
            {
                m_treeData.CurrentItem = newValue;
            }
            finally
            {
                // Reset in finally so that an exception thrown while setting CurrentItem cannot
                // leave syncing blocked for good.
                this.m_selRecursion = 0;
            }
        }

        public object SelectedTreeItem
        {
            get { return GetValue(SelectedTreeItemProperty); }
            set { SetValue(SelectedTreeItemProperty, value); }
        }

        private void TreeData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// Holds the tree source and the current item, and raises StringToShow whenever the current
        /// item changes or the current item reports any property change.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class MyTreeData : INotifyPropertyChanged
        {

            public IEnumerable ItemsSource
            {
                get
                {
                    return m_itemsSource;
                }
                // A null source clears CurrentItem. Otherwise the first enumerated element becomes
                // current, and an empty source leaves CurrentItem unchanged.
                set
                {
                    m_itemsSource = value;
                    OnPropertyChanged("ItemsSource");
                    if (value == null)
                    {
                        CurrentItem = null;
                    }
                    else
                    {
                        foreach (object t in value)
                        {
                            CurrentItem = t;
                            break;
                        }
                    }
                }
            }


            IEnumerable m_itemsSource = null;
            private object m_currentItem;

            /// <summary>
            /// Compares by reference, so a distinct but equal object still counts as a change. The
            /// handler moves from the old item to the new one, so only the current item's
            /// notifications refresh the text.
            /// </summary>
            public object CurrentItem
            {
                get
                {
                    return m_currentItem;
                }
                set
                {
                    bool changed = (value != m_currentItem);
                    if (value != m_currentItem)
                    {
                        INotifyPropertyChanged oldOne = m_currentItem as INotifyPropertyChanged;

                        if (oldOne != null)
                        {
                            oldOne.PropertyChanged -= SelItem_PropertyChanged;
                        }

                        m_currentItem = value;

                        OnPropertyChanged("CurrentItem");
                        OnPropertyChanged("StringToShow");

                        INotifyPropertyChanged newOne = value as INotifyPropertyChanged;
                        if (newOne != null)
                        {
                            newOne.PropertyChanged += SelItem_PropertyChanged;
                        }
                    }

                }
            }

            /// <summary>
            /// Fires for any property of the current item, not only the one that holds its text, so
            /// the displayed string is always re-read.
            /// </summary>
            private void SelItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                OnPropertyChanged("StringToShow");
            }

            /// <summary>
            /// A TreeViewItem shows its Header, and other items use ToString, so a
            /// StdDriveGroupInfo shows its Text. With no current item the result is empty.
            /// </summary>
            public string StringToShow
            {
                get
                {
                    TreeViewItem item = CurrentItem as TreeViewItem;
                    if (item == null)
                    {
                        object currItem = m_currentItem;
                        if (currItem != null) { return currItem.ToString(); }
                        return string.Empty;
                    }

                    return item.Header.ToString();
                }
            }

            #region INotify

            void OnPropertyChanged(string property)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(property));
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            #endregion

        }

        /// <summary>
        /// Finds the GroupTreeView named treeViewInTemplate in the content template of item
        /// container 0. It returns null while the container or presenter is not yet generated.
        /// m_treeView then stays null, so the next call tries again. Event handlers are attached
        /// only when the view is first found.
        /// </summary>
        private TreeView TreeView
        {
            get
            {

                lock (this)
                {
                    if (m_treeView == null)
                    {

                        ComboBoxItem item = (ComboBoxItem)ItemContainerGenerator.ContainerFromIndex(0);

						if (item == null)
						{
							return null;
						}

                        ContentPresenter cp = FindVisualChild<ContentPresenter>(item);

						if (cp == null)
						{
							return null;
						}

                        DataTemplate dataTemplate = cp.ContentTemplate;

                        m_treeView = (GroupTreeView)dataTemplate.FindName("treeViewInTemplate", cp);

						if (m_treeView == null)
						{
							return null;
						}
                        m_treeView.SelectedItemChanged += TreeView_SelectedItemChanged;
                        m_treeView.MouseLeftButtonUp += TreeView_MouseLeftButtonUp;
                        // handledEventsToo is true, so OnTreeItemSelected still runs after a
                        // TreeViewItem has marked Selected as handled.
                        m_treeView.AddHandler(TreeViewItem.SelectedEvent, new RoutedEventHandler(OnTreeItemSelected), true);
                    }
                }
                return m_treeView;
            }
        }

        /// <summary>
        /// Raises the ComboBox's SelectionChanged with empty added and removed lists, because a
        /// tree selection does not change the combo's single selected item.
        /// </summary>
        void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView tv = (TreeView)sender;
            OnSelectionChanged(new SelectionChangedEventArgs(SelectionChangedEvent, new List<object>(), new List<object>()));
        }

        GroupTreeView m_treeView;
        /// <summary>
        /// Tag holds the last selected TreeViewItem. The mouse-up is marked handled when nothing is
        /// selected yet, when the focused item has children, or when the pointer is outside the
        /// item. Only a release on a leaf inside its bounds passes on, which the existing comment
        /// ties to closing the box.
        /// </summary>
        void TreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem selectedTreeViewItem = TreeView.Tag as TreeViewItem;
            if (selectedTreeViewItem != null)
            {
                // If the item has children, do not close the box
                if (selectedTreeViewItem.IsKeyboardFocusWithin && selectedTreeViewItem.Items.Count != 0)
                {
                    e.Handled = true;
                    return;
                }

                // Checks the position against the item's own bounds. For example, on an item 120
                // wide, a release at X = 130 is outside and is swallowed.
                Point p = e.GetPosition(selectedTreeViewItem);

                if (p.X < 0 || p.X > selectedTreeViewItem.ActualWidth || p.Y < 0 || p.Y > selectedTreeViewItem.ActualHeight)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// OriginalSource is the TreeViewItem that raised Selected; it is kept in Tag for mouse-up
        /// and close handling.
        /// </summary>
        void OnTreeItemSelected(object sender, RoutedEventArgs e)
        {
               TreeView.Tag = e.OriginalSource;

        }


        /// <summary>
        /// Searches depth first and returns the first match in pre-order. It returns null when
        /// nothing under obj matches.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }

            return default(childItem);
        }


        /// <summary>
        /// Moves keyboard focus into the tree unless the tree already holds it; the flag drops
        /// nested calls that Focus triggers.
        /// </summary>
        void ItemGotFocus(object sender, RoutedEventArgs e)
        {
            if (Interlocked.Exchange(ref this.m_noRecursion, 1) == 1)
            {
                return;
            }


            try
            {
                if (!TreeView.IsKeyboardFocusWithin)
                {
                    TreeView.Focus();
                }
            }
            finally
            {
                Interlocked.Exchange(ref this.m_noRecursion, 0);
             }

         }

        /// <summary>
        /// With the box closed and no modifiers, Home, End, Up and Down open the drop-down instead
        /// of being handled by the closed combo. Other keys, open states and modified keys go
        /// straight to the base.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (IsDropDownOpen || Keyboard.Modifiers != ModifierKeys.None)
            {
                base.OnPreviewKeyDown(e);
                return;
            }

           // Focus and Invoke
            if (e.Key == Key.Home || e.Key == Key.End || e.Key == Key.Up || e.Key == Key.Down)
            {
                IsDropDownOpen = true;
                e.Handled = true;
                base.OnPreviewKeyDown(e);
              
                Popup popup = Template.FindName("PART_Popup", this) as Popup;
                if (popup != null)
                {
                    // Posted through the dispatcher so the popup has opened first. The same key is
                    // then re-sent as a KeyDown from the popup's presentation source, so the tree
                    // receives it.
                    Dispatcher.BeginInvoke(new Action(() =>
                    InputManager.Current.ProcessInput(
                      new KeyEventArgs(e.KeyboardDevice, PresentationSource.FromVisual(popup), 0, e.Key) { RoutedEvent = Keyboard.KeyDownEvent })
                   ));
                }
            }
            
            base.OnPreviewKeyDown(e);
        }


        /// <summary>
        /// When the last selected item has children, the first top-level tree item is selected
        /// instead. After base closing, CurrentItem is copied into SelectedTreeItem under the flag.
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            TreeViewItem selectedTreeViewItem = TreeView.Tag as TreeViewItem;

            TreeViewItem topTreeViewItem = null;
            if (TreeView.Items.Count > 0)
            {
                topTreeViewItem = TreeView.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
            }

            if (selectedTreeViewItem != null && 
                    selectedTreeViewItem.Items.Count != 0 &&
                    topTreeViewItem != null)
            {
                topTreeViewItem.IsSelected = true;
            }

            base.OnDropDownClosed(e);

            // If a sync is already running, the copy is skipped. Otherwise the flag makes
            // OnSelectedTreeItemChanged ignore the change caused by the assignment below.
            if (Interlocked.Exchange(ref this.m_selRecursion, 1) == 1)
            {
                return;
            }
            try
            {
                SelectedTreeItem = m_treeData.CurrentItem;
            }
            finally
            {
                this.m_selRecursion = 0;
            }
        }
    }

    /// <summary>
    /// A TreeView that mirrors its read-only SelectedItem into the SelectedItem_ dependency
    /// property and raises StringToShow on each selection change.
    /// </summary>
    internal class GroupTreeView : TreeView, INotifyPropertyChanged
    {
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);

            // SetCurrentValue keeps any binding on SelectedItem_ in place, unlike SetValue. A null
            // selection is not mirrored, so SelectedItem_ keeps the last non-null item.
            if (SelectedItem != null)
                this.SetCurrentValue(SelectedItem_Property, SelectedItem);

            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("StringToShow")); }
        }


        public object SelectedItem_
        {
            get { return (object)GetValue(SelectedItem_Property); }
            set { SetValue(SelectedItem_Property, value); }
        }



        // Using a DependencyProperty as the backing store for SelectedItem_.
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedItem_Property =
            DependencyProperty.Register("SelectedItem_", typeof(object),
              typeof(GroupTreeView),
              new UIPropertyMetadata(
                  new PropertyChangedCallback(SelectedItem_Changed)));

        static void SelectedItem_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           }

        /// <summary>
        /// Unlike MyTreeData.StringToShow, a selected item that is not a TreeViewItem gives an
        /// empty string here rather than its ToString.
        /// </summary>
        public string StringToShow
        {
            get
            {
                TreeViewItem item = SelectedItem as TreeViewItem;
                if (item == null)
                {
                   return string.Empty;
                }
                return item.Header.ToString();
            }
        }
    
        #region INotify
        /// <summary>
        /// Raised only from OnSelectedItemChanged, and only for StringToShow.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

    }
}
