#pragma warning disable 1591

namespace SELDALOR.CrossReferenceBrowserPackage.View
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Workbench.Aam.Dictionary;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.JALRITO.CrossReference.Api;
    using SELDALOR.CrossReferenceBrowserPackage.DIB;
    using SELDALOR.CrossReferenceBrowserPackage.ViewModel;
    using SELDALOR.NavigationService;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.UI.WindowsControl.DIBClient;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using DisplayThemeManagerService;

    public partial class CrossReferenceBrowserControl : UserControl, IComponentConnector
    {
        #region Private Members

        private CrossReferenceBrowserControlViewModel _crossReferenceBrowserViewModel;
        private DatagridColumnHeaderPopup _popUpColumn;
        private DIBClientManager _viewManager;
        private RA_CCW_CrossReferenceBrowserPackage _package;
        private IDisplayThemeManagerService displayThemeManagerService;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrossReferenceBrowserControl"/> class.
        /// </summary>
        public CrossReferenceBrowserControl()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Must be called once after construction; the view model, data context and event hookups
        /// are all created here, so handlers that use the view model must not run before it.
        /// </summary>
        public void Initialize(Package package)
        {
            // Any package that is not RA_CCW_CrossReferenceBrowserPackage leaves the control
            // without a view model, and every later handler that touches it would then throw.
            _package = package as RA_CCW_CrossReferenceBrowserPackage;
            if (_package == null)
            {
                // unit test case
                return;
            }

            _crossReferenceBrowserViewModel = new CrossReferenceBrowserControlViewModel(_package.CrossReferenceService);
            this.DataContext = _crossReferenceBrowserViewModel;

            // Detached again in OnToolWindowDispose; the view model raises this so the name
            // combobox is rebuilt for the new data.
            _crossReferenceBrowserViewModel.DIBDataRefreshed += _crossReferenceBrowserViewModel_DIBDataRefreshed;


            // The theme service is optional; when it cannot be found the list is simply not
            // refreshed on theme changes. This handler is never unsubscribed in
            // OnToolWindowDispose.
            displayThemeManagerService = Package.GetGlobalService(typeof(IDisplayThemeManagerService)) as IDisplayThemeManagerService;
            if (displayThemeManagerService != null)
                displayThemeManagerService.ThemeChangedHandeler += RefreshDataOnThemeChanged;

            // The first load happens here, after the data context and subscriptions are in place,
            // so the name combobox receives a view manager built from real solution data.
            RefreshData();

        }

          private void RefreshDataOnThemeChanged(object sender, ThemeChangedEventArgs e)
         {

             // Only refreshes while the window is visible, which avoids a full model rescan for a
             // hidden tool window on every theme switch.
             if (_package != null && _package.CrossReferenceService.IsCrossReferenceWindowVisible())
             {
                 RefreshData();
             }

         }
        #region Event Handlers

        private void comboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshDIBViewManager();
        }

        /// <summary>
        /// Handles the Loaded event of the comboBoxName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void comboBoxName_Loaded(object sender, RoutedEventArgs e)
        {
            comboBoxName.OnLoad(_crossReferenceBrowserViewModel.NameFilter);
        }

        /// <summary>
        /// Handles the TextChanged event of the comboBoxName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void comboBoxName_ComboboxTextChanged(object sender, EventArgs e)
        {
            // While a special name filter is active (set from a selection or context), typed text
            // must not overwrite NameFilter.
            if (!_crossReferenceBrowserViewModel.SpecialFilterAppliedForName)
            {
                // Assumes the event args are RoutedEventArgs whose Source is the inner TextBox;
                // any other sender shape throws an InvalidCastException.
                var txtbox = (TextBox)((RoutedEventArgs)e).Source;
                _crossReferenceBrowserViewModel.NameFilter = txtbox.Text;
            }
        }
        /// <summary>
        /// Handles the ComboboxSelected event of the comboBoxName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void comboBoxName_ItemSelected(object sender, EventArgs e)
        {
            // The as-cast yields null for other argument types, and the next line would then throw
            // a NullReferenceException.
            var selectionArgs = e as DIBRoutedEventArgs;
            _crossReferenceBrowserViewModel.SetContextFromDIBControl(selectionArgs.DIBItemSelectionContext);
        }

        /// <summary>
        /// Handles the intentional clearing of the Name filter combobox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void comboBoxName_ClearNameFilter(object sender, RoutedEventArgs e)
        {
            // Both context filters are cleared before the name is reset, so the next refresh is no
            // longer narrowed to the previous selection.
            _crossReferenceBrowserViewModel.DIBSelectionContextFilter = null;
            _crossReferenceBrowserViewModel.NavigationContextFilter = null;
            comboBoxName.SetName(string.Empty);
        }

        /// <summary>
        /// Handles the Click event of the btnRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Handles the Click event of the btnClearFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClearFilter_Click(object sender, RoutedEventArgs e)
        {
            // Resetting the filters alone does not update the grid; the explicit refresh below
            // applies the result.
            _crossReferenceBrowserViewModel.ResetColumnFilters();
            _crossReferenceBrowserViewModel.RefreshResultWhenColumnFilterChanged();
        }

        /// <summary>
        /// Called when [click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UnusedResult_Click(object sender, RoutedEventArgs e)
        {
            // FindToolWindow is called with create=true, so the unused-variables window is created
            // on first use; the helper throws instead of returning null.
            IVsWindowFrame windowFrame = (IVsWindowFrame)GetCrossReferenceUnusedVariableBrowserWindow().Frame;
            windowFrame.Show();
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the datagridResults control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void datagridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = (CrossReferenceRowViewModel)datagridResults.SelectedItem;
            if (row != null)
            {
                row.GoToCrossReference();
            }
        }

        /// <summary>
        /// Handles the Custom Header click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CustomButtonClick(object sender, RoutedEventArgs e)
        {
            // The routed ButtonClick event is raised by the header control itself, so the sender
            // is the DatagridColumnControl and HeaderName is the key into Columns.
            var cmbCtrl = sender as DatagridColumnControl;
            if (cmbCtrl != null)
            {
                var columnName = cmbCtrl.HeaderName;
                List<string> ineffectiveFilter = _crossReferenceBrowserViewModel.GetIneffectiveFilters(columnName);
                // Only the latest popup content is kept in this field; each click builds a new
                // popup and column filter editor.
                _popUpColumn = new DatagridColumnHeaderPopup(_crossReferenceBrowserViewModel.Columns[columnName], ineffectiveFilter);

                // StaysOpen=false closes the popup on an outside click, and that Closed event is
                // what applies the column filter. NaN width and height size the popup to its
                // content.
                var popup = new Popup
                {
                    Child = _popUpColumn,
                    PlacementTarget = (DatagridColumnControl)sender,
                    StaysOpen = false,
                    VerticalOffset = 2,
                    HorizontalOffset = 50,
                    Width = double.NaN,
                    Height = double.NaN,
                    IsOpen = true
                };

                popup.Closed += OnPopupClosed;
            }
        }

        /// <summary>
        /// Called when popup is closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnPopupClosed(object sender, EventArgs e)
        {
            _crossReferenceBrowserViewModel.RefreshResultWhenColumnFilterChanged();
        }

        /// <summary>
        /// Go to Location of the selected option
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void GoToLocation_Click(object sender, RoutedEventArgs e)
        {
            // The context menu's Tag is set to the clicked row in
            // datagridResults_MouseRightButtonUp before it opens; the casts assume the MenuItem's
            // parent is that ContextMenu.
            CrossReferenceRowViewModel row = (CrossReferenceRowViewModel)((ContextMenu)((MenuItem)sender).Parent).Tag;
            row.GoToCrossReference();
        }

        /// <summary>
        /// Edit Variable location
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void EditVariable_Click(object sender, RoutedEventArgs e)
        {
            CrossReferenceRowViewModel row = (CrossReferenceRowViewModel)((ContextMenu)((MenuItem)sender).Parent).Tag;

            // The POU parent is preferred as the dialog scope; the resource is the fallback, taken
            // from the referring element when the symbol has no resource ancestor.
            IAcfPou pou = AcfUtil.GetParentOfType<IAcfPou>(row.ReferredSymbolicElement);
            IAcfResource res = AcfUtil.GetParentOfType<IAcfResource>(row.ReferredSymbolicElement);

            if (res == null)
                res = row.ReferringElement as IAcfResource;

            var serviceProvider = SolutionItemsUtil.GetServiceProvider();

            // Only variable rows get an editor; this menu item only appears in the variable
            // context menu.
            if (row.Type == CrossReferenceType.Variables)
            {
                var v = serviceProvider.GetService(typeof(IWbVariableSelectorManager))
                    as IWbVariableSelectorManager;
                IAcfVariableAccess acc = ZalveLia.Workbench.PluginUtilities.Expressions.ExpressionFactory.GetVariableAccessFromFullName(serviceProvider,
                    ((IAcfNamedPart)row.ReferredSymbolicElement).FullName);

                // If neither a POU nor a resource is found, no dialog is shown.
                if (pou != null)
                    v.ShowSelectionDialog(pou, acc, false, WbVisibleGridType.All);
                else if (res != null)
                    v.ShowSelectionDialog(res, acc, false, WbVisibleGridType.All);
            }
        }
        #endregion

        #region Private Methods
        void _crossReferenceBrowserViewModel_DIBDataRefreshed(object sender, EventArgs e)
        {
            RefreshDIBViewManager();
        }

        /// <summary>
        /// Allows us to set the context of the cross reference browser through messages originating from the solution tree
        /// or resource and program editors.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="contextAccessName">Access name of the context.</param>
        public void SetContext(IAcfSymbolicElement element, string contextAccessName)
        {
            // The busy cursor is reset in finally, so an exception while setting the context
            // cannot leave the wait cursor stuck.
            SetBusyState(true);
            try
            {
                // this is mostly for the MOV instruction program dialog where the name of the program
                // variable is '1 gain'. The '1 gain' is the default value that is once dropped we lose.
                // which is the intended behavior, but to achieve it we need to set it to something else.
                var accessName = contextAccessName.Equals("1 gain") ? "MOV" : contextAccessName;

                // this sets the index of the Type combobox. (Update controls)
                comboBoxType.SelectedItem = CrossReferenceTypeExtractor.Resolve(element);
                comboBoxName.SetNameOnSetContext(accessName);

                // this instructs the view model to refresh and filter based on the above.
                NavigationContextFilter nav = new NavigationContextFilter(element, accessName);
                this._crossReferenceBrowserViewModel.SetContext(nav);
            }
            finally
            {
                SetBusyState(false);
            }
        }

        public void OnToolWindowDispose()
        {
            // Unsubscribing here releases the control from the view model's event list when the
            // tool window is disposed.
            _crossReferenceBrowserViewModel.DIBDataRefreshed -= _crossReferenceBrowserViewModel_DIBDataRefreshed;
            _crossReferenceBrowserViewModel.OnToolWindowDispose();
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        private void RefreshData()
        {
            //we still are going to use the same logic for refresh even though there may be extra SCANs happening.
            SetBusyState(true);
            try
            {
                // The model is refreshed first, because the view manager below is built from its
                // TypeFilter and SolutionData.
                _crossReferenceBrowserViewModel.RefreshModel();
                RefreshDIBViewManager();
            }
            finally
            {
                SetBusyState(false);
            }
        }

        /// <summary>
        /// Walks up the visual tree, starting with the element itself, until it reaches a T or
        /// returns null at the root.
        /// </summary>
        private DependencyObject GetVisualTreeParentOfType<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            DependencyObject result = dependencyObject;
            while (result != null && !(result is T))
            {
                result = VisualTreeHelper.GetParent(result);
            }
            return result;
        }

        /// <summary>
        /// Refreshes the DIB view manager.
        /// </summary>
        private void RefreshDIBViewManager()
        {
            // A new manager is created on every type change or refresh, so the name suggestions
            // always match the current type filter.
            _viewManager = DIBClientManagerFactory.GetDIBClientManager(_crossReferenceBrowserViewModel.TypeFilter, _crossReferenceBrowserViewModel.SolutionData);
            comboBoxName.SetViewManager(_viewManager);
            // The view model's NameFilter is reapplied so the typed name survives the manager
            // swap.
            comboBoxName.SetName(_crossReferenceBrowserViewModel.NameFilter);
        }

        /// <summary>
        /// Gets the cross reference browser window.
        /// </summary>
        /// <returns></returns>
        private UnusedVariableBrowserWindow GetCrossReferenceUnusedVariableBrowserWindow()
        {
            var window = _package.FindToolWindow(typeof(UnusedVariableBrowserWindow), 0, true);
            // The frame is required because the caller casts and shows it right away.
            if ((window == null) || (window.Frame == null))
            {
                throw new NotSupportedException("error");
            }
            return window as UnusedVariableBrowserWindow;
        }

        /// <summary>
        /// Sets the busy state.
        /// </summary>
        /// <param name="busy">if set to <c>true</c> [busy].</param>
        private void SetBusyState(bool busy)
        {
            // This sets a global override for the whole application, so every true call must be
            // paired with a false call.
            Mouse.OverrideCursor = busy ? Cursors.AppStarting : null;
        }
        #endregion

        private void datagridResults_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A right-click outside any cell (on a header or empty space) finds no cell and
            // returns without opening a menu.
            DependencyObject depObj = GetVisualTreeParentOfType<DataGridCell>((DependencyObject)e.OriginalSource);
            DependencyObject row = GetVisualTreeParentOfType<DataGridRow>(depObj);
            if (depObj == null || row == null)
            {
                return;
            }

            DataGridRow dgRow = row as DataGridRow;
            DataGrid dGrid = GetVisualTreeParentOfType<DataGrid>(row) as DataGrid;
            
            // The row is selected and the cell focused first, so the menu acts on the row that was
            // right-clicked rather than the earlier selection.
            dGrid.SelectedItem = dgRow.DataContext;
            (depObj as DataGridCell).Focus();


            var val = (CrossReferenceRowViewModel)dgRow.Item;
            
            if (val.Type == CrossReferenceType.Variables)
            {
                // Both menus are shared resources, so the Tag is overwritten with the current row
                // each time before the menu opens.
                ContextMenu cm = this.FindResource("DatagridVariableContextMenu") as ContextMenu;
                cm.Tag = val;
                cm.IsOpen = true;
            }
            else
            {
                ContextMenu cm = this.FindResource("DatagridGeneralContextMenu") as ContextMenu;
                cm.Tag = val;
                cm.IsOpen = true;
            }
        }

        #region ClearDisplayMsg

        private void ClearText_Click(object sender, RoutedEventArgs e)
        {
            // Handle Clear Text button press
            _crossReferenceBrowserViewModel.IsWarningDismissed = true;
        }
        #endregion

    }
}
#pragma warning restore 1591
