/*
 * Fixed text shown between editable parts. Every part method does nothing and IsConstant is always
 * true, so OnGotFocus and the focus moves skip it, and ApplyToValue leaves the value unchanged.
 */
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    internal class TimePickerConstant<TData> : TextBlock, ITimePickerFormatPart<TData> where TData : struct
    {
        public bool IsConstant
        {
            get { return true; }
        }

        public TimePickerConstant(string text)
        {
            this.Text = text;
        }

        public void ApplyToValue(ref TData value)
        {
            // nothing
        }

        public void UpdateFromValue(TData? value)
        {
            // nothing
        }

        public void ReformatText()
        {
        }

        public void Focus(CursorPosition highlight) { }

        public void Increment() { }

        public void Decrement() { }
    }
}
