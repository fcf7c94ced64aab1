/*
 * Turns the cross-reference entries from an ICrossReferenceDataService into grid rows, column
 * visibilities, column checkbox filters and status captions for UI binding. Each refresh rebuilds
 * the row collection from the model's current entries. Every entry passes through a type filter,
 * then one of three name rules (navigation context, DIB selection context or plain name filter),
 * and optionally the per-column checkbox filters. The model's DataRefreshed and DataCleared events
 * trigger full updates, while the TypeFilter and NameFilter setters and the public SetContext and
 * Refresh methods trigger partial ones, each ending in PropertyChanged notifications for the
 * derived displays. OnToolWindowDispose detaches the model handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage.DIB;
using SELDALOR.Logger;
using ZalveLia.Acf.Aam.Util;
using SELDALOR.Core.Globalization;
using SELDALOR.CrossReferenceBrowserPackage.Model;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using ZalveLia.Acf;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    public sealed class CrossReferenceBrowserControlViewModel : INotifyPropertyChanged
    {
        #region Columns Name

        /// <summary>
        /// Each column name is used in three places: as a key of _columnViewModels, as a case label
        /// in GetSpecificPropertyValueFromColumnName, and as an entry in the selector lists. A
        /// renamed constant has to stay consistent across all three.
        /// </summary>
        private const string _Scope = "Scope";
        private const string _Type = "Type";
        private const string _Native = "Native";
        private const string _Datatype = "Datatype";
        private const string _Device = "Device";
        private const string _Container = "Container";
        private const string _Location = "Location";
        private const string _Access = "Access";

        #endregion

        #region ColumnLists

        /// <summary>
        /// The order here is the order in which the ColumnViewModels are created in the
        /// constructor, and the order in which RowViewModelPassesColumnFilters checks columns.
        /// Every name used in a selector list must appear here, because the column dictionary is
        /// indexed by those names.
        /// </summary>
        private readonly List<string> _allColumnHeaders = new List<string>
            {
                _Scope,
                _Native,
                _Type,
                _Datatype,
                _Device,
                _Container,
                _Location,
                _Access
            };

        /// <summary>
        /// The all-types and variable selectors show all eight columns. The program, defined-word
        /// and instruction selectors below show five, leaving out Scope, Datatype and Access.
        /// </summary>
        private readonly List<string> _allTypeColumnSelector = new List<string>
            {
                _Type,
                _Native,
                _Scope,
                _Datatype,
                _Device,
                _Container,
                _Location,
                _Access
            };

        private readonly List<string> _variableColumnSelector = new List<string>
            {
                _Type,
                _Native,
                _Scope,
                _Datatype,
                _Device,
                _Container,
                _Location,
                _Access
            };

        private readonly List<string> _programColumnSelector = new List<string>
            {
                _Type,
                _Native,
                _Device,
                _Container,
                _Location
            };

        private readonly List<string> _definedWordColumnSelector = new List<string>
            {
                _Type,
                _Native,
                _Device,
                _Container,
                _Location
            };

        private readonly List<string> _instructionColumnSelector = new List<string>
            {
                _Type,
                _Native,
                _Device,
                _Container,
                _Location
            };

        /// <summary>
        /// These two groups split the columns into an element-information band and a referencer
        /// band. UpdateVisibleColumnIndicator counts how many visible columns fall into each group
        /// to size the bands.
        /// </summary>
        private readonly List<string> _referredElementColumns = new List<string>
            {
                _Type,
                _Native,
                _Scope,
                _Datatype
            };

        private readonly List<string> _referencerHeaders = new List<string>
            {
                _Device,
                _Container,
                _Location,
                _Access
            };

        #endregion

        /// <summary>
        /// Keyed by Convert.ToString of a CrossReferenceType, which gives the enum member name.
        /// Only the five types added in InitializeColumnSelector have an entry, and TryGetValue
        /// yields null for any other type.
        /// </summary>
        private Dictionary<string, List<string>> _typeToVisibleColumns = new Dictionary<string, List<string>>();

        /// <summary>
        /// This field is not assigned anywhere in this class, so it keeps its default of 0 and the
        /// referencer band starts right after the element band's span.
        /// </summary>
        private int _elementInformationStartingColumn;
        private int _referencerStartingColumn;
        private int _elementInformationColumnSpan;
        private int _referencerColumnSpan;
        private ICrossReferenceDataService _crossReferenceBrowserModel;
        private ObservableCollection<CrossReferenceRowViewModel> _crossReferenceDatagridRowViewModel;
        private string _dataStatusDisplay;
        /// <summary>
        /// The DIB and navigation context filters are used one at a time. Each SetContext method
        /// sets one and nulls the other, and OnModelDataCleared nulls both. When either is set, the
        /// refresh replaces the plain name filter with that context's rule.
        /// </summary>
        private SELDALOR.CrossReferenceBrowserPackage.DIB.DIBItemSelectionContext _dibSelectionContextFilter;
        public NavigationContextFilter _navigationContextFilter;
        private Dictionary<string, ColumnViewModel> _columnViewModels; //Column Name -> ColumnViewModel
        /// <summary>
        /// A z-index of -1 puts the "no results" panel behind the grid, and 2 brings it in front.
        /// </summary>
        private const int HideResultsNotFoundPanelZIndex = -1;
        private const int ShowResultsNotFoundPanelZIndex = 2;
        private bool _isWarningDismissed;
        private string _noResultCaption;
        private CrossReferenceType _typeFilter;
        private string _nameFilter;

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

        /// <summary>
        /// This getter has a side effect: it sets NoResultCaption, which raises PropertyChanged.
        /// The caption is chosen by whether any column has entries in its filter list, not by
        /// whether any entry is unchecked. It then returns -1 when rows exist and 2 when there are
        /// none. For example, zero rows with populated filter lists gives
        /// NoResultsDueToFilterCaption and 2.
        /// </summary>
        public int PanelZIndex
        {
            get
            {
                if (_columnViewModels.Any(x => x.Value.Filters.Any()))
                {
                    NoResultCaption = CrossReferenceBrowser.NoResultsDueToFilterCaption;
                }
                else
                {
                    NoResultCaption = CrossReferenceBrowser.NoResultsCaption;
                }

                if (CrossReferenceDatagridRowViewModel.Count > 0)
                {
                    return HideResultsNotFoundPanelZIndex;
                }

                return ShowResultsNotFoundPanelZIndex;
            }
        }

        public int ElementInformationColumnSpan
        {
            get
            {
                return _elementInformationColumnSpan;
            }
        }

        public int ReferencerColumnSpan
        {
            get
            {
                return _referencerColumnSpan;
            }
        }

        public int ElementInformationStartingColumn
        {
            get
            {
                return _elementInformationStartingColumn;
            }
        }

        public int ReferencerStartingColumn
        {
            get
            {
                return _referencerStartingColumn;
            }
        }

        /// <summary>
        /// True while either context filter is set. In that state the row refresh skips
        /// PassesNameFilter and matches names by the context's rule instead.
        /// </summary>
        public bool SpecialFilterAppliedForName
        {
            get
            {
                return DIBSelectionContextFilter != null || NavigationContextFilter != null;
            }
        }

        private bool HasLockedPous
        {
            get
            {
                return _crossReferenceBrowserModel.HasLockedPous;
            }
        }

        private bool HasUnopenedPvcProjects
        {
            get
            {
                return _crossReferenceBrowserModel.HasUnopenedPvcProjects;
            }
        }

        /// <summary>
        /// This value is computed, so the IsWarningDismissed setter raises the change for it.
        /// OnModelDataRefreshed resets the dismissal, which shows the warning again after each
        /// model refresh that still finds locked objects.
        /// </summary>
        public bool IsWarningMessageVisible
        {
            get
            {
                return HasLockedObjects && !IsWarningDismissed;
            }
        }

        public bool IsWarningDismissed
        {
            get
            {
                return _isWarningDismissed;
            }
            set
            {
                _isWarningDismissed = value;
                NotifyPropertyChanged("IsWarningMessageVisible");
            }
        }

        public bool HasLockedObjects
        {
            get
            {
                // Guards against a null model. The private HasLockedPous and
                // HasUnopenedPvcProjects properties dereference the model without this check.
                if (_crossReferenceBrowserModel == null)
                {
                    return false;
                }

                return HasLockedPous || HasUnopenedPvcProjects;
            }
        }

        public string ResultsCountDisplay
        {
            get
            {
                return string.Format(
                    CrossReferenceBrowser.ResultFoundCaption,
                    this.CrossReferenceDatagridRowViewModel.Count);
            }
        }

        public string UnusedElementsDisplay
        {
            get
            {
                // GetUnusedElements is called up to three times per read, and Count() enumerates
                // the result again. With no unused elements, or a null result, the caption without
                // a count is shown.
                if (_crossReferenceBrowserModel.GetUnusedElements() == null || !_crossReferenceBrowserModel.GetUnusedElements().Any())
                {
                    return string.Format(CrossReferenceBrowser.UnusedVariablesDoesntExistCaption);
                }

                return string.Format(
                    CrossReferenceBrowser.UnusedVariablesExistsCaption,
                    _crossReferenceBrowserModel.GetUnusedElements().Count());
            }
        }

        public Dictionary<string, ColumnViewModel> Columns
        {
            get { return _columnViewModels; }
        }

        public string DataStatusDisplay
        {
            get
            {
                return _dataStatusDisplay;
            }
            set
            {
                _dataStatusDisplay = value;
                NotifyPropertyChanged("DataStatusDisplay");
            }
        }

        public CrossReferenceType TypeFilter
        {
            get
            {
                return _typeFilter;
            }
            // Assigning this property rebuilds rows, column visibility, filter lists and sorting
            // before TypeFilter is announced. The constructor's assignment therefore performs the
            // first full refresh.
            set
            {
                _typeFilter = value;
                this.RefreshResultsWhenTypeChanged();
                NotifyPropertyChanged("TypeFilter");
            }
        }

        public string NameFilter
        {
            get
            {
                return _nameFilter;
            }
            // The setter refreshes rows and filter lists but raises no PropertyChanged for
            // NameFilter itself.
            set
            {
                _nameFilter = value;
                RefreshResultWhenNameChanged();
            }
        }

        public SELDALOR.CrossReferenceBrowserPackage.DIB.DIBItemSelectionContext DIBSelectionContextFilter
        {
            get
            {
                return _dibSelectionContextFilter;
            }
            set
            {
                _dibSelectionContextFilter = value;
            }
        }

        public NavigationContextFilter NavigationContextFilter
        {
            get
            {
                return _navigationContextFilter;
            }
            set
            {
                _navigationContextFilter = value;
            }
        }

        public ObservableCollection<CrossReferenceRowViewModel> CrossReferenceDatagridRowViewModel
        {
            get
            {
                return _crossReferenceDatagridRowViewModel;
            }
        }

        public SolutionItemData SolutionData
        {
            get
            {
                return _crossReferenceBrowserModel.GetSolutionData();
            }
        }

        public string LockedObjectWarningMessage
        {
            get
            {
                // The combined caption is checked first, so it wins when both conditions hold. An
                // empty string is returned when neither holds.
                if (HasLockedPous && HasUnopenedPvcProjects)
                {
                    return CrossReferenceBrowser.ProtectedProgramAndUnopenedPvcMsgCaption;
                }

                if (HasLockedPous)
                {
                    return CrossReferenceBrowser.ProtectedProgramMsgCaption;
                }

                if (HasUnopenedPvcProjects)
                {
                    return CrossReferenceBrowser.UnopenedPvcMsgCaption;
                }

                return string.Empty;
            }
        }

        public CrossReferenceBrowserControlViewModel(ICrossReferenceDataService model)
        {
            // The order matters: the row collection, the type-to-columns map and every
            // ColumnViewModel must exist before TypeFilter is assigned. That setter clears the
            // rows, looks up _typeToVisibleColumns and indexes _columnViewModels.
            _crossReferenceBrowserModel = model;

            _columnViewModels = new Dictionary<string, ColumnViewModel>();

            _crossReferenceBrowserModel.DataRefreshed += OnModelDataRefreshed;
            _crossReferenceBrowserModel.DataCleared += OnModelDataCleared;

            _crossReferenceDatagridRowViewModel = new ObservableCollection<CrossReferenceRowViewModel>();

            InitializeColumnSelector();

            foreach (string item in AllColumnHeaders)
            {
                var newColumnViewModel = new ColumnViewModel(item);

                _columnViewModels.Add(item, newColumnViewModel);
            }

            TypeFilter = CrossReferenceType.AllTypes;
            ResetColumnFilters();

            DataStatusDisplay = CrossReferenceBrowser.DataStatusDisplayNoResultCaption;
        }

        /// <summary>
        ///     To decide which columns are avaliable for the given element type
        /// </summary>
        private void InitializeColumnSelector()
        {
            // Each key is the enum member's name string, and UpdateColumnsVisibility and
            // UpdateColumnsSorting look up with the same Convert.ToString form.
            _typeToVisibleColumns.Add(Convert.ToString(CrossReferenceType.AllTypes), _allTypeColumnSelector);
            _typeToVisibleColumns.Add(Convert.ToString(CrossReferenceType.Variables), _variableColumnSelector);
            _typeToVisibleColumns.Add(Convert.ToString(CrossReferenceType.Programs), _programColumnSelector);
            _typeToVisibleColumns.Add(Convert.ToString(CrossReferenceType.Instructions), _instructionColumnSelector);
            _typeToVisibleColumns.Add(Convert.ToString(CrossReferenceType.DefinedWords), _definedWordColumnSelector);
        }

        private List<string> AllColumnHeaders
        {
            get
            {
                return _allColumnHeaders;
            }
        }

        /// <summary>
        ///     Update all the columns' visibilities
        /// </summary>
        private void UpdateColumnsVisibility()
        {
            // Hiding every column first ensures that columns shown for the previous type but
            // absent from the new type's list end up hidden.
            SetColumnsInvisible(AllColumnHeaders);

            List<string> columnHeaders = null;
            // For a type with no entry in the map, columnHeaders stays null.
            _typeToVisibleColumns.TryGetValue(Convert.ToString(TypeFilter), out columnHeaders);

            SetColumnsVisible(columnHeaders);

            UpdateVisibleColumnIndicator();

            NotifyPropertyChanged("DatagridColumnVisibility");
        }

        /// <summary>
        /// Writes the filter backing fields directly instead of using the setters, because the
        /// TypeFilter and NameFilter setters would immediately rebuild rows from the model. The two
        /// context filters are nulled at the end, after DIBDataRefreshed has been raised and the
        /// column filters cleared.
        /// </summary>
        private void OnModelDataCleared(object sender, EventArgs e)
        {
            _crossReferenceDatagridRowViewModel.Clear();
            UpdateResultCount();
            UpdateUnusedStatus();

            //Reset filter
            _typeFilter = CrossReferenceType.AllTypes;
            NotifyPropertyChanged("TypeFilter");
            _nameFilter = string.Empty;
            NotifyPropertyChanged("NameFilter");

            NotifyPropertyChanged("HasLockedObjects");
            NotifyPropertyChanged("LockedObjectWarningMessage");

            OnDIBDataRefreshed();

            //Reset column filter
            ClearColumnFilters();

            _dibSelectionContextFilter = null;
            _navigationContextFilter = null;
        }

        /// <summary>
        ///     Decide which columns can be sorted by its filtering condition
        ///     if the column is the only one left avaliable in the filter then it won't be sortable
        /// </summary>
        private void UpdateColumnsSorting()
        {
            // Sortability depends on the filter lists, so this must run after they are updated for
            // the current type. Only the current type's columns are touched, and hidden columns
            // keep their previous flag.
            List<string> columnHeaders = null;
            _typeToVisibleColumns.TryGetValue(Convert.ToString(TypeFilter), out columnHeaders);

            SetColumnsSortable(columnHeaders);
        }

        /// <summary>
        /// Each band spans one more grid column than its visible members. For example, AllTypes
        /// shows all eight columns: four are element columns, giving a span of 5, four are
        /// referencer columns, giving a span of 5, and the referencer band starts at 0 + 5 = 5.
        /// Programs shows Type, Native, Device, Container and Location: the spans are 3 and 4, and
        /// the referencer band starts at 3. With no visible column the method returns early and
        /// leaves the previous spans unchanged.
        /// </summary>
        private void UpdateVisibleColumnIndicator()
        {
            List<string> getvisibleColumn = GetAllVisibleColumns();
            if (getvisibleColumn.Count == 0)
            {
                return;
            }
            int numberOfreferredElementColumn = 0;
            int numberOfreferencerElementColumn = 0;

            for (int i = 0; i < getvisibleColumn.Count; i++)
            {
                if (_referredElementColumns.Contains(getvisibleColumn[i]))
                {
                    numberOfreferredElementColumn++;
                }
                if (_referencerHeaders.Contains(getvisibleColumn[i]))
                {
                    numberOfreferencerElementColumn++;
                }
            }

            _elementInformationColumnSpan = numberOfreferredElementColumn + 1;
            _referencerColumnSpan = numberOfreferencerElementColumn + 1;
            _referencerStartingColumn = _elementInformationStartingColumn + _elementInformationColumnSpan;
            NotifyPropertyChanged("ElementInformationColumnSpan");
            NotifyPropertyChanged("ReferencerColumnSpan");
            NotifyPropertyChanged("ReferencerStartingColumn");
            NotifyPropertyChanged("ElementInformationStartingColumn");
        }

        private void SetColumnsVisible(List<string> columnHeaders)
        {
            foreach (string item in columnHeaders)
            {
                // The indexer throws KeyNotFoundException for a name that has no ColumnViewModel.
                _columnViewModels[item].IsVisible = true;
            }
        }

        private void SetColumnsInvisible(List<string> columnHeaders)
        {
            foreach (string item in columnHeaders)
            {
                _columnViewModels[item].IsVisible = false;
            }
        }

        private List<string> GetAllVisibleColumns()
        {
            List<string> allVisibleColumnString = new List<string>();

            foreach (var item in _columnViewModels)
            {
                if (item.Value.IsVisible)
                {
                    allVisibleColumnString.Add(item.Key);
                }
            }

            return allVisibleColumnString;
        }

        private void SetColumnsSortable(List<string> columnHeaders)
        {
            // A column becomes sortable only when its filter list holds at least two distinct
            // values. For example, a Device column whose rows all share one device is not
            // sortable.
            foreach (string item in columnHeaders)
            {
                if (_columnViewModels[item].Filters.Count >= 2)
                {
                    _columnViewModels[item].IsSortable = true;
                }
                else
                {
                    _columnViewModels[item].IsSortable = false;
                }
            }
        }

        /// <summary>
        ///     Refresh row view model with set filter name and filter column
        /// </summary>
        /// <param name="crossReferenceType"></param>
        /// <param name="nameFilter"></param>
        /// <param name="applyColumnFilter">
        ///     Indicates whether column filter will be processed
        ///     This is essential because while people are at ColumnFilter side, we need to
        ///     filter the other filters sides correctly.
        /// </param>
        private void RefreshRowViewModelWithSetTypeNameAndColumnFilters(
            CrossReferenceType crossReferenceType,
            string nameFilter,
            bool applyColumnFilter)
        {
            // The rows are cleared first, so a null entry list from the model leaves the grid
            // empty.
            _crossReferenceDatagridRowViewModel.Clear();

            var crossReferenceEntryModels = _crossReferenceBrowserModel.GetCrossReferences();
            if (crossReferenceEntryModels != null)
            {
                foreach (var referenceEntry in crossReferenceEntryModels)
                {
                    if (crossReferenceType == CrossReferenceType.AllTypes || referenceEntry.Type == crossReferenceType)
                    {
                        var row = new CrossReferenceRowViewModel(referenceEntry);

                        // Under a navigation context, the name must start with the filter,
                        // ignoring case. Any character after that prefix must be '.', '[' or '@'.
                        // For example, with the filter "Motor", the names "Motor", "Motor.Speed"
                        // and "Motor[2]" pass, but "MotorB" is skipped. The row must then also
                        // pass the context's own check.
                        if (NavigationContextFilter != null)
                        {
                            if (!row.Name.StartsWith(nameFilter, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            if (row.Name.Length > nameFilter.Length)
                            {
                                switch (row.Name[nameFilter.Length])
                                {
                                    case '.':
                                    case '[':
                                    case '@':
                                        break;
                                    default:
                                        continue;
                                }
                            }

                            if (!row.PassesNavigationContextFilter(NavigationContextFilter))
                            {
                                continue;
                            }
                        }
                        else if (DIBSelectionContextFilter != null)
                        {
                            // The entry is passed with an as-cast, so entries that are not
                            // IAcfSymbolicElement reach the check as null.
                            if (!row.PassesDIBSelectionContextFilter(_dibSelectionContextFilter, referenceEntry as IAcfSymbolicElement))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Filter all the dataStatusDisplay by its Name
                            if (!row.PassesNameFilter(nameFilter))
                            {
                                continue;
                            }
                        }

                        // Filter all the dataStatusDisplay by its column filters
                        if (!applyColumnFilter || RowViewModelPassesColumnFilters(row, null))
                        {
                            _crossReferenceDatagridRowViewModel.Add(row);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Update the ResultCount display
        /// </summary>
        private void UpdateResultCount()
        {
            NotifyPropertyChanged("ResultsCountDisplay");
            NotifyPropertyChanged("PanelZIndex");
        }

        private void UpdateUnusedStatus()
        {
            NotifyPropertyChanged("UnusedElementsDisplay");
        }

        /// <summary>
        ///     This method converts the column name to the property we could get, e.g. Scope => row.Scope
        /// </summary>
        /// <param name="columnName">
        ///     this is from the data grid - it's using binding columns name change this parameter to use the
        ///     list at the top of the class.
        /// </param>
        /// <param name="result"></param>
        /// <returns>the specific property in terms of the columnName</returns>
        private string GetSpecificPropertyValueFromColumnName(string columnName, CrossReferenceRowViewModel result)
        {
            // Maps a column name to the matching row property. Unknown names give an empty string,
            // which the filter code treats the same as an empty value, that is, as the
            // NotApplicable caption.
            switch (columnName)
            {
                case _Scope:
                {
                    return result.Scope;
                }
                case _Type:
                {
                    return result.TypeString;
                }
                case _Native:
                {
                    return result.Native;
                }
                case _Datatype:
                {
                    return result.Datatype;
                }
                case _Device:
                {
                    return result.Device;
                }
                case _Container:
                {
                    return result.Container;
                }
                case _Location:
                {
                    return result.Location;
                }
                case _Access:
                {
                    return result.Access;
                }
                default:
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        ///     Method that is called when the model fires it's OnRefreshed event.
        /// </summary>
        /// <remarks>
        ///     The handler for each model is subscribed to by the ViewModel at creation time.
        /// </remarks>
        private void OnModelDataRefreshed(object sender, EventArgs e)
        {
            // The steps run in this order: visibility, a merge of the filter lists that keeps the
            // user's unchecked values, sortability based on the merged lists, then the row rebuild
            // with column filters applied. Applying the filters means values the user unchecked
            // stay hidden after the model reloads. The warning dismissal is cleared before the
            // locked-object notifications.
            UpdateColumnsVisibility();
            UpdateColumnFilterSelectionItemsOnModelChange();
            UpdateColumnsSorting();
            RefreshRowViewModelWithSetTypeNameAndColumnFilters(_typeFilter, _nameFilter, true);
            UpdateResultCount();
            UpdateUnusedStatus();
            IsWarningDismissed = false;
            UpdateLockedObjects();

            OnDIBDataRefreshed();
        }

        /// <summary>
        /// Update all the Column Filter Selection item list 
        /// </summary>
        private void UpdateColumnFilterSelectionItems()
        {
            // Every column's list is rebuilt from scratch with all values checked, so earlier
            // unchecked choices are lost. Hidden columns are rebuilt too. The values come from
            // rows that pass the type and name rules only, without column filters.
            foreach (var viewModelPair in Columns)
            {
                viewModelPair.Value.Filters.Clear();

                List<string> distinctValues = CollectAllValuesUnderColumn(viewModelPair.Key, false);
                foreach (string var in distinctValues)
                {
                    viewModelPair.Value.Filters.Add(var, true);
                }

                viewModelPair.Value.SortFilter();
            }
        }

        /// <summary>
        /// when there is a new check wrapper need to be created, e.g. type change from all to variable 
        /// It must be checked by default for not having it unchecked while another filter checkbox unchecked
        /// How ever we also want to keep the state
        /// that have already set by user, so remember all the previous selection status for a filter.
        /// </summary>
        private void UpdateColumnFilterSelectionItemsOnModelChange()
        {
            // Merges the new value set into each column's existing list. A value that is already
            // checked is left alone. A value that is present but unchecked is removed and re-added
            // as unchecked. A value not present at all is added as checked.
            foreach (var viewModelPair in Columns)
            {
                List<string> distinctValues = CollectAllValuesUnderColumn(viewModelPair.Key, false);
                //add new value to it
                foreach (string var in distinctValues)
                {
                    if (!viewModelPair.Value.Filters.Contains(var, true))  
                    {
                        if (!viewModelPair.Value.Filters.Contains(var, false)) 
                        {
                            // if don't have any value, add the new one and set it checked by default
                            viewModelPair.Value.Filters.Add(var, true);
                        }
                        else
                        {
                            // if current filter checkbox is unchecked which means false, remove all the old value and
                            // keep the result to be unchecked
                            viewModelPair.Value.Filters.Remove(var);
                            viewModelPair.Value.Filters.Add(var, false);
                        }
                    }
                }

                //ordered value from old to new,  remove not existing value. filter remove from right will avoid out of index
                for (int i = viewModelPair.Value.Filters.Count - 1; i >= 0; i--)
                {
                    if (!distinctValues.Contains(viewModelPair.Value.Filters[i].Value))
                    {
                        viewModelPair.Value.Filters.Remove(viewModelPair.Value.Filters[i]);
                    }
                }

                viewModelPair.Value.SortFilter();
            }
        }

        /// <summary>
        /// Uses the same type and context rules as the row refresh, but reads the TypeFilter and
        /// NameFilter properties instead of taking parameters. The navigation branch applies only
        /// the prefix test, so names such as "MotorB" for the filter "Motor" also contribute
        /// values. The dictionary removes duplicates.
        /// </summary>
        private List<string> CollectAllValuesUnderColumn(string columnName, bool applyColumnFilters)
        {
            Dictionary<string, string> distinctItemsDict = new Dictionary<string, string>();

            var CrossReferenceEntryModels = _crossReferenceBrowserModel.GetCrossReferences();
            if (CrossReferenceEntryModels != null)
            {
                foreach (var referenceEntry in CrossReferenceEntryModels)
                {
                    if (TypeFilter == CrossReferenceType.AllTypes ||
                        (TypeFilter == referenceEntry.Type))
                    {
                        var row = new CrossReferenceRowViewModel(
                            referenceEntry);

                        if (NavigationContextFilter != null)
                        {
                            if (!row.Name.StartsWith(NameFilter, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            if (!row.PassesNavigationContextFilter(NavigationContextFilter))
                            {
                                continue;
                            }
                        }
                        else if (DIBSelectionContextFilter != null)
                        {
                            if (!row.PassesDIBSelectionContextFilter(_dibSelectionContextFilter, referenceEntry as IAcfSymbolicElement))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Filter all the dataStatusDisplay by its Name
                            if (!row.PassesNameFilter(NameFilter))
                            {
                                continue;
                            }
                        }

                        // Filter all the dataStatusDisplay by its column filters
                        if (!applyColumnFilters || RowViewModelPassesColumnFilters(row, columnName))
                        {
                            string property = GetSpecificPropertyValueFromColumnName(
                                columnName,
                                row);

                            // Some values can be empty strings
                            if (string.IsNullOrEmpty(property))
                            {
                                distinctItemsDict[CrossReferenceBrowser.NotApplicableCaption] = CrossReferenceBrowser.NotApplicableCaption;
                            }
                            else
                            {
                                distinctItemsDict[property] = property;
                            }
                        }
                    }
                }
            }

            return distinctItemsDict.Keys.ToList();
        }

        /// <summary>
        /// Checks every column, including hidden ones, and skips a column only when its
        /// IsAllFilterSelected is exactly true. A row fails as soon as one column's value is not
        /// checked. An empty value passes only when the NotApplicable entry is checked.
        /// </summary>
        private bool RowViewModelPassesColumnFilters(CrossReferenceRowViewModel rowViewModel, string ignoredColumn = null)
        {
            foreach (string item in AllColumnHeaders)
            {
                if (string.IsNullOrEmpty(ignoredColumn) || !item.Equals(ignoredColumn))
                {
                    if (Columns[item].IsAllFilterSelected != true)
                    {
                        ColumnViewModel column = Columns[item];
                        string propertyValue = GetSpecificPropertyValueFromColumnName(column.Name, rowViewModel);

                        if (string.IsNullOrEmpty(propertyValue))
                        {
                            // If checkbox has been checked out for empty value then continue normally  
                            if (column.Filters.Contains(CrossReferenceBrowser.NotApplicableCaption, true))
                            {
                                continue;
                            }

                            return false;
                        }

                        if (!column.Filters.Contains(propertyValue, true))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Update the panel if the project is not closed
        /// </summary>
        private void UpdateLockedObjects()
        {
            // Both captions depend on the model's locked-program and unopened-project flags, which
            // a model refresh can change.
            NotifyPropertyChanged("HasLockedObjects");
            NotifyPropertyChanged("LockedObjectWarningMessage");
        }

        /// <summary>
        /// Set the crossreference browser filter context
        /// </summary>
        public void SetContext(NavigationContextFilter navigationContextFilter)
        {
            // The type is resolved from the context element and the name from its access name.
            // Writing the fields directly avoids the setters' extra refreshes. Rows are built
            // without column filters, and the filter lists are then merged so that unchecked
            // values are kept.
            _typeFilter = CrossReferenceTypeExtractor.Resolve(navigationContextFilter.Element);
            _nameFilter = navigationContextFilter.ContextAccessName;

            _navigationContextFilter = navigationContextFilter;
            _dibSelectionContextFilter = null;

            RefreshRowViewModelWithSetTypeNameAndColumnFilters(_typeFilter, _nameFilter, false);
            UpdateColumnsVisibility();
            UpdateColumnFilterSelectionItemsOnModelChange();
            UpdateColumnsSorting();
            UpdateResultCount();
            UpdateUnusedStatus();
        }

        public void SetContextFromDIBControl(SELDALOR.CrossReferenceBrowserPackage.DIB.DIBItemSelectionContext context)
        {
            // Unlike SetContext, this path rebuilds the filter lists as all checked. It also
            // announces TypeFilter so that bound type selectors show the resolved type.
            _typeFilter = GetTypeFromDIBSelectionContext(context);
            _nameFilter = context.SelectedItemName;

            _navigationContextFilter = null;
            _dibSelectionContextFilter = context;

            RefreshRowViewModelWithSetTypeNameAndColumnFilters(_typeFilter, _nameFilter, false);
            UpdateColumnsVisibility();
            UpdateColumnFilterSelectionItems();
            UpdateColumnsSorting();
            UpdateResultCount();
            NotifyPropertyChanged("TypeFilter");
        }

        /// <summary>
        /// Get CrossReferenceType from DIB control
        /// </summary>
        public CrossReferenceType GetTypeFromDIBSelectionContext(SELDALOR.CrossReferenceBrowserPackage.DIB.DIBItemSelectionContext context)
        {
            if (context != null)
            {
                // Counts entries whose referred element name equals the selected name exactly,
                // with a case-sensitive == comparison. A null entry list counts as 0.
                int resultCount = _crossReferenceBrowserModel.GetCrossReferences() == null ? 0 : _crossReferenceBrowserModel.GetCrossReferences().Where(
                    x => x != null && x.ReferredElement.Name == context.SelectedItemName).Count();                

                if (resultCount > 0)
                {
                    // Returns the type of the first entry whose name equals the selected name
                    // ignoring case, or starts with it followed by '.' or '['. For example, with
                    // "Pump", entries named "Pump" and "Pump.Flow" both match. If none match, the
                    // method falls through to AllTypes.
                    foreach (var referenceEntry in _crossReferenceBrowserModel.GetCrossReferences())
                    {
                        var row = new CrossReferenceRowViewModel(referenceEntry);

                        if (!string.IsNullOrEmpty(context.SelectedItemName))
                        {
                            if ((row.Name.Equals(context.SelectedItemName, StringComparison.OrdinalIgnoreCase) ||
                                row.Name.StartsWith(context.SelectedItemName + ".", StringComparison.OrdinalIgnoreCase) ||
                                row.Name.StartsWith(context.SelectedItemName + "[", StringComparison.OrdinalIgnoreCase)))
                            {
                                return row.Type;
                            }
                        }
                    }
                }
                else if (context.SelectedItemType != null)
                {
                    // Without matching entries, the DIB item type is compared with the four
                    // DIBCreator constants. Any other type, a null type or a null context gives
                    // AllTypes.
                    if (context.SelectedItemType.Equals(DIBCreator.DefinedWords))
                    {
                        return CrossReferenceType.DefinedWords;
                    }

                    if (context.SelectedItemType.Equals(DIBCreator.Instructions))
                    {
                        return CrossReferenceType.Instructions;
                    }

                    if (context.SelectedItemType.Equals(DIBCreator.Variables))
                    {
                        return CrossReferenceType.Variables;
                    }

                    if (context.SelectedItemType.Equals(DIBCreator.Programs))
                    {
                        return CrossReferenceType.Programs;
                    }
                }
            }

            return CrossReferenceType.AllTypes;
        }

        /// <summary>
        /// Type filter has been set, refresh the results follow the type index
        /// </summary>
        public void RefreshResultsWhenTypeChanged()
        {
            // Rows are built without column filters because the filter lists are rebuilt right
            // afterwards with every value checked. Columns is announced so that bindings reread
            // the column dictionary.
            RefreshRowViewModelWithSetTypeNameAndColumnFilters(
                _typeFilter,
                _nameFilter,
                false);
            UpdateColumnsVisibility();
            UpdateColumnFilterSelectionItems();
            UpdateColumnsSorting();
            UpdateResultCount();
            OnDIBDataRefreshed();
            NotifyPropertyChanged("Columns");
        }

        /// <summary>
        /// User text filter has been changed, refresh the results follow the changes.
        /// </summary>
        public void RefreshResultWhenNameChanged()
        {
            // Visibility and sorting are not recomputed here, because the type, and with it the
            // column set, is unchanged. The filter lists are reset to all checked.
            RefreshRowViewModelWithSetTypeNameAndColumnFilters(
                _typeFilter,
                _nameFilter,
                false);

            UpdateColumnFilterSelectionItems();
            UpdateResultCount();
        }

        /// <summary>
        /// Column filter has been changed, refresh the results follow the changes.
        /// </summary>
        public void RefreshResultWhenColumnFilterChanged()
        {
            // Only the rows are rebuilt, with every column's checkboxes applied. The filter lists
            // themselves stay as the user left them.
            RefreshRowViewModelWithSetTypeNameAndColumnFilters(
                _typeFilter,
                _nameFilter,
                true);
            UpdateResultCount();
        }

        /// <summary>
        /// Get all the ineffective filters under certain column
        /// These filter items will not just impact on other filters and will not be shown in the Results
        /// </summary>
        /// <param name="columnName"></param>
        public List<string> GetIneffectiveFilters(string columnName)
        {
            // Returns the values that occur under the column when the column filters are ignored,
            // but disappear once the other columns' filters are applied. For example, if Device
            // has values A and B and the Container filter hides every row on device B, then B is
            // returned.
            List<string> ineffectiveFilters = new List<string>();

            // Get all the filters under certain column
            List<string> allFilters = CollectAllValuesUnderColumn(columnName, false);

            // Get the filters wchich dont have impact on it
            List<string> IneffectiveFilters = CollectAllValuesUnderColumn(columnName, true);
            for (int i = 0; i < allFilters.Count; i++)
            {
                if (!IneffectiveFilters.Contains(allFilters[i]))
                {
                    ineffectiveFilters.Add(allFilters[i]);
                }
            }
            return ineffectiveFilters;
        }

        /// <summary>
        /// Extra method to define the filter behaviors to ensure that the filter will be updated when the filter comes from another context
        /// </summary>
        public void ResetColumnFilters()
        {
            foreach (var viewModelPair in Columns)
            {
                viewModelPair.Value.ResetFilter();
            }
        }

        /// <summary>
        /// Extra method to define the filter behaviors to ensure that the filter will be cleared
        /// </summary>
        public void ClearColumnFilters()
        {
            foreach (var viewModelPair in Columns)
            {
                viewModelPair.Value.ClearFilters();
            }
        }

        /// <summary>
        /// Extra method to notify the ICrossReferenceDataService to refresh the model
        /// </summary>
        public void RefreshModel()
        {
            // Any DataRefreshed or DataCleared event the model raises is handled by
            // OnModelDataRefreshed or OnModelDataCleared.
            _crossReferenceBrowserModel.RefreshData();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Method for notifying the UI bindings.
        /// </summary>
        /// <param name="propertyName">The name of whichever property changed.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event EventHandler DIBDataRefreshed;

        private void OnDIBDataRefreshed()
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            EventHandler handler = DIBDataRefreshed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void OnToolWindowDispose()
        {
            // Detaching these handlers stops the model from calling into this view model and
            // keeping it reachable after the tool window is gone.
            _crossReferenceBrowserModel.DataRefreshed -= OnModelDataRefreshed;
            _crossReferenceBrowserModel.DataCleared -= OnModelDataCleared;
        }
    }
}
