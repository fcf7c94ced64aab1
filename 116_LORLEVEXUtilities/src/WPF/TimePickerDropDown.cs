/*
 * Adapts a FilterDropDown into a time-picker segment whose value is chosen from Enumerations
 * rather than typed as a number. Like the spinner segments it hands separator characters and
 * arrow, Home and End keys to the ITimePickerOwner so focus moves between segments, and binds
 * IsReadOnly to the nearest TimePickerBase. On load it installs a style that hides the text while
 * SelectedValue is -1. Increment and Decrement step through Enumerations.Keys in enumeration
 * order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    internal class TimePickerDropDown : FilterDropDown, ITimePickerFormatPart
    {
        public ITimePickerOwner Owner { get; }
        public bool IsConstant { get; }

        public TimePickerDropDown(ITimePickerOwner owner) {
            Owner = owner;
            BorderThickness = new Thickness();
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
            // Hides the toggle button and shows text only in the edit box, the closed box and the
            // list.
            ShowToggleButton = false;
            EditDisplay = FilterDisplay.TextOnly;
            BoxDisplay = FilterDisplay.TextOnly;
            ListDisplay = FilterDisplay.TextOnly;
            this.SetBinding(IsReadOnlyProperty, new Binding("IsReadOnly") { Mode = BindingMode.OneWay, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePickerBase), 1), FallbackValue = false });
            Loaded += This_Loaded;
        }
        
        /// <summary>
        /// Separators are marked handled, so they are never typed into the filter text; unlike the
        /// spinners, focus moves on even when nothing is entered.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e) {
            switch (e.Text) {
                case " ":
                case "-":
                case ".":
                case "/":
                case ":":
                case ";":
                case "\\":
                    Owner.FocusNext(this, true); e.Handled = true; return;
            }
            // Compares both the first character and the whole separator string, so a
            // multi-character culture separator matches whether it arrives as one character or as
            // a full string.
            if (e.Text == CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.FirstOrDefault().ToString() ||
                e.Text == CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator.FirstOrDefault().ToString() ||
                e.Text == CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator ||
                e.Text == CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator) {
                Owner.FocusNext(this, true); e.Handled = true; return;
            }
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Unlike the spinners, plain Right and Left also leave this segment and are always marked
        /// handled; only with Shift held do these keys reach the base.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e) {
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
                switch (e.Key) {
                    case Key.Right:
                        e.Handled = true;
                        Owner.FocusNext(this, Keyboard.Modifiers.HasFlag(ModifierKeys.Control)); return;
                    case Key.Left:
                        e.Handled = true;
                        Owner.FocusPrev(this, Keyboard.Modifiers.HasFlag(ModifierKeys.Control)); return;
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

        /// <summary>
        /// Replaces any Style set before. The DataTrigger paints the foreground transparent while
        /// SelectedValue equals decimal -1, so that value shows no text. It runs on every Loaded
        /// event, building the style again each time.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e) {
            var style = new Style();
            style.TargetType = typeof(TimePickerDropDown);
            var trigger = new DataTrigger() { Binding = new Binding("SelectedValue") { Mode = BindingMode.OneWay, RelativeSource = RelativeSource.Self }, Value = -1.ToDecimal() };
            trigger.Setters.Add(new Setter(Control.ForegroundProperty, Brushes.Transparent));
            style.Triggers.Clear();
            style.Triggers.Add(trigger);
            this.Style = style;
        }

        public void Focus(Utilities.WPF.CursorPosition highlight) {
            // All opens the popup, queued at Send priority, without moving keyboard focus here;
            // other values focus the first usable descendant, or nothing if none is found.
            if (highlight == Utilities.WPF.CursorPosition.All) { Dispatcher.BeginInvoke((Action)base.OpenPopup, System.Windows.Threading.DispatcherPriority.Send); return; }
            GetFocusableChild(this)?.Focus();
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first enabled, visible, focusable element;
        /// returns null when none exists.
        /// </summary>
        private UIElement GetFocusableChild(UIElement parent) {
            for (int z = 0, y = VisualTreeHelper.GetChildrenCount(parent); z < y; z++) { 
                if (VisualTreeHelper.GetChild(parent, z) is UIElement child) {
                    // A disabled or hidden child is skipped together with its whole subtree.
                    if (child.IsEnabled == false) { continue; }
                    if (child.IsVisible == false) { continue; }
                    //Try to focus child
                    if (child.Focusable) { return child; }
                    //Recursively try to focus child of child
                    var result = GetFocusableChild(child);
                    if (result != null) { return result; }
                }
            }
            return null;
        }

        /// <summary>
        /// count ends at the matching key's index plus one. With keys [0, 1, 2] and 1 selected,
        /// count reaches 2 and key 2 is chosen.
        /// </summary>
        void ITimePickerFormatPart.Increment() {
            if (Enumerations.Keys.Count == 0) { return; }
            var val = SelectedValue;
            int count = 0;
            foreach (var key in Enumerations.Keys) { count++; if (val == key) { break; } }
            // A match on the last key, or no match at all, leaves count equal to Keys.Count;
            // resetting to 0 selects the first key, so stepping up from 2 gives 0.
            if (count == Enumerations.Keys.Count) { count = 0; }
            this.SelectedValue = Enumerations.Keys.ElementAt(count);
        }
        /// <summary>
        /// prev tracks the key before the match: with [0, 1, 2] and 2 selected, 1 is chosen. With
        /// no match the loop ends with prev on the last key, here 2.
        /// </summary>
        void ITimePickerFormatPart.Decrement() {
            if (Enumerations.Keys.Count == 0) { return; }
            decimal? prev = null;
            foreach (var key in Enumerations.Keys) {
                if (SelectedValue == key) { break; }
                prev = key;
            }
            // With the first key selected, prev is still null, so the first key stays selected.
            if (prev == null) { prev = 	Enumerations.Keys.First(); }
            this.SelectedValue = prev.Value;
        }
    }
}
