using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Workbench.Internal.CrossReference;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.CrossReferenceBrowserPackage.Model;
using ZalveLia.Acf.DebugEngine;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    // UnusedVariableBrowserViewModel
    public sealed partial class UnusedVariableBrowserViewModel : INotifyPropertyChanged
    {
        #region Instance Fields
        private bool _isWarningDismissed;
        private ObservableCollection<UnusedVariableRowViewModel> _unusedVariableDatagridRowViewModel;
        private ICrossReferenceDataService _crossReferenceBrowserModel;   
        /// <summary>
        /// These keys must match the constants below and the cases in
        /// GetSpecificPropertyValueFromColumnName; a header without a case reads as empty and so
        /// matches only the N/A filter.
        /// </summary>
        private List<string> allColumnHeaders = new List<string> { Scope, Native, Datatype, Device, Container };
        private Dictionary<string, ColumnViewModel> _columnViewModels;        
        private bool _isDeleteUnusedVariablesEnabled;
        #endregion
        #region Instance Properties

        private const string Scope = "Scope";
        private const string Native = "Native";
        private const string Datatype = "Datatype";
        private const string Device = "Device";
        private const string Container = "Container";

        // String representing the Not Applicable caption.
        private static string NA
        {
            get { return Core.Globalization.CrossReferenceBrowser.NotApplicableCaption; }
        }

        // No Result Caption is set based on the activation of Column Filters.
        private string _noResultCaption;
        public string NoResultCaption
        {
            get
            {
                return _noResultCaption;
            }

            set
            {
                _noResultCaption = value;
                NotifyPropertyChanged("NoResultCaption");
            }
        }

        // Z-Indexes of the ResultsNotFoundPanel and the BrowserResultsPanel 
        // in the CrossReferenceBrowser UserControl for displaying the appropriate panel
        // based on the number of results.
        private const int HideResultsNotFoundPanelZIndex = -1;
        private const int ShowResultsNotFoundPanelZIndex = 2;

        /// <summary>
        /// Handles the Z-Index in the host user control to display the No Results panel
        /// if there are no resulting row view model after search filtering.  This in 
        /// in order to minimize the UX behavior where the column header would disappear
        /// if no filtered results are shown.
        /// </summary>
        public int PanelZIndex
        {
            get
            {
                // This getter also sets NoResultCaption as a side effect, so the caption only
                // updates when the binding reads PanelZIndex.
                if (_columnViewModels.Any(x => x.Value.Filters.Any()))
                {
                    NoResultCaption = Core.Globalization.CrossReferenceBrowser.NoResultsDueToFilterCaption;
                }
                else
                {
                    NoResultCaption = Core.Globalization.CrossReferenceBrowser.NoResultsCaption;
                }
                if (UnusedVariableDatagridRowViewModel.Count > 0)
                {
                    return HideResultsNotFoundPanelZIndex;
                }
                else
                {
                    return ShowResultsNotFoundPanelZIndex;
                }
            }
        }

        /// <summary>
        /// Gets the results count display string displayed at the bottom the window 
        /// based on the _crossReferenceEntriesViewModels that pass the filters.
        /// </summary>
        public string ResultsCountDisplay
        {
            get
            {
                // Reading the count also raises a change for the delete button, which recomputes
                // its state from the row count and IDE state.
                NotifyPropertyChanged("IsDeleteUnusedVariablesEnabled");
                return string.Format(Core.Globalization.CrossReferenceBrowser.ResultFoundCaption, UnusedVariableDatagridRowViewModel.Count);
            }
        }

        /// <summary>
        /// Gets the indicator if there are UDFB/UDF variables exist.
        /// </summary>
        public bool AnyUDFOrUDFBVariableExists
        {
            get { return _crossReferenceBrowserModel.AnyUDFOrUDFBVariableExists; }
        }

        /// <summary>
        /// Gets the indicator if the model has locked POUs.
        /// </summary>
        private bool HasLockedPous
        {
            get { return _crossReferenceBrowserModel.HasLockedPous; }
        }

        /// <summary>
        /// Gets the indicator if the model has unloaded PVC projects.
        /// </summary>
        private bool HasUnopenedPvcProjects
        {
            get { return _crossReferenceBrowserModel.HasUnopenedPvcProjects; }
        }

        /// <summary>
        /// Gets the indicator if the model has locked objects.
        /// </summary>
        public bool HasLockedObjects
        {
            get { return HasLockedPous || HasUnopenedPvcProjects; }
        }

        /// <summary>
        /// Gets/sets the flag determines if the warning message is dismissed.
        /// </summary>
        public bool IsWarningDismissed
        {
            get { return _isWarningDismissed; }

            set
            {
                _isWarningDismissed = value;
                NotifyPropertyChanged("IsWarningMessageVisible");
            }
        }

        /// <summary>
        /// Gets the indicator if the warning message is visible.
        /// </summary>
        public bool IsWarningMessageVisible
        {
            get { return (HasLockedObjects && !IsWarningDismissed); }
        }

        /// <summary>
        /// Gets all the column headers.
        /// </summary>
        private List<string> AllColumnHeaders
        {
            get { return allColumnHeaders; }
        }

        public ObservableCollection<UnusedVariableRowViewModel> UnusedVariableDatagridRowViewModel
        {
            get { return _unusedVariableDatagridRowViewModel; }
        }

        public Dictionary<string, ColumnViewModel> Columns
        {
            get { return _columnViewModels; }
        }

        public string LockedObjectWarningMessage
        {
            get
            {
                if (HasLockedPous && HasUnopenedPvcProjects)
                {
                    return Core.Globalization.CrossReferenceBrowser.ProtectedProgramAndUnopenedPvcMsgCaption;
                }
                else if (HasLockedPous)
                {
                    return Core.Globalization.CrossReferenceBrowser.ProtectedProgramMsgCaption;
                }
                else if (HasUnopenedPvcProjects)
                {
                    return Core.Globalization.CrossReferenceBrowser.UnopenedPvcMsgCaption;
                }
                else 
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Evaluates if delete unused variable button is enabled.
        /// </summary>
        public bool IsDeleteUnusedVariablesEnabled
        {
            get
            {
                // The backing field is overwritten on every read, so a value set through the
                // setter lasts only until the next read.
                _isDeleteUnusedVariablesEnabled = false;
                if (_unusedVariableDatagridRowViewModel.Count > 0 && 
                    !SolutionItemsUtil.IsDebugging() && 
                    !SolutionItemsUtil.IsBuildingContext() && 
                    !SolutionItemsUtil.IsDownloading())
                {
                    _isDeleteUnusedVariablesEnabled = true;
                }

                return _isDeleteUnusedVariablesEnabled;
            }

            set
            {
                _isDeleteUnusedVariablesEnabled = value;
                NotifyPropertyChanged("IsDeleteUnusedVariablesEnabled");
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Unused Variable Browser View Model Constructor.
        /// </summary>
        /// <param name="model">The model receiving input information.</param>
        public UnusedVariableBrowserViewModel(ICrossReferenceDataService model)
        {
            // Called before the collection and model are assigned; it lives in another part of
            // this partial class.
            InitializeEvents();
            _unusedVariableDatagridRowViewModel = new ObservableCollection<UnusedVariableRowViewModel>();
            _crossReferenceBrowserModel = model;
            _crossReferenceBrowserModel.DataRefreshed += _crossReferenceBrowserModel_DataRefreshed;
            _crossReferenceBrowserModel.DataCleared += _crossReferenceBrowserModel_DataCleared;

            _columnViewModels = new Dictionary<string, ColumnViewModel>();
            foreach (string columnHeader in AllColumnHeaders)
            {
                ColumnViewModel addednewColumnVM = new ColumnViewModel(columnHeader);
                _columnViewModels.Add(columnHeader, addednewColumnVM);
            }

            // Order matters: filters must exist before rows are filtered, and sortability depends
            // on the filter count.
            UpdateColumnFilterSelectionItemsOnModelChange();

            RefreshResultWithColumnFilterChanged();
            
            SetColumnsSortable(AllColumnHeaders);

            UpdateLockedObjects();
        }
        #endregion

        #region Event Handler Methods

        /// <summary>
        /// Handler for the data refreshed event, do the filter and update the visible elements.
        /// </summary>
        /// <param name="sender">The sender object which is CrossReferenceDataService.</param>
        /// <param name="e">Event Argument, empty.</param>
        private void _crossReferenceBrowserModel_DataRefreshed(object sender, EventArgs e)
        {
            UpdateColumnFilterSelectionItemsOnModelChange();

            RefreshResultWithColumnFilterChanged();
           
            SetColumnsSortable(AllColumnHeaders);
            
            UpdateLockedObjects();
        }

        /// <summary>
        /// Handler for the data cleared event, handle visibility of the warning message.
        /// </summary>
        /// <param name="sender">The sender object which is CrossReferenceDataService.</param>
        /// <param name="e">Event Argument, empty.</param>
        private void _crossReferenceBrowserModel_DataCleared(object sender, EventArgs e)
        {
            // Filters are cleared after the counts are notified, so the next refresh rebuilds them
            // from the model.
            _unusedVariableDatagridRowViewModel.Clear();
            NotifyPropertyChanged("ResultsCountDisplay");
            NotifyPropertyChanged("PanelZIndex");
            ClearColumnFilters();
            UpdateLockedObjects();
        }
        #endregion

        #region Private Methods
        private void ClearColumnFilters()
        {
            foreach (var column in Columns)
            {
                column.Value.ClearFilters();
            }
        }
        
        /// <summary>
        /// Method to show all the variable element entries that pass the current search criteria.
        /// i.e.  if a column filter is applied, this method should only show the element model entries
        /// that meet the criteria.
        /// </summary>
        private void RefreshRowViewModelsWithSetColumnFilters()
        {
            _unusedVariableDatagridRowViewModel.Clear();
            foreach (var element in _crossReferenceBrowserModel.GetUnusedElements())
            {
                // The cast throws if the model returns an unused element of another type.
                var addedNewRowVM = new UnusedVariableRowViewModel((UnusedVariableElementModel)element);
                if (RowViewModelPassesColumnFilters(addedNewRowVM))
                {
                    UnusedVariableDatagridRowViewModel.Add(addedNewRowVM);
                }
            }
        }
        
        /// <summary>
        /// Collects all the values under a specific column name.
        /// Also handle the 'N/A' special case.
        /// </summary>
        /// <param name="columnName">The name of the specified column.</param>
        /// <returns>List of the distinctive values as strings.</returns>
        private List<string> CollectAllValuesUnderColumn(string columnName)
        {
            // A dictionary used as a set: duplicate values collapse, and every null or empty value
            // merges into one N/A entry.
            Dictionary<string, string> hashSetTable = new Dictionary<string, string>();

            foreach (var element in _crossReferenceBrowserModel.GetUnusedElements())
            {
                var addednewRowVM = new UnusedVariableRowViewModel((UnusedVariableElementModel)element);
                string valueUnderColumn = GetSpecificPropertyValueFromColumnName(columnName, addednewRowVM);
                if (string.IsNullOrEmpty(valueUnderColumn))
                {
                    hashSetTable[NA] = NA;
                }
                else
                {
                    hashSetTable[valueUnderColumn] = valueUnderColumn;
                }
            }

            return hashSetTable.Keys.ToList<string>();
        }

        /// <summary>
        /// Method to collect value under a specific column after filtering.
        /// </summary>
        /// <param name="columnName">The name of the specified column.</param>
        /// <returns>List of the distinctive values as strings.</returns>
        private List<string> CollectAllValuesUnderColumnAfterColumnFiltering(string columnName)
        {
            Dictionary<string, string> hashSetTable = new Dictionary<string, string>();

            foreach (var element in _crossReferenceBrowserModel.GetUnusedElements())
            {
                var addednewRowVM = new UnusedVariableRowViewModel((UnusedVariableElementModel)element);
                // Skips only the given column's own filter, so the list shows the values other
                // columns still allow.
                if (RowViewModelPassesColumnFiltersWithException(addednewRowVM, columnName))
                {
                    string valueUnderColumn = GetSpecificPropertyValueFromColumnName(columnName, addednewRowVM);
                    if (string.IsNullOrEmpty(valueUnderColumn))
                    {
                        hashSetTable[NA] = NA;
                    }
                    else
                    {
                        hashSetTable[valueUnderColumn] = valueUnderColumn;
                    }
                }
            }

            return hashSetTable.Keys.ToList<string>();
        }

        /// <summary>
        /// Method to update items in the Column Filter to be shown. This is based on 
        /// the constructed list of free string values correspondingly to the Column name.  
        /// The 'N/A' string is also sterilized and a corresponding N/A item is added to the
        /// list of selection string.
        /// </summary>
        private void UpdateColumnFilterSelectionItemsOnModelChange()
        {
            foreach (var column in Columns)
            {
                List<string> filterItems = CollectAllValuesUnderColumn(column.Key);
                filterItems.Sort();

                foreach (string item in filterItems)
                {
                    //Check if the item is already in the unchecked list, if yes
                    // set it checked.
                    //If unchecked list does not contain the item then find agin
                    //in the checked list, if found delete that item in the checked list
                    //and add it to the unchecked panel.
                    //If both list does not have the same item, then create a filter for that
                    //item and add it to the checked list.

                    if (column.Value.Filters.Contains(item, true))
                    {
                    }
                    else if (column.Value.Filters.Contains(item, false))
                    {
                            column.Value.Filters.Remove(item);
                            column.Value.Filters.Add(item, false);
                        
                    }
                    else
                    {                        
                            column.Value.Filters.Add(item, true);                        
                    }
                }

                //Remove filter items that has no longer available in the filterItems list
                //this is to prevent stale search filter.
                for (int i = column.Value.Filters.Count - 1; i >= 0; i--)
                {
                    if (!filterItems.Contains(column.Value.Filters[i].Value))
                    {
                        column.Value.Filters.Remove(column.Value.Filters[i]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Checks if the row passes given column filters by looking every 
        /// column header and except for "N/A" value matching to the column 
        /// headers fields under this row and return true only when all items match.
        /// </summary>
        /// <param name="rowViewModel">The row view model object to be evaluated</param>
        /// <returns>Returns the true if the give row passes all column filters.</returns>
        private bool RowViewModelPassesColumnFilters(UnusedVariableRowViewModel rowViewModel)
        {
            foreach (string columnName in AllColumnHeaders)
            {
                ColumnViewModel column = Columns[columnName];
                string columnNativeFieldValue = GetSpecificPropertyValueFromColumnName(column.Name,
                                                                                       rowViewModel);
                // A null or empty cell passes only when the N/A entry of that column is checked.
                if (string.IsNullOrEmpty(columnNativeFieldValue))
                {
                    if (column.Filters.Contains(NA, true))
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Each column must pass; one unchecked value in any column hides the row.
                if (!column.Filters.Contains(columnNativeFieldValue, true))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Method to indicate if the passed row passes all column filters except
        /// for the column of interest.
        /// </summary>
        /// <param name="rowViewModel">The row view model.</param>
        /// <param name="columnName">The column name.</param>
        /// <returns>True if the given row passes all column filters except for the column name argument.</returns>
        private bool RowViewModelPassesColumnFiltersWithException(UnusedVariableRowViewModel rowViewModel, string columnName)
        {
            foreach (string currentColumnName in AllColumnHeaders)
            {
                if (!currentColumnName.Equals(columnName))
                {
                    ColumnViewModel column = Columns[currentColumnName];
                    string columnNativeFieldValue = GetSpecificPropertyValueFromColumnName(column.Name,
                                                                                       rowViewModel);
                    if (string.IsNullOrEmpty(columnNativeFieldValue))
                    {
                        if (column.Filters.Contains(NA, true))
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (!column.Filters.Contains(columnNativeFieldValue, true))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        
        /// <summary>
        /// Method to return the current value associated with the column's name from the row
        /// view model.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <param name="result">The row view model.</param>
        /// <returns>The current value as string.</returns>
        private string GetSpecificPropertyValueFromColumnName(string columnName,
                                                              UnusedVariableRowViewModel result
                                                              )
        {
            switch (columnName)
            {
                case Scope: return result.Scope;
                case Native: return result.Native;
                case Datatype: return result.Datatype;
                case Device: return result.Device;
                case Container: return result.Container;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Method to set the columns sortable or not sortable based on the list and can also disable the sort by setting sortby prop to null when checked items are less than two.
        /// </summary>
        /// <param name="columnHeaders">List of all column headers.</param>
        private void SetColumnsSortable(List<string> columnHeaders)
        {
            foreach (string columnHeader in columnHeaders)
            {
                // A column is only sortable when it has at least two distinct values; for example,
                // a single scope value gives nothing to sort.
                if (_columnViewModels[columnHeader].Filters.Count >= 2)
                {
                    _columnViewModels[columnHeader].IsSortable = true;
                }
                else
                {
                    _columnViewModels[columnHeader].IsSortable = false;
                }
            }
        }

        /// <summary>
        /// Update the locked objects to reset the visibility of the message box.
        /// </summary>
        private void UpdateLockedObjects()
        {
            NotifyPropertyChanged("LockedObjectWarningMessage");
            // Any data change brings back a dismissed warning, since the locked objects may differ
            // now.
            IsWarningDismissed = false;
        }

        private void OnDebugModeChanged(AcfDBGMODE acfDbgmodeObj)
        {
            // A debug mode other than None (not debugging) sets the flag true, though the getter recomputes it
            // on the next read.
            IsDeleteUnusedVariablesEnabled = acfDbgmodeObj != AcfDBGMODE.None;
        }

        private void BuildEvents_OnBuildDone(EnvDTE.vsBuildScope Scope, EnvDTE.vsBuildAction Action)
        {
            IsDeleteUnusedVariablesEnabled = true;
        }

        private void BuildEvents_OnBuildBegin(EnvDTE.vsBuildScope Scope, EnvDTE.vsBuildAction Action)
        {
            IsDeleteUnusedVariablesEnabled = false;
        }
        #endregion

        #region Public Methods
        public List<string> GetIneffectiveFilters(string columnName)
        {
            List<string> ineffectiveList = new List<string>();

            // Values that exist in the data but that no row shows once the other columns are
            // filtered, e.g. a device seen only on rows another filter hides.
            List<string> unfilterList = CollectAllValuesUnderColumn(columnName);
            List<string> filteredList = CollectAllValuesUnderColumnAfterColumnFiltering(columnName);
            for (int i = 0; i < unfilterList.Count; i++)
            {
                if (!filteredList.Contains(unfilterList[i]))
                {
                    ineffectiveList.Add(unfilterList[i]);
                }
            }

            return ineffectiveList;
        }
        
        public void RefreshModel()
        {
            _crossReferenceBrowserModel.RefreshData();
            SetColumnsSortable(AllColumnHeaders);
            NotifyPropertyChanged("ResultsCountDisplay");
            NotifyPropertyChanged("PanelZIndex");
        }

        /// <summary>
        /// Resets column filters back to default.
        /// </summary>
        public void ResetColumnFilters()
        {
            foreach (var column in Columns)
            {
                column.Value.ResetFilter();
            }
        }

        /// <summary>
        /// Deletes all unused variable.
        /// </summary>
        /// <param name="includeUdfbAndUdfVariables">Indicates if UDFB and UDF variables are to be included in deleting</param>
        public void DeleteUnusedVariables(bool includeUdfbAndUdfVariables)
        {
            //Refresh to target elements in the model who are locked.
            //Since earlier version of CCW including CCW.5, this refresh is
            //not necessary as the Locked elements are automatically removed in the Model, 
            //and the VisualStudio checked out modal dialog would only show the correct 
            //checked-out files that are unlocked.  However, in CCW.6, this is no longer
            //the case where locked elements are not removed from the model by default.
            RefreshModel();

            //Delete. Note this is an asynchronous function that triggers DataCleared on completion.
            _crossReferenceBrowserModel.DeleteUnusedVariables(includeUdfbAndUdfVariables);

            //Refresh again in order to coax the model to update itself from Null Workspace.
            //This is done instead of waiting for the Delete Done event to avoid a flicker effect.
            RefreshModel();

            //Results is now null, so refresh the results count.
            NotifyPropertyChanged("ResultsCountDisplay");
        }

        /// <summary>
        /// Refreshes the results when column filter has changed.
        /// </summary>
        public void RefreshResultWithColumnFilterChanged()
        {
            RefreshRowViewModelsWithSetColumnFilters();
            NotifyPropertyChanged("ResultsCountDisplay");
            NotifyPropertyChanged("PanelZIndex");
        }

        /// <summary>
        /// Called when the tool windows is disposed.
        /// </summary>
        public void OnToolWindowDispose()
        {
            //Unsubscribe to avoid memory leak.
            _crossReferenceBrowserModel.DataRefreshed -= _crossReferenceBrowserModel_DataRefreshed;
            _crossReferenceBrowserModel.DataCleared -= _crossReferenceBrowserModel_DataCleared;
        }
        #endregion

        #region PropertyChangedEvent
        /// <summary>
        /// Raised when a property value changes.
        /// </summary>        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method notifies the member property has been changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            // Copy-free null check: a handler removed on another thread between the test and the
            // call could still raise here.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
