/*
 * Hosts the unused-variable browser view: `Initialize` must run first, because it builds the view
 * model that becomes the `DataContext`, and every handler dereferences it. Button, link and grid
 * events are forwarded to that view model. Refresh and delete show a busy cursor that a `finally`
 * block always restores. Column filter buttons open a popup per click, and closing it re-applies
 * the filters. Double-clicking a row opens the variable selector on the row's enclosing POU or
 * resource.
 */
namespace SELDALOR.CrossReferenceBrowserPackage.View
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Navigation;
    using Microsoft.VisualStudio.Shell;
    using SELDALOR.CrossReferenceBrowserPackage.ViewModel;
    using SELDALOR.CustomControls;
    using SELDALOR.Core.Globalization;
    using ZalveLia.Acf.Aam.Util;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Workbench.Aam.Dictionary;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    /// <summary>
    /// Interaction logic for UnusedVariableControl.xaml
    /// </summary>
    public partial class UnusedVariableControl : UserControl
    {
        #region Fields        
        /// <summary>
        /// Command IDs handed to the option dialog as `CommandLinkItem` IDs and compared against
        /// the dialog's result. They must stay non-zero, because 0 means no choice was made.
        /// </summary>
        private const int DeleteGlobalAndPousAction = 1;
        private const int DeleteAllUnusedVariablesAction = 2;

        /// <summary>
        /// Stays null until `Initialize` succeeds, so any handler fired before then throws a
        /// `NullReferenceException`.
        /// </summary>
        private UnusedVariableBrowserViewModel _unusedVariableBrowserViewModel;
        /// <summary>
        /// Replaced on every filter button click, so it only ever refers to the most recently
        /// opened popup content.
        /// </summary>
        private DatagridColumnHeaderPopup _popUpColumn = null;        
        private RA_CCW_CrossReferenceBrowserPackage _package;
        #endregion // Fields        

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UnusedVariableControl class.
        /// </summary>
        public UnusedVariableControl()
        {
            InitializeComponent();
        }

        #endregion // Constructror

        #region Methods

        /// <summary>
        /// Initializes unused variable browser.
        /// </summary>
        /// <param name="package">VS package object.</param>
        public void Initialize(Package package)
        {
            // The `as` cast yields null both for a null package and for a package of another type,
            // so both cases reach the exception below.
            _package = package as RA_CCW_CrossReferenceBrowserPackage;
            if (_package != null)
            {
                _unusedVariableBrowserViewModel = new UnusedVariableBrowserViewModel(_package.CrossReferenceService);
                DataContext = _unusedVariableBrowserViewModel;
            }
            else
            {
                throw new System.ArgumentNullException("RA_CCW_CrossReferenceBrowserPackage is null");
            }
        }

        /// <summary>
        /// Handles tool window disposed event.
        /// </summary>
        public void OnToolWindowDisposed()
        {
            // Forwards disposal to the view model. It throws if `Initialize` never created one.
            this._unusedVariableBrowserViewModel.OnToolWindowDispose();
        }

        /// <summary>
        /// Sets busy state.
        /// </summary>
        /// <param name="busy">True if busy.</param>
        private void SetBusyState(bool busy)
        {
            // Setting `OverrideCursor` to null removes the override, so WPF's normal per-element
            // cursors apply again.
            Mouse.OverrideCursor = busy ? Cursors.AppStarting : null;
        }
        #endregion // Methods

        #region Event Handler
        /// <summary>
        /// Event handler for 'codePopup closed'.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        void codePopup_Closed(object sender, EventArgs e)
        {
            // The popup is created with `StaysOpen` false, so any click outside it closes it and
            // triggers this refresh with the edited filters.
            _unusedVariableBrowserViewModel.RefreshResultWithColumnFilterChanged();
        }

        /// <summary>
        /// Refresh button click event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // The `try`/`finally` guarantees the busy cursor is cleared even if `RefreshModel`
            // throws.
            this.SetBusyState(true);
            try
            {
                this._unusedVariableBrowserViewModel.RefreshModel();
            }
            finally
            {
                this.SetBusyState(false);
            }
        }

        /// <summary>
        /// Shows the selected variable in the variable selector.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void datagridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // `SelectedItem` is null when no row is selected, and the cast passes null through.
            // Any non-null item of another type would throw here.
            UnusedVariableRowViewModel results = (UnusedVariableRowViewModel)datagridResults.SelectedItem;

            if (results != null)
            {
                // Both parents are looked up, but the POU takes precedence below. An element with
                // neither parent opens no dialog.
                IAcfPou pou = AcfUtil.GetParentOfType<IAcfPou>(results.ReferredSymbolicElement);
                IAcfResource resource = AcfUtil.GetParentOfType<IAcfResource>(results.ReferredSymbolicElement);
                ServiceProvider serviceProvider = SolutionItemsUtil.GetServiceProvider();
                IWbVariableSelectorManager selectorService = serviceProvider.GetService(typeof(IWbVariableSelectorManager)) as IWbVariableSelectorManager;
                // The variable access is resolved from the element's full name through the service
                // provider, and it preselects the variable in the dialog.
                IAcfVariableAccess foundVariableAccess = ZalveLia.Workbench.PluginUtilities.Expressions.ExpressionFactory.GetVariableAccessFromFullName(serviceProvider, results.ReferredSymbolicElement.FullName);

                if (pou != null)
                {
                    selectorService.ShowSelectionDialog(pou, foundVariableAccess, false, WbVisibleGridType.All);
                }
                else if (resource != null)
                {
                    selectorService.ShowSelectionDialog(resource, foundVariableAccess, false, WbVisibleGridType.All);
                }
            }
        }

        /// <summary>
        /// Dismisses the warning message.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void ClearText_Click(object sender, RoutedEventArgs e)
        {
            this._unusedVariableBrowserViewModel.IsWarningDismissed = true;
        }

        /// <summary>
        /// Resets all column filters when the Clear Filters button is clicked.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnClearFilter_Click(object sender, RoutedEventArgs e)
        {
            // Filters are reset first and then re-applied. Without the refresh call, the grid
            // would keep showing rows hidden by the old filters.
            this._unusedVariableBrowserViewModel.ResetColumnFilters();
            this._unusedVariableBrowserViewModel.RefreshResultWithColumnFilterChanged();
        }

        /// <summary>
        /// Deletes unused variable.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DeleteUnusedVariables_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            this.SetBusyState(true);
            try
            {
                string confirmationMessage = string.Empty;

                // When UDF or UDFB variables exist, the user picks a scope from the command
                // dialog. Otherwise a plain OK/Cancel warning guards deleting everything.
                if (_unusedVariableBrowserViewModel.AnyUDFOrUDFBVariableExists)
                {
                    int action = ShowDeleteUnusedVariableOptionDialog();

                    // The dialog returns 0 when closed without a choice; 0 matches neither branch,
                    // so nothing is deleted. For example, Global-and-POUs passes false and
                    // Delete-all passes true.
                    if (action == DeleteGlobalAndPousAction)
                    {
                        this._unusedVariableBrowserViewModel.DeleteUnusedVariables(false);
                        // The early `return` still runs the `finally` block, so the cursor is
                        // reset.
                        return;
                    }
                    else if (action == DeleteAllUnusedVariablesAction)
                    {
                        this._unusedVariableBrowserViewModel.DeleteUnusedVariables(true);
                        return;
                    }
                }
                else
                {
                    confirmationMessage = CrossReferenceBrowser.WarnDeleteUnusedVariablesMessage;

                    // Only an explicit OK deletes. Cancel or closing the box leaves the variables
                    // untouched.
                    if (MessageBoxResult.OK == MessageBox.Show(confirmationMessage, ShellRes.ConnectedComponentsCaption, MessageBoxButton.OKCancel, MessageBoxImage.Warning))
                    {
                        this._unusedVariableBrowserViewModel.DeleteUnusedVariables(true);
                    }
                }

            }
            finally
            {
                this.SetBusyState(false);
            }
        }

        /// <summary>
        /// Handles column filter button's click.
        /// </summary>
        /// <param name="sender">DatagridColumnControl.</param>
        /// <param name="e">Event arguments.</param>
        private void CustomButtonClick(Object sender, RoutedEventArgs e)
        {
            DatagridColumnControl dgColumnControl = sender as DatagridColumnControl;
            if (dgColumnControl != null)
            {
                string headerName = dgColumnControl.HeaderName;
                // Filter values reported as ineffective for this column are handed to the popup
                // along with the column's `ColumnViewModel`, looked up by header name.
                List<string> ineffectiveFilter = this._unusedVariableBrowserViewModel.GetIneffectiveFilters(headerName);
                this._popUpColumn = new DatagridColumnHeaderPopup(this._unusedVariableBrowserViewModel.Columns[headerName], ineffectiveFilter);

                Popup popUpControl = new Popup();
                popUpControl.Child = this._popUpColumn;
                // The popup is anchored to the clicked column header control.
                popUpControl.PlacementTarget = sender as DatagridColumnControl;
                // With `StaysOpen` false, the popup closes on an outside click, which raises
                // `Closed` and applies the filters.
                popUpControl.StaysOpen = false;
                popUpControl.VerticalOffset = 2;
                popUpControl.HorizontalOffset = 50;
                // NaN width and height let the popup size itself to its content.
                popUpControl.Width = double.NaN;
                popUpControl.Height = double.NaN;
                popUpControl.IsOpen = true;

                // A new `Popup` is created on each click, so each one gets its own single `Closed`
                // subscription rather than handlers piling up on one instance.
                popUpControl.Closed += new EventHandler(this.codePopup_Closed);
            }
        }

        /// <summary>
        /// Displays the delete unused variable dialog.
        /// </summary>
        /// <returns>Select command ID.</returns>        
        private int ShowDeleteUnusedVariableOptionDialog()
        {
            CommandLinkItem selectedCommandLinkItem = null;
            // Stays 0 if the dialog is dismissed, which the caller treats as "do nothing".
            int commandID = 0;

            CommandLinkDialog deleteUnusedVariableDialog = new CommandLinkDialog()
            {
                Title = ShellRes.ConnectedComponentsCaption,
                Message = CrossReferenceBrowser.DeleteUnusedVariablesMessage,
                ExtendedMessage = CrossReferenceBrowser.DeleteUnusedVariablesExtendedMessage
            };

            List<CommandLinkItem> commandLinkItems = new List<CommandLinkItem>()
            {
                new CommandLinkItem(DeleteGlobalAndPousAction, CrossReferenceBrowser.DeleteGlobalAndPousUnusedVariables),
                new CommandLinkItem(DeleteAllUnusedVariablesAction, CrossReferenceBrowser.DeleteAllVariables)
            };

            // Blocks until the user picks a command link or closes the dialog. `SelectedItem` is
            // read only after it returns.
            deleteUnusedVariableDialog.ShowDialogWindow(MainWindowWrapper.GetMainWindow(), commandLinkItems);
            selectedCommandLinkItem = deleteUnusedVariableDialog.SelectedItem;
            if (selectedCommandLinkItem != null)
            {
                commandID = selectedCommandLinkItem.CommandID;
            }
            
            return commandID;
        }
        #endregion // Event Handler
    }
}
