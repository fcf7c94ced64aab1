/*
 * Keeps a nullable Value of a generic time type in step with a panel of edit parts, within Minimum
 * and Maximum. Edits in the parts go through UpdateValueFromControlsWithLock, which builds a value
 * from the parts, lets the subclass post-process it, clamps it and writes Value. Changes to Value
 * go the other way through OnValueChanged and UpdateControlsFromValue, which push the value into
 * every part. The shared m_updatingText flag stops each direction from triggering the other while
 * it runs. Subclasses supply PostProcessGetValueFromControls and Negate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Generic base that concrete pickers derive from with a fixed TData, as TimeSpanPicker does
    /// with TimeSpan; the attribute hides it from editor member lists.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public abstract class TimePicker<TData>
        : TimePickerBase, ITimePickerOwner
        where TData : struct, IFormattable, IComparable, IComparable<TData>
    {
        /// <summary>
        /// Nullable so the picker can hold no value. The default is null, and CoerceValue returns
        /// its input unchanged, so Minimum and Maximum are enforced in UpdateValueFromControls and
        /// the subclasses, not here.
        /// </summary>
        public static readonly DependencyProperty ValueProperty
            = DependencyProperty.Register(
                "Value",
                typeof(TData?),
                typeof(TimePicker<TData>),
                new FrameworkPropertyMetadata((TData?)null, OnValueChanged, CoerceValue));

        public TData? Value
        {
            get { return (TData?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            return value;
        }

        /// <summary>
        /// Raises ValueChanged with the old value as the removed item and the new value as the
        /// added item, leaving a list empty when its side is null; null to 3 days gives removed []
        /// and added [3 days]. The parts are refreshed only if no sync holds the flag, so a change
        /// that came from the parts does not rewrite them while they are being read.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = (TimePicker<TData>)d;
            var oldValue = (TData?)e.OldValue;
            var newValue = (TData?)e.NewValue;
            var addedItems = new System.Collections.Generic.List<TData>();
            var removedItems = new System.Collections.Generic.List<TData>();

            if (newValue.HasValue)
            {
                addedItems.Add(newValue.Value);
            }

            if (oldValue.HasValue)
            {
                removedItems.Add(oldValue.Value);
            }

            owner.OnValueChanged(new SelectionChangedEventArgs(ValueChangedEvent, removedItems, addedItems));
            if (System.Threading.Interlocked.Exchange(ref owner.m_updatingText, 1) == 0)
            {
                try
                {
                    owner.UpdateControlsFromValue();
                    owner.UpdateDatePickerValue();
                }
                finally
                {
                    System.Threading.Interlocked.Exchange(ref owner.m_updatingText, 0);
                }
            }
        }

        protected virtual void OnValueChanged(SelectionChangedEventArgs e)
        {
            RaiseEvent(e);
        }

        /// <summary>
        /// Details about the property being different follow this property http://stackoverflow.com/questions/3564152/strange-compiler-behaviour-with-selectionchangedeventhandler
        /// </summary>
        public event SelectionChangedEventHandler ValueChanged
        {
           add { AddHandler(ValueChangedEvent, value); }
           remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public static readonly RoutedEvent ValueChangedEvent
            = EventManager.RegisterRoutedEvent(
                "ValueChanged",
                RoutingStrategy.Direct,
                typeof(SelectionChangedEventHandler),
                typeof(TimePicker<TData>));

        public TData Minimum
        {
            get { return (TData)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public static readonly DependencyProperty MinimumProperty
            = DependencyProperty.Register(
                "Minimum",
                typeof(TData),
                typeof(TimePicker<TData>),
                new FrameworkPropertyMetadata(default(TData), FrameworkPropertyMetadataOptions.AffectsMeasure, OnMinimumChanged, CoerceMinimum));

        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimePicker<TData>)d).OnMinimumChanged((TData)e.OldValue, (TData)e.NewValue);
        }

        private static object CoerceMinimum(DependencyObject d, object value)
        {
            return ((TimePicker<TData>)d).CoerceMinimum(value);
        }

        /// <summary>
        /// A value that is not a TData, such as null, is replaced by the current Maximum, so
        /// Minimum becomes equal to Maximum.
        /// </summary>
        protected virtual TData CoerceMinimum(object value)
        {
            if (!(value is TData))
            {
                return Maximum;
            }
            return (TData)value;
        }

        /// <summary>
        /// Keeps Minimum at or below Maximum by raising Maximum; with Maximum 5, setting Minimum 8
        /// moves Maximum to 8. Lowering Minimum leaves Maximum alone.
        /// </summary>
        protected virtual void OnMinimumChanged(TData oldValue, TData newValue)
        {
            if (newValue.CompareTo(Maximum) > 0)
            {
                Maximum = newValue;
            }
        }

        public TData Maximum
        {
            get { return (TData)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public static readonly DependencyProperty MaximumProperty
            = DependencyProperty.Register(
                "Maximum",
                typeof(TData),
                typeof(TimePicker<TData>),
                new FrameworkPropertyMetadata(
                    default(TData),
                    FrameworkPropertyMetadataOptions.AffectsMeasure,
                    OnMaximumChanged,
                    CoerceMaximum));

        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimePicker<TData>)d).OnMaximumChanged((TData)e.OldValue, (TData)e.NewValue);
        }

        private static object CoerceMaximum(DependencyObject d, object value)
        {
            return ((TimePicker<TData>)d).CoerceMaximum(value);
        }

        /// <summary>
        /// Non-TData input falls back to Minimum, and a maximum below Minimum is raised to it; with
        /// Minimum 10, a requested Maximum of 5 yields 10. Minimum wins in both coerce paths, so
        /// the limits cannot cross.
        /// </summary>
        protected virtual TData CoerceMaximum(object value)
        {
            if (!(value is TData))
            {
                return Minimum;
            }

            var maximum = (TData)value;
            if (maximum.CompareTo(Minimum) < 0)
            {
                maximum = Minimum;
            }
            return maximum;
        }

        protected virtual void OnMaximumChanged(TData oldValue, TData newValue)
        {
        }

        /// <summary>
        /// Enables copy only when there is a value; with a null Value the event is left untouched.
        /// </summary>
        protected override void PreviewCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            if (Value.IsNull())
            {
                return;
            }

            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Formats with the current Format string and current culture, the culture the
        /// TimeSpanPicker paste handlers also parse with.
        /// </summary>
        protected override void HandleCopy(object sender, ExecutedRoutedEventArgs e)
        {
            if (Value.IsNull())
            {
                return;
            }

            e.Handled = true;
            Clipboard.SetText(Value.Value.ToString(Format, System.Globalization.CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// The flag is set directly while the new template's parts are filled from Value, so change
        /// events raised by the parts during the fill return early from the WithLock methods
        /// instead of writing back into Value.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_updatingText = 1;
            try
            {
                UpdateControlsFromValue();
            }
            finally
            {
                m_updatingText = 0;
            }
        }

        /// <summary>
        /// Refreshes the parts from Value under the flag before the base handler runs. If a sync is
        /// already running, the refresh is skipped but the base handler still runs.
        /// </summary>
        protected override void OnFormatChanged(TextChangedEventArgs e)
        {
            if (System.Threading.Interlocked.Exchange(ref m_updatingText, 1) == 0)
            {
                try
                {
                    UpdateControlsFromValue();
                }
                finally
                {
                    System.Threading.Interlocked.Exchange(ref m_updatingText, 0);
                }
            }

            base.OnFormatChanged(e);
        }

        /// <summary>
        /// Wired to the ValueChanged of every spinner part. The exchange tests and sets the flag in
        /// one step, so a change raised while Value is being pushed into the parts is not read back
        /// into Value.
        /// </summary>
        protected void UpdateValueFromControlsWithLock()
        {
            if (System.Threading.Interlocked.Exchange(ref m_updatingText, 1) != 0)
            {
                // This method is already running.
                return;
            }

            try
            {
                UpdateValueFromControls();
                UpdateDatePickerValue();
            }
            finally
            {
                m_updatingText = 0;
            }
        }

        protected void UpdateControlsFromValueWithLock()
        {
            if (System.Threading.Interlocked.Exchange(ref m_updatingText, 1) != 0)
            {
                // This method is already running.
                return;
            }

            try
            {
                UpdateControlsFromValue();
            }
            finally
            {
                m_updatingText = 0;
            }
        }

        /// <summary>
        /// Starts from default(TData) and lets each part add its share in panel order. Every child
        /// of EditPartsPanel must be an ITimePickerFormatPart&lt;TData&gt;, or the foreach cast
        /// throws. After post-processing, out-of-range values are clamped; 30 days with Maximum 10
        /// days becomes 10 days.
        /// </summary>
        private void UpdateValueFromControls()
        {
            if (EditPartsPanel.IsNull())
            {
                return;
            }

            bool coercingRequired = false;
            TData dataValue = default(TData);
            foreach (ITimePickerFormatPart<TData> part in EditPartsPanel.Children)
            {
                part.ApplyToValue(ref dataValue);
            }

            dataValue = PostProcessGetValueFromControls(dataValue);
            if (MathGeneric.LessThan(dataValue, Minimum))
            {
                dataValue = Minimum;
                coercingRequired = true;
            }
            if (MathGeneric.GreaterThan(dataValue, Maximum))
            {
                dataValue = Maximum;
                coercingRequired = true;
            }

            Value = dataValue;
            // The flag is held here, so OnValueChanged has not refreshed the parts. When clamping
            // changed the value, the parts are refreshed here so they show the clamped value and
            // not what was typed.
            if (coercingRequired)
            {
                UpdateControlsFromValue();
            }
        }

        protected abstract TData PostProcessGetValueFromControls(TData value);

        /// <summary>
        /// Pushes the possibly null value into every part after the subclass pre-process hook. It
        /// takes no lock itself, so callers that need one hold m_updatingText first.
        /// </summary>
        private void UpdateControlsFromValue()
        {
            if (EditPartsPanel.IsNull())
            {
                return;
            }

            var dataValue = Value;
            dataValue = PreProcessUpdateControlsFromValue(dataValue);
            foreach (ITimePickerFormatPart<TData> part in EditPartsPanel.Children)
            {
                part.UpdateFromValue(dataValue);
            }

            UpdateDatePickerValue();
        }

        protected virtual TData? PreProcessUpdateControlsFromValue(TData? value)
        {
            return value;
        }

        /// <summary>
        /// When keyboard focus leaves the picker, the parts are redrawn from Value so the display
        /// matches the stored value.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);

            if (!IsKeyboardFocusWithin)
            {
                UpdateControlsFromValue();
            }
        }

        /// <summary>
        /// Called by the parts through ITimePickerOwner. Because the flag is held, OnValueChanged
        /// skips its refresh, so the parts are refreshed explicitly after the subclass Negate.
        /// </summary>
        void ITimePickerOwner.Negate()
        {
            if (System.Threading.Interlocked.Exchange(ref m_updatingText, 1) != 0)
            {
                // This method is already running.
                return;
            }

            try
            {
                Negate();
                UpdateControlsFromValue();
            }
            finally
            {
                m_updatingText = 0;
            }
        }

        protected abstract void Negate();

        /// <summary>
        /// 0 when idle, 1 while Value and the parts are being synchronised in either direction;
        /// every update path above shares it.
        /// </summary>
        private int m_updatingText = 0;
    }
}
