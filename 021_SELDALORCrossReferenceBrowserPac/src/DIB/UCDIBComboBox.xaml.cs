/*
 * Wraps an editable ComboBox whose dropdown popup hosts a DataItemBrowser, and reports the item
 * picked there as the control's selection. Opening the dropdown initializes the browser with the
 * manager passed to SetViewManager and the current text. Picking an item raises
 * ComboboxItemSelected, shows the name as a single tag in the template's items control and closes
 * the popup. Focus, text and tag changes all raise PropertyChanged for ComboShowHintText so
 * bindings re-read it. The manager must be set before the dropdown opens. The browser is captured
 * only in DataItemBrowser_Loaded, so selection, key and focus handling need that event to have
 * run.
 */
namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    #region References

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.UI.WindowsControl.DIBClient;
    using TorvaZa.UI.Views;
    using System.Windows.Controls;
    using ZalveLia.Workbench.Aam;

    #endregion

    /// <summary>
    /// Interaction logic for UCDIBComboBox.xaml
    /// </summary>    
    public partial class UCDIBComboBox : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by SetViewManager and used when the dropdown opens, so it must be assigned before
        /// the user can open it.
        /// </summary>
        private DIBClientManager _viewManager;
        /// <summary>
        /// Looked up from the template in dibComboBox_DropDownOpened; the selection, Escape and
        /// focus handlers that close it rely on the dropdown having been opened at least once.
        /// </summary>
        private Popup popup;
        /// <summary>
        /// True between GotFocus and LostFocus or LostKeyboardFocus of the editable text box; while
        /// true the hint text is hidden.
        /// </summary>
        private bool dibComboboxFocused = false;
        /// <summary>
        /// Assigned from the sender in DataItemBrowser_Loaded.
        /// </summary>
        private DataItemBrowser dib;
        /// <summary>
        /// Items control in the template that shows the selected name as a tag; it can be null at
        /// construction, so UpdateItemsControlVisibility looks it up again.
        /// </summary>
        private ItemsControl iControls = null;
        /// <summary>
        /// Set when SetNameOnSetContext finds no text box yet; OnLoad consumes and resets it.
        /// </summary>
        private bool setContextCalledBeforeLoad = false;

        public bool ComboShowHintText
        {
            get
            {
                string str = (dibComboBox.Template.FindName("PART_EditableTextBox", dibComboBox) as TextBox).Text;
                // The hint shows only when the box is unfocused, its text is empty and no tag is
                // shown. For example, unfocused with empty text but one tag gives false.
                if (dibComboboxFocused || !string.IsNullOrEmpty(str) || (iControls != null && iControls.Items.Count > 0))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Bubbling routed event, registered under the name "ClearNameFilter" and raised by
        /// ClearText_Click.
        /// </summary>
        public static readonly RoutedEvent ClearTextEvent =
      EventManager.RegisterRoutedEvent("ClearNameFilter",
                                       RoutingStrategy.Bubble,
                                       typeof(RoutedEventHandler),
                                       typeof(UCDIBComboBox));

        #region public methods

        public UCDIBComboBox()
        {
            InitializeComponent();

            // This lookup may return null if the template is not applied yet; later calls retry
            // it.
            iControls = dibComboBox.Template.FindName("VariableTagItemsControl", dibComboBox) as ItemsControl;
        }

        public void SetViewManager(DIBClientManager clientManager)
        {
            _viewManager = clientManager;
        }

        public void OnLoad(string nameFilter)
        {
            // Clears a stale tag when the incoming filter is empty.
            UpdateItemsControlVisibility(nameFilter);

            // Reapplies a name that arrived before the text box existed, then resets the flag so
            // the name is applied only once.
            if (setContextCalledBeforeLoad)
            {
                // If SetContext() was called before OnLoad() --> Set the Name again
                SetNameOnSetContext(nameFilter);
                setContextCalledBeforeLoad = false;
            }
        }

        public void SetName(string name)
        {
            UpdateItemsControlVisibility(name);

            // Unlike SetNameOnSetContext, this only sets the text; it adds no tag and records
            // nothing when the text box is absent.
            TextBox tb = dibComboBox.Template.FindName("PART_EditableTextBox", dibComboBox) as TextBox;

            if (tb != null)
            {
                tb.Text = name;
            }
        }

        public void SetNameOnSetContext(string name)
        {
            TextBox tb = dibComboBox.Template.FindName("PART_EditableTextBox", dibComboBox) as TextBox;
            if (tb != null)
            {
                tb.Text = name;
            }
            else
            {
                // 'SetName' was called before TextBox Loaded. Call it again in OnLoad()
                setContextCalledBeforeLoad = true;
            }
            // The tag list holds at most one entry: it is cleared before adding, so the new name
            // replaces any earlier one.
            if (iControls != null)
            {
                iControls.Items.Clear();
                iControls.Visibility = System.Windows.Visibility.Visible;
                iControls.Items.Add(name);
            }

            // Hint visibility depends on the text and tags just changed, so bindings are told to
            // re-read it.
            NotifyPropertyChanged("ComboShowHintText");
        }

        private void UpdateItemsControlVisibility(string name)
        {
            iControls = dibComboBox.Template.FindName("VariableTagItemsControl", dibComboBox) as ItemsControl;
            // Only an empty name with existing tags clears the list; a non-empty name leaves the
            // tags as they are. Hidden, unlike Collapsed, keeps the layout space.
            if ((iControls != null && string.IsNullOrEmpty(name) && iControls.Items.Count > 0))
            {
                iControls.Items.Clear();
                iControls.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        void dibComboBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Hack - For show hint text, Need at least one item in the Combo. Else iControls is empty list
            DibComboBoxItem item = new DibComboBoxItem();
            // The placeholder is also selected, and the combo's height, font size and alignment
            // are fixed here in code.
            dibComboBox.Items.Add(item);
            dibComboBox.SelectedItem = item;
            dibComboBox.Height = 26;
            dibComboBox.FontSize = 12;
            dibComboBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
        }

        void DataItemBrowser_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            dib = sender as DataItemBrowser;
        }

        #endregion

        #region private methods

        //Using gui id and calling get value, because crossreferencebrowserSceneproxy.currentMessage is returning wrong values in some cases.
        void DataItemBrowser_ItemSelected(object sender, System.Windows.RoutedEventArgs e)
        {
            // The tree ID is split on dots and only the last segment is used, as both full and
            // short name. For example "A.B.Tag1" gives "Tag1" for both, and the value is looked up
            // with "Tag1".
            string[] fullData = dib.SelectedDataItemBase.GUITreeViewID.Split('.');
            string fullName = fullData[fullData.Length - 1];
            string shortName = fullData[fullData.Length - 1];
            object dataValue = dib.SelectedDataItemBase.GetObjectMapValue(fullName);
            string ddt = dib.SelectedDataItemBase.CommonDataType;

            // The delegate is copied to a local so the null check and the call see the same
            // handler list.
            EventHandler handler = ComboboxItemSelected;
            if (handler != null)
            {
                // Subscribers receive the name, value and common data type inside a
                // DIBItemSelectionContext carried by DIBRoutedEventArgs.
                var eventArgs = new DIBRoutedEventArgs(new DIBItemSelectionContext(fullName, shortName, dataValue, ddt));
                handler(this, eventArgs);
            }

            if (iControls != null)
            {
                iControls.Items.Clear();
                iControls.Visibility = System.Windows.Visibility.Visible;
                iControls.Items.Add(fullName);
            }
            NotifyPropertyChanged("ComboShowHintText");
            // After the tag is shown, the popup closes and keyboard focus returns to the combo.
            popup.IsOpen = false;
            Keyboard.Focus(dibComboBox);
        }

        private void dibComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // To handle CCW-10621  
            if (e.Key == Key.Escape)
            {
                // Escape closes the popup only when the search context menu is closed; otherwise
                // the key is left unhandled for the menu.
                if (!dib.IsSearchControlContextMenuOpen())
                {
                    e.Handled = true;
                    popup.IsOpen = false;
                    return;
                }
            }
            // To handle CCW-10416 & CCW-10420 & CCW-10421 
            else if (e.Key == Key.Down || e.Key == Key.Up)
            {
                // Up or Down moves focus to the grid and returns without marking the key handled.
                if (dib.IsDataGridFocusedWithNoSelection() || Keyboard.FocusedElement == this)
                {
                    dib.ProcessKeyboardRequestFocusToGrid();
                    return;
                }
            }
            // To handle CCW-11600
            if (Keyboard.Modifiers == (ModifierKeys.Control) && e.Key == Key.F ||
            (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F))
            {
                e.Handled = true;
                dib.ProcessKeyboardRequestFocusToSearch();
            }
            else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.L) ||
                (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.L))
            {
                e.Handled = true;
                dib.ProcessKeyboardRequestFocusToGrid();
            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // Alt with arrows drills out or in and selects the previous or next item in the
                // browser.
                if (e.SystemKey == Key.Left)
                {
                    e.Handled = true;
                    dib.ProcessKeyboardRequestDrillOut();
                }
                else if (e.SystemKey == Key.Right)
                {
                    e.Handled = true;
                    dib.ProcessKeyboardRequestDrillIn();
                }
                else if (e.SystemKey == Key.Up)
                {
                    e.Handled = true;
                    dib.ProcessKeyboardRequestSelectPrevious();
                }
                else if (e.SystemKey == Key.Down)
                {
                    e.Handled = true;
                    dib.ProcessKeyboardRequestSelectNext();
                }
                else if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
                {
                    // A bare Alt press is marked handled unless the search context menu is open.
                    if (!dib.IsSearchControlContextMenuOpen())
                    {
                        e.Handled = true;
                    }
                }
            }
            else
            {
                return;
            }
        }

        private void dibComboBox_DropDownOpened(object sender, EventArgs e)
        {
            ComboBox cBox = sender as ComboBox;
            if (cBox != null)
            {
                // The popup is fetched from the template on every open.
                popup = cBox.Template.FindName("PART_Popup", cBox) as Popup;

                // Order matters here: the browser type is set, the manager sets up the browser
                // with a fresh StringBuilder and records the typed text as launch string, and then
                // the browser is initialized with that same text.
                dib.BrowserType = "tag";

                _viewManager.InitializeDIBControlOnStartup(dib, new System.Text.StringBuilder());

                _viewManager.InitialLaunchString = dibComboBox.Text;

                dib.Initialize(_viewManager, dibComboBox.Text);

                // The popup is placed below the combo with a minimum height of 300 and opened
                // explicitly.
                popup.PlacementTarget = dibComboBox;
                popup.Placement = PlacementMode.Bottom;
                popup.MinHeight = 300;
                popup.IsOpen = true;
            }
        }

        private void dibComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Editing is turned back on each time the dropdown closes.
            dibComboBox.IsEditable = true;
        }

        // To close the popup when any elements other than the popup gets focus
        private void dibComboBoxPopup_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            // Checks run in order: no focused element closes the popup; an open child window sends
            // focus back to the browser; a toggle button keeps the popup only if it is the search
            // MRU button; otherwise the popup stays open while focus remains in the popup, the
            // browser or a menu or popup anchored inside, and closes for anything else.
            if (Keyboard.FocusedElement == null)
            {
                popup.IsOpen = false;
            }
            else if (dib.ChildWindowOpen)
            {
                Keyboard.Focus(dib);
            }
            // If MRU button is clicked show the context menu.
            else if (Keyboard.FocusedElement is ToggleButton)
            {
                if ((Keyboard.FocusedElement as ToggleButton).Name == "SearchMruBtn")
                {
                    dib.ProcessKeyboardRequestFocusToSearch();
                }
                else
                {
                    popup.IsOpen = false;
                }
            }
            // If the current keyboard focused element is within the context menu, then close the popup --> CCW-10460, Else set focus to DIB.
            else
            {
                // While any browser context menu is open, focus and popup state are left
                // unchanged.
                if (dib.IsAnyContextMenuOpen())
                {
                    return;
                }

                if (popup.IsAncestorOf(Keyboard.FocusedElement as DependencyObject))
                {
                    Keyboard.Focus(dib);
                }
                else if (dib.IsAncestorOf(Keyboard.FocusedElement as DependencyObject))
                {
                    return;
                }
                else if (Keyboard.FocusedElement is ContextMenu) //Handling for Context Menus Pane : To Resolve CCW-6108
                {
                    var menuElement = (Keyboard.FocusedElement as ContextMenu);
                    if (menuElement.PlacementTarget != null && dib.IsAncestorOf(menuElement.PlacementTarget))
                    {
                        Keyboard.Focus(dib);
                    }
                    else
                    {
                        popup.IsOpen = false;
                    }
                }
                else if (WPFControls.FindAncestor<Popup>(Keyboard.FocusedElement as FrameworkElement) != null)
                {
                    var p = WPFControls.FindAncestor<Popup>(Keyboard.FocusedElement as FrameworkElement);
                    // This check uses the user control's own IsAncestorOf, whereas the context
                    // menu branch tests against the browser.
                    if (p.PlacementTarget != null && IsAncestorOf(p.PlacementTarget))
                    {
                        Keyboard.Focus(dib);
                    }
                    else
                    {
                        popup.IsOpen = false;
                    }
                }
                else
                {
                    popup.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Raised from DataItemBrowser_ItemSelected with DIBRoutedEventArgs passed as EventArgs, so
        /// subscribers cast to reach the selection context.
        /// </summary>
        public event EventHandler ComboboxItemSelected;
        private void OnComboboxItemSelected(object sender, EventArgs e)
        {
            if (ComboboxItemSelected != null)
            {
                ComboboxItemSelected(sender, e);
            }
        }

        /// <summary>
        /// Raised on every edit of the template text box, passing its TextChangedEventArgs.
        /// </summary>
        public event EventHandler ComboboxTextChanged;
        private void OnComboboxTextChanged(object sender, EventArgs e)
        {
            if (ComboboxTextChanged != null)
            {
                ComboboxTextChanged(sender, e);
            }
        }

        /// <summary>
        /// Placeholder item added on load; ToString returns ID, which stays null unless set, so the
        /// item shows no text.
        /// </summary>
        private class DibComboBoxItem
        {
            public string ID { get; set; }

            public override string ToString()
            {
                return ID;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Forwards the edit to subscribers, then re-evaluates the hint.
        /// </summary>
        private void PART_EditableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            EventHandler handler = ComboboxTextChanged;
            if (handler != null)
                handler(this, e);
            NotifyPropertyChanged("ComboShowHintText");
        }

        private void PART_EditableTextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NotifyPropertyChanged("ComboShowHintText");
        }

        private void PART_EditableTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            dibComboboxFocused = true;
            NotifyPropertyChanged("ComboShowHintText");
        }

        private void PART_EditableTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            dibComboboxFocused = false;
            NotifyPropertyChanged("ComboShowHintText");
        }

        private void PART_EditableTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            dibComboboxFocused = false;
            NotifyPropertyChanged("ComboShowHintText");
        }

        private void ClearText_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The routed event is raised before the text is cleared; clearing then fires
            // TextChanged, which also raises ComboboxTextChanged.
            RaiseEvent(new RoutedEventArgs(ClearTextEvent));
            (dibComboBox.Template.FindName("PART_EditableTextBox", dibComboBox) as TextBox).Text = string.Empty;
            Keyboard.Focus(dibComboBox);
            NotifyPropertyChanged("ComboShowHintText");
        }

        /// <summary>
        /// Add/Remove ClearName event
        /// </summary>
        public event RoutedEventHandler ClearNameFilter
        {
            // The CLR event maps onto the routed ClearTextEvent, so handlers attached here receive
            // it through the routed event system.
            add { AddHandler(ClearTextEvent, value); }
            remove { RemoveHandler(ClearTextEvent, value); }
        }
        #endregion
    }    
}
