/*
 * A WPF user control that lets the user pick several SearchTag entries into the bound SelectedList
 * by typing, choosing from a filtered drop-down, or toggling tag buttons. AvailableList is shown
 * through its default ListCollectionView, whose SearchFilter hides entries already selected and
 * entries that do not contain the typed text. Refresh re-runs that filter after each text or
 * selection change. Key, wheel and mouse handlers feed HandleKeys, which decides whether
 * DropdownPopup is open and which row is highlighted, and SelectSelectedItem, which adds an entry.
 * Most adds and removes also set or clear IsSelected on the matching Devicetags entry, keeping
 * both lists in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice;

namespace SELDALOR.AddDevice.CustomControls.SearchBarControl
{
    /// <summary>
    /// Interaction logic for MultiSelectTextBox.xaml
    /// </summary>
    public partial class MultiSelectTextBox : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor binds handlers for RemoveCommand, ShowDropDown and ShowTagPopupCommand,
        /// so XAML that raises one of those inside the control reaches the handlers below.
        /// </summary>
        public static RoutedUICommand RemoveCommand = new RoutedUICommand("Remove", "RemoveCommand", typeof(MultiSelectTextBox));
        public static RoutedUICommand EditCommand = new RoutedUICommand("Edit", "EditCommand", typeof(MultiSelectTextBox));
        public static RoutedUICommand ManageCommand = new RoutedUICommand("Manage", "ManageCommand", typeof(MultiSelectTextBox));

        public static RoutedUICommand ShowDropDown = new RoutedUICommand("ShowDropDown", "ShowDropDownCommand", typeof(MultiSelectTextBox));
        public static RoutedUICommand ShowTagPopupCommand = new RoutedUICommand("ShowTagPopup", "ShowTagPopupCommand", typeof(MultiSelectTextBox));

        #region DependencyProperty declarations
        public delegate IList FillAvailableListDelegate();

        /// <summary>
        /// The change callback installs SearchFilter on the default view of whichever collection is
        /// assigned. A newly assigned collection gets its own view, so the filter must be set again
        /// on each assignment.
        /// </summary>
        public static readonly DependencyProperty AvailableListProperty =
           DependencyProperty.Register("AvailableList", typeof(ObservableCollection<SearchTag>), typeof(MultiSelectTextBox), new UIPropertyMetadata(AvailableList_Changed));
        /// <summary>
        /// The default is null, and the selection handlers call Count, Add and Remove on it
        /// directly, so a list must be supplied before the user selects anything. Entries are read
        /// as IMultiSelctTextBoxData here, and as SearchTag by the toggle-button handler.
        /// </summary>
        public static readonly DependencyProperty SelectedListProperty =
            DependencyProperty.Register("SelectedList", typeof(IList), typeof(MultiSelectTextBox), new UIPropertyMetadata(null));
        public static readonly DependencyProperty AllowNewItemsProperty =
            DependencyProperty.Register("AllowNewItems", typeof(bool), typeof(MultiSelectTextBox), new UIPropertyMetadata(true));
        /// <summary>
        /// A null value means no limit. With a value of 3 and three entries already selected,
        /// SelectSelectedItem returns false and adds nothing.
        /// </summary>
        public static readonly DependencyProperty MaxSelectedItemsProperty =
            DependencyProperty.Register("MaxSelectedItems", typeof(int?), typeof(MultiSelectTextBox), new UIPropertyMetadata(null));
        #endregion



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for plain CLR properties such as FetchingData, which are not
        /// dependency properties and so would not notify bindings otherwise.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Constructor
        /// <summary>
        /// DataContext is set to the control itself, so bindings in its XAML resolve against its
        /// own properties rather than an inherited context. The placement callback lets
        /// PopupRepositioning decide where the drop-down appears.
        /// </summary>
        public MultiSelectTextBox()
        {
            InitializeComponent();

            DataContext = this;

            DropdownPopup.CustomPopupPlacementCallback += PopupRepositioning;
            CommandBindings.Add(new CommandBinding(RemoveCommand, RemoveCommand_Execute, RemoveCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(ShowDropDown, ShowDropDown_Execute, ShowDropDown_CanExecute));
            CommandBindings.Add(new CommandBinding(ShowTagPopupCommand, ShowTagPopupCommand_Execute, ShowTagPopupCommand_CanExecute));
        }
        #endregion

        #region Dependency Property
        
        public ObservableCollection<SearchTag> AvailableList
        {
            get { return (ObservableCollection<SearchTag>)GetValue(AvailableListProperty); }
            set { SetValue(AvailableListProperty, value); }
        }
        public IList SelectedList
        {
            get { return (IList)GetValue(SelectedListProperty); }
            set { SetValue(SelectedListProperty, value); }
        }
        public bool AllowNewItems
        {
            get { return (bool)GetValue(AllowNewItemsProperty); }
            set { SetValue(AllowNewItemsProperty, value); }
        }
        public int? MaxSelectedItems
        {
            get { return (int?)GetValue(MaxSelectedItemsProperty); }
            set { SetValue(MaxSelectedItemsProperty, value); }
        }

        /// <summary>
        /// Setting the value raises PropertyChanged, so anything bound to it updates.
        /// </summary>
        public Boolean FetchingData
        {
            get { return _fetchingData; }
            set
            {
                _fetchingData = value;
                NotifyPropertyChanged("FetchingData");
            }
        }

        /// <summary>
        /// Searched by DisplayText to mirror selection state into IsSelected. It has to be non-null
        /// whenever an entry is added or removed, because those paths call Any on it without
        /// checking.
        /// </summary>
        public SearchTag[] Devicetags { get; set; }

        /// <summary>
        /// Becomes true when AvailableList is assigned and false when F5 clears the list. While it
        /// is false, SelectSelectedItem opens the drop-down instead of adding.
        /// </summary>
        public bool MAvailableListLoaded;
        public bool _fetchingData;
      
        #endregion

        /// <summary>
        /// Re-evaluates SearchFilter for every item so the drop-down reflects the current text and
        /// selection. It does nothing when there is no view, for example when AvailableList is
        /// null.
        /// </summary>
        public void Refresh()
        {
            ListCollectionView v = GetListCollectionView();
            if (v != null)
                v.Refresh();
        }

        #region Eventhandlers
        /// <summary>
        /// Runs on every assignment of AvailableList, including the first, and afterwards marks the
        /// list as loaded.
        /// </summary>
        private static void AvailableList_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (((MultiSelectTextBox)sender) == null)
                return;
            ListCollectionView v = ((MultiSelectTextBox)sender).GetListCollectionView();
            if (v != null)
                v.Filter = new Predicate<object>(((MultiSelectTextBox)sender).SearchFilter);
            ((MultiSelectTextBox)sender).MAvailableListLoaded = true;
        }

        /// <summary>
        /// The command parameter is the entry to remove. A parameter that is not
        /// IMultiSelctTextBoxData is ignored. Refresh lets the removed entry show in the drop-down
        /// again.
        /// </summary>
        private void RemoveCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IMultiSelctTextBoxData tmp = e.Parameter as IMultiSelctTextBoxData;
            if (tmp != null)
            {
                SelectedList.Remove(tmp);
                RemoveSelectionFromTags(tmp.DisplayText);
                Refresh();
            }
        }

        private void ShowDropDown_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ShowDropDown_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DropdownPopup.IsOpen = true;
        }


        private void ShowTagPopupCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ShowTagPopupCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            TagPopup.IsOpen = true;
        }

        private void RemoveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Puts the drop-down under the control's root element, cancelling the offset WPF passes
        /// in. For example, with root height 30 and offset (5, 2), the point is (-4.99, 28). If the
        /// mouse is not over the control, InputHitTest gives null and the popup is closed.
        /// </summary>
        private CustomPopupPlacement[] PopupRepositioning(Size popupSize, Size targetSize, Point offset)
        {
            Point p = Mouse.GetPosition(this);
            IInputElement element = InputHitTest(p);
            if (element == null)
            {
                DropdownPopup.IsOpen = false;
            }
            Trace.WriteLine("PopupRepositioning - x: " + offset.X + " y: " + offset.Y + " height: " + root.ActualHeight + " - " + element);
            return new CustomPopupPlacement[] {
                new CustomPopupPlacement(new Point(0.01 - offset.X, root.ActualHeight-offset.Y), PopupPrimaryAxis.Horizontal)};
        }
        #endregion Eventhandler


        /// <summary>
        /// Returns true only when an entry was added. The Tab/Return handler uses this as
        /// e.Handled, so the key keeps its normal effect when nothing was added.
        /// </summary>
        private bool SelectSelectedItem()
        {
			if (MaxSelectedItems.HasValue)
			{
				if (SelectedList.Count >= MaxSelectedItems.Value)
					return false;
            }

            if (MAvailableListLoaded == false)
            {
				DropdownPopup.IsOpen = true;
                return false;
            }

            string strText = string.Empty;
            bool rt = false;

            // use the selected item in dropdownlistbox if the list is opened
            IMultiSelctTextBoxData newItem = null;
            // When the drop-down is open, the highlighted row is used. Otherwise the typed text
            // must equal an unselected entry's DisplayText, ignoring case. For example, "pump"
            // picks "Pump" unless "Pump" is already selected.
            if (DropdownPopup.IsOpen)
            {
                IMultiSelctTextBoxData tmp = m_searchDataListBox.SelectedItem as IMultiSelctTextBoxData;
                if (tmp != null)
                {
                    newItem = tmp;
                }
            }
            else
            {
                strText = m_searchTextBox.Text;

                foreach (IMultiSelctTextBoxData item in AvailableList)
                {
                    if (item != null && !SelectedList.OfType<IMultiSelctTextBoxData>().Any(s => s.DisplayText == item.DisplayText) && item.DisplayText.Equals(strText, StringComparison.InvariantCultureIgnoreCase))
                    {
                        newItem = item;
                        break;
                    }
                }
            }

            // add then new item
            if (newItem != null)
            {
                // After adding, the text is cleared, focus returns to the text box, the popup
                // closes and Refresh hides the new entry from the drop-down.
                SelectedList.Add(newItem);
                // only if the item is already in the list we set the property
                if (Devicetags.Any(x => x.DisplayText == newItem.DisplayText))
                {
                    SearchTag tag = Devicetags.First(x => x.DisplayText == newItem.DisplayText);
                    if (tag != null)
                    {
                        tag.IsSelected = true;

                    }
                }
                
                m_searchTextBox.Text = string.Empty;
                m_searchTextBox.Focus();
                DropdownPopup.IsOpen = false;
                rt = true;
                Refresh();
            }
            return rt;
        }

        /// <summary>
        /// This is the view filter for AvailableList. Non-IMultiSelctTextBoxData items and entries
        /// whose DisplayText matches a selected entry are hidden. Empty text shows all remaining
        /// entries. Otherwise a case-insensitive substring test applies: "mp" keeps "Pump" and
        /// hides "Valve".
        /// </summary>
        private bool SearchFilter(Object obj)
        {
            IMultiSelctTextBoxData dataObj = obj as IMultiSelctTextBoxData;
            if (dataObj != null)
            {
                if (SelectedList != null)
                {
                    foreach (object o in SelectedList)
                    {
                        IMultiSelctTextBoxData dataSel = o as IMultiSelctTextBoxData;
                        if (dataSel != null)
                        {
                            if (dataSel.DisplayText == dataObj.DisplayText)
                                return false;
                        }
                    }
                }
                if (m_searchTextBox.Text == string.Empty)
                    return true;
                if (dataObj.DisplayText.IndexOf(m_searchTextBox.Text, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The cast relies on the default view of an ObservableCollection being a
        /// ListCollectionView. For a null AvailableList, the null result passes through the cast
        /// unchanged.
        /// </summary>
        private ListCollectionView GetListCollectionView()
        {
            return (ListCollectionView)CollectionViewSource.GetDefaultView(AvailableList);
        }

        /// <summary>
        /// Walks up from the focused element and returns true on reaching this control or the
        /// drop-down list box. The list box needs its own check because popup content is not a
        /// visual descendant of the control.
        /// </summary>
        protected Boolean HasFocus()
        {
            DependencyObject Src;

            // Keyboard focus is used when it lies inside the control or its popup. Otherwise the
            // logical focus recorded in this focus scope is used.
            if (this.IsKeyboardFocusWithin || DropdownPopup.IsKeyboardFocusWithin)
                Src = Keyboard.FocusedElement as DependencyObject;
            else
                Src = FocusManager.GetFocusedElement(this) as DependencyObject;

            while (Src != null)
            {
                if (Src == this || Src == m_searchDataListBox)
                    return true;

                // don't use Logical like previous but Visual Parent since the IsContained in User Control tracks Visual not Logical
                DependencyObject Temp = VisualTreeHelper.GetParent(Src);
                if (Temp == null)
                {
                    // VisualParent does not work with toolbar, so we use this for Toolbar stuff.
                    FrameworkElement fe = Src as FrameworkElement;
                    if (fe != null)
                        Temp = fe.Parent;
                }

                Src = Temp;
            }

            return false;
        }


        /// <summary>
        /// Double-clicking a row adds the highlighted entry, just as Return does while the list is
        /// open.
        /// </summary>
        private void m_searchDataListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectSelectedItem();
        }

        /// <summary>
        /// Tab and Return commit the current choice. With the popup closed, the text binding is
        /// pushed to its source first, and a validation error stops the commit.
        /// </summary>
        private void m_searchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            Trace.WriteLine("m_searchTextBox_KeyDown" + e.Key + " Text: " + m_searchTextBox.Text);
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Return:
                    if (!DropdownPopup.IsOpen)
                    {
                        // force bindingsource update
                        var be = m_searchTextBox.GetBindingExpression(TextBox.TextProperty);
                        be.UpdateSource();
                        if (be.HasError)
                        {
                            return;
                        }
                    }
                    e.Handled = SelectSelectedItem();
                    break;
            }
        }

        /// <summary>
        /// Refresh runs on every key release so the filter follows the text the key just changed.
        /// Tab, Return, Up and Down are skipped because KeyDown or PreviewKeyDown already acted on
        /// them.
        /// </summary>
        private void m_searchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            Refresh();
            Trace.WriteLine("m_searchTextBox_KeyUp: " + e.Key + " Text: " + m_searchTextBox.Text);
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Return:
                case Key.Up:
                case Key.Down:
                    break;
                default:
                    // Passing false means a released Backspace can open or close the popup but
                    // never removes a selected entry. Removal happens only once, in
                    // PreviewKeyDown.
                    e.Handled = HandleKeys(e.Key, false);
                    break;
            }
        }

        /// <summary>
        /// Back, Up and Down are taken in the preview phase, before the TextBox uses them for caret
        /// movement or deletion.
        /// </summary>
        private void m_searchTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
			Trace.WriteLine("m_searchTextBox_PreviewKeyDown: " + e.Key + " Text: " + m_searchTextBox.Text);
            switch (e.Key)
            {
                case Key.Back:
                case Key.Up:
                case Key.Down:
                    e.Handled = HandleKeys(e.Key, true);
                    break;
                // F5 empties the available list and marks it unloaded, so the next commit opens
                // the drop-down instead of matching against an empty list.
                case Key.F5:
					MAvailableListLoaded = false;
                    AvailableList.Clear();
                    break;
            }
        }

        /// <summary>
        /// Works out whether the popup should be open (doShow) and which row to highlight
        /// (newIndex), then applies both. The return value tells the caller whether the key was
        /// consumed.
        /// </summary>
        private bool HandleKeys(Key Key, bool previewDown)
        {
            bool rt = false;

            bool? doShow = null;
            int? newIndex = null;

            switch (Key)
            {
                case Key.Down:
                    if (DropdownPopup.IsOpen)
                    {
                        // Down moves one row forward when the list is already open, so row 2
                        // becomes row 3.
                        newIndex = m_searchDataListBox.SelectedIndex + 1;
                    }
                    doShow = true;
                    rt = true;
                    break;
                case Key.Up:
                    if (DropdownPopup.IsOpen)
                    {
                        // Up stops at the first row: from index 0, Max(-1, 0) keeps 0.
                        newIndex = Math.Max(m_searchDataListBox.SelectedIndex - 1, 0);
                        doShow = true;
                        rt = true;
                    }
                    break;
                case Key.F4:
                    if (DropdownPopup.IsOpen)
                    {
                        doShow = false;
                    }
                    else
                    {
                        doShow = true;
                    }
                    rt = true;
                    break;
                case Key.Escape:
                    if (DropdownPopup.IsOpen)
                    {
                        doShow = false;
                        rt = true;
                    }

                    break;
                // Backspace only acts on empty text. In the preview phase it removes the last
                // selected entry, and in either phase it closes the popup.
                case Key.Back:
                    if (m_searchTextBox.Text == string.Empty)
                    {
                        if (previewDown && SelectedList.Count > 0)
                        {
                            IMultiSelctTextBoxData idata = SelectedList[SelectedList.Count - 1] as IMultiSelctTextBoxData;
                            SelectedList.RemoveAt(SelectedList.Count - 1);
                            Refresh();
                            RemoveSelectionFromTags(idata.DisplayText);
                        }
                        doShow = false;
                        rt = true;
                    }
                    break;
            }

            // Rule: if no open state has been calculated we calc here
            if (doShow == null)
            {
                if (m_searchTextBox.Text == string.Empty)
                {
                    doShow = false;
                }
                else
                {
                    ListCollectionView list = GetListCollectionView();
                    if (list == null || list.Count > 0)
                    {
                        doShow = true;
                    }
                    else
                    {
                        doShow = false;
                    }
                }
            }

            // change visibility
            if (doShow != null)
            {
                // A popup that was closed opens with the first row highlighted, so the first Down
                // shows row 0 rather than skipping it.
                if (DropdownPopup.IsOpen == false)
                    newIndex = null;

                DropdownPopup.IsOpen = (bool)doShow;
                if (DropdownPopup.IsOpen)
                {
                    if (newIndex != null)
                    {
                        m_searchDataListBox.SelectedIndex = (int)newIndex;
                        m_searchDataListBox.ScrollIntoView(m_searchDataListBox.SelectedItem);
                    }
                    else
                        m_searchDataListBox.SelectedIndex = 0;
                }
            }

            return rt;
        }

        /// <summary>
        /// Clears IsSelected on the first Devicetags entry with this DisplayText. If no entry
        /// matches, nothing changes.
        /// </summary>
        private void RemoveSelectionFromTags(string displayText)
        {
            if (Devicetags.Any(x => x.DisplayText == displayText))
             {
                SearchTag tag = Devicetags.First(x => x.DisplayText == displayText);
                if (tag != null)
                {
                    tag.IsSelected = false;

                }
            }
        }

        /// <summary>
        /// Wheel up acts like Up and wheel down like Down. A zero delta does nothing. The result of
        /// HandleKeys is not used, so the wheel event stays unhandled.
        /// </summary>
        private void m_searchTextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
                HandleKeys(Key.Up, false);
            else if (e.Delta < 0)
                HandleKeys(Key.Down, false);
        }

        /// <summary>
        /// Returns focus to the text box after a click in the list, so typing and Return keep
        /// working.
        /// </summary>
        private void m_searchDataListBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            m_searchTextBox.Focus();
        }

        /// <summary>
        /// Finds the AvailableList tag whose DisplayText equals the toggle button's content.
        /// Checking marks it selected and adds it. Unchecking removes the matching SearchTag from
        /// SelectedList and clears its IsSelected. A button with no matching tag changes nothing.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton)
            {
                ToggleButton toggleButton = sender as ToggleButton;

                SearchTag tag = AvailableList.FirstOrDefault(x => x.DisplayText == toggleButton.Content.ToString());
                if (tag != null)
                {
                    if (toggleButton.IsChecked == true)
                    {
                        tag.IsSelected = true;

                        SelectedList.Add(tag);
                        Refresh();
                    }
                    else if (SelectedList.Cast<SearchTag>().Any(i => i.DisplayText == toggleButton.Content.ToString()))
                    {
                        SearchTag t = SelectedList.Cast<SearchTag>().SingleOrDefault(i => i.DisplayText == toggleButton.Content.ToString());
                        if (t != null)
                        {
                            t.IsSelected = false;
                            SelectedList.Remove(t);
                        }
                    }                  
                }
            }
        }

        /// <summary>
        /// Clears the whole selection and resets IsSelected on every Devicetags entry.
        /// </summary>
        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            
                SelectedList.Clear();
                foreach (SearchTag tag in this.Devicetags)
                {
                    tag.IsSelected = false;
                }

        }
    }
}
