namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    /// <summary>
    /// CheckWrapper class which adds IsChecked functionality to the object being wrapped.
    /// </summary>
    /// <typeparam name="T">Object type.</typeparam>
    public class CheckWrapper<T>: INotifyPropertyChanged, IComparable<CheckWrapper<T>>
    {
        #region Fields
        /// <summary>
        /// Set from the constructor but not read elsewhere in this class.
        /// </summary>
        private readonly CheckableObservableCollection<T> _parent;
        private bool _isChecked;
        private T _value;
        private bool _effective;
        #endregion // Fields
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CheckWrapper class.
        /// </summary>
        /// <param name="parent">Parent collection.</param>
        public CheckWrapper(CheckableObservableCollection<T> parent)
        {
            this._parent = parent;
            // New wrappers start effective; IsChecked starts false until set.
            this._effective = true;
        }

        /// <summary>
        /// Implementation of PropertyChanged event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion // Constructor
        #region Properties

        /// <summary>
        /// Gets or sets value of type 'T'.
        /// </summary>
        public T Value
        {
            get
            {
                return this._value;
            }

            set
            {
                this._value = value;
                this.OnPropertyChanged("Value");
                // DisplayValue is derived from Value, so both notifications are raised.
                this.OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// DisplayValue is to properly render filter labels with regards to '_' char being the Hotkey representative char:
        /// 
        /// Most of the families/datatypes/names come with variables like "test_group" ( required to split a group of variables with _ ) 
        /// and "test_group1" and "test_group2" at once. This results in the '_' becoming a Hotkey representative char and therefore not
        /// being rendered which makes the initial filter string "test_group" list to be "test_group" only There is a WPF approach
        /// to translate '__' as a literal representation of '_' and consequently display it if we need it but it is not very handy in a ListBox
        /// of filter values.
        /// 
        /// Before considering an external utility class for this kind of things we decided to have one extra filter option in the 
        /// CheckableObservableCollection and the UI so that in case the users find '_' as a use-case important to rely on we 
        /// won't just ignore the rendering matter completely.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                // Doubles underscores so WPF access-key handling shows them literally, e.g.
                // "test_group" becomes "test__group"; a null value shows as empty.
                return this.Value != null ? this.Value.ToString().Replace("_", "__") : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter is effective or not.
        /// </summary>
        public bool Effective
        {
            get
            {
                return this._effective;
            }

            set
            {
                this._effective = value;
                this.OnPropertyChanged("Effective");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is checked.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }

            set
            {
                this._isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }
        #endregion // Properties
        #region Methods

        /// <summary>
        /// Compares current CheckWrapper object with given.
        /// CheckWrapper<T> should have the same IsChecked value and Values.
        /// </summary>
        /// <param name="obj">Object that need to compare.</param>        
        /// <returns>True if equals.</returns>
        public override bool Equals(object obj)
        {
            CheckWrapper<T> item = obj as CheckWrapper<T>;

            if (item != null)
            {
                // Equality needs both Value and IsChecked to match; null Values compare equal
                // only to each other.
                if (object.Equals(item.Value, this.Value) && item.IsChecked == this.IsChecked)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns has code generated from base class function.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // The hash is reference-based while Equals is value-based, so two equal wrappers can
            // hash differently; only linear searches such as Contains and IndexOf use Equals
            // consistently.
            return base.GetHashCode(); 
        }

        /// <summary>
        /// Notifies property value changed event to external parties.
        /// </summary>
        /// <param name="propertyName">Name of the property that has its value changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handle = this.PropertyChanged;
            if (handle != null)
            {
                handle(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // Methods

        /// <summary>
        /// IComparre function to sort the filter items based on the value.
        /// </summary>
        /// <param name="other">Other value to compare with this.Value</param>
        /// <returns>Comparision result.</returns>
        public int CompareTo(CheckWrapper<T> other)
        {
            // Comparison is by the escaped display string, so sort order matches what is shown.
            return this.DisplayValue.CompareTo(other.DisplayValue);
        }
    }

    /// <summary>
    /// Observable collection contains object type of 'T'.
    /// </summary>
    /// <typeparam name="T">Object type.</typeparam>
    public class CheckableObservableCollection<T> : ObservableCollection<CheckWrapper<T>>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CheckableObservableCollection class.
        /// </summary>
        public CheckableObservableCollection()
            : base()
        {
        }

        /// <summary>
        /// Copy constructor of CheckableObservableCollection.
        /// </summary>
        /// <param name="list">IEnumerable list of CheckWrapper items.</param>
        public CheckableObservableCollection(IEnumerable<CheckWrapper<T>> list)
        {
            // Builds fresh wrappers owned by this collection, copying only Value and IsChecked;
            // Effective starts true again. Count and ElementAt re-enumerate the source for each
            // item.
            for (int ii = 0; ii < list.Count(); ii++)
            {
                CheckWrapper<T> item = new CheckWrapper<T>(this);
                item.Value = list.ElementAt(ii).Value;
                item.IsChecked = list.ElementAt(ii).IsChecked;
                this.Add(item);
            }
        }

        /// <summary>
        /// Adds item to the collection.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="ischecked">Flag that whether the item is checked.</param>
        public void Add(T item, bool ischecked)
        {
            CheckWrapper<T> newitem = new CheckWrapper<T>(this);
            newitem.Value = item;
            newitem.IsChecked = ischecked;
            base.Add(newitem);
        }

        /// <summary>
        /// Removes item from the collection.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        public void Remove(T item)
        {
            // A matching item may exist in either check state, so one probe is built for each
            // state.
            CheckWrapper<T> newitemTrue = new CheckWrapper<T>(this);
            CheckWrapper<T> newitemFalse = new CheckWrapper<T>(this);
            newitemTrue.Value = item;
            newitemTrue.IsChecked = true;
            newitemFalse.Value = item;
            newitemFalse.IsChecked = false;

            // Removes at most one checked and one unchecked match; duplicates beyond that remain.
            if (this.Contains(newitemTrue))
            {
                RemoveAt(this.IndexOf(newitemTrue));
            }

            if (this.Contains(newitemFalse))
            {
                RemoveAt(this.IndexOf(newitemFalse));
            }
        }

        /// <summary>
        /// Check whether the item in the collection. This method uses only for append the to item, so no interest to DisplayValue
        /// </summary>
        /// <param name="item">Item that want to check for duplication.</param>
        /// <param name="isChecked">IsChecked.</param>
        /// <returns>True if contains.</returns>
        public bool Contains(T item, bool isChecked)
        {
            // Matches only an item with the same value and the same check state.
            CheckWrapper<T> newItem = new CheckWrapper<T>(this);
            newItem.Value = item;
            newItem.IsChecked = isChecked;
            return this.Contains(newItem);
        }

        /// <summary>
        /// Check whether item of type 'T' in collection.
        /// </summary>
        /// <param name="t">Item of type 'T'.</param>
        /// <returns>True if contains.</returns>
        public bool Contains(T t)
        {
            foreach (CheckWrapper<T> item in this)
            {
                // Matches on value only, ignoring check state; a null Value matches only null.
                if (object.Equals(item.Value, t))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion // Methods
    }
}
