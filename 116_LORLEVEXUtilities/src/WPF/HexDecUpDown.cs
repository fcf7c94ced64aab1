using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Base of the older numeric up-down controls: a Value kept between Minimum and Maximum, shown
    /// as decimal or hexadecimal text in the templated PART_TextBox and stepped by Increment.
    /// Text that does not parse or is out of range sets ErrorMessage.
    /// </summary>
    public abstract class HexDecUpDown<T> : HexUpDownBase where T : struct, IComparable<T>
    {
        private double? m_measuredMinWidth;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(T), typeof(HexDecUpDown<T>),
            new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((HexDecUpDown<T>)d).OnValueChanged((T)e.OldValue, (T)e.NewValue),
                (d, v) => ((HexDecUpDown<T>)d).Coerce_Value(v, false)));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(T), typeof(HexDecUpDown<T>),
            new FrameworkPropertyMetadata(LimitOf("MinValue"), (d, e) => ((HexDecUpDown<T>)d).CoerceValue(ValueProperty),
                (d, v) => ((HexDecUpDown<T>)d).CoerceMinimum(v)));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(T), typeof(HexDecUpDown<T>),
            new FrameworkPropertyMetadata(LimitOf("MaxValue"), (d, e) => ((HexDecUpDown<T>)d).CoerceValue(ValueProperty),
                (d, v) => ((HexDecUpDown<T>)d).CoerceMaximum(v)));

        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(nameof(Increment), typeof(T), typeof(HexDecUpDown<T>),
            new FrameworkPropertyMetadata((T)Convert.ChangeType(1, typeof(T))));

        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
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

        public event EventHandler ValueChanged;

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

        protected abstract char[] GetValidChars(bool isHexadecimal);
        protected abstract string GetValueText(T? value);
        protected abstract bool TryParseText(string text, out T? value);
        protected abstract T IncrementValue(T? value);
        protected abstract T DecrementValue(T? value);
        protected abstract T InvertValue(T? value);

        /// <summary>
        /// Turns a value, or text to parse, into a value held between Minimum and Maximum.
        /// </summary>
        protected virtual T Coerce_Value(object value, bool keypress, bool validate = true)
        {
            T? result;
            if (value is T)
            {
                result = (T)value;
            }
            else if (value is string)
            {
                if (!TryParseText((string)value, out result) || !result.HasValue) return Value;
            }
            else if (value == null)
            {
                return Value;
            }
            else
            {
                result = (T)Convert.ChangeType(value, typeof(T));
            }
            if (!validate) return result.Value;
            if (result.Value.CompareTo(Minimum) < 0) return WrapAround && !keypress ? Maximum : Minimum;
            if (result.Value.CompareTo(Maximum) > 0) return WrapAround && !keypress ? Minimum : Maximum;
            return result.Value;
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

        protected virtual void OnValueChanged(T oldValue, T newValue)
        {
            UpdateTextBoxForValue(newValue);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void IncrementValue()
        {
            if (IsReadOnly) return;
            Value = Step(IncrementValue(Value));
        }

        protected override void DecrementValue()
        {
            if (IsReadOnly) return;
            Value = Step(DecrementValue(Value));
        }

        public override void OnApplyTemplate()
        {
            if (TextBox != null)
            {
                TextBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                TextBox.LostKeyboardFocus -= TextBox_LostKeyboardFocus;
            }
            base.OnApplyTemplate();
            TextBox = Template?.FindName("PART_TextBox", this) as TextBox;
            if (TextBox != null)
            {
                TextBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                TextBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
                UpdateTextBoxForValue(Value);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(constraint);
            if (m_measuredMinWidth == null)
            {
                m_measuredMinWidth = size.Width;
            }
            return size;
        }

        protected override void OnIsHexadecimalChanged(bool oldValue, bool newValue)
        {
            base.OnIsHexadecimalChanged(oldValue, newValue);
            MeasuredMinWidth = null;
            UpdateTextBoxForValue(Value);
        }

        /// <summary>
        /// Shows the text of value in the text box and clears the error.
        /// </summary>
        protected void UpdateTextBoxForValue(T value)
        {
            string text = GetValueText(value) ?? string.Empty;
            DisplayText = text;
            ErrorMessage = string.Empty;
            if (TextBox != null && TextBox.Text != text)
            {
                TextBox.Text = text;
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    IncrementValue();
                    e.Handled = true;
                    break;
                case Key.Down:
                    DecrementValue();
                    e.Handled = true;
                    break;
                case Key.Enter:
                    CommitText();
                    break;
            }
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitText();
        }

        /// <summary>
        /// Takes the typed text as the value. Text that does not parse, or is out of range while
        /// AutoFixTextRange is off, sets ErrorMessage and leaves the value alone.
        /// </summary>
        private void CommitText()
        {
            if (TextBox == null || IsReadOnly) return;
            T? parsed;
            string text = TextBox.Text ?? string.Empty;
            if (!TryParseText(text, out parsed) || !parsed.HasValue)
            {
                ErrorMessage = text;
                return;
            }
            T coerced = Coerce_Value(parsed.Value, true);
            if (!AutoFixTextRange && coerced.CompareTo(parsed.Value) != 0)
            {
                ErrorMessage = text;
                return;
            }
            Value = coerced;
            UpdateTextBoxForValue(Value);
        }

        private T Step(T stepped)
        {
            if (stepped.CompareTo(Maximum) > 0) return WrapAround ? Minimum : Maximum;
            if (stepped.CompareTo(Minimum) < 0) return WrapAround ? Maximum : Minimum;
            return stepped;
        }

        private static T LimitOf(string fieldName)
        {
            var field = typeof(T).GetField(fieldName);
            return field != null ? (T)field.GetValue(null) : default(T);
        }
    }
}
