namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    /// <summary>
    /// Represents column in a grid.
    /// </summary>
    public class ColumnViewModel : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Fields back observable properties; every setter raises PropertyChanged with the
        /// property's own name.
        /// </summary>
        private string _name;
        private CheckableObservableCollection<string> _filters;
        private bool _isVisible;
        private bool _isSortable;
        #endregion //Fields
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the Column class.
        /// </summary>
        /// <param name="name">Column name.</param>
        public ColumnViewModel(string name)
        {
            this._name = name;
            this._isVisible = false;
            this._filters = new CheckableObservableCollection<string>();
            // Subscribing here keeps IsAllFilterSelected in sync when individual checks change on
            // items added later.
            this._filters.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnFiltersCollectionChanged);
            this._isSortable = false;
        }

        /// <summary>
        /// PropertyChanged event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Constructor
        #region Event Handler

        /// <summary>
        /// Handles filter collection changed event.
        /// </summary>
        /// <param name="sender">Obsevable collection.</param>
        /// <param name="e">NotifyCollectoinChanged event arguments.</param>
        private void OnFiltersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                // Each wrapper added gets a check listener, and each one removed loses it, so
                // removed items no longer raise change notifications for this column.
                foreach (CheckWrapper<string> newItem in e.NewItems)
                {
                    newItem.PropertyChanged += new PropertyChangedEventHandler(this.OnFilterItemChanged);
                }
            }

            if (e.OldItems != null)
            {
                foreach (CheckWrapper<string> oldItem in e.OldItems)
                {
                    // A new delegate over the same target and method unsubscribes the handler that
                    // was added earlier.
                    oldItem.PropertyChanged -= new PropertyChangedEventHandler(this.OnFilterItemChanged);
                }
            }

            // Count and check state may both change with any add or remove, so both dependent
            // properties are refreshed.
            NotifyPropertyChanged("IsFilterButtonVisible");
            NotifyPropertyChanged("IsAllFilterSelected");
        }

        /// <summary>
        /// Handles filter item check's property changed event.
        /// </summary>
        /// <param name="sender">CheckWrapper.</param>
        /// <param name="e">PropertyChanged event argument.</param>
        private void OnFilterItemChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("IsAllFilterSelected");
        }
        #endregion //Event Handler
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this column is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this._isVisible;
            }

            set
            {
                this._isVisible = value;
                this.NotifyPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets or sets name of a column.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets a value indicating whether filter button is visible.
        /// It can be false if the filter items have a single or zero option.
        /// </summary>
        public bool IsFilterButtonVisible
        {
            get
            {
                // A single option cannot narrow anything, so the button appears only with two or
                // more filter values.
                return this._filters.Count >= 2;
            }
        }

        /// <summary>
        /// Gets filters for this column.
        /// </summary>
        public CheckableObservableCollection<string> Filters
        {
            get
            {
                return this._filters;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all filters are selected.
        /// </summary>
        public bool? IsAllFilterSelected
        {
            get
            {
                // An empty collection returns true here, because All is true for no items.
                if (this.Filters.All(item => item.IsChecked))
                {
                    return true;
                }
                else if (this.Filters.All(item => !item.IsChecked))
                {
                    return false;
                }
                else
                {
                    // Null is the tri-state 'some checked' value for a select-all checkbox.
                    return null;
                }
            }

            set
            {
                // Setting from a mixed state always selects everything, whatever value is passed,
                // so a click on a partial checkbox checks all.
                if (this.IsAllFilterSelected == null)
                {
                    value = true;
                }

                // Null from an outside caller leaves the checks unchanged but still raises the
                // notification.
                if (value != null)
                {
                    foreach (CheckWrapper<string> item in this.Filters)
                    {
                        item.IsChecked = (bool)value;
                    }
                }
                
                this.NotifyPropertyChanged("IsAllFilterSelected");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the column is sortable or not. 
        /// e.x: sorting is disabled for a column with huge count of items such as "Name" column of Container
        /// This property is introduced, because we don't want to make IsVisibleFilter button as false in CheckCollection when they are huge.
        /// The idea is to making the filter button visible but to disable sorting for the columns which might contains
        /// large number of items.
        /// </summary>
        public bool IsSortable
        {
            get
            {
                return this._isSortable;
            }

            set
            {
                this._isSortable = value;
                this.NotifyPropertyChanged("IsSortable");
            }
        }
        #endregion // Properties
        #region Methods

        /// <summary>
        /// Reset filter to default. Currently, means 'Select All'.
        /// </summary>
        public void ResetFilter()
        {
            foreach (CheckWrapper<string> filterItem in this.Filters)
            {
                filterItem.IsChecked = true;
            }
        }

        /// <summary>
        /// Clears filters.
        /// </summary>
        public void ClearFilters()
        {
            this._filters.Clear();
        }

        /// <summary>
        /// Sets ineffective filters.
        /// </summary>
        /// <param name="ineffectiveFilter">List of Ineffective filters.</param>
        public void SetIneffectiveFilter(List<string> ineffectiveFilter)
        {
            foreach (CheckWrapper<string> filterItem in this.Filters)
            {
                // Membership decides Effective alone, so a value absent from the list becomes
                // effective again on every call.
                if (ineffectiveFilter.Contains(filterItem.Value))
                {
                    filterItem.Effective = false;
                }
                else
                {
                    filterItem.Effective = true;
                }
            }
        }

        /// <summary>
        /// Updates filter collection always maintaining with it
        /// last sort order. In this case sorting is always in an 
        /// "ascending" order. 
        /// 
        /// We can provide an "sort" order dynamic by maintaining an sort-order
        /// indicator that should be global in the ViewModel level. Anywhay
        /// we don't need such complexity and we can be thoroughly maintain
        /// short-cutted "ascending"-only order
        /// </summary>
        public void SortFilter()
        {
            // Orders by the escaped DisplayValue; the list is materialised before Clear, because
            // Clear would otherwise empty the source being enumerated.
            List<CheckWrapper<string>> sortedFilter = this.Filters.OrderBy(x => x.DisplayValue).ToList();

            this.Filters.Clear();

            foreach (CheckWrapper<string> item in sortedFilter)
            {
                // Items are re-added as new wrappers carrying the same value and check state; any
                // Effective flag is reset to true.
                this.Filters.Add(item.Value, item.IsChecked);
            }
        }

        /// <summary>
        /// Notify the property that all the filtered items were selected or deselected.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // Methods
    }
}
