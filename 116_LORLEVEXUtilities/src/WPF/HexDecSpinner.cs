using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Base of the numeric spinners: a nullable Value kept between Minimum and Maximum, shown as
    /// decimal or hexadecimal text in the templated PART_TextBox, stepped by Increment. Derived
    /// classes format, parse and step values of their type.
    /// </summary>
    public abstract class HexDecSpinner<T> : HexSpinnerBase where T : struct, IComparable<T>
    {
        private bool m_updatingText;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(T?), typeof(HexDecSpinner<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((HexDecSpinner<T>)d).OnValueChanged((T?)e.OldValue, (T?)e.NewValue),
                (d, v) => ((HexDecSpinner<T>)d).Coerce_Value(v, false)));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(T), typeof(HexDecSpinner<T>),
            new FrameworkPropertyMetadata(LimitOf("MinValue"), FrameworkPropertyMetadataOptions.AffectsMeasure,
                (d, e) => ((HexDecSpinner<T>)d).OnLimitChanged(),
                (d, v) => ((HexDecSpinner<T>)d).CoerceMinimum(v)));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(T), typeof(HexDecSpinner<T>),
            new FrameworkPropertyMetadata(LimitOf("MaxValue"), FrameworkPropertyMetadataOptions.AffectsMeasure,
                (d, e) => ((HexDecSpinner<T>)d).OnLimitChanged(),
                (d, v) => ((HexDecSpinner<T>)d).CoerceMaximum(v)));

        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(nameof(Increment), typeof(T), typeof(HexDecSpinner<T>),
            new FrameworkPropertyMetadata((T)Convert.ChangeType(1, typeof(T))));

        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public T Minimum
        {
            get { return (T)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public T Maximum
        {
            get { return (T)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public T Increment
        {
            get { return (T)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        /// <summary>
        /// The longest text that Minimum or Maximum formats to; the text box takes no more
        /// characters while LimitCharacterLength is set.
        /// </summary>
        public int CharacterLimit
        {
            get
            {
                return Math.Max((GetValueText(Minimum) ?? string.Empty).Length, (GetValueText(Maximum) ?? string.Empty).Length);
            }
        }

        public event EventHandler ValueChanged;

        private double? m_measuredMinWidth;

        /// <summary>
        /// The minimum width measured for the widest text; null makes the next measure pass work it out again.
        /// </summary>
        protected double? MeasuredMinWidth
        {
            get { return m_measuredMinWidth; }
            set
            {
                m_measuredMinWidth = value;
                if (value == null) InvalidateMeasure();
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(constraint);
            if (m_measuredMinWidth == null) m_measuredMinWidth = size.Width;
            return size;
        }

        /// <summary>
        /// Raised with the character and key of input that the spinner did not take.
        /// </summary>
        public event EventHandler<EventArgs<Tuple<char?, Key>>> KeyInputTossed;

        protected abstract char[] GetValidChars(bool isHexadecimal);
        protected abstract string GetValueText(T? value);
        protected abstract bool TryParseText(string text, out T? value);
        protected abstract T IncrementValue(T? value);
        protected abstract T DecrementValue(T? value);
        protected abstract T InvertValue(T? value);

        /// <summary>
        /// Turns a value, or text to parse, into a value of T held between Minimum and Maximum;
        /// null where there is none. Out of range, the value wraps around when WrapAround is set
        /// and is clamped otherwise.
        /// </summary>
        protected virtual T? Coerce_Value(object value, bool keypress, bool validate = true)
        {
            T? result;
            if (value == null)
            {
                return null;
            }
            if (value is T)
            {
                result = (T)value;
            }
            else if (value is string)
            {
                if (!TryParseText((string)value, out result)) return Value;
            }
            else
            {
                result = (T)Convert.ChangeType(value, typeof(T));
            }
            if (!validate || !result.HasValue) return result;
            if (result.Value.CompareTo(Minimum) < 0)
            {
                return WrapAround && !keypress ? Maximum : Minimum;
            }
            if (result.Value.CompareTo(Maximum) > 0)
            {
                return WrapAround && !keypress ? Minimum : Maximum;
            }
            return result;
        }

        protected virtual T CoerceMinimum(object value)
        {
            return (T)value;
        }

        protected virtual T CoerceMaximum(object value)
        {
            T maximum = (T)value;
            return maximum.CompareTo(Minimum) < 0 ? Minimum : maximum;
        }

        protected virtual void OnValueChanged(T? oldValue, T? newValue)
        {
            UpdateText();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void OnKeyInputTossed(Tuple<char?, Key> input)
        {
            KeyInputTossed?.Invoke(this, new EventArgs<Tuple<char?, Key>>(input));
        }

        protected override void IncrementValue()
        {
            if (IsReadOnly) return;
            CommitText();
            Value = StepWithin(IncrementValue(Value), true);
        }

        protected override void DecrementValue()
        {
            if (IsReadOnly) return;
            CommitText();
            Value = StepWithin(DecrementValue(Value), false);
        }

        public override void OnApplyTemplate()
        {
            if (TextBox != null)
            {
                TextBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                TextBox.PreviewTextInput -= TextBox_PreviewTextInput;
                TextBox.LostKeyboardFocus -= TextBox_LostKeyboardFocus;
            }
            base.OnApplyTemplate();
            if (TextBox != null)
            {
                TextBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                TextBox.PreviewTextInput += TextBox_PreviewTextInput;
                TextBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
                UpdateText();
            }
        }

        protected override void OnIsHexadecimalChanged(bool oldValue, bool newValue)
        {
            base.OnIsHexadecimalChanged(oldValue, newValue);
            UpdateText();
        }

        protected override void OnLeadingZeroesChanged(byte oldValue, byte newValue)
        {
            base.OnLeadingZeroesChanged(oldValue, newValue);
            UpdateText();
        }

        /// <summary>
        /// Up and Down step the value, Enter takes the typed text, and a minus inverts the value.
        /// </summary>
        protected virtual void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    IncrementValue();
                    e.Handled = true;
                    return;
                case Key.Down:
                    DecrementValue();
                    e.Handled = true;
                    return;
                case Key.Enter:
                    CommitText();
                    return;
                case Key.Left:
                case Key.Right:
                case Key.Home:
                case Key.End:
                    if (TextBox != null && IsAtEdge(e.Key))
                    {
                        OnKeyInputTossed(new Tuple<char?, Key>(null, e.Key));
                    }
                    return;
                case Key.Subtract:
                case Key.OemMinus:
                    if (IsReadOnly || IsHexadecimal) break;
                    if (Minimum.CompareTo(default(T)) < 0 && Value.HasValue)
                    {
                        Value = Coerce_Value(InvertValue(Value), true);
                    }
                    else
                    {
                        OnKeyInputTossed(new Tuple<char?, Key>('-', e.Key));
                    }
                    e.Handled = true;
                    return;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            if (IsReadOnly || string.IsNullOrEmpty(e.Text)) return;
            // Letters are taken in either case: "e" counts as "E", "a" as hexadecimal "A".
            char[] valid = GetValidChars(IsHexadecimal);
            string text = e.Text.ToUpperInvariant();
            if (text.Any(c => !valid.Contains(c)))
            {
                OnKeyInputTossed(new Tuple<char?, Key>(text[0], Key.None));
                return;
            }
            InsertStringAtCaret(text, true);
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitText();
        }

        /// <summary>
        /// Puts text in place of the selection at the caret, keeping within CharacterLimit while
        /// LimitCharacterLength is set. With allowReformatText a text that parses becomes the value.
        /// </summary>
        protected virtual void InsertStringAtCaret(string text, bool allowReformatText)
        {
            if (TextBox == null) return;
            string current = TextBox.Text ?? string.Empty;
            int start = TextBox.SelectionStart;
            string newText = current.Remove(start, TextBox.SelectionLength).Insert(start, text);
            if (LimitCharacterLength && newText.Length > CharacterLimit)
            {
                OnKeyInputTossed(new Tuple<char?, Key>(text.FirstOrDefault(), Key.None));
                return;
            }
            m_updatingText = true;
            try
            {
                TextBox.Text = newText;
                TextBox.Select(start + text.Length, 0);
                DisplayText = newText;
            }
            finally
            {
                m_updatingText = false;
            }
            T? parsed;
            if (allowReformatText && TryParseText(newText, out parsed) && parsed.HasValue)
            {
                T? coerced = Coerce_Value(parsed, true, AutoFixTextRange);
                if (AutoFixTextRange || Nullable.Equals(coerced, parsed))
                {
                    int caret = TextBox.SelectionStart;
                    SetCurrentValue(ValueProperty, coerced);
                    if (caret <= (TextBox.Text ?? string.Empty).Length) TextBox.Select(caret, 0);
                }
            }
        }

        /// <summary>
        /// Takes the text in the text box as the value; text that does not parse is replaced by
        /// the text of the current value.
        /// </summary>
        protected void CommitText()
        {
            if (TextBox == null || m_updatingText) return;
            T? parsed;
            if (TryParseText(TextBox.Text ?? string.Empty, out parsed))
            {
                SetCurrentValue(ValueProperty, parsed.HasValue ? Coerce_Value(parsed, false) : null);
            }
            UpdateText();
        }

        protected void UpdateText()
        {
            UpdateTextBoxForValue(Value);
        }

        /// <summary>
        /// Shows the text of value in the text box.
        /// </summary>
        protected void UpdateTextBoxForValue(T? value)
        {
            string text = GetValueText(value) ?? string.Empty;
            DisplayText = text;
            if (TextBox != null && !m_updatingText && TextBox.Text != text)
            {
                m_updatingText = true;
                try
                {
                    TextBox.Text = text;
                }
                finally
                {
                    m_updatingText = false;
                }
            }
        }

        private T StepWithin(T stepped, bool up)
        {
            if (stepped.CompareTo(Maximum) > 0) return WrapAround ? Minimum : Maximum;
            if (stepped.CompareTo(Minimum) < 0) return WrapAround ? Maximum : Minimum;
            return stepped;
        }

        private bool IsAtEdge(Key key)
        {
            int caret = TextBox.SelectionStart;
            int length = (TextBox.Text ?? string.Empty).Length;
            return ((key == Key.Left || key == Key.Home) && caret == 0) || ((key == Key.Right || key == Key.End) && caret == length);
        }

        private void OnLimitChanged()
        {
            CoerceValue(ValueProperty);
            UpdateText();
        }

        private static T LimitOf(string fieldName)
        {
            var field = typeof(T).GetField(fieldName);
            return field != null ? (T)field.GetValue(null) : default(T);
        }
    }
}
