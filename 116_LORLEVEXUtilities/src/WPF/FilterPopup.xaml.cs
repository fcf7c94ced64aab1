namespace LORLEVEX.Utilities.WPF
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using LORLEVEX.Utilities.Search;

    /// <summary>
    /// A popup.
    /// </summary>
    public partial class FilterPopup : UserControl
    {
        private decimal m_fallbackValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterPopup"/> class.
        /// </summary>
        public FilterPopup()
        {
            this.InitializeComponent();

            // Registered with handledEventsToo set to true, so this handler still runs after an
            // item has already handled MouseUp. A click in the list then returns keyboard focus to
            // the filter box, and typing keeps filtering.
            this.filteredList.AddHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(this.List_MouseUp), true);
            this.Loaded += this.This_Loaded;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes the list to show about nine rows without exceeding 200 pixels. The row height
            // is measured from a sample item rather than assumed, so the result follows the
            // current font and theme.
            const int itemsPerPage = 9;

            var temp = new ListViewItem { Content = "hello", HorizontalContentAlignment = HorizontalAlignment.Left, VerticalContentAlignment = VerticalAlignment.Top };
            temp.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double itemHeight = temp.DesiredSize.Height;
            double heightOfItems = itemHeight * itemsPerPage;
            // With 25-pixel rows, nine rows are 225 pixels, which is over the cap. Truncate(200 /
            // 25) = 8 rows, or exactly 200 pixels, so no row is cut off at the bottom.
            if (heightOfItems > 200d)
            {
                // subtract off fraction of an item

                heightOfItems = (Math.Truncate(200d / itemHeight) * itemHeight);
            }

            // Rounded up so a fractional row height never clips the last visible row by a
            // sub-pixel.
            heightOfItems = Math.Ceiling(heightOfItems);
            // Very short rows are not allowed to make a tiny list. For example, 12-pixel rows give
            // 108 pixels for nine rows, so the height becomes 200 instead and more rows show.
            if (heightOfItems < 120d)
            {
                heightOfItems = 200d;
            }

            ItemsPresenter itemsPresenter = this.GetPresenter();
            // Returns without setting a height when the template has not produced an
            // ItemsPresenter yet. In that case the list keeps its unconstrained height.
            if (itemsPresenter.IsNull())
            {
                return;
            }

            itemsPresenter.MaxHeight = heightOfItems;
        }

        /// <summary>
        /// Gets the presenter.
        /// </summary>
        /// <returns>The presenter.</returns>
        private ItemsPresenter GetPresenter()
        {
            // Breadth-first walk of the visual tree starting at this control. The first
            // ItemsPresenter found is the one used.
            var queue = new Queue<Visual>();
            queue.Enqueue(this);
            while (queue.Count > 0)
            {
                Visual current = queue.Dequeue();
                // This is an exact type match, so a class derived from ItemsPresenter is skipped.
                if (current.GetType() == typeof(ItemsPresenter))
                {
                    return (ItemsPresenter)current;
                }

                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                {
                    if (VisualTreeHelper.GetChild(current, i) is Visual child)
                    {
                        queue.Enqueue(child);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Occurs when the popup asks to be closed.
        /// </summary>
        public event EventHandler CloseRequested;

        /// <summary>
        /// Gets or sets a value indicating whether the hex state.
        /// </summary>
        /// <value>The hex state.</value>
        public bool IsHexadecimal
        {
            [DebuggerStepThrough]
            get => (bool)this.GetValue(IsHexadecimalProperty);
            [DebuggerStepThrough]
            set => this.SetValue(IsHexadecimalProperty, value);
        }

        /// <summary>
        /// Called when <see cref="IsHexadecimal"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsHexadecimalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;
            // The hex setting changes both parsing and item text, so the list is rebuilt.
            @this.UpdateEnumerations();

            @this.OnIsHexadecimalChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when <see cref="IsHexadecimal"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnIsHexadecimalChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user hex.
        /// </summary>
        /// <value>The user hex.</value>
        public bool UserCanChangeHex
        {
            [DebuggerStepThrough]
            get => (bool)this.GetValue(UserCanChangeHexProperty);
            [DebuggerStepThrough]
            set => this.SetValue(UserCanChangeHexProperty, value);
        }

        /// <summary>
        /// Called when <see cref="UserCanChangeHex"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnUserCanChangeHexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;
            @this.OnUserCanChangeHexChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when <see cref="UserCanChangeHex"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnUserCanChangeHexChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Gets or sets the enumerations.
        /// </summary>
        /// <value>The enumerations.</value>
        public IDictionary<decimal, string> Enumerations
        {
            get => (IDictionary<decimal, string>)this.GetValue(EnumerationsProperty);
            set => this.SetValue(EnumerationsProperty, value);
        }

        /// <summary>
        /// Called when <see cref="Enumerations"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEnumerationsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;
            @this.UpdateEnumerations();

            @this.OnEnumerationsChanged((IDictionary<decimal, string>)e.OldValue, (IDictionary<decimal, string>)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="Enumerations"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceEnumerations(DependencyObject d, object value)
        {
            // A value that is not a dictionary, including null, is replaced by an empty
            // dictionary, so the filtering code can enumerate without a null check.
            if (!(value is IDictionary<decimal, string>))
            {
                return new Dictionary<decimal, string>();
            }

            value = ((FilterPopup)d).CoerceEnumerations((IDictionary<decimal, string>)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="Enumerations"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnEnumerationsChanged(IDictionary<decimal, string> oldValue, IDictionary<decimal, string> newValue)
        {
        }

        /// <summary>
        /// Coerces <see cref="Enumerations"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual IDictionary<decimal, string> CoerceEnumerations(IDictionary<decimal, string> value)
        {
            if (value.IsNull())
            {
                return new Dictionary<decimal, string>();
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the tool tips of the enumerations.
        /// </summary>
        /// <value>The tool tips of the enumerations.</value>
        public IDictionary<decimal, string> EnumToolTips
        {
            get => (IDictionary<decimal, string>)this.GetValue(EnumToolTipsProperty);
            set => this.SetValue(EnumToolTipsProperty, value);
        }

        /// <summary>
        /// Called when <see cref="EnumToolTips"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEnumToolTipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;
            @this.UpdateEnumerations();

            @this.OnEnumToolTipsChanged((IDictionary<decimal, string>)e.OldValue, (IDictionary<decimal, string>)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="EnumToolTips"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceEnumToolTips(DependencyObject d, object value)
        {
            // Same rule as Enumerations, so lookups in EnumToolTips always have a dictionary to
            // search.
            if (!(value is IDictionary<decimal, string>))
            {
                return new Dictionary<decimal, string>();
            }

            value = ((FilterPopup)d).CoerceEnumToolTips((IDictionary<decimal, string>)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="EnumToolTips"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnEnumToolTipsChanged(IDictionary<decimal, string> oldValue, IDictionary<decimal, string> newValue)
        {
        }

        /// <summary>
        /// Coerces <see cref="EnumToolTips"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual IDictionary<decimal, string> CoerceEnumToolTips(IDictionary<decimal, string> value)
        {
            if (value.IsNull())
            {
                return new Dictionary<decimal, string>();
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the edit display state.
        /// </summary>
        /// <value>The edit display.</value>
        public FilterDisplay EditDisplay
        {
            get => (FilterDisplay)this.GetValue(EditDisplayProperty);
            set => this.SetValue(EditDisplayProperty, value);
        }

        /// <summary>
        /// Called when <see cref="EditDisplay"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEditDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;

            @this.OnEditDisplayChanged((FilterDisplay)e.OldValue, (FilterDisplay)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="EditDisplay"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceEditDisplay(DependencyObject d, object value)
        {
            if (!(value is FilterDisplay))
            {
                return FilterDisplay.NumberAndText;
            }

            value = ((FilterPopup)d).CoerceEditDisplay((FilterDisplay)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="EditDisplay"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnEditDisplayChanged(FilterDisplay oldValue, FilterDisplay newValue)
        {
        }

        /// <summary>
        /// Coerces <see cref="EditDisplay"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual FilterDisplay CoerceEditDisplay(FilterDisplay value)
        {
            // Unlike ListDisplay, the edit display accepts only NumberAndText or TextOnly.
            // NumberOnly is turned into NumberAndText.
            if (value != FilterDisplay.NumberAndText && value != FilterDisplay.TextOnly)
            {
                return FilterDisplay.NumberAndText;
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the list display state.
        /// </summary>
        /// <value>The list display.</value>
        public FilterDisplay ListDisplay
        {
            get => (FilterDisplay)this.GetValue(ListDisplayProperty);
            set => this.SetValue(ListDisplayProperty, value);
        }

        /// <summary>
        /// Called when <see cref="ListDisplay"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnListDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;
            @this.UpdateEnumerations();
            @this.OnListDisplayChanged((FilterDisplay)e.OldValue, (FilterDisplay)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="ListDisplay"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceListDisplay(DependencyObject d, object value)
        {
            if (!(value is FilterDisplay))
            {
                return FilterDisplay.NumberAndText;
            }

            value = ((FilterPopup)d).CoerceListDisplay((FilterDisplay)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="ListDisplay"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnListDisplayChanged(FilterDisplay oldValue, FilterDisplay newValue)
        {
        }

        /// <summary>
        /// Coerces <see cref="ListDisplay"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual FilterDisplay CoerceListDisplay(FilterDisplay value)
        {
            // Any defined FilterDisplay is accepted for the list, including NumberOnly.
            if (!Enum.IsDefined(typeof(FilterDisplay), value))
            {
                return FilterDisplay.NumberAndText;
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>The minimum.</value>
        public decimal Minimum
        {
            get => (decimal)this.GetValue(MinimumProperty);
            set => this.SetValue(MinimumProperty, value);
        }

        /// <summary>
        /// Called when <see cref="Minimum"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;

            @this.OnMinimumChanged((decimal)e.OldValue, (decimal)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="Minimum"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceMinimum(DependencyObject d, object value)
        {
            if (!(value is decimal))
            {
                return (decimal)0;
            }

            value = ((FilterPopup)d).CoerceMinimum((decimal)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="Minimum"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnMinimumChanged(decimal oldValue, decimal newValue)
        {
        }

        /// <summary>
        /// Coerces <see cref="Minimum"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual decimal CoerceMinimum(decimal value)
        {
            // Truncation drops the fraction toward zero: 3.7 becomes 3 and -3.7 becomes -3.
            return Math.Truncate(value);
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        public decimal Maximum
        {
            get => (decimal)this.GetValue(MaximumProperty);
            set => this.SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Called when <see cref="Maximum"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;

            @this.OnMaximumChanged((decimal)e.OldValue, (decimal)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="Maximum"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceMaximum(DependencyObject d, object value)
        {
            if (!(value is decimal))
            {
                return (decimal)0;
            }

            value = ((FilterPopup)d).CoerceMaximum((decimal)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="Maximum"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnMaximumChanged(decimal oldValue, decimal newValue)
        {
        }

        /// <summary>
        /// Coerces <see cref="Maximum"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual decimal CoerceMaximum(decimal value)
        {
            return Math.Truncate(value);
        }

        /// <summary>
        /// Gets or sets the read only state.
        /// </summary>
        /// <value>The read only.</value>
        public bool IsReadOnly
        {
            [DebuggerStepThrough]
            get => (bool)this.GetValue(IsReadOnlyProperty);
            [DebuggerStepThrough]
            set => this.SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Called when <see cref="IsReadOnly"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;
            @this.OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when <see cref="IsReadOnly"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        /// <value>The selected value.</value>
        public decimal SelectedValue
        {
            get => (decimal)this.GetValue(SelectedValueProperty);
            set => this.SetValue(SelectedValueProperty, value);
        }

        /// <summary>
        /// Called when <see cref="SelectedValue"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;

            @this.OnSelectedValueChanged((decimal)e.OldValue, (decimal)e.NewValue);
        }

        /// <summary>
        /// Coerce <see cref="SelectedValue"/> value.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private static object CoerceSelectedValue(DependencyObject d, object value)
        {
            if (!(value is decimal))
            {
                return (decimal)0;
            }

            value = ((FilterPopup)d).CoerceSelectedValue((decimal)value);

            return value;
        }

        /// <summary>
        /// Called when <see cref="SelectedValue"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSelectedValueChanged(decimal oldValue, decimal newValue)
        {
            // scroll the selected item into view
            var item = new FilteredItem(newValue, string.Empty, string.Empty, FilterDisplay.NumberOnly, this.IsHexadecimal);
            // The probe item is built only to compare against list entries through FilteredItem
            // equality. Its empty name and tooltip do not match any visible row.
            if (!Equals(this.filteredList.SelectedItem, item))
            {
                // we clear the selection if we don't find the item
                if (this.FilteredList.IndexOf(item) < 0)
                {
                    // A value that is not in the current filtered list clears the selection
                    // instead of keeping a stale row highlighted.
                    item = null;
                }

                this.filteredList.SelectedItem = item;
            }

            // Called even when item is null after the lookup above.
            this.filteredList.ScrollIntoView(item);
        }

        /// <summary>
        /// Coerces <see cref="SelectedValue"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        protected virtual decimal CoerceSelectedValue(decimal value)
        {
            // Only whole values are kept. A fractional value such as 2.5 becomes 2 before any
            // change callback runs.
            return Math.Truncate(value);
        }

        /// <summary>
        /// Gets the filtered list.
        /// </summary>
        /// <value>The filtered list.</value>
        public List<FilteredItem> FilteredList
        {
            [DebuggerStepThrough]
            get => (List<FilteredItem>)this.GetValue(FilteredListProperty);
        }

        /// <summary>
        /// Called when <see cref="FilteredList"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnFilteredListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;

            @this.OnFilteredListChanged((List<FilteredItem>)e.OldValue, (List<FilteredItem>)e.NewValue);
        }

        /// <summary>
        /// Called when <see cref="FilteredList"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFilteredListChanged(List<FilteredItem> oldValue, List<FilteredItem> newValue)
        {
        }

        private void UpdateFilteredList(string filter)
        {
            var list = new List<FilteredItem>();
            // An empty or whitespace filter lets every enumeration through. Otherwise each entry
            // is tested through TestEnumToFilter.
            TextSearcher searcher = new TextSearcher(filter, null);
            Func<KeyValuePair<decimal, string>, bool> filterExpression;
            if (filter.IsNullOrWhiteSpace())
            {
                filterExpression = a => true;
            }
            else
            {
                filterExpression = searcher.GetFilter<KeyValuePair<decimal, string>>(this.TestEnumToFilter);
            }

            foreach (KeyValuePair<decimal, string> v in this.Enumerations)
            {
                // When a value has no tooltip, toolTip comes back null and the item is built with
                // it.
                _ = this.EnumToolTips.TryGetValue(v.Key, out string toolTip);

                // The item is built before the test, but only entries that pass are kept.
                var item = new FilteredItem(v.Key, v.Value, toolTip, this.ListDisplay, this.IsHexadecimal);
                if (filterExpression(v))
                {
                    list.Add(item);
                }
            }

            // the user might have typed in a value, so go ahead and add it to the list if it is a number
            if (this.EditDisplay != FilterDisplay.TextOnly)
            {
                decimal parsedValue = default;
                bool parsed = false;
                // ulong is tried first and long second, so the full unsigned range is accepted and
                // a negative decimal value is only caught by long. HexNumber allows no sign, so in
                // hex mode a negative value never parses here.
                if (ulong.TryParse(filter, this.IsHexadecimal ? NumberStyles.HexNumber : NumberStyles.Number, CultureInfo.CurrentCulture, out ulong ulongNumber))
                {
                    parsedValue = ulongNumber;
                    parsed = true;
                }
                else if (long.TryParse(filter, this.IsHexadecimal ? NumberStyles.HexNumber : NumberStyles.Number, CultureInfo.CurrentCulture, out long longNumber))
                {
                    parsedValue = longNumber;
                    parsed = true;
                }

                // The typed value is added only if no listed item already has it and it lies
                // within Minimum..Maximum inclusive. With the default range of 0..100, typing 150
                // adds nothing.
                if (parsed && !list.Any(a => a.Value == parsedValue) && parsedValue >= this.Minimum && parsedValue <= this.Maximum)
                {
                    // A typed value can still be a named value that the name filter excluded, for
                    // example when the text matched no name. In that case the item takes its name
                    // and tooltip from the dictionaries.
                    if (!this.Enumerations.TryGetValue(parsedValue, out string name))
                    {
                        name = string.Empty;
                    }

                    if (!this.EnumToolTips.TryGetValue(parsedValue, out string tip))
                    {
                        tip = string.Empty;
                    }

                    var item = new FilteredItem(parsedValue, name, tip, this.ListDisplay, this.IsHexadecimal);
                    list.Add(item);
                }
            }

            // Built from the current SelectedValue so that the current choice stays selected when
            // it survives the filter.
            var selItem = new FilteredItem(this.SelectedValue, this.Enumerations?.TryGetValueOrDefault(this.SelectedValue) ?? string.Empty, this.EnumToolTips?.TryGetValueOrDefault(this.SelectedValue) ?? string.Empty, this.ListDisplay, this.IsHexadecimal);
            // Only while the popup is visible does selection jump to the first match. While
            // hidden, the old value is kept even when it was filtered out.
            if (!list.Contains(selItem) && this.IsVisible)
            {
                selItem = list.FirstOrDefault();
            }

            // The list is replaced as a whole, never edited in place, so the ListView binding sees
            // a new ItemsSource.
            this.SetValue(FilteredListPropertyKey, list);
            if (!this.IsReadOnly)
            {
                // When the filter removes every entry from a non-empty enumeration, the value
                // saved at open is restored. Otherwise the last highlighted row would remain the
                // chosen value.
                if (list.Count == 0 && this.Enumerations.Count != 0)
                {
                    this.SelectedValue = this.m_fallbackValue;
                }

                // Setting the ListView selection also pushes the value into SelectedValue through
                // FilteredList_SelectionChanged.
                this.filteredList.SelectedItem = selItem;
            }

            this.filteredList.ScrollIntoView(selItem);
        }

        /// <summary>
        /// Returns 0 when the name contains the search text, or when only a "0x" prefix was typed.
        /// Otherwise it returns the comparison of the key with the parsed number, where 0 means
        /// equal. It returns null when the text is not a number or the list shows text only.
        /// </summary>
        private int? TestEnumToFilter(KeyValuePair<decimal, string> info, FilterItem filter, string searchString)
        {
            // Name matching is skipped when the list shows numbers only, because the names are not
            // visible then.
            if (this.ListDisplay != FilterDisplay.NumberOnly && info.Value.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return 0;
            }

            if (this.ListDisplay != FilterDisplay.TextOnly)
            {
                bool hex = this.IsHexadecimal;
                // A leading "0x" in any case forces hex parsing even when IsHexadecimal is false.
                // The prefix is stripped, so "0x1F" is parsed as 1F.
                if (searchString.IndexOf("0x", 0, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hex = true;
                    searchString = searchString.Substring(2);
                }

                if (searchString.IsNullOrEmpty())
                {
                    return 0;
                }

                if (hex)
                {
                    // long is tried first and ulong second, so hex text above long.MaxValue is
                    // still compared as an unsigned value.
                    if (Math2.TryParseHex(searchString, out long s64))
                    {
                        return info.Key.CompareTo(s64);
                    }

                    if (Math2.TryParseHex(searchString, out ulong u64))
                    {
                        return info.Key.CompareTo(u64);
                    }
                }
                else
                {
                    if (Math2.TryParseInteger(searchString, out long s64))
                    {
                        return info.Key.CompareTo(s64);
                    }

                    if (Math2.TryParseInteger(searchString, out ulong u64))
                    {
                        return info.Key.CompareTo(u64);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets or sets the filter string.
        /// </summary>
        /// <value>The filter string.</value>
        public string FilterText
        {
            get => (string)this.GetValue(FilterTextProperty);
            set => this.SetValue(FilterTextProperty, value);
        }

        /// <summary>
        /// Called when <see cref="FilterText"/> changes.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnFilterTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var @this = (FilterPopup)d;

            @this.OnFilterTextChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Called when <see cref="FilterText"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFilterTextChanged(string oldValue, string newValue)
        {
            this.UpdateFilteredList(newValue);
        }

        /// <summary>
        /// Called when preview key down.
        /// </summary>
        /// <param name="e">The E.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Escape restores the value captured in UpdateForOpen, undoing any selection made with
            // arrows or the list while the popup was open.
            if (e.Key == Key.Escape)
            {
                this.SelectedValue = this.m_fallbackValue;
                this.CloseRequested?.Invoke(this, EventArgs.Empty);
                // Handled is set before the base call so Escape and Return do not also reach the
                // text box or list.
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                this.CloseRequested?.Invoke(this, EventArgs.Empty);
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private void ListItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = (ListViewItem)sender;
            var element = item?.DataContext as FilteredItem;
            // IsMouseOver requires the button to be released over the same row. A drag that ends
            // elsewhere does not select. A read-only popup ignores clicks.
            if (element.IsNotNull() && item.IsMouseOver && !this.IsReadOnly)
            {
                this.SelectedValue = element.Value;
                this.CloseRequested?.Invoke(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only takes focus back when the list has it, so clicks elsewhere do not steal focus.
            if (this.filteredList.IsKeyboardFocusWithin)
            {
                this.filterTextBox.Focus();
            }
        }

        private void FilteredList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every selection change, including arrow keys, commits SelectedValue immediately.
            // Escape is the only way back to the opening value.
            var selitem = this.filteredList.SelectedItem as FilteredItem;
            if (selitem.IsNotNull())
            {
                this.SelectedValue = selitem.Value;
            }
        }

        private void FilterTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            const int increment = 1;

            // Any held modifier lets the key through to the text box unchanged, so Shift+Home and
            // similar keys still edit the text.
            if (Keyboard.Modifiers != default)
            {
                return;
            }

            // Home and End are always consumed, even when read-only, so the caret in the filter
            // box never moves with these keys.
            if (e.Key == Key.Home)
            {
                e.Handled = true;
                if (this.IsReadOnly)
                {
                    return;
                }

                this.filteredList.SelectedItem = this.FilteredList.FirstOrDefault();
            }
            else if (e.Key == Key.End && this.FilteredList.Count > 0)
            {
                e.Handled = true;
                if (this.IsReadOnly)
                {
                    return;
                }

                this.filteredList.SelectedItem = this.FilteredList[this.FilteredList.Count - 1];
            }
            else if (e.Key == Key.Up)
            {
                // Up and Down are not marked handled, so the text box still receives them.
                if (this.FilteredList.Count <= 0)
                {
                    return;
                }

                if (this.IsReadOnly)
                {
                    return;
                }

                int i = this.filteredList.SelectedIndex;
                // At index 0, Up does nothing and does not wrap.
                if (i > 0)
                {
                    this.filteredList.SelectedIndex = i - 1;
                }
                else if (i < 0)
                {
                    decimal? curValue = this.enumValUpDown.Value - increment;
                    decimal? closest = this.FilteredList[0].Value;
                    i = 0;
                    for (int k = 0; k < this.FilteredList.Count; k++)
                    {
                        decimal newValue = this.FilteredList[k].Value;
                        if ((curValue - newValue) >= 0 &&
                            ((closest - newValue) < 0 ||
                            (closest > curValue)))
                        {
                            closest = newValue;
                            i = k;
                        }
                    }

                    this.filteredList.SelectedIndex = i;
                }
            }
            else if (e.Key == Key.Down)
            {
                if (this.FilteredList.Count <= 0)
                {
                    return;
                }

                if (this.IsReadOnly)
                {
                    return;
                }

                int i = this.filteredList.SelectedIndex;
                // On the last row, Down does nothing and does not wrap.
                if ((i >= 0) && i < (this.FilteredList.Count - 1))
                {
                    this.filteredList.SelectedIndex = i + 1;
                }
                else if (i < 0)
                {
                    decimal? curValue = this.enumValUpDown.Value + increment;
                    decimal? closest = this.FilteredList[0].Value;
                    i = 0;
                    for (int k = 0; k < this.FilteredList.Count; k++)
                    {
                        decimal newValue = this.FilteredList[k].Value;
                        if ((newValue - curValue) >= 0 &&
                            ((newValue - closest) < 0 ||
                            (closest - curValue) < 0))
                        {
                            closest = newValue;
                            i = k;
                        }
                    }

                    this.filteredList.SelectedIndex = i;
                }
            }

            // This is a separate if rather than part of the chain above, but Next and Prior never
            // match the earlier keys.
            if (e.Key == Key.Next || e.Key == Key.Prior)
            {
                e.Handled = true;
                if (this.IsReadOnly)
                {
                    return;
                }

                // simple override
                this.filteredList.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(this.filteredList), 0, e.Key) { RoutedEvent = KeyDownEvent });

                this.filterTextBox.Focus();
            }
        }

        internal void UpdateEnumerations()
        {
            // Rebuilds the list from the text box contents, which are bound two-way to FilterText.
            this.UpdateFilteredList(this.filterTextBox.Text);
        }

        internal void SetFirstFocus()
        {
            this.filterTextBox.Focus();
        }

        internal void UpdateForClose()
        {
            // Clearing the text raises OnFilterTextChanged, which rebuilds the full list for the
            // next opening.
            this.FilterText = string.Empty;
        }

        internal void UpdateForOpen()
        {
            this.filterTextBox.Select(this.filterTextBox.Text.Length, 0);
            // The value saved here is what Escape and an empty filter result restore. It must be
            // captured on every open, before any selection change.
            this.m_fallbackValue = this.SelectedValue;

            // scroll the selected item into view
            if (this.filteredList.SelectedIndex >= 0)
            {
                this.filteredList.ScrollIntoView(this.filteredList.SelectedItem);
            }
            else
            {
                this.filteredList.ScrollIntoView(this.FilteredList.FirstOrDefault());
            }
        }

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="IsHexadecimal"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHexadecimalProperty =
            DependencyProperty.Register("IsHexadecimal", typeof(bool), typeof(FilterPopup), new FrameworkPropertyMetadata((bool)false, FrameworkPropertyMetadataOptions.AffectsMeasure, OnIsHexadecimalChanged));

        /// <summary>
        /// Identifies the <see cref="UserCanChangeHex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UserCanChangeHexProperty =
            DependencyProperty.Register("UserCanChangeHex", typeof(bool), typeof(FilterPopup), new FrameworkPropertyMetadata((bool)false, OnUserCanChangeHexChanged));

        /// <summary>
        /// Identifies the <see cref="Enumerations"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnumerationsProperty =
            DependencyProperty.Register("Enumerations", typeof(IDictionary<decimal, string>), typeof(FilterPopup), new FrameworkPropertyMetadata(new Dictionary<decimal, string>(), FrameworkPropertyMetadataOptions.AffectsMeasure, OnEnumerationsChanged, CoerceEnumerations));

        /// <summary>
        /// Identifies the <see cref="EnumToolTips"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnumToolTipsProperty =
            DependencyProperty.Register("EnumToolTips", typeof(IDictionary<decimal, string>), typeof(FilterPopup), new FrameworkPropertyMetadata(new Dictionary<decimal, string>(), FrameworkPropertyMetadataOptions.AffectsMeasure, OnEnumToolTipsChanged, CoerceEnumToolTips));

        /// <summary>
        /// Identifies the <see cref="EditDisplay"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditDisplayProperty =
            DependencyProperty.Register("EditDisplay", typeof(FilterDisplay), typeof(FilterPopup), new FrameworkPropertyMetadata(FilterDisplay.NumberAndText, OnEditDisplayChanged, CoerceEditDisplay));

        /// <summary>
        /// Identifies the <see cref="ListDisplay"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ListDisplayProperty =
            DependencyProperty.Register("ListDisplay", typeof(FilterDisplay), typeof(FilterPopup), new FrameworkPropertyMetadata(FilterDisplay.NumberAndText, OnListDisplayChanged, CoerceListDisplay));

        /// <summary>
        /// Identifies the <see cref="Minimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(decimal), typeof(FilterPopup), new FrameworkPropertyMetadata((decimal)0, FrameworkPropertyMetadataOptions.AffectsMeasure, OnMinimumChanged, CoerceMinimum));

        /// <summary>
        /// Identifies the <see cref="Maximum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(decimal), typeof(FilterPopup), new FrameworkPropertyMetadata((decimal)100, FrameworkPropertyMetadataOptions.AffectsMeasure, OnMaximumChanged, CoerceMaximum));

        /// <summary>
        /// Identifies the <see cref="IsReadOnly"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(FilterPopup), new FrameworkPropertyMetadata((bool)false, OnIsReadOnlyChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(decimal), typeof(FilterPopup), new FrameworkPropertyMetadata((decimal)0, OnSelectedValueChanged, CoerceSelectedValue));

        /// <summary>
        /// The key is private, so only this class can replace FilteredList. UpdateFilteredList is
        /// the only place that sets it.
        /// </summary>
        private static readonly DependencyPropertyKey FilteredListPropertyKey =
            DependencyProperty.RegisterReadOnly("FilteredList", typeof(List<FilteredItem>), typeof(FilterPopup), new UIPropertyMetadata(new List<FilteredItem>(), OnFilteredListChanged));

        /// <summary>
        /// Identifies the <see cref="FilteredList"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilteredListProperty = FilteredListPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="FilterText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterTextProperty =
            DependencyProperty.Register("FilterText", typeof(string), typeof(FilterPopup), new FrameworkPropertyMetadata(string.Empty, OnFilterTextChanged));
        #endregion
    }
}
