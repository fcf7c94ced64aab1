/*
 * Adapts a DoubleSpinner into one editable time-picker segment, with the same setup, key routing
 * and auto-advance as the decimal segment, implementing ITimePickerFormatPart for the owning
 * ITimePickerOwner. The constructor binds read-only state, range fixing and background to the
 * nearest TimePickerBase. Keys arrive through OnPreviewKeyDown, TextBox_PreviewKeyDown and the
 * base's KeyInputTossed event, and are turned into FocusNext, FocusPrev, FocusFirst, Focuslast or
 * Negate calls on the owner. The one behavioral difference is the order in KeyInputTossed, where
 * '-' is tested before the selection check.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    internal abstract class TimePickerDoubleSpinner : DoubleSpinner, ITimePickerFormatPart
    {
        /// <summary>
        /// Owner receives every focus and negate request and is fixed at construction.
        /// </summary>
        public ITimePickerOwner Owner { get; }
        public bool IsConstant { get; }

        public TimePickerDoubleSpinner(ITimePickerOwner owner) {
            Owner = owner;
            ShowUpDownButtons = false;
            WrapAround = true;
            BorderThickness = new Thickness();
            // No tab cycling inside the segment; segment-to-segment movement is routed through
            // Owner.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
            LimitCharacterLength = true;
            AllowInvalidState = false;
            // The bindings follow the closest TimePickerBase ancestor; the fallbacks (true, false,
            // null) hold while none is found.
            this.SetBinding(AutoFixTextRangeProperty, new Binding("AutoFixTextRange") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = true });
            this.SetBinding(IsReadOnlyProperty, new Binding("IsReadOnly") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = false });
            this.SetBinding(BackgroundProperty, new Binding("Background") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = null });
            KeyInputTossed += This_KeyInputTossed;
        }

        /// <summary>
        /// Assumes the template has produced TextBox; centering, negative side padding and a 6-unit
        /// MinWidth keep the segment compact.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            TextBox.TextAlignment = TextAlignment.Center;
            TextBox.Padding = new Thickness(-2.0, 0.0, -2.0, 0.0);
            MinWidth = 6.0;
        }

        private void This_KeyInputTossed(object sender, EventArgs<Tuple<char?, Key>> e) {
            if (e.Value.Item1.HasValue) {
                // '-' is tested first, so a TimeSpanPicker owner negates even while text is
                // selected; for other owners '-' reaches the separator list below.
                if (e.Value.Item1.Value == '-' && Owner is TimeSpanPicker) { Owner.Negate(); return; }
            }
            // With a selection, arrows and separators do nothing here.
            if (TextBox?.SelectionLength > 0) { return; }
            // Shift suppresses the arrow, Home and End focus moves; Ctrl is forwarded as the flag
            // to the owner.
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
                switch (e.Value.Item2) {
                    case Key.Right:
                        Owner.FocusNext(this, Keyboard.Modifiers.HasFlag(ModifierKeys.Control)); return;
                    case Key.Left:
                        Owner.FocusPrev(this, Keyboard.Modifiers.HasFlag(ModifierKeys.Control)); return;
                    case Key.Home:
                        Owner.FocusFirst(Keyboard.Modifiers.HasFlag(ModifierKeys.Control)); return;
                    case Key.End:
                        Owner.Focuslast(Keyboard.Modifiers.HasFlag(ModifierKeys.Control)); return;
                }
            }
            if (e.Value.Item1.HasValue) {
                // Separators don't leave an empty segment, so a leading ':' keeps focus in place.
                if (TextBox?.Text.Length == 0) { return; }
                switch (e.Value.Item1.Value) {
                    case ' ':
                    case '-':
                    case '.':
                    case '/':
                    case ':':
                    case ';':
                    case '\\':
                        Owner.FocusNext(this, true); return;
                }
                // Also treats the first character of the culture's date and time separators as a
                // separator.
                if (e.Value.Item1.Value == CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.FirstOrDefault() ||
                    e.Value.Item1.Value == CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator.FirstOrDefault()) {
                    Owner.FocusNext(this, true); return;
                }
            }//Key/Char processing
        }

        /// <summary>
        /// Runs before the inner TextBox. Plain Right and Left fall out of the switch unhandled and
        /// skip the base, so the text box still moves its caret; with Ctrl they are consumed and
        /// jump segments. Home and End are always consumed.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e) {
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
                switch (e.Key) {
                    case Key.Right:
                        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) {
                            e.Handled = true;
                            Owner.FocusNext(this, true);
                        }
                        return;
                    case Key.Left:
                        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) {
                            e.Handled = true;
                            Owner.FocusPrev(this, true);
                        }
                        return;
                    case Key.Home:
                        Owner.FocusFirst(Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                        e.Handled = true;
                        return;
                    case Key.End:
                        Owner.Focuslast(Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                        e.Handled = true;
                        return;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        public void Focus(Utilities.WPF.CursorPosition highlight) {
            base.Focus();
            // Caret placement is queued at Send priority so it happens after focus has moved: All
            // selects everything, End places the caret after the text, anything else places it at
            // index 0.
            if (highlight == Utilities.WPF.CursorPosition.All) { Dispatcher.BeginInvoke((Action)delegate { SelectAll(); }, System.Windows.Threading.DispatcherPriority.Send); return; }
            if (highlight == Utilities.WPF.CursorPosition.End) { Dispatcher.BeginInvoke((Action)delegate { TextBox.Select(TextBox.Text.Length, 0); }, System.Windows.Threading.DispatcherPriority.Send); return; }
            Dispatcher.BeginInvoke((Action)delegate { TextBox.Select(0, 0); }, System.Windows.Threading.DispatcherPriority.Send);
        }

        void ITimePickerFormatPart.Increment() {
            IncrementValue();
        }
        void ITimePickerFormatPart.Decrement() {
            DecrementValue();
        }

        /// <summary>
        /// Keeps the base text-box handler away from Ctrl+Right, Ctrl+Left (exact Ctrl only), Home
        /// and End.
        /// </summary>
        protected override void TextBox_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Control) { return; }
            if (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Control) { return; }
            if (e.Key == Key.Home) { return; }
            if (e.Key == Key.End) { return; }
            // Backspace at position 0 with no selection moves to the previous segment rather than
            // deleting.
            if (e.Key == Key.Back && TextBox.SelectionStart == 0 && TextBox.SelectionLength == 0) {
                Owner.FocusPrev(this, false);
                return;
            }
            base.TextBox_PreviewKeyDown(sender, e);
        }

        /// <summary>
        /// After inserting, advances when the text has reached CharacterLimit and the caret is at
        /// its end; with a limit of 2, the second digit typed triggers FocusNext.
        /// </summary>
        protected override void InsertStringAtCaret(string text, bool allowReformatText) {
            base.InsertStringAtCaret(text, allowReformatText);
            if (!IsKeyboardFocusWithin) { return; }
            if (TextBox.IsNull()) { return; }
            if (TextBox.Text.Length != CharacterLimit) { return; }
            if (TextBox.SelectionStart != TextBox.Text.Length) { return; }
            Owner.FocusNext(this, true);
        }
    }
}
