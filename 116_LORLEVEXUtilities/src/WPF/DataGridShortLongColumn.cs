using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Attribute class to set the column for the DataGrid Display class.
    /// </summary>
    public class DataGridShortLongColumnAttribute : DataGridColumnAttribute
    {
        /// <summary>
        /// Gets the columns short text binding.
        /// </summary>
        protected Binding ShortBinding { get; private set; }
        /// <summary>
        /// Gets the columns long text binding.
        /// </summary>
        protected Binding LongBinding { get; private set; }

        /// <summary>
        /// Creates a new <see cref="DataGridShortLongColumnAttribute"/>.
        /// </summary>
        /// <param name="shortBindingPath">The short text binding path.</param>
        /// <param name="longBindingPath">The long text binding path.</param>
        public DataGridShortLongColumnAttribute(string shortBindingPath, string longBindingPath)
            : base(typeof(DataGridShortLongTextColumn))
        {
            // Bindings are built once per attribute instance and the same instances are handed to
            // every column made from it.
            ShortBinding = new Binding(shortBindingPath);
            LongBinding = new Binding(longBindingPath);
        }

        /// <summary>
        /// Gets a new DataGridColumn.
        /// </summary>
        /// <returns>A new DataGridColumn.</returns>
        public override DataGridColumn GetNewColumn() =>
            new DataGridShortLongTextColumn() { ShortBinding = ShortBinding, LongBinding = LongBinding };
    }

    /// <summary>
    /// DataGrid column that displays either a short or long text binding depending on column width.
    /// </summary>
    public class DataGridShortLongTextColumn : DataGridColumn
    {
        private static readonly DependencyPropertyKey DisplayBindingPropertyKey =
            DependencyProperty.RegisterReadOnly("DisplayBinding",
                typeof(BindingBase),
                typeof(DataGridShortLongTextColumn),
                new UIPropertyMetadata(null));
        /// <summary>
        /// Gets the current DisplayBinding.
        /// </summary>
        public static readonly DependencyProperty DisplayBindingProperty = DisplayBindingPropertyKey.DependencyProperty;
        /// <summary>
        /// Gets the current DisplayBinding.
        /// </summary>
        public BindingBase DisplayBinding
        {
            [DebuggerStepThrough]
            get { return (BindingBase)GetValue(DisplayBindingProperty); }
        }
        /// <summary>
        /// Gets or sets the short length text binding.
        /// </summary>
        public Binding ShortBinding
        {
            [DebuggerStepThrough]
            get { return (Binding)GetValue(ShortBindingProperty); }
            [DebuggerStepThrough]
            set { SetValue(ShortBindingProperty, value); }
        }
        /// <summary>
        /// The ShortBinding dependency property.
        /// </summary>
        public static readonly DependencyProperty ShortBindingProperty = DependencyProperty.Register("ShortBinding", typeof(Binding), typeof(DataGridShortLongTextColumn), new FrameworkPropertyMetadata(null, OnShortBindingChanged, CoerceShortBinding));
        private static void OnShortBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridShortLongTextColumn)d).OnShortBindingChanged((Binding)e.OldValue, (Binding)e.NewValue);

        private static object CoerceShortBinding(DependencyObject d, object baseValue)
        {
            // The column is cast but not used; coercion only changes the binding itself.
            DataGridShortLongTextColumn col = (DataGridShortLongTextColumn)d;
            Binding value = baseValue as Binding;
            if (value.IsNotNull() && !value.NotifyOnTargetUpdated)
            {
                // NotifyOnTargetUpdated is forced on so TargetUpdated fires on the cell text
                // blocks and BindingTargetChanged can remeasure when values arrive. This mutates
                // the caller's Binding instance.
                value.NotifyOnTargetUpdated = true;
            }
            return baseValue;
        }
        /// <summary>
        /// Resets the measured lengths when the <see cref="ShortBindingProperty"/> dependency property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnShortBindingChanged(Binding oldValue, Binding newValue) =>
            ResetLength();

        /// <summary>
        /// Gets or sets the long length text binding.
        /// </summary>
        public Binding LongBinding
        {
            [DebuggerStepThrough]
            get { return (Binding)GetValue(LongBindingProperty); }
            [DebuggerStepThrough]
            set { SetValue(LongBindingProperty, value); }
        }
        /// <summary>
        /// The LongBinding dependency property.
        /// </summary>
        public static readonly DependencyProperty LongBindingProperty = DependencyProperty.Register("LongBinding", typeof(Binding), typeof(DataGridShortLongTextColumn), new FrameworkPropertyMetadata(null, OnLongBindingChanged, CoerceLongBinding));
        private static void OnLongBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridShortLongTextColumn)d).OnLongBindingChanged((Binding)e.OldValue, (Binding)e.NewValue);

        private static object CoerceLongBinding(DependencyObject d, object baseValue)
        {
            DataGridShortLongTextColumn col = (DataGridShortLongTextColumn)d;
            Binding value = baseValue as Binding;
            if (value.IsNotNull() && !value.NotifyOnTargetUpdated)
            {
                value.NotifyOnTargetUpdated = true;
            }
            return baseValue;
        }
        /// <summary>
        /// Resets the measured lengths when the <see cref="LongBindingProperty"/> dependency property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnLongBindingChanged(Binding oldValue, Binding newValue) =>
            ResetLength();

        /// <summary>
        /// Widest measured short and long text. A short length of zero means not measured yet;
        /// UpdateLength skips work for any other value.
        /// </summary>
        private double m_shortLength;
        private double m_longLength;

        private bool m_isShort = true;
        /// <summary>
        /// 1 while a ResetLength is queued on the dispatcher, so many target updates in one pass
        /// queue a single remeasure.
        /// </summary>
        private int m_waitingOnHandle;
        private DependencyPropertyChangeNotifier m_actualWidthNotifier;

        /// <summary>
        /// Constructs a new <see cref="DataGridShortLongTextColumn"/>.
        /// </summary>
        public DataGridShortLongTextColumn()
        {
            m_actualWidthNotifier = new DependencyPropertyChangeNotifier(this, ActualWidthProperty);
            m_actualWidthNotifier.ValueChanged += ActualWidthChanged;

            // Bindings are still unset during construction, so this normally stores null until a
            // binding change calls UpdateShortLongBinding.
            SetValue(DisplayBindingPropertyKey, ShortBinding);
        }

        /// <summary>
        /// Always not editable.
        /// </summary>
        /// <param name="baseValue">The current coerced value.</param>
        /// <returns>True.</returns>
        protected override bool OnCoerceIsReadOnly(bool baseValue) =>
            true;

        /// <summary>
        /// Not used since column is not editable.
        /// </summary>
        /// <param name="cell">The DataGridCell.</param>
        /// <param name="dataItem">The dataItem.</param>
        /// <returns>Returns the editing element.</returns>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) =>
            null;
        /// <summary>
        /// Refreshes the cell content.
        /// </summary>
        /// <param name="element">The cell's element.</param>
        /// <param name="propertyName">The property that has changed.</param>
        protected override void RefreshCellContent(FrameworkElement element, string propertyName)
        {
            // A DisplayBinding change rebinds the existing TextBlock's text in place instead of
            // regenerating the cell.
            if (propertyName == "DisplayBinding")
            {
                DataGridCell cell = element as DataGridCell;
                if (cell.IsNull())
                {
                    return;
                }
                TextBlock text = cell.Content as TextBlock;
                if (text.IsNull())
                {
                    return;
                }
                text.ApplyBinding(TextBlock.TextProperty, DisplayBinding);
            }
            else if (propertyName == "LongBinding")
            {
                DataGridCell cell = element as DataGridCell;
                if (cell.IsNull())
                {
                    return;
                }
                TextBlock text = cell.Content as TextBlock;
                if (text.IsNull())
                {
                    return;
                }
                // A LongBinding change only rebinds the tooltip; the shown text follows
                // DisplayBinding.
                text.ApplyBinding(FrameworkElement.ToolTipProperty, LongBinding);
            }

            base.RefreshCellContent(element, propertyName);
        }
        /// <summary>
        /// Generates the cell element.
        /// </summary>
        /// <param name="cell">The DataGridCell.</param>
        /// <param name="dataItem">The dataItem.</param>
        /// <returns>Returns the cell element.</returns>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // Measuring here tries the first measurement as soon as the column has a
            // DataGridOwner; once a short length is nonzero, the call returns at once.
            UpdateLength();

            MyTextBlock block = new MyTextBlock(this)
            {
                Margin = new Thickness(2, 0, 2, 0)
            };

            block.ApplyBinding(TextBlock.TextProperty, DisplayBinding);
            block.ApplyBinding(FrameworkElement.ToolTipProperty, LongBinding);
            // Every value transfer into the block's bindings reaches BindingTargetChanged, which
            // schedules remeasuring.
            Binding.AddTargetUpdatedHandler(block, BindingTargetChanged);

            return block;
        }

        /// <summary>
        /// Event helper for the actualwidth property changed.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">The event args.</param>
        private void ActualWidthChanged(object sender, EventArgs e)
        {
            // Auto, star and other non-absolute widths never switch between short and long; the
            // last choice stays.
            if (!Width.IsAbsolute)
            {
                return;
            }

            UpdateShortLongBinding();
        }
        /// <summary>
        /// Updates the <see cref="DisplayBinding"/> based off <see cref="DataGridColumn.ActualWidth"/>.
        /// </summary>
        private void UpdateShortLongBinding()
        {
            bool useShort = m_isShort;
            if (Width.IsAbsolute)
            {
                // The switch point is the midpoint of the widest short and widest long text.
                // Example: short 40, long 120 gives 80, so a width of 80 or less shows short text
                // and 81 shows long.
                useShort = ActualWidth <= (m_shortLength + m_longLength) / 2;
            }

            BindingBase current = DisplayBinding;
            m_isShort = useShort;
            BindingBase newBinding = useShort ? ShortBinding : LongBinding;
            // Cells are notified only when the chosen binding instance actually changes, which
            // avoids needless rebinding on every width change.
            if (current != newBinding)
            {
                SetValue(DisplayBindingPropertyKey, newBinding);
                NotifyPropertyChanged("DisplayBinding");
            }
        }
        /// <summary>
        /// Resets <see cref="m_shortLength"/> and <see cref="m_longLength"/> to force recalculation.
        /// </summary>
        private void ResetLength()
        {
            // The flag is cleared first so a target update arriving during this reset can queue
            // another pass.
            Interlocked.Exchange(ref m_waitingOnHandle, 0);
            // Zero is the "not measured" marker that lets UpdateLength run again.
            m_shortLength = 0;
            UpdateLength();
            UpdateShortLongBinding();
        }
        /// <summary>
        /// Gets the element length using the <see cref="DataGridColumn.DataGridOwner"/>.
        /// </summary>
        private void UpdateLength()
        {
            // Without a DataGridOwner there is no font to measure with, so lengths stay at their
            // current values until a later call.
            if (m_shortLength != 0 || DataGridOwner.IsNull())
            {
                return;
            }

            LengthEventArgs args = new LengthEventArgs(new Typeface(DataGridOwner.FontFamily, DataGridOwner.FontStyle, DataGridOwner.FontWeight, DataGridOwner.FontStretch), DataGridOwner.FontSize, DataGridOwner.FlowDirection);

            var shortLongText = ShortLongText;
            // A fixed ShortLongText list takes precedence and the cell blocks are not asked to
            // measure.
            if (shortLongText.IsNotNull())
            {
                foreach (var shortLong in shortLongText)
                {
                    args.UpdateLength(shortLong.ShortText, shortLong.LongText);
                }
            }
            else
            {
                // Each live MyTextBlock adds its own text widths through the weak RefreshLength
                // event; with no blocks both lengths stay zero, and the short length stays
                // unmeasured.
                m_updateLength.Invoke(this, args);
            }

            m_shortLength = args.ShortLength;
            m_longLength = args.LongLength;
        }
        /// <summary>
        /// Resets the lengths when a binding is updated from outside.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void BindingTargetChanged(object sender, DataTransferEventArgs e)
        {
            // With a fixed ShortLongText list, cell values do not affect the measured widths, so
            // updates are ignored.
            if (ShortLongText.IsNotNull())
            {
                return;
            }
            MyTextBlock text = (MyTextBlock)sender;
            // NaN tells this block's RefreshLength handler to measure its current value again
            // instead of reusing its cached width.
            text.ShortLength = double.NaN;
            text.LongLength = double.NaN;
            if (Interlocked.Exchange(ref m_waitingOnHandle, 1) == 0)
            {
                // Render priority lets a batch of binding updates settle before one remeasure and
                // one short/long decision.
                Dispatcher.BeginInvoke(new Action(ResetLength), DispatcherPriority.Render);
            }
        }

        private WeakEvent<EventArgs<BindingBase>> m_updateBinding = new WeakEvent<EventArgs<BindingBase>>();
        internal event EventHandler<EventArgs<BindingBase>> UpdateBinding
        {
            add { m_updateBinding.Add(value); }
            remove { m_updateBinding.Remove(value); }
        }
        private WeakEvent<LengthEventArgs> m_updateLength = new WeakEvent<LengthEventArgs>();
        internal event EventHandler<LengthEventArgs> RefreshLength
        {
            add { m_updateLength.Add(value); }
            remove { m_updateLength.Remove(value); }
        }

        internal class LengthEventArgs : EventArgs
        {
            private Typeface m_typeface;
            private double m_fontSize;
            private FlowDirection m_flowDirection;
            public double ShortLength { get; set; }
            public double LongLength { get; set; }
            public LengthEventArgs(Typeface typeface, double fontSize, FlowDirection flowDirection) :
                base()
            {
                m_typeface = typeface;
                m_fontSize = fontSize;
                m_flowDirection = flowDirection;
            }
            public void UpdateLength(string shortText, string longText)
            {
                FormattedText formatted = new FormattedText(shortText, CultureInfo.CurrentUICulture,
                    m_flowDirection, m_typeface, m_fontSize, Brushes.Transparent);

                double width = formatted.Width;
                // Widths only grow across calls, so the result is the widest text seen; an empty
                // string measures close to zero.
                ShortLength = Math.Max(width, ShortLength);

                formatted = new FormattedText(longText, CultureInfo.CurrentUICulture,
                    m_flowDirection, m_typeface, m_fontSize, Brushes.Transparent);

                width = formatted.Width;
                LongLength = Math.Max(width, LongLength);
            }
            public void UpdateShortLength(string shortText)
            {
                FormattedText formatted = new FormattedText(shortText, CultureInfo.CurrentUICulture,
                    m_flowDirection, m_typeface, m_fontSize, Brushes.Transparent);

                double width = formatted.Width;
                ShortLength = Math.Max(width, ShortLength);
            }
            public void UpdateLongLength(string longText)
            {
                FormattedText formatted = new FormattedText(longText, CultureInfo.CurrentUICulture,
                    m_flowDirection, m_typeface, m_fontSize, Brushes.Transparent);

                double width = formatted.Width;
                LongLength = Math.Max(width, LongLength);
            }
        }

        internal class MyTextBlock : TextBlock
        {
            private DataGridShortLongTextColumn m_col;

            public double ShortLength { get; set; }
            public double LongLength { get; set; }
            public MyTextBlock(DataGridShortLongTextColumn col)
            {
                m_col = col;
                ShortLength = double.NaN;
                LongLength = double.NaN;

                TextTrimming = TextTrimming.CharacterEllipsis;

                m_col.UpdateBinding += (sender, args) => { SetBinding(TextBlock.TextProperty, args.Value); };
                m_col.RefreshLength += (sender, args) =>
                {
                    if (double.IsNaN(ShortLength))
                    {
                        // An unset binding or a null value is measured as empty text.
                        string text = string.Empty;
                        if (m_col.ShortBinding.IsNotNull())
                        {
                            // Each block evaluates the column binding against its own DataContext,
                            // so measured widths cover every generated row.
                            object value = m_col.ShortBinding.Evaluate(DataContext);
                            if (value.IsNotNull())
                            {
                                text = value.ToString();
                            }
                        }
                        args.UpdateShortLength(text);
                    }
                    else
                    {
                        // The stored NaN is never replaced with the measured width, so every later
                        // refresh measures this block again.
                        args.ShortLength = ShortLength;
                    }

                    if (double.IsNaN(LongLength))
                    {
                        string text = string.Empty;
                        if (m_col.LongBinding.IsNotNull())
                        {
                            object value = m_col.LongBinding.Evaluate(DataContext);
                            if (value.IsNotNull())
                            {
                                text = value.ToString();
                            }
                        }
                        args.UpdateLongLength(text);
                    }
                    else
                    {
                        args.LongLength = LongLength;
                    }
                };
            }
        }

        /// <summary>
        /// Gets or sets the short and long text for the column. This will be used over the bindings for calculations.
        /// </summary>
        public IEnumerable<ShortLongText> ShortLongText
        {
            [DebuggerStepThrough]
            get { return (IEnumerable<ShortLongText>)GetValue(ShortLongTextProperty); }
            [DebuggerStepThrough]
            set { SetValue(ShortLongTextProperty, value); }
        }
        /// <summary>
        /// The ShortLongText dependency property.
        /// </summary>
        public static readonly DependencyProperty ShortLongTextProperty = DependencyProperty.Register("ShortLongText", typeof(IEnumerable<ShortLongText>), typeof(DataGridShortLongTextColumn), new FrameworkPropertyMetadata(null, OnShortLongTextChanged));
        private static void OnShortLongTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridShortLongTextColumn)d).OnShortLongTextChanged((IEnumerable<ShortLongText>)e.OldValue, (IEnumerable<ShortLongText>)e.NewValue);
        /// <summary>
        /// Resets the measured lengths when the <see cref="ShortLongTextProperty"/> dependency property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnShortLongTextChanged(IEnumerable<ShortLongText> oldValue, IEnumerable<ShortLongText> newValue) =>
            ResetLength();
    }

    /// <summary>
    /// Class to define a short and long text combination for a grid column.
    /// </summary>
    public class ShortLongText
    {
        /// <summary>
        /// Gets the short text.
        /// </summary>
        public string ShortText { get; private set; }
        /// <summary>
        /// Gets the long text.
        /// </summary>
        public string LongText { get; private set; }
        /// <summary>
        /// Constructs a new <see cref="ShortLongText"/>.
        /// </summary>
        /// <param name="shortText">The short text.</param>
        /// <param name="longText">The long text.</param>
        public ShortLongText(string shortText, string longText)
        {
            // Null texts are stored as given; they reach FormattedText unchanged during measuring.
            ShortText = shortText;
            LongText = longText;
        }
    }
}
