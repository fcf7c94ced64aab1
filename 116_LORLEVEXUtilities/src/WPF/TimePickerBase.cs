/*
 * Abstract WPF control that fills the template's PART_EditPartsPanel with editable parts built
 * from a format string, with an optional PART_DatePicker beside them. Whenever Format changes, and
 * again once the template is applied, the panel is cleared and refilled from the derived class's
 * ParseFormat, and FormatChanged is raised. Class-wide Increment and Decrement commands reach
 * whichever part holds keyboard focus. Parts call back through ITimePickerOwner to move focus
 * between parts or to have the derived class shift the whole value by a TimeSpan. Copy, paste,
 * value handling and the property-change hooks are left to derived classes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Base class for Time Pickers
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [TemplatePart(Name = "PART_EditPartsPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "PART_DatePicker", Type = typeof(DatePicker))]
    public abstract class TimePickerBase : Control, ITimePickerOwner
    {
        //
        // Internal Routed Commands and Methods
        //

        #region Routed Commands

        /// <summary>
        /// Increment Input Binding
        /// </summary>
        public static RoutedCommand IncrementCommand { get; private set; }

        /// <summary>
        /// Bound for the whole class in the static constructor; a sender that is not a
        /// TimePickerBase is ignored.
        /// </summary>
        private static void OnIncrementCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            TimePickerBase c = sender as TimePickerBase;

            if (c.IsNotNull())
            {
                c.IncrementValue();
            }
        }

        /// <summary>
        /// Decrement Input Binding
        /// </summary>
        public static RoutedCommand DecrementCommand { get; private set; }

        /// <summary>
        /// Mirrors OnIncrementCommand for the decrement direction.
        /// </summary>
        private static void OnDecrementCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            TimePickerBase c = sender as TimePickerBase;

            if (c.IsNotNull())
            {
                c.DecrementValue();
            }
        }

        #endregion

        //
        // Dependency Properties
        //

        #region Format DependencyProperty

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format",
            typeof(String),
            typeof(TimePickerBase),
            new UIPropertyMetadata(null, OnFormatChanged, OnCoerceFormat));

        //
        // Events
        //

        #region FormatChanged RoutedEvent

        public static readonly RoutedEvent FormatChangedEvent = EventManager.RegisterRoutedEvent(
            "FormatChanged",
            RoutingStrategy.Direct,
            typeof(TextChangedEventHandler),
            typeof(TimePickerBase));

        #endregion

        public String Format
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (String)GetValue(FormatProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(FormatProperty, value); }
        }

        /// <summary>
        /// Rebuilds the parts whenever Format changes.
        /// </summary>
        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePickerBase s = (TimePickerBase)d;
            // Before the template is applied the panel is null, so the change is skipped;
            // OnApplyTemplate replays it later with the current Format.
            if (s.IsNull() || s.EditPartsPanel.IsNull())
            {
                return;
            }

            // Copy and paste are bound to the derived class's abstract handlers.
            CommandBinding cbCopy = new CommandBinding(
                ApplicationCommands.Copy,
                s.HandleCopy,
                s.PreviewCopy);

            CommandBinding cbPast = new CommandBinding(
                ApplicationCommands.Paste,
                s.HandlePaste,
                s.PreviewPaste);

            // Old parts are removed before the new list is parsed, so the panel only ever holds
            // the parts of the latest format.
            s.EditPartsPanel.Children.Clear();
            // A null new value is parsed as an empty string.
            foreach (UIElement item in s.ParseFormat((String)e.NewValue ?? String.Empty))
            {
                s.EditPartsPanel.Children.Add(item);
                s.CommandBindings.Add(cbCopy);
                s.CommandBindings.Add(cbPast);
            }
            // FormatChanged is raised with TextChangedEventArgs and UndoAction.None, after the
            // panel has been refilled.
            s.OnFormatChanged(new TextChangedEventArgs(FormatChangedEvent, UndoAction.None));
        }

        /// <summary>
        /// Coerces null to an empty string, so the Format getter never returns null.
        /// </summary>
        private static object OnCoerceFormat(DependencyObject d, Object baseValue)
        {
            if (baseValue.IsNull())
            {
                return String.Empty;
            }
            return baseValue;
        }

        /// <summary>
        /// Each returned part is added to the panel as a UIElement, so every part must also derive
        /// from UIElement.
        /// </summary>
        internal abstract List<ITimePickerFormatPart> ParseFormat(String format);

        /// <summary>
        /// Derived classes can override this to act before or instead of raising the event; with
        /// Direct routing, only handlers on this control receive it.
        /// </summary>
        protected virtual void OnFormatChanged(TextChangedEventArgs e)
        {
            RaiseEvent(e);
        }

        /// <summary>
        /// Wraps the routed FormatChangedEvent as a CLR event.
        /// </summary>
        public event TextChangedEventHandler FormatChanged
        {
            add { AddHandler(FormatChangedEvent, value); }
            remove { RemoveHandler(FormatChangedEvent, value); }
        }

        #endregion

        #region ShowDatePicker DependencyProperty

        public static readonly DependencyProperty ShowDatePickerProperty = DependencyProperty.Register(
            "ShowDatePicker",
            typeof(Boolean),
            typeof(TimePickerBase),
            new FrameworkPropertyMetadata(false, OnShowDatePickerChanged));

        public Boolean ShowDatePicker
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (Boolean)GetValue(ShowDatePickerProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(ShowDatePickerProperty, value); }
        }

        private static void OnShowDatePickerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePickerBase s = (TimePickerBase)d;
            s.OnShowDatePickerChanged((Boolean)e.OldValue, (Boolean)e.NewValue);
        }

        /// <summary>
        /// Hook for derived classes; the base class does nothing when ShowDatePicker changes.
        /// </summary>
        protected virtual void OnShowDatePickerChanged(Boolean oldValue, Boolean newValue)
        {
        }

        #endregion

        #region IsReadOnly DependencyProperty

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(Boolean),
            typeof(TimePickerBase),
            new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

        public Boolean IsReadOnly
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (Boolean)GetValue(IsReadOnlyProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePickerBase s = (TimePickerBase)d;
            s.OnIsReadOnlyChanged((Boolean)e.OldValue, (Boolean)e.NewValue);
        }

        /// <summary>
        /// Hook for derived classes; the base class does nothing on change.
        /// </summary>
        protected virtual void OnIsReadOnlyChanged(Boolean oldValue, Boolean newValue)
        {
        }

        #endregion

        #region IsReadOnlyCaretVisible DependencyProperty

        public static readonly DependencyProperty IsReadOnlyCaretVisibleProperty = DependencyProperty.Register(
            "IsReadOnlyCaretVisible",
            typeof(Boolean),
            typeof(TimePickerBase),
            new FrameworkPropertyMetadata(false, OnIsReadOnlyCaretVisibleChanged));

        public Boolean IsReadOnlyCaretVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (Boolean)GetValue(IsReadOnlyCaretVisibleProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(IsReadOnlyCaretVisibleProperty, value); }
        }

        private static void OnIsReadOnlyCaretVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePickerBase s = (TimePickerBase)d;
            s.OnIsReadOnlyCaretVisibleChanged((Boolean)e.OldValue, (Boolean)e.NewValue);
        }

        /// <summary>
        /// Hook for derived classes; the base class does nothing on change.
        /// </summary>
        protected virtual void OnIsReadOnlyCaretVisibleChanged(Boolean oldValue, Boolean newValue)
        {
        }

        #endregion

        #region AutoFixTextRange DependencyProperty

        public static readonly DependencyProperty AutoFixTextRangeProperty = DependencyProperty.Register(
            "AutoFixTextRange",
            typeof(Boolean),
            typeof(TimePickerBase),
            new FrameworkPropertyMetadata(false, OnAutoFixTextRangeChanged));

        public Boolean AutoFixTextRange
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (Boolean)GetValue(AutoFixTextRangeProperty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { SetValue(AutoFixTextRangeProperty, value); }
        }

        private static void OnAutoFixTextRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePickerBase s = (TimePickerBase)d;
            s.OnAutoFixTextRangeChanged((Boolean)e.OldValue, (Boolean)e.NewValue);
        }

        /// <summary>
        /// Hook for derived classes; the base class does nothing on change.
        /// </summary>
        protected virtual void OnAutoFixTextRangeChanged(Boolean oldValue, Boolean newValue)
        {
        }

        #endregion

        /// <summary>
        /// Sets the default style key so the theme style for TimePickerBase applies, and registers
        /// the two commands at class level so every instance handles them without its own bindings.
        /// </summary>
        static TimePickerBase()
        {
            // Metadata
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimePickerBase), new FrameworkPropertyMetadata(typeof(TimePickerBase)));

            // Register Commands
            IncrementCommand = new RoutedCommand("IncrementCommand", typeof(TimePickerBase));
            CommandManager.RegisterClassCommandBinding(
                typeof(TimePickerBase),
                new CommandBinding(
                    IncrementCommand,
                    new ExecutedRoutedEventHandler(OnIncrementCommand)));

            DecrementCommand = new RoutedCommand("DecrementCommand", typeof(TimePickerBase));
            CommandManager.RegisterClassCommandBinding(
                typeof(TimePickerBase),
                new CommandBinding(
                    DecrementCommand,
                    new ExecutedRoutedEventHandler(OnDecrementCommand)));
        }

        /// <summary>
        /// Copying that comes from drag and drop is cancelled; other copying goes on to the copy
        /// command bindings.
        /// </summary>
        public TimePickerBase()
        {
            // By default, never allow drag-drop to occur
            DataObject.AddCopyingHandler(this, (o, e) =>
            {
                if (e.IsDragDrop)
                {
                    e.CancelCommand();
                }
            });
        }

        /// <summary>
        /// Set only in OnApplyTemplate; it stays null when the template has no PART_EditPartsPanel.
        /// It is protected internal so other types in this assembly can reach it.
        /// </summary>
        protected internal Panel EditPartsPanel
        {
            get;
            private set;
        }

        protected DatePicker DatePicker
        {
            get;
            private set;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template part that is missing gives null for these properties, so DatePicker is
            // checked below before use.
            EditPartsPanel = (Panel)this.Template.FindName("PART_EditPartsPanel", this);
            DatePicker = (DatePicker)this.Template.FindName("PART_DatePicker", this);

            // Manually cause the Format to be applied
            OnFormatChanged(this, new DependencyPropertyChangedEventArgs(FormatProperty, String.Empty, Format));

            if (DatePicker.IsNotNull())
            {
                // The CalendarClosed hook is the overridable DatePicker_CalendarClosed, which does
                // nothing in the base class.
                DatePicker.CalendarClosed += DatePicker_CalendarClosed;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Moves focus to the first non-constant part with its whole content selected. If there
            // is no editable part, nothing is focused. Every panel child must implement
            // ITimePickerFormatPart for the cast to hold.
            if (e.Handled == false)
            {
                Panel p = this.EditPartsPanel;
                if (p.IsNull())
                {
                    return;
                }

                foreach (ITimePickerFormatPart item in
                    p.Children.Cast<ITimePickerFormatPart>().
                        Where(a => a.IsConstant == false))
                {
                    item.Focus(CursorPosition.All);
                    break;
                }
            }
        }

        /// <summary>
        /// Derived classes decide whether copy and paste can run and how they act on the value.
        /// </summary>
        protected abstract void PreviewPaste(Object sender, CanExecuteRoutedEventArgs e);

        protected abstract void HandlePaste(Object sender, ExecutedRoutedEventArgs e);

        protected abstract void PreviewCopy(Object sender, CanExecuteRoutedEventArgs e);

        protected abstract void HandleCopy(Object sender, ExecutedRoutedEventArgs e);

        /// <summary>
        /// Scans forward from the current part for a non-constant one. If current is the last
        /// child, the loop never runs and nothing is focused. With highlight the part is entered at
        /// CursorPosition.Type, otherwise at Begin.
        /// </summary>
        void ITimePickerOwner.FocusNext(ITimePickerFormatPart current, Boolean highlight)
        {
            ITimePickerFormatPart nextc = null;
            // IndexOf returns -1 when current is not in the panel, so the scan then starts at the
            // first child.
            int idx = EditPartsPanel.Children.IndexOf((UIElement)current);
            for (int i = idx + 1; i < EditPartsPanel.Children.Count; ++i)
            {
                nextc = (ITimePickerFormatPart)EditPartsPanel.Children[i];
                if (nextc.IsConstant == false)
                {
                    break;
                }
            }

            if (nextc.IsNull())
            {
                return;
            }

            nextc.Focus(highlight ? CursorPosition.Type : CursorPosition.Begin);
        }

        /// <summary>
        /// Scans backward from the current part for a non-constant one. If current is the first
        /// child, nothing is focused. Without highlight the part is entered at its end.
        /// </summary>
        void ITimePickerOwner.FocusPrev(ITimePickerFormatPart current, Boolean highlight)
        {
            ITimePickerFormatPart prevc = null;
            int idx = this.EditPartsPanel.Children.IndexOf((UIElement)current);
            for (int i = idx - 1; i >= 0; --i)
            {
                prevc = (ITimePickerFormatPart)this.EditPartsPanel.Children[i];
                if (prevc.IsConstant == false)
                {
                    break;
                }
            }

            if (prevc.IsNull())
            {
                return;
            }

            prevc.Focus(highlight ? CursorPosition.Type : CursorPosition.End);
        }

        /// <summary>
        /// Focuses the first child in the panel; an empty panel does nothing.
        /// </summary>
        void ITimePickerOwner.FocusFirst(Boolean highlight)
        {
            ITimePickerFormatPart firstc = this.EditPartsPanel.Children.Cast<ITimePickerFormatPart>().FirstOrDefault();

            if (firstc.IsNull())
            {
                return;
            }

            firstc.Focus(highlight ? CursorPosition.Type : CursorPosition.Begin);
        }

        /// <summary>
        /// Focuses the last child in the panel; an empty panel does nothing.
        /// </summary>
        void ITimePickerOwner.Focuslast(Boolean highlight)
        {
            ITimePickerFormatPart lastc = EditPartsPanel.Children.Cast<ITimePickerFormatPart>().LastOrDefault();

            if (lastc.IsNull())
            {
                return;
            }

            lastc.Focus(highlight ? CursorPosition.Type : CursorPosition.End);
        }

        /// <summary>
        /// Runs the increment on whichever panel child holds keyboard focus. When focus is outside
        /// the control, focusing the control first lets OnGotFocus hand it to the first editable
        /// part.
        /// </summary>
        private void IncrementValue()
        {
            if (IsKeyboardFocusWithin == false)
            {
                this.Focus();
            }

            foreach (UIElement e in EditPartsPanel.Children)
            {
                if (e.IsKeyboardFocusWithin)
                {
                    ITimePickerFormatPart itpfp = e as ITimePickerFormatPart;

                    // A focused child that is not a format part stops the search without
                    // incrementing.
                    if ((e is ITimePickerFormatPart) == false)
                    {
                        return;
                    }

                    itpfp.Increment();

                    return;
                }
            }
        }

        /// <summary>
        /// Mirrors IncrementValue, calling Decrement on the focused part.
        /// </summary>
        private void DecrementValue()
        {
            if (IsKeyboardFocusWithin == false)
            {
                this.Focus();
            }

            foreach (UIElement e in EditPartsPanel.Children)
            {
                if (e.IsKeyboardFocusWithin)
                {
                    ITimePickerFormatPart itpfp = e as ITimePickerFormatPart;

                    if ((e is ITimePickerFormatPart) == false)
                    {
                        return;
                    }

                    itpfp.Decrement();

                    return;
                }
            }
        }

        /// <summary>
        /// Parts reach the protected ApplyIncrement only through the ITimePickerOwner interface.
        /// </summary>
        void ITimePickerOwner.ApplyIncrement(TimeSpan increment)
        {
            this.ApplyIncrement(increment);
        }

        /// <summary>
        /// Derived classes shift their whole value by the given span; parts compute that span, such
        /// as one hour or one calendar month.
        /// </summary>
        protected abstract void ApplyIncrement(TimeSpan increment);

        /// <summary>
        /// Negation is not available through this base class.
        /// </summary>
        void ITimePickerOwner.Negate()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Hook for derived classes; the base class does nothing.
        /// </summary>
        protected virtual void UpdateDatePickerValue()
        {
        }

        /// <summary>
        /// Hook for derived classes; the base class does nothing.
        /// </summary>
        protected virtual void DatePicker_CalendarClosed(Object sender, RoutedEventArgs e)
        {
        }
    }
}
