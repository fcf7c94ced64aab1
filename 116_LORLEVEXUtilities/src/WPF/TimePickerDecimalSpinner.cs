/*
 * Adapts a DecimalSpinner into one editable segment of a time picker, implementing
 * ITimePickerFormatPart so the owning ITimePickerOwner can step its value and move focus between
 * segments. The constructor removes spinner chrome, turns off tab navigation inside the segment
 * and binds read-only state, range fixing and background to the nearest TimePickerBase ancestor.
 * Keys reach the segment by three paths: OnPreviewKeyDown on the control, TextBox_PreviewKeyDown
 * on the inner text box, and the base's KeyInputTossed event. Each path hands arrows, Home, End,
 * Backspace or separator characters to the owner's focus methods. InsertStringAtCaret moves on to
 * the next segment once the text is full.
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
    internal abstract class TimePickerDecimalSpinner : DecimalSpinner, ITimePickerFormatPart
    {
        /// <summary>
        /// Receives every focus-movement and negate request from this segment; set once in the
        /// constructor.
        /// </summary>
        public ITimePickerOwner Owner { get; }
        public bool IsConstant { get; }

        public TimePickerDecimalSpinner(ITimePickerOwner owner) {
            Owner = owner;
            ShowUpDownButtons = false;
            WrapAround = true;
            BorderThickness = new Thickness();
            // Tab does not cycle inside the segment; moving between segments goes through Owner
            // instead.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
            LimitCharacterLength = true;
            AllowInvalidState = false;
            // All three bindings read from the nearest TimePickerBase ancestor; the fallback
            // values apply while no such ancestor is found, such as before the segment sits in a
            // picker's visual tree.
            this.SetBinding(AutoFixTextRangeProperty, new Binding("AutoFixTextRange") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = true });
            this.SetBinding(IsReadOnlyProperty, new Binding("IsReadOnly") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = false });
            this.SetBinding(BackgroundProperty, new Binding("Background") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = null });
            KeyInputTossed += This_KeyInputTossed;
        }

        /// <summary>
        /// Relies on the base template having created TextBox; the negative horizontal padding and
        /// small MinWidth let segments sit tightly next to each other.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            TextBox.TextAlignment = TextAlignment.Center;
            TextBox.Padding = new Thickness(-2.0, 0.0, -2.0, 0.0);
            MinWidth = 6.0;
        }

        /// <summary>
        /// Handles the base's KeyInputTossed event, whose payload pairs an optional typed character
        /// with the Key.
        /// </summary>
        private void This_KeyInputTossed(object sender, EventArgs<Tuple<char?, Key>> e) {
            // While text is selected nothing here acts, not even '-' for negation; the double
            // spinner checks '-' before this test instead.
            if (TextBox?.SelectionLength > 0) { return; }
            // With Shift held, arrows, Home and End never become focus moves; the Ctrl state is
            // passed on to the owner's focus methods.
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
                switch (e.Value.Item2) {
                    case Key.Right:
                        Owner.FocusNext(this, Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                        return;
                    case Key.Left:
                        Owner.FocusPrev(this, Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                        return;
                    case Key.Home:
                        Owner.FocusFirst(Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                        return;
                    case Key.End:
                        Owner.Focuslast(Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                        return;
                }
            }
            if (e.Value.Item1.HasValue) {
                // '-' negates only for a TimeSpanPicker owner; for any other owner it falls
                // through to the separator list below and advances focus.
                if (e.Value.Item1.Value == '-' && Owner is TimeSpanPicker) {
                    Owner.Negate(); return;
                }
                // An empty segment never advances on a separator, so typing ':' before any digit
                // leaves focus where it is.
                if (TextBox?.Text.Length == 0) { return; }
                switch (e.Value.Item1.Value) {
                    case ' ':
                    case '-':
                    case '.':
                    case '/':
                    case ':':
                    case ';':
                    case '\\':
                        Owner.FocusNext(this, true);
                        return;
                }
                // Also matches the first character of the current culture's date and time
                // separators, for separators outside the fixed list.
                if (e.Value.Item1.Value == CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.FirstOrDefault() ||
                    e.Value.Item1.Value == CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator.FirstOrDefault()) {
                    Owner.FocusNext(this, true); return;
                }
            }//Key/Char processing
        }

        /// <summary>
        /// Runs before the inner TextBox sees the key. Plain Right and Left return without setting
        /// Handled or calling the base, so the key still reaches the text box; Ctrl+Right and
        /// Ctrl+Left are consumed and jump segments.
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
                    // Home and End are always consumed here, so the text box never moves its caret
                    // for them unless Shift is held.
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
            // Selection is queued at Send priority rather than done inline, so it runs after the
            // current focus call returns. All selects the whole text, End puts the caret after the
            // last character, and any other value puts it at the start.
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
        /// Skips base handling for Ctrl+Right, Ctrl+Left, Home and End; the Ctrl tests need an
        /// exact modifier match, unlike the HasFlag checks elsewhere.
        /// </summary>
        protected override void TextBox_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Control) { return; }
            if (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Control) { return; }
            if (e.Key == Key.Home) { return; }
            if (e.Key == Key.End) { return; }
            // Backspace with the caret at the very start and no selection has nothing to delete
            // here, so it steps to the previous segment instead.
            if (e.Key == Key.Back && TextBox.SelectionStart == 0 && TextBox.SelectionLength == 0) {
                Owner.FocusPrev(this, false);
                return;
            }
            base.TextBox_PreviewKeyDown(sender, e);
        }

        /// <summary>
        /// Moves on automatically once a segment is full: with CharacterLimit 2, typing "1" then
        /// "2" leaves text "12" with the caret at 2, so the second insert calls FocusNext. A full
        /// text with the caret not at the end stays put.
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
