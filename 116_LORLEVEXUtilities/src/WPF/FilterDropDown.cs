using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>FilterDropDown is a custom control for entering integer values primarily returned as part of a filter selction.</summary>
    public class FilterDropDown : Control
    {
        /// <summary>The Minimum width required to show all enumerations in the current display format.</summary>
        private double? m_measuredMinWidth;
        /// <summary>The Minimum height required to show all enumerations in the current display format.</summary>
        private double m_measuredMinHeight;
        /// <summary>The typeface used for text on this control.</summary>
        private Typeface m_typeface;
        /// <summary>The content box within which to display the enumeration selected using the arrow keys.</summary>
        private TextBlock m_textBlock;
        /// <summary>The FilterPopup used for the form editor.</summary>
        private FilterPopup m_filterPopup;
        /// <summary>The HeaderedPopupContent used for this <see cref="FilterDropDown"/>.</summary>
        private HeaderedPopupContent m_headerPopup;

        /// <summary>Identifies the <see cref="SelectedValueChanged"/> routed event.</summary>
        public static readonly RoutedEvent SelectedValueEvent
            = EventManager.RegisterRoutedEvent("SelectedValue", RoutingStrategy.Bubble, typeof(DecimalChangedEventHandler), typeof(FilterDropDown));
        /// <summary>Identifies the <see cref="SelectedValue"/> dependency property.</summary>
        public static readonly DependencyProperty SelectedValueProperty
            = DependencyProperty.Register("SelectedValue", typeof(decimal), typeof(FilterDropDown), new FrameworkPropertyMetadata(decimal.Zero, OnSelectedValueChanged, CoerceSelectedValue));
        /// <summary>Identifies the <see cref="Minimum"/> dependency property.</summary>
        public static readonly DependencyProperty MinimumProperty
            = DependencyProperty.Register("Minimum", typeof(decimal), typeof(FilterDropDown), new FrameworkPropertyMetadata(decimal.Zero, FrameworkPropertyMetadataOptions.AffectsMeasure, OnMinimumChanged, CoerceMinimum));
        /// <summary>Identifies the <see cref="Maximum"/> dependency property.</summary>
        public static readonly DependencyProperty MaximumProperty
            = DependencyProperty.Register("Maximum", typeof(decimal), typeof(FilterDropDown), new FrameworkPropertyMetadata(100M, FrameworkPropertyMetadataOptions.AffectsMeasure, OnMaximumChanged, CoerceMaximum));
        /// <summary>Identifies the <see cref="Enumerations"/> dependency property.</summary>
        public static readonly DependencyProperty EnumerationsProperty
            = DependencyProperty.Register("Enumerations", typeof(IDictionary<decimal, string>), typeof(FilterDropDown), new FrameworkPropertyMetadata(new Dictionary<decimal, string>(), FrameworkPropertyMetadataOptions.AffectsMeasure, OnEnumerationsChanged, CoerceEnumerations));
        /// <summary>Identifies the <see cref="EnumToolTips"/> dependency property.</summary>
        public static readonly DependencyProperty EnumToolTipsProperty
            = DependencyProperty.Register("EnumToolTips", typeof(IDictionary<decimal, string>), typeof(FilterDropDown), new FrameworkPropertyMetadata(new Dictionary<decimal, string>(), FrameworkPropertyMetadataOptions.AffectsMeasure, OnEnumToolTipsChanged, CoerceEnumToolTips));
        /// <summary>Identifies the <see cref="BoxDisplay"/> dependency property.</summary>
        public static readonly DependencyProperty BoxDisplayProperty
            = DependencyProperty.Register("BoxDisplay", typeof(FilterDisplay), typeof(FilterDropDown), new FrameworkPropertyMetadata(FilterDisplay.NumberAndText, FrameworkPropertyMetadataOptions.AffectsMeasure, OnBoxDisplayChanged, CoerceBoxDisplay));
        /// <summary>Identifies the <see cref="EditDisplay"/> dependency property.</summary>
        public static readonly DependencyProperty EditDisplayProperty
            = DependencyProperty.Register("EditDisplay", typeof(FilterDisplay), typeof(FilterDropDown), new FrameworkPropertyMetadata(FilterDisplay.NumberAndText, OnEditDisplayChanged, CoerceEditDisplay));
        /// <summary>Identifies the <see cref="ListDisplay"/> dependency property.</summary>
        public static readonly DependencyProperty ListDisplayProperty
            = DependencyProperty.Register("ListDisplay", typeof(FilterDisplay), typeof(FilterDropDown), new FrameworkPropertyMetadata(FilterDisplay.NumberAndText, OnListDisplayChanged, CoerceListDisplay));
        /// <summary>Identifies the <see cref="IsReadOnly"/> dependency property.</summary>
        public static readonly DependencyProperty IsReadOnlyProperty
            = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(FilterDropDown), new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));
        /// <summary>Identifies the <see cref="UserCanChangeHex"/> dependency property.</summary>
        public static readonly DependencyProperty UserCanChangeHexProperty
            = DependencyProperty.Register("UserCanChangeHex", typeof(bool), typeof(FilterDropDown), new FrameworkPropertyMetadata(false, OnUserCanChangeHexChanged));
        /// <summary>Identifies the <see cref="IsHexadecimal"/> dependency property.</summary>
        public static readonly DependencyProperty IsHexadecimalProperty
            = DependencyProperty.Register("IsHexadecimal", typeof(bool), typeof(FilterDropDown), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure, OnIsHexadecimalChanged));
        /// <summary>Identifies the <see cref="ShowToggleButton"/> dependency property.</summary>
        public static readonly DependencyProperty ShowToggleButtonProperty
            = DependencyProperty.Register("ShowToggleButton", typeof(bool), typeof(FilterDropDown), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure, OnShowToggleButtonChanged));

        /// <summary>Initializes an instance of the <see cref="FilterDropDown"/> type.</summary>
        static FilterDropDown() 
        {
            // The default style is keyed to this type, so the template that supplies the PART_
            // elements comes from the theme style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterDropDown), new FrameworkPropertyMetadata(typeof(FilterDropDown)));
        }

        /// <summary>Initializes a new instance of the <see cref="FilterDropDown"/> class.</summary>
        public FilterDropDown()
            : base()
        {
            SetCurrentValue(EnumerationsProperty, new Dictionary<decimal, string>());
            SetCurrentValue(EnumToolTipsProperty, new Dictionary<decimal, string>());
        }

        /// <summary>Builds the visual tree for this control when a new template is applied.</summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // These casts throw if the applied template lacks a part or gives it another type.
            // Every later use of these fields assumes all three parts exist.
            m_textBlock = (TextBlock)Template.FindName("PART_valueTextBlock", this);
            m_filterPopup = (FilterPopup)Template.FindName("PART_FilterPopup", this);
            m_headerPopup = (HeaderedPopupContent)Template.FindName("PART_headerPopup", this);
            // Property changes made before the template was applied could not update the text
            // block, so the current value is shown now.
            m_textBlock.Text = new FilteredItem(SelectedValue, this, BoxDisplay).ToString();
            m_headerPopup.IsDropDownOpenChanged += M_headerPopup_IsDropDownOpenChanged;
            m_filterPopup.CloseRequested += FilterPopup_CloseRequested;
        }

        /// <summary>Closes the headered popup when the filter popup requests it.</summary>
        private void FilterPopup_CloseRequested(object sender, EventArgs e)
        {
            m_headerPopup.IsDropDownOpen = false;
        }

        /// <summary>Occurs when the <see cref="SelectedValue"/> property of a <see cref="FilterDropDown"/> has changed.</summary>
        public event DecimalChangedEventHandler SelectedValueChanged
        {
            add { AddHandler(SelectedValueEvent, value); }
            remove { RemoveHandler(SelectedValueEvent, value); }
        }

        /// <summary>Gets or sets the current selected value of the <see cref="FilterDropDown"/>.</summary>
        public decimal SelectedValue
        {
            get { return (decimal)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        /// <summary>Called when <see cref="SelectedValue"/> changes.</summary>
        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDropDown)d).OnSelectedValueChanged((decimal)e.OldValue, (decimal)e.NewValue);
        }

        /// <summary>Called when <see cref="SelectedValue"/> needs coercion.</summary>
        private static object CoerceSelectedValue(DependencyObject d, object value)
        {
            // A value that is not a decimal becomes zero instead of being rejected.
            if (!(value is decimal)) return decimal.Zero;
            value = ((FilterDropDown)d).CoerceSelectedValue((decimal)value);
            return value;
        }

        /// <summary>Called when <see cref="SelectedValue"/> changes.</summary>
        protected virtual void OnSelectedValueChanged(decimal oldValue, decimal newValue)
        {
            // Both parts are null until OnApplyTemplate runs, and the value can be set before that
            // happens.
            if (m_textBlock.IsNotNull()) 
                m_textBlock.Text = new FilteredItem(SelectedValue, this, BoxDisplay).ToString();
            if (m_filterPopup.IsNotNull())
                m_filterPopup.SelectedValue = newValue;
        }

        /// <summary>Called when <see cref="SelectedValue"/> needs coercion.</summary>
        protected virtual decimal CoerceSelectedValue(decimal value)
        {
            // Any fraction is dropped, so the value is always a whole number. For example, 3.7
            // becomes 3 and -3.7 becomes -3. The arrow-key stepping by plus or minus 1 depends on
            // this.
            return Math.Truncate(value);
        }

        /// <summary>Gets or sets the lowest integer value which can be entered or selected.</summary>
        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>Called when <see cref="Minimum"/> changes.</summary>
        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (FilterDropDown)d;
            // Changing the Minimum clears the cached minimum width, because the Minimum's text is
            // one of the strings measured.
            c.m_measuredMinWidth = null;
            c.OnMinimumChanged((decimal)e.OldValue, (decimal)e.NewValue);
        }

        /// <summary>Called when <see cref="Minimum"/> needs coercion.</summary>
        private static object CoerceMinimum(DependencyObject d, object value)
        {
            if (!(value is decimal)) return decimal.Zero;
            value = ((FilterDropDown)d).CoerceMinimum((decimal)value);
            return value;
        }

        /// <summary>Called when <see cref="Minimum"/> changes.</summary>
        protected virtual void OnMinimumChanged(decimal oldValue, decimal newValue)
        {
        }

        /// <summary>Called when <see cref="Minimum"/> needs coercion.</summary>
        protected virtual decimal CoerceMinimum(decimal value)
        {
            // The Minimum is truncated toward zero in the same way as SelectedValue.
            return Math.Truncate(value);
        }

        /// <summary>Gets or sets The highest integer value which can be entered or selected.</summary>
        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>Called when <see cref="Maximum"/> changes.</summary>
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (FilterDropDown)d;
            // Changing the Maximum clears the cached width, because the Maximum's text is also
            // measured.
            c.m_measuredMinWidth = null;
            c.OnMaximumChanged((decimal)e.OldValue, (decimal)e.NewValue);
        }

        /// <summary>Called when <see cref="Maximum"/> needs coercion.</summary>
        private static object CoerceMaximum(DependencyObject d, object value)
        {
            if (!(value is decimal)) return decimal.Zero;
            value = ((FilterDropDown)d).CoerceMaximum((decimal)value);
            return value;
        }

        /// <summary>Called when <see cref="Maximum"/> changes.</summary>
        protected virtual void OnMaximumChanged(decimal oldValue, decimal newValue)
        {
        }

        /// <summary>Called when <see cref="Maximum"/> needs coercion.</summary>
        protected virtual decimal CoerceMaximum(decimal value)
        {
            return Math.Truncate(value);
        }

        /// <summary>Gets or sets the named integer values which constitute the selectable values of this filter control.</summary>
        public IDictionary<decimal, string> Enumerations
        {
            get { return (IDictionary<decimal, string>)GetValue(EnumerationsProperty); } 
            set { SetValue(EnumerationsProperty, value); }
        }

        /// <summary>Called when <see cref="Enumerations"/> changes.</summary>
        private static void OnEnumerationsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (FilterDropDown)d;
            // Changing the dictionary clears the cached width, because every entry is measured.
            // Adding to or removing from the same dictionary instance raises no change, so the
            // cache stays stale in that case.
            c.m_measuredMinWidth = null;
            c.OnEnumerationsChanged((IDictionary<decimal, string>)e.OldValue, (IDictionary<decimal, string>)e.NewValue);
        }

        /// <summary>Called when <see cref="Enumerations"/> needs coercion.</summary>
        private static object CoerceEnumerations(DependencyObject d, object value)
        {
            // Null or a value of the wrong type becomes a new empty dictionary, so readers never
            // need a null check.
            if (!(value is IDictionary<decimal, string>)) return new Dictionary<decimal, string>();
            value = ((FilterDropDown)d).CoerceEnumerations((IDictionary<decimal, string>)value);
            return value;
        }

        /// <summary>Called when <see cref="Enumerations"/> changes.</summary>
        protected virtual void OnEnumerationsChanged(IDictionary<decimal, string> oldValue, IDictionary<decimal, string> newValue)
        {
            // Before the template is applied, nothing is shown, so there is nothing to update.
            if (m_textBlock.IsNull()) return;
            m_textBlock.Text = new FilteredItem(SelectedValue, this, BoxDisplay).ToString();
        }

        /// <summary>Called when <see cref="Enumerations"/> needs coercion.</summary>
        protected virtual IDictionary<decimal, string> CoerceEnumerations(IDictionary<decimal, string> value)
        {
            if (value.IsNull()) return new Dictionary<decimal, string>();
            return value;
        }

        /// <summary>Gets or sets the named integer values which constitute the alternate descriptions for the values of this filter control.</summary>
        public IDictionary<decimal, string> EnumToolTips
        {
            get { return (IDictionary<decimal, string>)GetValue(EnumToolTipsProperty); }
            set { SetValue(EnumToolTipsProperty, value); }
        }

        /// <summary>Called when <see cref="EnumToolTips"/> changes.</summary>
        private static void OnEnumToolTipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDropDown)d).OnEnumToolTipsChanged((IDictionary<decimal, string>)e.OldValue, (IDictionary<decimal, string>)e.NewValue);
        }

        /// <summary>Called when <see cref="EnumToolTips"/> needs coercion.</summary>
        private static object CoerceEnumToolTips(DependencyObject d, object value)
        {
            if (!(value is IDictionary<decimal, string>)) return new Dictionary<decimal, string>();
            value = ((FilterDropDown)d).CoerceEnumToolTips((IDictionary<decimal, string>)value);
            return value;
        }

        /// <summary>Called when <see cref="EnumToolTips"/> changes.</summary>
        protected virtual void OnEnumToolTipsChanged(IDictionary<decimal, string> oldValue, IDictionary<decimal, string> newValue)
        {
            if (m_textBlock.IsNull()) return;
            m_textBlock.Text = new FilteredItem(SelectedValue, this, BoxDisplay).ToString();
        }

        /// <summary>Called when <see cref="EnumToolTips"/> needs coercion.</summary>
        protected virtual IDictionary<decimal, string> CoerceEnumToolTips(IDictionary<decimal, string> value)
        {
            if (value.IsNull()) return new Dictionary<decimal, string>();
            return value;
        }

        /// <summary>Gets or sets what parts of the enumerations should be displayed in the filter control read only value box.</summary>
        public FilterDisplay BoxDisplay
        {
            get { return (FilterDisplay)GetValue(BoxDisplayProperty); }
            set { SetValue(BoxDisplayProperty, value); }
        }

        /// <summary>Called when <see cref="BoxDisplay"/> changes.</summary>
        private static void OnBoxDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (FilterDropDown)d;
            // BoxDisplay decides which text is measured, so the cached width has to be recomputed.
            c.m_measuredMinWidth = null;
            c.OnBoxDisplayChanged((FilterDisplay)e.OldValue, (FilterDisplay)e.NewValue);
        }

        /// <summary>Called when <see cref="BoxDisplay"/> needs coercion.</summary>
        private static object CoerceBoxDisplay(DependencyObject d, object value)
        {
            if (!(value is FilterDisplay)) return FilterDisplay.NumberAndText;
            value = ((FilterDropDown)d).CoerceBoxDisplay((FilterDisplay)value);
            return value;
        }

        /// <summary>Called when <see cref="BoxDisplay"/> changes.</summary>
        protected virtual void OnBoxDisplayChanged(FilterDisplay oldValue, FilterDisplay newValue)
        {
            if(m_textBlock.IsNull()) return;
            m_textBlock.Text = new FilteredItem(SelectedValue, this, BoxDisplay).ToString();
        }

        /// <summary>Called when <see cref="BoxDisplay"/> needs coercion.</summary>
        protected virtual FilterDisplay CoerceBoxDisplay(FilterDisplay value)
        {
            // Values cast from integers outside the enum fall back to NumberAndText.
            if (!Enum.IsDefined(typeof(FilterDisplay), value))
                return FilterDisplay.NumberAndText;
            return value;
       }

        /// <summary>Gets or sets what parts of the enumerations should be displayed in the filter control editor combo-box.</summary>
        public FilterDisplay EditDisplay
        {
            get { return (FilterDisplay)GetValue(EditDisplayProperty); }
            set { SetValue(EditDisplayProperty, value); }
        }

        /// <summary>Called when <see cref="EditDisplay"/> changes.</summary>
        private static void OnEditDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDropDown)d).OnEditDisplayChanged((FilterDisplay)e.OldValue, (FilterDisplay)e.NewValue);
        }

        /// <summary>Called when <see cref="EditDisplay"/> needs coercion.</summary>
        private static object CoerceEditDisplay(DependencyObject d, object value)
        {
            if (!(value is FilterDisplay)) return FilterDisplay.NumberAndText;
            value = ((FilterDropDown)d).CoerceEditDisplay((FilterDisplay)value);
            return value;
        }

        /// <summary>Called when <see cref="EditDisplay"/> changes.</summary>
        protected virtual void OnEditDisplayChanged(FilterDisplay oldValue, FilterDisplay newValue)
        {
        }

        /// <summary>Called when <see cref="EditDisplay"/> needs coercion.</summary>
        protected virtual FilterDisplay CoerceEditDisplay(FilterDisplay value)
        {
            // The editor accepts only NumberAndText or TextOnly. Any other display mode falls back
            // to NumberAndText.
            if (value != FilterDisplay.NumberAndText && value != FilterDisplay.TextOnly)
                return FilterDisplay.NumberAndText;
            return value;
        }

        /// <summary>Gets or sets what parts of the enumerations should be displayed in the filter control popup list.</summary>
        public FilterDisplay ListDisplay
        {
            get { return (FilterDisplay)GetValue(ListDisplayProperty); }
            set { SetValue(ListDisplayProperty, value); }
        }

        /// <summary>Called when <see cref="ListDisplay"/> changes.</summary>
        private static void OnListDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDropDown)d).OnListDisplayChanged((FilterDisplay)e.OldValue, (FilterDisplay)e.NewValue);
        }

        /// <summary>Called when <see cref="ListDisplay"/> needs coercion.</summary>
        private static object CoerceListDisplay(DependencyObject d, object value)
        {
            if (!(value is FilterDisplay)) return FilterDisplay.NumberAndText;
            value = ((FilterDropDown)d).CoerceListDisplay((FilterDisplay)value);
            return value;
        }

        /// <summary>Called when <see cref="ListDisplay"/> changes.</summary>
        protected virtual void OnListDisplayChanged(FilterDisplay oldValue, FilterDisplay newValue)
        {
            // The popup list is rebuilt so it uses the new ListDisplay format.
            if (m_filterPopup.IsNotNull()) m_filterPopup.UpdateEnumerations();
        }

        /// <summary>Called when <see cref="ListDisplay"/> needs coercion.</summary>
        protected virtual FilterDisplay CoerceListDisplay(FilterDisplay value)
        {
            if (!Enum.IsDefined(typeof(FilterDisplay), value))
                return FilterDisplay.NumberAndText;
            return value;
        }

        /// <summary>Determines whether the value box of the filter is read only.</summary>
        public bool IsReadOnly
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (bool)GetValue(IsReadOnlyProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>Called when <see cref="IsReadOnly"/> changes.</summary>
        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDropDown)d).OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>Called when <see cref="IsReadOnly"/> changes.</summary>
        protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>Determines whether the user can Toggle Hexadecimal.</summary>
        public bool UserCanChangeHex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (bool)GetValue(UserCanChangeHexProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(UserCanChangeHexProperty, value); }
        }

        /// <summary>Called when <see cref="UserCanChangeHex"/> changes.</summary>
        private static void OnUserCanChangeHexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDropDown)d).OnUserCanChangeHexChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>Called when <see cref="UserCanChangeHex"/> changes.</summary>
        protected virtual void OnUserCanChangeHexChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>Determines whether the filter enumeration values are displayed as hexadecimal values.</summary>
        public bool IsHexadecimal
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (bool)GetValue(IsHexadecimalProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(IsHexadecimalProperty, value); }
        }

        /// <summary>Called when <see cref="IsHexadecimal"/> changes.</summary>
        private static void OnIsHexadecimalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (FilterDropDown)d;
            // Hexadecimal and decimal text have different widths, so the cache is cleared.
            c.m_measuredMinWidth = null;
            c.OnIsHexadecimalChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>Called when <see cref="IsHexadecimal"/> changes.</summary>
        protected virtual void OnIsHexadecimalChanged(bool oldValue, bool newValue)
        {
            if(m_textBlock.IsNull()) return;
            m_textBlock.Text = new FilteredItem(SelectedValue, this, BoxDisplay).ToString();
        }

        /// <summary>Determines whether the toggle button is displayed.</summary>
        public bool ShowToggleButton
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (bool)GetValue(ShowToggleButtonProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(ShowToggleButtonProperty, value); }
        }

        /// <summary>Called when <see cref="ShowToggleButton"/> changes.</summary>
        private static void OnShowToggleButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (FilterDropDown)d;
            // The toggle button's width is added after the cache is used, so clearing the cache
            // here only forces a full remeasure. AffectsMeasure then invalidates the layout.
            c.m_measuredMinWidth = null;
        }

        /// <summary>Handles <see cref="FrameworkElement.TextInput"/> events.</summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // Typing opens the popup only while it is closed. Input that holds any control
            // character, such as backspace or escape, is passed on instead.
            if (!m_headerPopup.IsDropDownOpen && !e.Text.ToCharArray().Any((c) => char.IsControl(c)))
            {
                // Whitespace-only input opens the popup but leaves the filter text as it was.
                if (e.Text.HasNonWhiteSpace()) 
                    m_filterPopup.FilterText = e.Text.Trim();
                m_headerPopup.IsDropDownOpen = true;
                // The list update is deferred until the dispatcher runs again, so it happens after
                // the popup has opened.
                Dispatcher.BeginInvoke(new Action(m_filterPopup.UpdateEnumerations));
                e.Handled = true;
            }
            base.OnTextInput(e);
        }

        /// <summary>Handles the IsDropDownOpen Changed event of the <see cref="HeaderedPopupContent"/>, ensuring a smooth update of the selected value from the popup.</summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void M_headerPopup_IsDropDownOpenChanged(object sender, RoutedEventArgs e)
        {
            // On open, the popup starts from the control's current value. On close, its choice is
            // copied back.
            if (m_headerPopup.IsDropDownOpen)
            {
                if (m_filterPopup.IsNotNull())
                {
                    m_filterPopup.SelectedValue = SelectedValue;
                    m_filterPopup.UpdateForOpen();
                }
            }
            else
            {
                if (m_filterPopup.IsNotNull())
                {
                    // When the control is read-only, a selection made in the popup is thrown away
                    // on close, and SelectedValue stays unchanged.
                    if (!IsReadOnly) SelectedValue = m_filterPopup.SelectedValue;
                    m_filterPopup.UpdateForClose();
                }
            }
        }

        /// <summary>Finds the first visual descendant of the given type.</summary>
        /// <returns>The descendant, or null if none is found.</returns>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // This is a depth-first search. A match at a shallower level in an earlier branch is
            // found before a deeper one, and the control itself is never tested.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        /// <summary>Measures the FilterDropDown.</summary>
        /// <param name="constraint">The space in which we must fit.</param>
        /// <returns>The desired size.</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            var desired = base.MeasureOverride(constraint);
            var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            // Any change of font family, style, weight or stretch makes the cached text size
            // invalid.
            if (!typeface.Equals(m_typeface))
            {
                m_typeface = typeface;
                m_measuredMinWidth = null;
            }
            // The text measurement runs only when the cache was cleared by a property change or a
            // typeface change. A change of FontSize alone does not clear it.
            if (m_measuredMinWidth.IsNull())
            {
                double width = 0;
                double height = 0;
                FilteredItem item;
                FormattedText text;
                bool filterIsHex = IsHexadecimal;
                // The flow direction follows the current UI culture, so that right-to-left text is
                // measured correctly.
                FlowDirection flow = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                foreach (var e in Enumerations)
                {
                    //Next two measure enumeration value
                    item = new FilteredItem(e.Key, e.Value, string.Empty, BoxDisplay, filterIsHex);
                    text = new FormattedText(item.DisplayText, CultureInfo.CurrentUICulture, flow, m_typeface, FontSize, Brushes.Black);
                    // The trailing-whitespace width is used so that padding spaces in the display
                    // text still count toward the width.
                    width = Math.Max(width, text.WidthIncludingTrailingWhitespace);
                    height = Math.Max(height, text.Height);
                }

                //Next two measure Minimum
                item = new FilteredItem(Minimum, this, BoxDisplay);
                text = new FormattedText(item.DisplayText, CultureInfo.CurrentUICulture, flow, m_typeface, FontSize, Brushes.Black);
                width = Math.Max(width, text.WidthIncludingTrailingWhitespace);
                height = Math.Max(height, text.Height);

                //Next two measure Maximum
                item = new FilteredItem(Maximum, this, BoxDisplay);
                text = new FormattedText(item.DisplayText, CultureInfo.CurrentUICulture, flow, m_typeface, FontSize, Brushes.Black);
                width = Math.Max(width, text.WidthIncludingTrailingWhitespace);
                height = Math.Max(height, text.Height);

                // The cached size is the text only. Chrome is added on every pass, so border or
                // padding changes never need a cache reset.
                m_measuredMinWidth = width;
                m_measuredMinHeight = height;
            }

            Thickness border = BorderThickness;
            Thickness padding = Padding;
            // The toggle button is assumed to be as wide as a system vertical scroll bar.
            var dropArrowWidth = ShowToggleButton ? SystemParameters.VerticalScrollBarWidth : 0;
            // Example: text 80 + arrow 17 + border 1+1 + padding 2+2 gives a minimum width of 103.
            var realisticMinWidth = m_measuredMinWidth.Value + dropArrowWidth + border.Left + border.Right + padding.Left + padding.Right;
            var realisticMinHeight = m_measuredMinHeight + border.Top + border.Bottom + padding.Top + padding.Bottom;
            desired.Width = Math.Max(desired.Width, realisticMinWidth);
            // The minimum is capped by the constraint, so the control never asks for more space
            // than it was offered.
            desired.Width = Math.Min(desired.Width, constraint.Width);
            desired.Height = Math.Max(desired.Height, realisticMinHeight);
            desired.Height = Math.Min(desired.Height, constraint.Height);
            return desired;
        }

        /// <summary>Handles <see cref="E:PreviewKeyDown"/> events.</summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Alt+Up and Alt+Down are left to the system, and so are arrow keys while the popup is
            // open, because the popup handles its own list.
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Alt) &&
                !m_headerPopup.IsDropDownOpen)
            {
                //normally we handle up and down ourselves, but if we have an alt key modifier, we let the system handle it (it focuses on the headered popup content and toggles it open)
                if (e.Key == Key.Down)
                {
                    // Stepping follows the dictionary's enumeration order, not numeric order. On
                    // the last key, nothing changes.
                    if (Enumerations.ContainsKey(SelectedValue))
                    {
                        bool takeNext = false;
                        foreach (var i in Enumerations.Keys)
                        {
                            if (takeNext)
                            {
                                SelectedValue = i;
                                break;
                            }
                            if (i == SelectedValue) takeNext = true;
                        }
                    }
                    else
                    {
                        // This works because SelectedValue is always whole. If value + 1 is a
                        // named value, it is taken directly.
                        var absent = SelectedValue + 1;
                        if (Enumerations.ContainsKey(absent))
                        {
                            SelectedValue = absent;
                        }
                        else
                        {
                            // An empty dictionary leaves the value unchanged, but the key is still
                            // marked handled.
                            if (Enumerations.Count > 0)
                            {
                                var fallback = Enumerations.Keys.First();
                                foreach (var i in Enumerations.Keys)
                                {
                                    // The result is the smallest key that is at least value + 1.
                                    // If there is none, it is the largest key. Example: keys 1, 5,
                                    // 9 with value 6 gives 9, and with value 10 gives 9.
                                    if (i >= absent && (i < fallback || fallback < absent))
                                        fallback = i;
                                    else if (fallback < absent && i > fallback)
                                        fallback = i;
                                }
                                SelectedValue = fallback;
                            }
                        }
                    }
                    e.Handled = true;
                }
                else if (e.Key == Key.Up) 
                {
                    // On the first key in enumeration order, the loop stops and the value is left
                    // unchanged.
                    if (Enumerations.ContainsKey(SelectedValue))
                    {
                        decimal? previous = null;
                        foreach (var i in Enumerations.Keys)
                        {
                            if (i == SelectedValue)
                            {
                                if (previous.IsNull()) break;
                                SelectedValue = previous.Value;
                                break;
                            }
                            previous = i;
                        }
                    }
                    else
                    {
                        // If value - 1 is a named value, it is taken directly.
                        var absent = SelectedValue - 1;
                        if (Enumerations.ContainsKey(absent))
                        {
                            SelectedValue = absent;
                        }
                        else
                        {
                            if (Enumerations.Count > 0)
                            {
                                var fallback = Enumerations.Keys.First();
                                foreach (var i in Enumerations.Keys)
                                {
                                    // The result is the largest key that is at most value - 1. If
                                    // there is none, it is the smallest key. Example: keys 1, 5, 9
                                    // with value 4 gives 1, and with value 0 gives 1.
                                    if (i <= absent && (i > fallback || fallback > absent))
                                        fallback = i;
                                    else if (fallback > absent && i < fallback)
                                        fallback = i;
                                }
                                SelectedValue = fallback;
                            }
                        }
                    }
                    e.Handled = true;
                }
            }

            // The base handler still runs even when the key was handled here.
            base.OnPreviewKeyDown(e);
        }

        /// <summary>Opens the FilterPopup to display the filter enumerations.</summary>
        public void OpenPopup()
        {
            // The opened-changed handler then copies SelectedValue into the popup and prepares it.
            m_headerPopup.IsDropDownOpen = true;
        }
    }
}
