/*
 * Abstract base for an up/down input control whose text can be shown in hexadecimal. It declares
 * the dependency properties, the Increment and Decrement routed commands, and the mouse-wheel and
 * focus handling, while derived controls supply the actual stepping through IncrementValue and
 * DecrementValue. Every property change goes through a static callback to a protected virtual
 * hook, so subclasses react by overriding the hook. Turning on AutoFixTextRange switches
 * UseValidationAdorner off, and IDataErrorInfo reports ErrorMessage only while the adorner is on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Hidden from the designer property grid and from editor completion, and marked obsolete. The
    /// TemplatePart attribute only declares that a template supplies a TextBox named PART_TextBox;
    /// this class never assigns the TextBox property itself.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [Obsolete]
    public abstract class HexUpDownBase : Control, IDataErrorInfo
    {
        #region PROTECTED DEPENDENCY PROPERTIES

        #region DisplayTextProperty

        /// <summary>
        /// The Dependency Property for the DisplayText Property
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register("DisplayText",
            typeof(string),
            typeof(HexUpDownBase),
            new FrameworkPropertyMetadata(String.Empty,
                new PropertyChangedCallback(OnDisplayTextChanged)));

        #endregion DisplayTextProperty

        #region IsReadOnlyProperty

        /// <summary>
        /// The Dependency Property for the IsReadOnly Property
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly",
            typeof(bool),
            typeof(HexUpDownBase),
            new FrameworkPropertyMetadata((bool)false,
                new PropertyChangedCallback(OnIsReadOnlyChanged)));

        #endregion IsReadOnlyProperty

        #region WrapAroundProperty

        /// <summary>
        /// The Dependency Property for the WrapAround Property.
        /// Flags:              None
        /// Default Value:      false
        /// Read-Only:          False
        /// </summary>
        public static readonly DependencyProperty WrapAroundProperty =
            DependencyProperty.Register("WrapAround",
                typeof(bool),
                typeof(HexUpDownBase),
                new FrameworkPropertyMetadata((bool)false,
                    new PropertyChangedCallback(OnWrapAroundChanged)));
        #endregion WrapAroundProperty

        #region FocusedProperty

        /// <summary>
        /// The Dependency Property for the Focused
        /// </summary>
        public static readonly DependencyProperty FocusedProperty =
            DependencyProperty.Register("Focused",
                typeof(bool),
                typeof(HexUpDownBase),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnFocusedChanged)));

        #endregion FocusedProperty

        #region UseValidationAdornerProperty

        /// <summary>
        /// The Dependency Property for the UseValidationAdorner
        /// </summary>
        public static readonly DependencyProperty UseValidationAdornerProperty =
            DependencyProperty.Register("UseValidationAdorner",
            typeof(bool),
            typeof(HexUpDownBase),
            new FrameworkPropertyMetadata((bool)true,
                new PropertyChangedCallback(OnUseValidationAdornerChanged)));

        #endregion UseValidationAdornerProperty

        #region ValidationTooltipConverterProperty

        /// <summary>
        /// The Dependency Property for the ValidationTooltipConverter
        /// </summary>
        public static readonly DependencyProperty ValidationTooltipConverterProperty =
            DependencyProperty.Register("ValidationTooltipConverter",
            typeof(IValueConverter),
            typeof(HexUpDownBase),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(OnValidationTooltipConverterChanged)));

        #endregion ValidationTooltipConverterProperty

        #region ErrorMessageProperty

        /// <summary>
        /// Defaults to an empty string. While UseValidationAdorner is true, the IDataErrorInfo
        /// indexer at the end of the class returns this text for any property name.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register("ErrorMessage",
                typeof(string),
                typeof(HexUpDownBase),
                new FrameworkPropertyMetadata(String.Empty,
                    new PropertyChangedCallback(OnErrorMessageChanged)));
        #endregion

        #region LimitCharacterLengthProperty

        /// <summary>
        /// Defaults to false and has no behavior in this class; changes reach derived controls
        /// through OnLimitCharacterLengthChanged.
        /// </summary>
        public static readonly DependencyProperty LimitCharacterLengthProperty =
            DependencyProperty.Register("LimitCharacterLength",
                typeof(bool),
                typeof(HexUpDownBase),
                new FrameworkPropertyMetadata((bool)false,
                    new PropertyChangedCallback(OnLimitCharacterLengthChanged)));
        #endregion

        #region UserCanChangeHexProperty

        /// <summary>
        /// The Dependency Property for the UserCanChangeHex
        /// </summary>
        public static readonly DependencyProperty UserCanChangeHexProperty =
            DependencyProperty.Register("UserCanChangeHex",
            typeof(bool),
            typeof(HexUpDownBase),
            new FrameworkPropertyMetadata((bool)false,
                new PropertyChangedCallback(OnUserCanChangeHexChanged)));

        #endregion UserCanChangeHexProperty

        #region IsHexadecimalProperty

        /// <summary>
        /// Flags:              A property change causes the element to be remeasured.
        /// Default Value:      false
        /// Read-Only:          false
        /// </summary>
        public static readonly DependencyProperty IsHexadecimalProperty =
            DependencyProperty.Register("IsHexadecimal",
                typeof(bool),
                typeof(HexUpDownBase),
                new FrameworkPropertyMetadata((bool)false,
                    FrameworkPropertyMetadataOptions.AffectsMeasure,
                    new PropertyChangedCallback(OnIsHexadecimalChanged)));
        #endregion IsHexadecimalProperty

        #region AutoFixTextRangeProperty

        /// <summary>
        /// Defaults to false. Setting it to true forces UseValidationAdorner to false, and while it
        /// stays true, OnUseValidationAdornerChanged undoes any attempt to turn the adorner back
        /// on.
        /// </summary>
        public static readonly DependencyProperty AutoFixTextRangeProperty =
            DependencyProperty.Register("AutoFixTextRange",
                typeof(bool),
                typeof(HexUpDownBase),
                new FrameworkPropertyMetadata(false,
                    new PropertyChangedCallback(OnAutoFixTextRangeChanged)));
        #endregion
        #endregion PROTECTED DEPENDENCY PROPERTIES

        #region PUBLIC ROUTED COMMANDS

        /// <summary>
        /// Created once in the static constructor. The private setter stops other code from
        /// swapping the command after the class binding has been registered for it.
        /// </summary>
        public static RoutedCommand IncrementCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Reached through the class-level binding on whichever control received the command. The
        /// as-cast gives null for any other sender, and only a sender that passes IsNotNull is
        /// stepped.
        /// </summary>
        private static void OnIncrementCommand(object sender, ExecutedRoutedEventArgs e)
        {
            HexUpDownBase ctrl = sender as HexUpDownBase;
            if (ctrl.IsNotNull())
            {
                ctrl.IncrementValue();
            }
        }

        /// <summary>
        /// Counterpart of IncrementCommand, created and bound the same way.
        /// </summary>
        public static RoutedCommand DecrementCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Same dispatch as OnIncrementCommand, but it calls DecrementValue on the receiving
        /// control.
        /// </summary>
        private static void OnDecrementCommand(object sender, ExecutedRoutedEventArgs e)
        {
            HexUpDownBase ctrl = sender as HexUpDownBase;
            if (ctrl.IsNotNull())
            {
                ctrl.DecrementValue();
            }
        }

        #endregion PUBLIC ROUTED COMMANDS

        /// <summary>
        /// Runs once for the type, before first use. Overriding the default style key makes the
        /// control look up a theme style keyed by HexUpDownBase, and derived types share that key
        /// unless they override it again. Each command must be created before its CommandBinding,
        /// because the binding is built from the command object.
        /// </summary>
        static HexUpDownBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HexUpDownBase),
                new FrameworkPropertyMetadata(typeof(HexUpDownBase)));

            IncrementCommand = new RoutedCommand("IncrementCommand",
                typeof(HexUpDownBase));

            // Register the event handlers
            CommandManager.RegisterClassCommandBinding(
                typeof(HexUpDownBase),
                new CommandBinding(IncrementCommand, OnIncrementCommand)
            );

            DecrementCommand = new RoutedCommand("DecrementCommand",
                typeof(HexUpDownBase));

            // Register the event handlers
            CommandManager.RegisterClassCommandBinding(
                typeof(HexUpDownBase),
                new CommandBinding(DecrementCommand, OnDecrementCommand)
            );
        }

        #region PUBLIC AND INTERNAL PROPERTIES

        /// <summary>
        /// The inner text box that OnIsKeyboardFocusedChanged hands focus to. It stays null until a
        /// derived control or other code in the assembly assigns it.
        /// </summary>
        internal TextBox TextBox
        {
            get;
            set;
        }

        #region DisplayText

        /// <summary>
        /// Wrapper over DisplayTextProperty, which defaults to an empty string. Both accessors go
        /// straight to the dependency property store, so bindings and styles see the same value.
        /// </summary>
        public string DisplayText
        {
            [DebuggerStepThrough]
            get
            {
                return (string)GetValue(DisplayTextProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(DisplayTextProperty, value);
            }
        }

        /// <summary>
        /// Every property callback in this class follows this pattern: cast the owner with as, cast
        /// the boxed old and new values to the property type, and pass them to a protected virtual
        /// hook that derived controls override.
        /// </summary>
        private static void OnDisplayTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnDisplayTextChanged(
                (string)e.OldValue,
                (string)e.NewValue);
        }

        protected virtual void OnDisplayTextChanged(string oldValue, string newValue)
        {
        }

        #endregion DisplayText

        #region IsReadOnly

        /// <summary>
        /// Defaults to false. While it is true, OnMouseWheel ignores the wheel; the two command
        /// handlers do not read it.
        /// </summary>
        public bool IsReadOnly
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }

        private static void OnIsReadOnlyChanged
            (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnIsReadOnlyChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        {
        }

        #endregion IsReadOnly

        #region WrapAround

        /// <summary>
        /// Gets or sets a value that indicates whether the control wraps from its maximum value to its minimum value, and vice versa.
        /// </summary>
        /// <returns>
        /// true if the control wraps; otherwise, false. The default value is false.
        /// </returns>
        public bool WrapAround
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(WrapAroundProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(WrapAroundProperty, value);
            }
        }

        /// <summary>
        /// The hook it calls is named OnIsWrapAroundChanged, so that is the method a derived
        /// control must override.
        /// </summary>
        private static void OnWrapAroundChanged
            (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnIsWrapAroundChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        /// <summary>
        /// Empty; this class only stores WrapAround and leaves any wrapping at a limit to the
        /// derived IncrementValue and DecrementValue.
        /// </summary>
        protected virtual void OnIsWrapAroundChanged(bool oldValue, bool newValue)
        {
        }
        #endregion WrapAround

        #region Focused

        /// <summary>
        /// Its metadata gives no default, so it starts as false, the default of bool. This class
        /// does not link it to keyboard focus; any such link comes from bindings or derived code.
        /// </summary>
        public bool Focused
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(FocusedProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(FocusedProperty, value);
            }
        }

        private static void OnFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnFocusedPropertyChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        protected virtual void OnFocusedPropertyChanged(bool oldValue, bool newValue)
        {
        }
        #endregion Focused

        #region UseValidationAdorner

        /// <summary>
        /// Defaults to true. It decides whether the IDataErrorInfo indexer returns ErrorMessage or
        /// an empty string.
        /// </summary>
        public bool UseValidationAdorner
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(UseValidationAdornerProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(UseValidationAdornerProperty, value);
            }
        }

        private static void OnUseValidationAdornerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnUseValidationAdornerChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        /// <summary>
        /// Example: with AutoFixTextRange true, setting this to true calls here, and this sets it
        /// back to false. That change calls here once more, but setting false onto false raises no
        /// change, so the loop ends after one round.
        /// </summary>
        protected virtual void OnUseValidationAdornerChanged(bool oldValue, bool newValue)
        {
            if (AutoFixTextRange)
            {
                UseValidationAdorner = false;
            }
        }

        #endregion UseValidationAdorner

        #region ValidationTooltipConverter

        /// <summary>
        /// Defaults to null. It is only stored here; nothing in this class applies the converter.
        /// </summary>
        public IValueConverter ValidationTooltipConverter
        {
            [DebuggerStepThrough]
            get
            {
                return (IValueConverter)GetValue(ValidationTooltipConverterProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(ValidationTooltipConverterProperty, value);
            }
        }

        private static void OnValidationTooltipConverterChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnValidationTooltipConverterChanged(
                (IValueConverter)e.OldValue,
                (IValueConverter)e.NewValue);
        }

        protected virtual void OnValidationTooltipConverterChanged(IValueConverter oldValue, IValueConverter newValue)
        {
        }

        #endregion ValidationTooltipConverter

        #region ErrorMessage

        public string ErrorMessage
        {
            [DebuggerStepThrough]
            get
            {
                return (string)GetValue(ErrorMessageProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(ErrorMessageProperty, value);
            }
        }

        private static void OnErrorMessageChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnErrorMessageChanged(
                (string)e.OldValue,
                (string)e.NewValue);
        }

        /// <summary>
        /// Empty hook. The indexer reads ErrorMessage afresh on every query, so the new text takes
        /// effect without work here.
        /// </summary>
        protected virtual void OnErrorMessageChanged(string oldValue, string newValue)
        {
        }

        #endregion ErrorMessage

        #region LimitCharacterLength

        /// <summary>
        /// Flags:              None
        /// Default Value:      false
        /// Read-Only:          False
        /// </summary>
        public bool LimitCharacterLength
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(LimitCharacterLengthProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(LimitCharacterLengthProperty, value);
            }
        }

        private static void OnLimitCharacterLengthChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnLimitCharacterLengthChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        protected virtual void OnLimitCharacterLengthChanged(bool oldValue, bool newValue)
        {
        }

        #endregion LimitCharacterLength

        #region UserCanChangeHex

        public bool UserCanChangeHex
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(UserCanChangeHexProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(UserCanChangeHexProperty, value);
            }
        }

        private static void OnUserCanChangeHexChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnUserCanChangeHexChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        protected virtual void OnUserCanChangeHexChanged(bool oldValue, bool newValue)
        {
        }

        #endregion UserCanChangeHex

        #region IsHexadecimal

        /// <summary>
        /// Gets or sets whether the user can enter a hexadecimal only input 
        /// </summary>
        public bool IsHexadecimal
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(IsHexadecimalProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(IsHexadecimalProperty, value);
            }
        }

        private static void OnIsHexadecimalChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnIsHexadecimalChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        /// <summary>
        /// Empty hook. The AffectsMeasure flag on IsHexadecimalProperty already makes WPF measure
        /// the control again when the mode changes.
        /// </summary>
        protected virtual void OnIsHexadecimalChanged(bool oldValue, bool newValue)
        {
        }

        #endregion IsHexadecimal

        #region AutoFixTextProperty

        public bool AutoFixTextRange
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(AutoFixTextRangeProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(AutoFixTextRangeProperty, value);
            }
        }

        private static void OnAutoFixTextRangeChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HexUpDownBase).OnAutoFixTextRangeChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        /// <summary>
        /// Only turning it on acts. Turning it off again does not restore the adorner;
        /// UseValidationAdorner stays false until it is set again.
        /// </summary>
        protected virtual void OnAutoFixTextRangeChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                UseValidationAdorner = false;
            }
        }

        #endregion
        #endregion PUBLIC AND INTERNAL PROPERTIES

        #region METHODS

        /// <summary>
        /// One step up, run by IncrementCommand and by a positive wheel delta. The derived control
        /// decides the step size and any limit or wrap.
        /// </summary>
        protected abstract void IncrementValue();

        /// <summary>
        /// One step down, run by DecrementCommand and by a negative wheel delta.
        /// </summary>
        protected abstract void DecrementValue();

        /// <summary>
        /// The base handler runs first. The wheel is used only when the control is editable and
        /// keyboard focus lies on it or inside it. Otherwise this method leaves the event unhandled
        /// for containing elements such as a ScrollViewer.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (IsReadOnly
                || this.IsKeyboardFocusWithin == false)
            {
                return;
            }

            // Marked handled before stepping, so containing elements that skip handled wheel
            // events do not scroll as well.
            e.Handled = true;

            // Only the sign of Delta counts: one notch of +120 and a fast spin of +360 each step
            // up once, -120 steps down once, and 0 does nothing.
            if (e.Delta > 0)
            {
                IncrementValue();
                return;
            }

            if (e.Delta < 0)
            {
                DecrementValue();
            }
        }

        /// <summary>
        /// Fires when the control element itself, not a child, gets keyboard focus; focus is then
        /// moved to the inner text box so typing lands there. If TextBox is null, focus stays on
        /// the control.
        /// </summary>
        protected override void OnIsKeyboardFocusedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusedChanged(e);
            if (IsKeyboardFocused && TextBox.IsNotNull())
            {
                TextBox.Focus();
            }
        }

        #endregion METHODS

        /// <summary>
        /// The object-level error is always empty; errors are reported per property by the indexer.
        /// </summary>
        string IDataErrorInfo.Error { get { return string.Empty; } }
        /// <summary>
        /// The property name is ignored. Every property of this control reports the same
        /// ErrorMessage while UseValidationAdorner is true, and none while it is false or the
        /// message is empty.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {

                if (UseValidationAdorner)
                {
                    return ErrorMessage;
                }

                return string.Empty;
            }
        }
    }
}
