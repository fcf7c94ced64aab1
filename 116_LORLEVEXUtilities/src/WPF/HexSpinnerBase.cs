/*
 * Base class for a WPF spin-box control whose value can be shown in hexadecimal, leaving the
 * actual value, its range and its step to derived classes. The static constructor registers every
 * dependency property once, and each static change callback only casts the sender and forwards the
 * old and new values to a protected virtual hook, so derived classes react by overriding those
 * hooks. The increment and decrement commands and the mouse wheel all end in the abstract
 * IncrementValue and DecrementValue. Editing happens in the template's PART_TextBox, which
 * OnApplyTemplate looks up and whose copy and paste commands it sends back to this control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// OnApplyTemplate casts the element with this name straight to TextBox, so a template part of
    /// another type makes that cast throw, while a missing part leaves TextBox null.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    public abstract class HexSpinnerBase : Control
    {
        #region Constructors  

        /// <summary>
        /// Runs once per AppDomain, before the first instance or static member is used, so every
        /// property, the default style key and both commands are registered before any control
        /// exists.
        /// </summary>
        static HexSpinnerBase()
        {
            // Changing any property flagged AffectsMeasure below (IsHexadecimal, LeadingZeroes,
            // ShowUpDownButtons, AlwaysShowSign, SizeToCurrentContent) invalidates measure, so the
            // control is laid out again at its new width.
            DisplayTextProperty = DependencyProperty.Register("DisplayText", typeof(string),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(String.Empty, OnDisplayTextChanged));
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));
            WrapAroundProperty = DependencyProperty.Register("WrapAround", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, OnWrapAroundChanged));
            // No default value is given here, so WPF falls back to the bool default of false.
            FocusedProperty = DependencyProperty.Register("Focused", typeof(bool),
                                   typeof(HexSpinnerBase), new FrameworkPropertyMetadata(OnFocusedChanged));
            // Defaults to true, but the AutoFixTextRange hooks force it back to false whenever
            // AutoFixTextRange is on.
            AllowInvalidStateProperty = DependencyProperty.Register("AllowInvalidState", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(true, OnAllowInvalidStateChanged));
            ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(String),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(String.Empty, OnErrorMessageChanged));
            LimitCharacterLengthProperty = DependencyProperty.Register("LimitCharacterLength", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, OnLimitCharacterLengthChanged));
            UserCanChangeHexProperty = DependencyProperty.Register("UserCanChangeHex", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, OnUserCanChangeHexChanged));
            IsHexadecimalProperty = DependencyProperty.Register("IsHexadecimal", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata
                (false, FrameworkPropertyMetadataOptions.AffectsMeasure, OnIsHexadecimalChanged));
            AutoFixTextRangeProperty = DependencyProperty.Register("AutoFixTextRange", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, OnAutoFixTextRangeChanged));
            // The default must be a boxed byte; a plain 0 would box as int, and registration
            // rejects a default whose type differs from the property type.
            LeadingZeroesProperty = DependencyProperty.Register("LeadingZeroes", typeof(byte),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.AffectsMeasure, OnLeadingZeroesChanged));
            TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(TextAlignment.Left, OnTextAlignmentChanged));
            ShowUpDownButtonsProperty = DependencyProperty.Register("ShowUpDownButtons", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure, OnShowUpDownButtonsChanged));
            AlwaysShowSignProperty = DependencyProperty.Register("AlwaysShowSign", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure, OnAlwaysShowSignChanged));
            SizeToCurrentContentProperty = DependencyProperty.Register("SizeToCurrentContent", typeof(bool),
                typeof(HexSpinnerBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure, OnSizeToCurrentContentChanged));

            // Derived types keep looking up the theme style keyed by HexSpinnerBase unless they
            // override this metadata again.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HexSpinnerBase), new FrameworkPropertyMetadata(typeof(HexSpinnerBase)));

            // Class-level bindings attach the handlers to every instance, so template buttons only
            // need to bind Command to these static commands.
            IncrementCommand = new RoutedCommand("IncrementCommand", typeof(HexSpinnerBase));
            CommandManager.RegisterClassCommandBinding(typeof(HexSpinnerBase), new CommandBinding(IncrementCommand, OnIncrementCommand));
            DecrementCommand = new RoutedCommand("DecrementCommand", typeof(HexSpinnerBase));
            CommandManager.RegisterClassCommandBinding(typeof(HexSpinnerBase), new CommandBinding(DecrementCommand, OnDecrementCommand));
        }

        #endregion Constructors  

        #region Properties  

        #region IncrementCommand Property  

        public static RoutedCommand IncrementCommand { get; private set; }
        /// <summary>
        /// The sender is the control whose class binding matched; the checked cast means a sender
        /// of another type does nothing. No IsReadOnly check is made here, unlike the mouse-wheel
        /// path.
        /// </summary>
        private static void OnIncrementCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var control = sender as HexSpinnerBase;
            if (control.IsNotNull())
                control.IncrementValue();
        }

        #endregion // IncrementCommand Property  

        #region DecrementCommand Property  

        public static RoutedCommand DecrementCommand { get; private set; }
        private static void OnDecrementCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var control = sender as HexSpinnerBase;
            if (control.IsNotNull())
                control.DecrementValue();
        }

        #endregion // DecrementCommand Property  

        /// <summary>
        /// Set only in OnApplyTemplate, so it stays null until the template is applied, or for good
        /// if the template has no such part; every use below guards against null.
        /// </summary>
        protected TextBox TextBox { get; private set; }

        #region Text Property  

        public static readonly DependencyProperty DisplayTextProperty;

        public String DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        /// <summary>
        /// A null new value is replaced with an empty string before the hook is called. The old
        /// value is passed as stored, so it can be null if null was set earlier.
        /// </summary>
        private static void OnDisplayTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            var newValue = string.Empty;
            if (e.NewValue.IsNotNull())
                newValue = (string)e.NewValue;

            control.OnDisplayTextChanged((string)e.OldValue, newValue);
        }

        /// <summary>
        /// Empty by default; derived classes override it to parse the edited text into their value.
        /// </summary>
        protected virtual void OnDisplayTextChanged(string oldValue, string newValue)
        { }

        #endregion

        #region IsReadOnly Property  

        public static readonly DependencyProperty IsReadOnlyProperty;
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region WrapAround Property  
        public static readonly DependencyProperty WrapAroundProperty;
        public bool WrapAround
        {
            get { return (bool)GetValue(WrapAroundProperty); }
            set { SetValue(WrapAroundProperty, value); }
        }

        private static void OnWrapAroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            // Forwards to OnIsWrapAroundChanged, whose name differs from the property's, so that
            // is the method to override.
            control.OnIsWrapAroundChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsWrapAroundChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region Focused Property  

        public static readonly DependencyProperty FocusedProperty;
        public bool Focused
        {
            get { return (bool)GetValue(FocusedProperty); }
            set { SetValue(FocusedProperty, value); }
        }

        private static void OnFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            // The hook is named OnFocusedPropertyChanged, not OnFocusedChanged.
            control.OnFocusedPropertyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnFocusedPropertyChanged(bool oldValue, bool newValue)
        {
        }

        #endregion

        #region AllowInvalidState Property  

        public static readonly DependencyProperty AllowInvalidStateProperty;
        public bool AllowInvalidState
        {
            get { return (bool)GetValue(AllowInvalidStateProperty); }
            set { SetValue(AllowInvalidStateProperty, value); }
        }

        private static void OnAllowInvalidStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnAllowInvalidStateChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// While AutoFixTextRange is true, any change is undone. For example, setting true calls
        /// this hook with true, which sets false, which calls the hook again with false and sets
        /// false once more. That value is unchanged, so no further callback fires and the result
        /// stays false. Overrides must call base to keep this rule.
        /// </summary>
        protected virtual void OnAllowInvalidStateChanged(bool oldValue, bool newValue)
        {
            if (AutoFixTextRange)
                AllowInvalidState = false;
        }

        #endregion

        #region ErrorMessage Property  

        public static readonly DependencyProperty ErrorMessageProperty;
        public String ErrorMessage
        {
            get { return (String)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        private static void OnErrorMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnErrorMessageChanged((String)e.OldValue, (String)e.NewValue);
        }

        protected virtual void OnErrorMessageChanged(String oldValue, String newValue)
        { }

        #endregion

        #region LimitCharacterLength Property  
        public static readonly DependencyProperty LimitCharacterLengthProperty;
        public bool LimitCharacterLength
        {
            get { return (bool)GetValue(LimitCharacterLengthProperty); }
            set { SetValue(LimitCharacterLengthProperty, value); }
        }

        private static void OnLimitCharacterLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnLimitCharacterLengthChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnLimitCharacterLengthChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region UserCanChangeHex Property  
        public static readonly DependencyProperty UserCanChangeHexProperty;
        public bool UserCanChangeHex
        {
            get { return (bool)GetValue(UserCanChangeHexProperty); }
            set { SetValue(UserCanChangeHexProperty, value); }
        }

        private static void OnUserCanChangeHexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnUserCanChangeHexChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnUserCanChangeHexChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region IsHexadecimal Property  
        public static readonly DependencyProperty IsHexadecimalProperty;
        public bool IsHexadecimal
        {
            get => (bool)GetValue(IsHexadecimalProperty);
            set => SetValue(IsHexadecimalProperty, value);
        }

        private static void OnIsHexadecimalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnIsHexadecimalChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsHexadecimalChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region AutoFixTextRange Property  
        public static readonly DependencyProperty AutoFixTextRangeProperty;
        public bool AutoFixTextRange
        {
            get { return (bool)GetValue(AutoFixTextRangeProperty); }
            set { SetValue(AutoFixTextRangeProperty, value); }
        }

        private static void OnAutoFixTextRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnAutoFixTextRangeChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Only turning the option on clears AllowInvalidState; turning it off again leaves
        /// AllowInvalidState false until it is set again.
        /// </summary>
        protected virtual void OnAutoFixTextRangeChanged(bool oldValue, bool newValue)
        {
            if (newValue)
                AllowInvalidState = false;
        }

        #endregion

        #region LeadingZeroes Property  
        public static readonly DependencyProperty LeadingZeroesProperty;
        public byte LeadingZeroes
        {
            get { return (byte)GetValue(LeadingZeroesProperty); }
            set { SetValue(LeadingZeroesProperty, value); }
        }

        private static void OnLeadingZeroesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnLeadingZeroesChanged((byte)e.OldValue, (byte)e.NewValue);
        }

        /// <summary>
        /// Empty by default; the property's AffectsMeasure flag already requests the new layout.
        /// </summary>
        protected virtual void OnLeadingZeroesChanged(byte oldValue, byte newValue)
        { }

        #endregion
        #region Text Alignment 
        public static readonly DependencyProperty TextAlignmentProperty;
        public TextAlignment TextAlignment
        {
            get => (TextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        private static void OnTextAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnTextAlignmentChanged((TextAlignment)e.OldValue, (TextAlignment)e.NewValue);
        }

        protected virtual void OnTextAlignmentChanged(TextAlignment oldValue, TextAlignment newValue)
        {
        }

        #endregion
        #region ShowUpDownButtons Property  

        public static readonly DependencyProperty ShowUpDownButtonsProperty;
        public bool ShowUpDownButtons
        {
            get { return (bool)GetValue(ShowUpDownButtonsProperty); }
            set { SetValue(ShowUpDownButtonsProperty, value); }
        }

        private static void OnShowUpDownButtonsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnShowUpDownButtonsChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Empty by default; the property's AffectsMeasure flag already requests the new layout.
        /// </summary>
        protected virtual void OnShowUpDownButtonsChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region AlwaysShowSign Property  
        public static readonly DependencyProperty AlwaysShowSignProperty;
        public bool AlwaysShowSign
        {
            get => (bool)GetValue(AlwaysShowSignProperty);
            set => SetValue(AlwaysShowSignProperty, value);
        }

        private static void OnAlwaysShowSignChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            control.OnAlwaysShowSignChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnAlwaysShowSignChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #region SizeToCurrentContent Property  
        public static readonly DependencyProperty SizeToCurrentContentProperty;
        public bool SizeToCurrentContent
        {
            get => (bool)GetValue(SizeToCurrentContentProperty);
            set => SetValue(SizeToCurrentContentProperty, value);
        }

        private static void OnSizeToCurrentContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HexSpinnerBase)d;
            // Forwards to OnIsSizeToCurrentContentChanged, whose name has an extra "Is".
            control.OnIsSizeToCurrentContentChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsSizeToCurrentContentChanged(bool oldValue, bool newValue)
        { }

        #endregion

        #endregion // Properties

        #region Base Class Overrides

        /// <summary>
        /// Runs each time a template is applied, so TextBox is found again and fresh bindings are
        /// added to the new TextBox.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            TextBox = (TextBox)Template.FindName("PART_TextBox", this);

            if (TextBox.IsNotNull())
            {
                // When the TextBox has a selection, the handler returns without marking the event
                // handled, so the copy goes on to other bindings on the route. With no selection,
                // Copy is raised again on the control itself, whose route starts here and goes up,
                // so the copy is not sent back to the TextBox.
                var copyCommandBinding = new CommandBinding(ApplicationCommands.Copy, (sender, e) =>
                {
                    if (TextBox.SelectedText.HasContent())
                        return;
                    ApplicationCommands.Copy.Execute(e.Parameter, this);

                    e.Handled = true;
                },
                (sender, e) =>
                {
                    // Mirrors the Executed handler: with a selection the query is left alone;
                    // otherwise the answer comes from the command as raised on this control.
                    if (TextBox.SelectedText.HasContent())
                        return;
                    e.CanExecute = ApplicationCommands.Copy.CanExecute(e.Parameter, this);

                    e.Handled = true;
                });
                TextBox.CommandBindings.Add(copyCommandBinding);

                // An event that is already handled is left alone; otherwise Paste is always raised
                // again on the control and marked handled, so the paste is dealt with at the
                // control level rather than by the TextBox directly.
                var pasteCommandBinding = new CommandBinding(ApplicationCommands.Paste, (sender, e) =>
                {
                    if (e.Handled)
                        return;

                    ApplicationCommands.Paste.Execute(e.Parameter, this);

                    e.Handled = true;
                },
                (sender, e) =>
                {
                    // An answer that is already true or already handled is kept. Otherwise the
                    // control is asked, and the event is marked handled only when the control can
                    // paste, so a false answer still lets other bindings respond.
                    if (e.Handled || e.CanExecute) return;

                    e.CanExecute = ApplicationCommands.Paste.CanExecute(e.Parameter, this);
                    e.Handled = e.CanExecute;
                });
                TextBox.CommandBindings.Add(pasteCommandBinding);
            }
        }

        /// <summary>
        /// The wheel changes the value only while keyboard focus is somewhere inside the control
        /// and it is not read-only.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (IsReadOnly || !IsKeyboardFocusWithin)
                return;

            // Marking the event handled before stepping keeps an enclosing ScrollViewer from
            // scrolling, even when Delta is zero and nothing is changed.
            e.Handled = true;

            // Each wheel event gives at most one step, whatever its size: a Delta of 120 gives one
            // increment, and -240 gives one decrement, not two.
            if (e.Delta > 0)
                IncrementValue();
            else if (e.Delta < 0)
                DecrementValue();
        }

        /// <summary>
        /// IsKeyboardFocused is true only when the control itself, not a child, has focus, as when
        /// it is reached by Tab. Focus is then moved into the TextBox. After that the control's own
        /// flag becomes false again, so this does not loop.
        /// </summary>
        protected override void OnIsKeyboardFocusedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusedChanged(e);

            if (IsKeyboardFocused && TextBox.IsNotNull())
                TextBox.Focus();
        }

        #endregion // Base Class Overrides

        #region Methods  

        /// <summary>
        /// Implemented by derived classes, which decide the step, the range and any wrap-around;
        /// the increment and decrement commands and the mouse wheel all call these two methods.
        /// </summary>
        protected abstract void IncrementValue();
        protected abstract void DecrementValue();

        /// <summary>
        /// Does nothing before the template is applied or when the template has no TextBox part.
        /// </summary>
        public void SelectAll()
        {
            TextBox?.SelectAll();
        }

        /// <summary>
        /// Both arguments go unchanged to the TextBox, so start and length are character positions
        /// in the displayed text, including any sign or leading zeroes.
        /// </summary>
        public void Select(int start, int length)
        {
            TextBox?.Select(start, length);
        }

        #endregion // Methods  
    }
}
