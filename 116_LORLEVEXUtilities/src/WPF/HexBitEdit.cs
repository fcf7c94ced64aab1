/*
 * Edits an unsigned integer up to 64 bits wide as a row of hex digits, one character per nibble,
 * with two drop-down popups listing the bits of either the current nibble or the whole value.
 * Value drives the display: its change handler rewrites the text and tells each of the 64 BitInfo
 * objects to refresh, while typed keys and pasted text write back into Value. SelectedBit and the
 * text box caret are kept in step in both directions, and so are CurrentPopup and the two popups'
 * open flags; each pair has an int flag that stops one side's update from re-entering the other.
 * Mask shields bits from typed and pasted input, and a filter box rebuilds FilterTest and makes
 * every bit recompute its state. The template parts are looked up in OnApplyTemplate; until then
 * the text, selection and popup updates return early.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using LORLEVEX.Utilities.Search;

namespace LORLEVEX.Utilities.WPF
{

    /// <summary>
    /// The five named parts are fetched by name and cast directly in OnApplyTemplate, so a template
    /// for this control has to supply all of them with these types.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(HexBitEditTextBox))]
    [TemplatePart(Name = "PART_FilterTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_FullEnumPopup", Type = typeof(HeaderedPopupContent))]
    [TemplatePart(Name = "PART_NibblePopup", Type = typeof(HeaderedPopupContent))]
    [TemplatePart(Name = "PART_DropButton", Type = typeof(Button))]
    public class HexBitEdit : Control
    {
        /// <summary>
        /// Shows the value as hex text and carries the caret that marks the selected nibble; it is
        /// null until the template is applied, which several handlers check before using it.
        /// </summary>
        private HexBitEditTextBox m_textBox;
        private TextBox m_filterTextBox;
        private Button m_dropDownButton;
        /// <summary>
        /// Drop-down listing every bit of the value; its open state is kept in step with
        /// CurrentPopup being AllEditable.
        /// </summary>
        private HeaderedPopupContent m_fullEnumPopup;
        private HeaderedPopupContent m_nibblePopup;

        /// <summary>
        /// Hex digits accepted as input; callers compare against them ignoring case, so lowercase a
        /// to f pass as well.
        /// </summary>
        private static readonly char[] s_ValidChars = "0123456789ABCDEF".ToCharArray();

        /// <summary>
        /// Turning this on makes InputText ignore typed and pasted characters, and each bit is told
        /// to refresh whether it can be edited.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(HexBitEdit),
            new FrameworkPropertyMetadata((bool)false, OnIsReadOnlyChanged));

        public static readonly DependencyProperty ShowFilterProperty = DependencyProperty.Register(
            "ShowFilter", typeof(bool), typeof(HexBitEdit),
            new FrameworkPropertyMetadata(false, OnShowFilterChanged));

        /// <summary>
        /// The code treats the enum's integer value as the width in bits: it pads the text to
        /// width/4 digits, clamps SelectedBit to width-1 and masks Value to that width for display.
        /// </summary>
        public static readonly DependencyProperty BitCountProperty = DependencyProperty.Register(
            "BitCount", typeof(BitCount), typeof(HexBitEdit),
            new FrameworkPropertyMetadata(BitCount.Byte, OnBitCountChanged, CoerceBitCount));

        /// <summary>
        /// Binds two-way by default, so edits made through the text box flow back to a bound
        /// source. Value is stored as a full 64-bit number; only its display is cut down to the
        /// current width.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(ulong), typeof(HexBitEdit),
            new FrameworkPropertyMetadata(0UL, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        /// <summary>
        /// Bits that are zero in this mask keep their old value when hex digits are typed or
        /// pasted; the default of all ones leaves every bit writable.
        /// </summary>
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            "Mask", typeof(ulong), typeof(HexBitEdit),
            new FrameworkPropertyMetadata(ulong.MaxValue, OnMaskChanged));

        /// <summary>
        /// Optional bit-index-to-name map; bits missing from it get a name built from a resource
        /// format string in GetBitName.
        /// </summary>
        public static readonly DependencyProperty BitNamesProperty = DependencyProperty.Register(
            "BitNames", typeof(IDictionary<byte, string>), typeof(HexBitEdit),
            new FrameworkPropertyMetadata((IDictionary<byte, string>)null, OnBitNamesChanged));

        public static readonly DependencyProperty BitToolTipsProperty = DependencyProperty.Register(
            "BitToolTips", typeof(IDictionary<byte, string>), typeof(HexBitEdit),
            new FrameworkPropertyMetadata((IDictionary<byte, string>)null, OnBitToolTipsChanged));


        /// <summary>
        /// Set only by UpdateNibbleBits, which fills it with the bit range of the selected nibble
        /// for the nibble popup.
        /// </summary>
        private static readonly DependencyPropertyKey PopupTextPropertyKey = DependencyProperty.RegisterReadOnly(
            "PopupText", typeof(string), typeof(HexBitEdit), new UIPropertyMetadata((string)null, OnPopupTextChanged));

        public static readonly DependencyProperty PopupTextProperty = PopupTextPropertyKey.DependencyProperty;


        /// <summary>
        /// Always holds 64 BitInfo objects indexed by bit number, whatever the current width, so
        /// indexing by SelectedBit never runs past the end.
        /// </summary>
        private static readonly DependencyPropertyKey AllBitsPropertyKey = DependencyProperty.RegisterReadOnly(
            "AllBits", typeof(ReadOnlyCollection<BitInfo>),
            typeof(HexBitEdit), new UIPropertyMetadata(null, OnAllBitsChanged));

        public static readonly DependencyProperty AllBitsProperty = AllBitsPropertyKey.DependencyProperty;

        /// <summary>
        /// The four bits of the nibble holding SelectedBit; the constructor starts it as the full
        /// 64-bit list until UpdateNibbleBits narrows it.
        /// </summary>
        private static readonly DependencyPropertyKey NibbleBitsPropertyKey = DependencyProperty.RegisterReadOnly(
            "NibbleBits", typeof(ReadOnlyCollection<BitInfo>),
            typeof(HexBitEdit), new UIPropertyMetadata(null, OnNibbleBitsChanged));

        public static readonly DependencyProperty NibbleBitsProperty = NibbleBitsPropertyKey.DependencyProperty;


        /// <summary>
        /// Which popup should be open; binds two-way and is coerced to None for values outside the
        /// enum.
        /// </summary>
        public static readonly DependencyProperty CurrentPopupProperty = DependencyProperty.Register(
            "CurrentPopup", typeof(OpenPopup), typeof(HexBitEdit),
            new FrameworkPropertyMetadata(OpenPopup.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnCurrentPopupChanged, CoerceCurrentPopup));

        /// <summary>
        /// Reentrancy flag between UpdatePopupIsOpen and Popup_IsDropDownOpenChanged: 1 while one
        /// of them is writing popup state, so the other returns instead of feeding the change back.
        /// </summary>
        private int m_editingPopupIsOpen;

        /// <summary>
        /// The default of 4 is the lowest bit of the top nibble of an 8-bit value, which is where
        /// OnBitCountChanged puts the selection for any width.
        /// </summary>
        public static readonly DependencyProperty SelectedBitProperty = DependencyProperty.Register(
            "SelectedBit", typeof(byte), typeof(HexBitEdit),
            new FrameworkPropertyMetadata((byte)4, OnSelectedBitChanged, CoerceSelectedBit));

        /// <summary>
        /// Set to 1 while code moves the text box selection itself, so TextBox_SelectionChanged
        /// ignores those changes instead of mapping them back to a bit.
        /// </summary>
        private int m_editingSelStart;

        /// <summary>
        /// Attached property for Rectangles; while true, the rectangle scrolls itself into view now
        /// and whenever it becomes visible later.
        /// </summary>
        public static readonly DependencyProperty BringBitIntoViewProperty = DependencyProperty.RegisterAttached(
            "BringBitIntoView", typeof(bool), typeof(HexBitEdit), new UIPropertyMetadata(false, BringBitIntoViewChanged));

        /// <summary>
        /// Predicate over bits built from the filter text; it starts as accept-all and is replaced
        /// each time the filter text changes.
        /// </summary>
        internal Func<BitInfo, bool> FilterTest
        {
            get;
            private set;
        } = a => true;

        static HexBitEdit()
        {
            // A class handler sees wheel events for every instance, including ones raised inside
            // the popups, before instance handlers run.
            EventManager.RegisterClassHandler(typeof(HexBitEdit), Mouse.MouseWheelEvent, new MouseWheelEventHandler(OnWheelEvent));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HexBitEdit), new FrameworkPropertyMetadata(typeof(HexBitEdit)));
        }

        /// <summary>
        /// Builds the 64 BitInfo objects once; later width changes reuse them and only tell them to
        /// refresh.
        /// </summary>
        public HexBitEdit()
        {
            List<BitInfo> temp = new List<BitInfo>();
            for (int i = 0; i < 64; i++)
            {
                temp.Add(new BitInfo(this, i));
            }
            SetValue(AllBitsPropertyKey, new ReadOnlyCollection<BitInfo>(temp));
            // Both read-only collections begin as the same full list; UpdateNibbleBits narrows
            // NibbleBits to four bits once the template is applied.
            SetValue(NibbleBitsPropertyKey, new ReadOnlyCollection<BitInfo>(temp));

            // Marks the default selected bit before any SelectedBit change can run, so
            // OnSelectedBitChanged always finds one bit to clear.
            AllBits[SelectedBit].KeyboardFocused = true;

            IsVisibleChanged += This_IsVisibleChanged;
            IsEnabledChanged += This_IsEnabledChanged;
        }

        /// <summary>
        /// Wires the template parts together; the initial text, caret and nibble list are set up
        /// before the selection handler is attached, and the popup state is applied last so a
        /// CurrentPopup set earlier takes effect.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            m_textBox = (HexBitEditTextBox)Template.FindName("PART_TextBox", this);
            m_filterTextBox = (TextBox)Template.FindName("PART_FilterTextBox", this);
            m_fullEnumPopup = (HeaderedPopupContent)Template.FindName("PART_FullEnumPopup", this);
            m_nibblePopup = (HeaderedPopupContent)Template.FindName("PART_NibblePopup", this);
            m_dropDownButton = (Button)Template.FindName("PART_DropButton", this);

            // Both popups report open/close through the same handler, which turns the user's
            // action into a CurrentPopup value.
            m_fullEnumPopup.IsDropDownOpenChanged += Popup_IsDropDownOpenChanged;
            m_nibblePopup.IsDropDownOpenChanged += Popup_IsDropDownOpenChanged;
            m_fullEnumPopup.GotKeyboardFocus += Popup_GotFocus;
            m_nibblePopup.GotKeyboardFocus += Popup_GotFocus;

            //  We're going to take control of the CommandBindings on the private TextBox so we can handle them appropriately
            m_textBox.InitForBitEdit(this);

            // Bindings added to the inner text box take over its own paste, cut and copy handling,
            // so only hex text reaches Value and the text cannot be cut.
            CommandBinding cbPaste = new CommandBinding(ApplicationCommands.Paste, HandlePaste, PreviewPaste);
            m_textBox.CommandBindings.Add(cbPaste);

            CommandBinding cbCut = new CommandBinding(ApplicationCommands.Cut, HandleCut, PreviewCut);
            m_textBox.CommandBindings.Add(cbCut);

            CommandBinding cbCopy = new CommandBinding(ApplicationCommands.Copy, HandleCopy, PreviewCopy);
            m_textBox.CommandBindings.Add(cbCopy);

            m_dropDownButton.Click += DropDownButton_Click;

            // Value may have been set before the template existed, when UpdateTextForValue
            // returned early, so the text is filled in here.
            UpdateTextForValue(Value);
            // Selects the leftmost digit, the top nibble, matching the default SelectedBit; this
            // runs before SelectionChanged is hooked up, so it does not move SelectedBit.
            m_textBox.Select(0, 1);
            UpdateNibbleBits();

            m_textBox.SelectionChanged += TextBox_SelectionChanged;
            m_textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            m_textBox.PreviewMouseDown += TextBox_PreviewMouseDown;

            m_filterTextBox.PreviewKeyDown += FilterTextBox_PreviewKeyDown;
            m_filterTextBox.TextChanged += FilterTextBox_TextChanged;

            // Opens whichever popup CurrentPopup named before the parts were available.
            UpdatePopupIsOpen();
        }

        /// <summary>
        /// While a popup is open the wheel event is marked handled, so it stops routing to
        /// ancestors; with no popup open it passes through.
        /// </summary>
        private static void OnWheelEvent(object sender, MouseWheelEventArgs e)
        {
            HexBitEdit tc = (HexBitEdit)sender;
            if (tc.CurrentPopup == OpenPopup.None)
            {
                return;
            }
            e.Handled = true;
        }

        #region Normal Properties n' stuff
        #region IsReadOnly
        public bool IsReadOnly
        {
            [DebuggerStepThrough]
            get { return (bool)GetValue(IsReadOnlyProperty); }
            [DebuggerStepThrough]
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Each bit decides for itself whether it can be edited; this only asks all 64 to refresh.
        /// </summary>
        protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        {
            foreach (BitInfo b in AllBits)
            {
                b.UpdateEditable();
            }
        }
        #endregion

        #region ShowFilter
        public bool ShowFilter
        {
            [DebuggerStepThrough]
            get { return (bool)GetValue(ShowFilterProperty); }
            [DebuggerStepThrough]
            set { SetValue(ShowFilterProperty, value); }
        }

        private static void OnShowFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnShowFilterChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnShowFilterChanged(bool oldValue, bool newValue)
        {
        }
        #endregion

        #region BitCount
        public BitCount BitCount
        {
            [DebuggerStepThrough]
            get { return (BitCount)GetValue(BitCountProperty); }
            [DebuggerStepThrough]
            set { SetValue(BitCountProperty, value); }
        }

        private static object CoerceBitCount(DependencyObject d, object baseValue)
        {
            return ((HexBitEdit)d).CoerceBitCount((BitCount)baseValue);
        }

        private static void OnBitCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnBitCountChanged((BitCount)e.OldValue, (BitCount)e.NewValue);
        }

        /// <summary>
        /// A width change moves the selection to the top nibble, redraws the text at the new digit
        /// count and makes every bit refresh its mask state.
        /// </summary>
        protected virtual void OnBitCountChanged(BitCount oldValue, BitCount newValue)
        {
            // Width minus 4 is the lowest bit of the most significant nibble, e.g. 12 for a 16-bit
            // width, which maps to the first character of the text.
            SelectedBit = (byte)((int)newValue - 4);
            UpdateTextForValue(Value);
            foreach (BitInfo b in AllBits)
            {
                b.UpdateMask();
            }
        }

        /// <summary>
        /// Undefined enum values fall back to Byte, so the width used in arithmetic elsewhere is
        /// always a defined member.
        /// </summary>
        protected virtual BitCount CoerceBitCount(BitCount value)
        {
            if (Enum.IsDefined(typeof(BitCount), value))
            {
                return value;
            }
            return BitCount.Byte;
        }
        #endregion

        #region Value
        public ulong Value
        {
            [DebuggerStepThrough]
            get { return (ulong)GetValue(ValueProperty); }
            [DebuggerStepThrough]
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnValueChanged((ulong)e.OldValue, (ulong)e.NewValue);
        }

        protected virtual void OnValueChanged(ulong oldValue, ulong newValue)
        {
            UpdateTextForValue(newValue);
            foreach (BitInfo b in AllBits)
            {
                b.UpdateValue();
            }
        }

        /// <summary>
        /// Rebuilds the hex text for the current width while keeping the caret on the same
        /// character position.
        /// </summary>
        private void UpdateTextForValue(ulong newValue)
        {
            if (m_textBox.IsNull())
            {
                //  Value changed before template was applied
                return;
            }
            // Only the displayed digits are cut to the width; Value itself keeps any higher bits.
            switch (BitCount)
            {
            case BitCount.Byte:
                newValue &= 0xFF;
                break;
            case BitCount.UInt16:
                newValue &= 0xFFFF;
                break;
            case BitCount.UInt32:
                newValue &= 0xFFFFFFFF;
                break;
            case BitCount.UInt64:
                newValue &= ulong.MaxValue;
                break;
            }
            // Left-pads with zeros to one digit per nibble, so the text is always width/4
            // characters, e.g. four digits at 16 bits; this fixed length is what the caret-to-bit
            // math relies on.
            string text = Math2.ToHexString(newValue).PadLeft((int)BitCount / 4, '0');
            if (BitCount == BitCount.UInt64)
            {
                // At 64 bits a space goes after the eighth digit, giving 17 characters with index
                // 8 as a separator that the selection code steps over.
                text = text.Insert(8, " ");
            }
            // Assigning Text resets the selection, so the old caret position is saved and
            // restored.
            int selStart = m_textBox.SelectionStart;
            // Tells TextBox_SelectionChanged to ignore the selection changes caused by replacing
            // the text.
            m_editingSelStart = 1;
            try
            {
                m_textBox.Text = text;
                m_textBox.Select(selStart, 1);
            }
            finally
            {
                m_editingSelStart = 0;
            }
        }
        #endregion

        #region Mask
        public ulong Mask
        {
            [DebuggerStepThrough]
            get { return (ulong)GetValue(MaskProperty); }
            [DebuggerStepThrough]
            set { SetValue(MaskProperty, value); }
        }

        private static void OnMaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnMaskChanged((ulong)e.OldValue, (ulong)e.NewValue);
        }

        /// <summary>
        /// Each bit refreshes whether it is masked out; navigation in the full popup and
        /// SelectFirstBitInNibble then skip masked-out bits.
        /// </summary>
        protected virtual void OnMaskChanged(ulong oldValue, ulong newValue)
        {
            foreach (BitInfo b in AllBits)
            {
                b.UpdateMask();
            }
        }
        #endregion

        #region BitNames
        public IDictionary<byte, string> BitNames
        {
            [DebuggerStepThrough]
            get { return (IDictionary<byte, string>)GetValue(BitNamesProperty); }
            [DebuggerStepThrough]
            set { SetValue(BitNamesProperty, value); }
        }

        private static void OnBitNamesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnBitNamesChanged((IDictionary<byte, string>)e.OldValue, (IDictionary<byte, string>)e.NewValue);
        }

        protected virtual void OnBitNamesChanged(IDictionary<byte, string> oldValue, IDictionary<byte, string> newValue)
        {
            foreach (BitInfo b in AllBits)
            {
                b.UpdateName();
            }
        }

        /// <summary>
        /// Returns the bare name and a display form of "index - name"; with no BitNames entry the
        /// bare name comes from the BitX resource format applied to the index.
        /// </summary>
        internal void GetBitName(byte bitIndex, out string displayName, out string nameOnly)
        {
            IDictionary<byte, string> names = BitNames;
            if (names.IsNull() || !names.TryGetValue(bitIndex, out nameOnly))
            {
                nameOnly = String.Format(CultureInfo.CurrentCulture, Properties.Resources.BitX, bitIndex);
            }
            // E.g. bit 3 named "Ready" gives displayName "3 - Ready".
            displayName = String.Format(CultureInfo.CurrentCulture, "{0} - {1}", bitIndex, nameOnly);
        }
        #endregion

        #region BitToolTips
        public IDictionary<byte, string> BitToolTips
        {
            [DebuggerStepThrough]
            get { return (IDictionary<byte, string>)GetValue(BitToolTipsProperty); }
            [DebuggerStepThrough]
            set { SetValue(BitToolTipsProperty, value); }
        }

        private static void OnBitToolTipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnBitToolTipsChanged((IDictionary<byte, string>)e.OldValue, (IDictionary<byte, string>)e.NewValue);
        }

        protected virtual void OnBitToolTipsChanged(IDictionary<byte, string> oldValue, IDictionary<byte, string> newValue)
        {
            foreach (BitInfo b in AllBits)
            {
                b.UpdateToolTip();
            }
        }

        /// <summary>
        /// Returns null when there is no dictionary or it has no entry for the index.
        /// </summary>
        public string GetBitToolTip(byte bitIndex)
        {
            string ret;
            IDictionary<byte, string> toolTips = BitToolTips;
            if (toolTips.IsNull() || !toolTips.TryGetValue(bitIndex, out ret))
            {
                return null;
            }
            return ret;
        }
        #endregion

        #region PopupText (read only)

        public string PopupText
        {
            [DebuggerStepThrough]
            get { return (string)GetValue(PopupTextProperty); }
        }

        private static void OnPopupTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnPopupTextChanged((string)e.OldValue, (string)e.NewValue);
        }

        protected virtual void OnPopupTextChanged(string oldValue, string newValue)
        {
        }

        #endregion


        #region AllBits (read only)

        public ReadOnlyCollection<BitInfo> AllBits
        {
            [DebuggerStepThrough]
            get { return (ReadOnlyCollection<BitInfo>)GetValue(AllBitsProperty); }
        }

        private static void OnAllBitsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnAllBitsChanged((ReadOnlyCollection<BitInfo>)e.OldValue, (ReadOnlyCollection<BitInfo>)e.NewValue);
        }

        protected virtual void OnAllBitsChanged(ReadOnlyCollection<BitInfo> oldValue, ReadOnlyCollection<BitInfo> newValue)
        {
        }

        /// <summary>
        /// Rounds SelectedBit down to its nibble and publishes those four bits plus a header text,
        /// e.g. SelectedBit 13 gives bits 12 to 15.
        /// </summary>
        private void UpdateNibbleBits()
        {
            List<BitInfo> newItems = new List<BitInfo>();
            // SelectedBit % 4 is the offset within the nibble, so subtracting it gives the
            // nibble's lowest bit.
            int startBit = SelectedBit - SelectedBit % 4;
            SetValue(PopupTextPropertyKey, String.Format(CultureInfo.CurrentCulture, Properties.Resources.Bits_XY, startBit, startBit + 3));
            for (int i = startBit; i < startBit + 4; i++)
            {
                newItems.Add(AllBits[i]);
            }
            // When the selection moves within the same nibble the four items match and the
            // collection is left alone, so bindings on NibbleBits are not refreshed needlessly.
            if (newItems.SequenceEqual(NibbleBits))
            {
                return;
            }
            SetValue(NibbleBitsPropertyKey, new ReadOnlyCollection<BitInfo>(new ReadOnlyCollection<BitInfo>(newItems)));
        }

        #endregion


        #region NibbleBits (read only)
        public ReadOnlyCollection<BitInfo> NibbleBits
        {
            [DebuggerStepThrough]
            get { return (ReadOnlyCollection<BitInfo>)GetValue(NibbleBitsProperty); }
        }

        private static void OnNibbleBitsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnNibbleBitsChanged((ReadOnlyCollection<BitInfo>)e.OldValue, (ReadOnlyCollection<BitInfo>)e.NewValue);
        }

        protected virtual void OnNibbleBitsChanged(ReadOnlyCollection<BitInfo> oldValue, ReadOnlyCollection<BitInfo> newValue)
        {
        }

        #endregion



        #region CurrentPopup

        public OpenPopup CurrentPopup
        {
            [DebuggerStepThrough]
            get { return (OpenPopup)GetValue(CurrentPopupProperty); }
            [DebuggerStepThrough]
            set { SetValue(CurrentPopupProperty, value); }
        }

        private static void OnCurrentPopupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnCurrentPopupChanged((OpenPopup)e.OldValue, (OpenPopup)e.NewValue);
        }

        private static object CoerceCurrentPopup(DependencyObject d, object baseValue)
        {
            return ((HexBitEdit)d).CoerceCurrentPopup((OpenPopup)baseValue);
        }

        protected virtual void OnCurrentPopupChanged(OpenPopup oldValue, OpenPopup newValue)
        {
            UpdatePopupIsOpen();
        }

        /// <summary>
        /// Values outside the enum are coerced to None, so the switch in UpdatePopupIsOpen only
        /// ever sees a defined member.
        /// </summary>
        private object CoerceCurrentPopup(OpenPopup bitCount)
        {
            if (!Enum.IsDefined(typeof(OpenPopup), bitCount))
            {
                return OpenPopup.None;
            }
            return bitCount;
        }

        /// <summary>
        /// Pushes CurrentPopup onto the two popups' open flags; it does nothing before the template
        /// is applied or while a sync from the popups is already running.
        /// </summary>
        private void UpdatePopupIsOpen()
        {
            if (m_fullEnumPopup.IsNull())
            {
                return;
            }
            // Exchange sets the flag and returns its old value in one step; seeing 1 means this
            // call was triggered by the popup handler writing CurrentPopup, so it returns to avoid
            // a loop.
            if (Interlocked.Exchange(ref m_editingPopupIsOpen, 1) == 1)
            {
                return;
            }
            try
            {
                // A hidden or disabled control shows no popup whatever CurrentPopup says.
                if (!IsVisible || !IsEnabled)
                {
                    m_fullEnumPopup.IsDropDownOpen = false;
                    m_nibblePopup.IsDropDownOpen = false;
                    return;
                }
                switch (CurrentPopup)
                {
                case OpenPopup.None:
                    m_fullEnumPopup.IsDropDownOpen = false;
                    m_nibblePopup.IsDropDownOpen = false;
                    break;
                case OpenPopup.Nibble:
                    m_fullEnumPopup.IsDropDownOpen = false;
                    m_nibblePopup.IsDropDownOpen = true;
                    break;
                case OpenPopup.AllEditable:
                    m_fullEnumPopup.IsDropDownOpen = true;
                    m_nibblePopup.IsDropDownOpen = false;
                    // Opening the full list clears the filter, so it always opens showing every
                    // bit.
                    m_filterTextBox.Text = String.Empty;
                    // Focus moves into the popup only when the control already had it, so a
                    // CurrentPopup set from outside does not take focus away from elsewhere.
                    if (IsKeyboardFocusWithin)
                    {
                        ((FrameworkElement)m_fullEnumPopup.Content).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    break;
                default:
                    break;
                }
            }
            finally
            {
                Interlocked.Exchange(ref m_editingPopupIsOpen, 0);
            }
        }

        private void This_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnVisibleEnabledChanged();
        }

        private void This_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnVisibleEnabledChanged();
        }

        /// <summary>
        /// On losing visibility or enablement CurrentPopup is reset to None instead of only closing
        /// the popups, so they do not reopen once the control is shown again.
        /// </summary>
        private void OnVisibleEnabledChanged()
        {
            if (IsVisible && IsEnabled)
            {
                UpdatePopupIsOpen();
            }
            else
            {
                CurrentPopup = OpenPopup.None;
            }
        }

        /// <summary>
        /// A click that arrives while popup state is being synced is ignored.
        /// </summary>
        private void DropDownButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_editingPopupIsOpen == 1)
            {
                return;
            }

            CurrentPopup = OpenPopup.AllEditable;
            ((FrameworkElement)m_fullEnumPopup.Content).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        #endregion



        #region SelectedBit

        public byte SelectedBit
        {
            [DebuggerStepThrough]
            get { return (byte)GetValue(SelectedBitProperty); }
            [DebuggerStepThrough]
            set { SetValue(SelectedBitProperty, value); }
        }

        private static object CoerceSelectedBit(DependencyObject d, object baseValue)
        {
            return ((HexBitEdit)d).CoerceSelectedBit((byte)baseValue);
        }

        /// <summary>
        /// Clamps to the top bit of the current width, e.g. 200 becomes 15 at 16 bits.
        /// </summary>
        protected virtual byte CoerceSelectedBit(byte value)
        {
            value = Math.Min(value, (byte)((int)BitCount - 1));
            return value;
        }

        private static void OnSelectedBitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HexBitEdit)d).OnSelectedBitChanged((byte)e.OldValue, (byte)e.NewValue);
        }

        /// <summary>
        /// Moves the keyboard-focus mark from the old bit to the new one and puts the caret on the
        /// hex digit that holds the new bit.
        /// </summary>
        protected virtual void OnSelectedBitChanged(byte oldValue, byte newValue)
        {
            UpdateNibbleBits();
            AllBits[oldValue].KeyboardFocused = false;
            AllBits[newValue].KeyboardFocused = true;
            //  The text box could be null if this is called before applying template
            if (m_textBox.IsNull())
            {
                return;
            }
            // Digits run from the most significant nibble, so the character index is (width - bit
            // - 1) / 4: at 16 bits, bit 15 gives 0 and bit 0 gives 3.
            int selStart = ((int)BitCount - (SelectedBit + 1)) / 4;
            // At 64 bits characters 8 and up sit after the separator space, e.g. bit 0 gives 63/4
            // = 15, shifted to 16.
            if (selStart >= 8)
            {
                selStart++;
            }
            m_editingSelStart = 1;
            try
            {
                if (m_textBox.SelectionStart != selStart)
                {
                    m_textBox.Select(selStart, 1);
                }
            }
            finally
            {
                m_editingSelStart = 0;
            }
        }

        /// <summary>
        /// In the full popup the selection skips masked-out bits moving up; if none is free above,
        /// it searches down from the top bit instead, ending at 0 if every bit is masked out.
        /// </summary>
        private void IncrementSelectedBit()
        {
            if (CurrentPopup == OpenPopup.AllEditable)
            {
                int newBit = SelectedBit + 1;
                IList<BitInfo> bits = AllBits;
                for (; newBit < (byte)BitCount; newBit++)
                {
                    if (!bits[newBit].MaskedOut)
                    {
                        break;
                    }
                }
                // E.g. at 8 bits with SelectedBit 5 and bits 6 and 7 masked out, the upward search
                // ends at 8, so the downward search from 7 lands on 5.
                if (newBit == (byte)BitCount)
                {
                    newBit--; //  Because we can't select any of the remaining bits (they're masked out).
                    for (; newBit >= 0; newBit--)
                    {
                        if (!bits[newBit].MaskedOut)
                        {
                            break;
                        }
                    }
                    // The downward search ends at -1 when no bit is free, so this clamps it to bit
                    // 0.
                    newBit = Math.Max(newBit, 0);
                }
                SelectedBit = (byte)newBit;
            }
            else
            {
                // Outside the full popup the next bit is taken whether masked or not, stopping at
                // the top bit.
                SelectedBit = (byte)Math.Min(SelectedBit + 1, (byte)BitCount - 1);
            }
        }

        /// <summary>
        /// Mirrors IncrementSelectedBit: moves down past masked-out bits, and if none is free
        /// below, searches upward from bit 0, clamped to the top bit.
        /// </summary>
        private void DecrementSelectedBit()
        {
            if (CurrentPopup == OpenPopup.AllEditable)
            {
                int newBit = SelectedBit - 1;
                IList<BitInfo> bits = AllBits;
                for (; newBit >= 0; newBit--)
                {
                    if (!bits[newBit].MaskedOut)
                    {
                        break;
                    }
                }
                // The search ended at -1 with no free bit below, so it restarts from bit 0 upward.
                if (newBit < 0)
                {
                    newBit++; //  Because we can't select any of the remaining bits (they're masked out).
                    for (; newBit < (byte)BitCount; newBit++)
                    {
                        if (!bits[newBit].MaskedOut)
                        {
                            break;
                        }
                    }
                    newBit = Math.Min(newBit, (byte)BitCount - 1);
                }
                SelectedBit = (byte)newBit;
            }
            else
            {
                SelectedBit = (byte)Math.Max(SelectedBit - 1, 0);
            }
        }

        /// <summary>
        /// Selects the nibble that contains desiredBit; in the full popup the lowest unmasked bit
        /// of that nibble is chosen, otherwise the nibble's lowest bit.
        /// </summary>
        private void SelectFirstBitInNibble(byte desiredBit)
        {
            if (CurrentPopup == OpenPopup.AllEditable)
            {
                byte startBit = (byte)(desiredBit - desiredBit % 4);
                IList<BitInfo> bits = AllBits;
                for (int i = startBit; i < startBit + 4; i++)
                {
                    // E.g. nibble 4 to 7 with bits 4 and 5 masked out selects bit 6.
                    if (!bits[i].MaskedOut)
                    {
                        SelectedBit = (byte)i;
                        return;
                    }
                }
                //  All masked out - jump to start of nibble
                SelectedBit = startBit;
            }
            else
            {
                SelectedBit = (byte)(desiredBit - desiredBit % 4);
            }
        }

        #endregion
        #endregion

        #region Handling Copy/Paste commands

        /// <summary>
        /// PreviewPaste has already checked the text, and InputText checks IsReadOnly again before
        /// writing.
        /// </summary>
        private void HandlePaste(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            InputText(Clipboard.GetText());
        }

        /// <summary>
        /// Allows a paste only of hex text, ignoring whitespace, that either fills the whole width
        /// or fits below the selected bit.
        /// </summary>
        private void PreviewPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.ContinueRouting = false;
            if (!Clipboard.ContainsText() ||
                !IsEnabled ||
                IsReadOnly)
            {
                e.CanExecute = false;
                return;
            }
            string clipText = Clipboard.GetText();
            // Whitespace is dropped, so "12 34" counts as four digits, as
            // InputText_NoReadOnlyCheck also does.
            clipText = new String(clipText.ToCharArray().Where(c => !Char.IsWhiteSpace(c)).ToArray());
            if (clipText.Length == 0)
            {
                e.CanExecute = false;
                return;
            }
            // Any character outside the hex digits, compared ignoring case, disables paste.
            if (clipText.IndexNotOfAny(s_ValidChars, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                e.CanExecute = false;
                return;
            }
            // Each digit covers four bits; text whose digit count matches the width replaces the
            // whole value, e.g. "00FF" at 16 bits.
            int totalBits = clipText.Length * 4;
            if (totalBits == (int)BitCount)
            {
                e.CanExecute = true;
                return;
            }
            // Partial text has to fit within SelectedBit + 4 bits, e.g. with SelectedBit 7 "AB" (8
            // bits) passes and "ABC" (12) does not.
            int endBit = SelectedBit + 4;
            if (totalBits > endBit)
            {
                //  Would cross a nibble boundary - reject
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }


        /// <summary>
        /// Cut is always disabled, so the text can only change through the hex input path.
        /// </summary>
        private void PreviewCut(object sender, CanExecuteRoutedEventArgs e)
        {
            e.ContinueRouting = false;
            e.CanExecute = false;
            e.Handled = true;
        }

        private void HandleCut(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Copy is always allowed and places the displayed text on the clipboard, including the
        /// separator space at 64 bits.
        /// </summary>
        private void PreviewCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            e.ContinueRouting = false;
            e.CanExecute = true;
            e.Handled = true;
        }

        private void HandleCopy(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            if (m_textBox.IsNull())
            {
                return;
            }
            Clipboard.SetText(m_textBox.Text);
        }

        #endregion
        #region Input Handling

        /// <summary>
        /// Entry point for typed digits and pasted text; read-only mode drops the input silently.
        /// </summary>
        internal void InputText(string text)
        {
            if (IsReadOnly)
            {
                return;
            }
            InputText_NoReadOnlyCheck(text);
        }

        /// <summary>
        /// Writes hex digits into Value one nibble at a time, starting at the selected nibble and
        /// moving toward bit 0, then selects the nibble after the last one written.
        /// </summary>
        private void InputText_NoReadOnlyCheck(string text)
        {
            // Whitespace is removed first so the digit count matches what PreviewPaste accepted.
            text = new String(text.ToCharArray().Where(c => !Char.IsWhiteSpace(c)).ToArray());
            int bit = SelectedBit - SelectedBit % 4;
            ulong newValue = Value;
            // Text as long as the width starts at the top nibble whatever is selected, e.g. four
            // digits at 16 bits start at bit 12.
            if (text.Length * 4 == (int)BitCount)
            {
                bit = (int)BitCount - 4;
            }
            // bitMask marks the nibble being written and shifts down four bits with each digit.
            ulong bitMask = 0xFUL << bit;

            for (int i = 0; i < text.Length; i++)
            {
                byte nibble;
                // Parses one character as a hex digit; lowercase digits pass because
                // NumberStyles.HexNumber accepts either case.
                if (!byte.TryParse(text[i].ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nibble))
                {
                    //  Abort on a character that is not a hex digit
                    bit += 4;
                    break;
                }
                ulong newBits = (ulong)nibble << bit;
                // Keeps only the new bits that Mask allows to change.
                newBits &= Mask;

                // Bits cleared in Mask take their current value, so protected bits survive the
                // write.
                newBits |= ~Mask & newValue;

                // Limits the merged result to the nibble being written, so nothing outside it is
                // touched.
                newBits &= bitMask;

                newValue &= ~bitMask;

                newValue |= newBits;

                bitMask >>= 4;

                bit -= 4;
                // The loop stops after bit 0's nibble even if text remains, e.g. "123" typed at
                // nibble 4 writes nibbles 4 and 0 and drops the 3.
                if (bit < 0)
                {
                    break;
                }
            }
            Value = newValue;
            // Selection moves to the nibble after the last one written, e.g. one digit at bit 8
            // leaves bit at 4; after the last nibble bit is -4 and Max keeps it at 0.
            SelectFirstBitInNibble((byte)Math.Max(bit, 0));

            // Typing opens the nibble popup if none is open, but leaves an open full popup as it
            // is.
            if (CurrentPopup == OpenPopup.None)
            {
                CurrentPopup = OpenPopup.Nibble;
            }
        }

        /// <summary>
        /// Turns key presses in the text box into navigation, popup commands and hex input; every
        /// key that gets past the early returns is marked handled, so the text box never inserts
        /// characters itself.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            #region Determine whether we're going to handle this keypress

            if (e.Key == Key.LeftShift
                || e.Key == Key.RightShift
                || e.Key == Key.LeftAlt
                || e.Key == Key.RightAlt
                || e.Key == Key.LeftCtrl
                || e.Key == Key.RightCtrl)
            {
                //  We pass on modifiers to be handled by someone else - we'll handle them when they're accompanied by another key
                return;
            }
            // Tab and Return are left unhandled so they route on as usual.
            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                return;
            }
            // Alt+Down arrives as a system key and opens the full bit list with focus inside it.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.Down)
            {
                CurrentPopup = OpenPopup.AllEditable;
                ((FrameworkElement)m_fullEnumPopup.Content).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
                return;
            }
            // Other shortcuts such as Ctrl+C or Ctrl+V are left to the command bindings and the
            // rest of the tree.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)
                || Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)
                || Keyboard.Modifiers.HasFlag(ModifierKeys.Windows))
            {
                return;
            }
            // Right is left to the text box's own caret movement; TextBox_SelectionChanged then
            // steps over the separator and reselects one character.
            if (e.Key == Key.Right)
            {
                return;
            }
            // F4 with no modifiers, or a system-key arrow, opens the nibble popup.
            if ((e.Key == Key.F4 && Keyboard.Modifiers == ModifierKeys.None)
                || e.SystemKey == Key.Up
                || e.SystemKey == Key.Down)
            {
                e.Handled = true;
                CurrentPopup = OpenPopup.Nibble;
                return;
            }
            // Escape closes an open popup; with no popup open it stays unhandled and routes on.
            if (e.Key == Key.Escape)
            {
                if (CurrentPopup != OpenPopup.None)
                {
                    e.Handled = true;
                    CurrentPopup = OpenPopup.None;
                }
                return;
            }
            #endregion

            // Everything from here on is handled, including characters that are not hex digits,
            // which are dropped.
            e.Handled = true;
            // Space opens the nibble popup first; once a popup is open it flips the selected bit.
            if (e.Key == Key.Space)
            {
                if (CurrentPopup == OpenPopup.None)
                {
                    CurrentPopup = OpenPopup.Nibble;
                }
                else
                {
                    BitInfo bit = AllBits[SelectedBit];
                    bit.Value = !bit.Value;
                }
            }
            else if (e.Key == Key.Left)
            {
                if (m_textBox.SelectionStart > 0)
                {
                    if (Keyboard.Modifiers == ModifierKeys.None)
                    {
                        // Moving left from index 9 to 8 would land on the separator, which
                        // TextBox_SelectionChanged moves forward to 9 again, so the caret skips
                        // two places.
                        if (m_textBox.SelectionStart == 9)
                        {
                            m_textBox.SelectionStart -= 2;
                        }
                        else
                        {
                            m_textBox.SelectionStart--;
                        }
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Control && m_textBox.SelectionStart == 9)
                    {
                        m_textBox.SelectionStart = 0;
                    }
                }
            }
            else if (e.Key == Key.Down)
            {
                // The first Down only opens the nibble popup; later Downs raise the selected bit
                // index.
                if (CurrentPopup == OpenPopup.None)
                {
                    CurrentPopup = OpenPopup.Nibble;
                    return;
                }
                IncrementSelectedBit();
            }
            else if (e.Key == Key.Up)
            {
                if (CurrentPopup == OpenPopup.None)
                {
                    CurrentPopup = OpenPopup.Nibble;
                    return;
                }
                DecrementSelectedBit();
            }
            // Arrow and other non-character keys map to null and end here.
            string text = GetCharForKey(e.Key);
            if (text.IsNull())
            {
                return;
            }
            // Letters past F and symbols fail this check, so only hex digits reach InputText.
            if (text.IndexNotOfAny(s_ValidChars, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return;
            }
            InputText(text);
        }

        #endregion

        #region Popup handling

        /// <summary>
        /// Maps a caret moved by the user back onto SelectedBit, keeping a one-character selection
        /// that never rests on the 64-bit separator or past the end.
        /// </summary>
        private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Exchange both tests and sets the flag, so selection changes made inside this
            // handler, or while code sets the caret, do not re-enter.
            if (Interlocked.Exchange(ref m_editingSelStart, 1) == 1)
            {
                return;
            }
            try
            {
                int selStart = m_textBox.SelectionStart;
                // Index 8 is the separator at 64 bits, so the caret moves on to the first digit
                // after it.
                if (selStart == 8)
                {
                    selStart++;
                }
                // A caret at the end of the text is pulled back onto the last digit, e.g. index 4
                // in four digits becomes 3.
                if (selStart >= m_textBox.Text.Length)
                {
                    selStart = m_textBox.Text.Length - 1;
                }
                if (m_textBox.SelectionStart != selStart)
                {
                    m_textBox.Select(selStart, 1);
                }
                if (m_textBox.SelectionLength != 1)
                {
                    m_textBox.SelectionLength = 1;
                }
                // Drops the separator from the count and converts the index to one-based, so
                // position n covers bits width-4n up to width-4n+3.
                if (selStart >= 8)
                {
                    selStart--;
                }
                selStart++;
                // E.g. at 64 bits index 0 gives 64 - 4 = 60, and index 16 becomes 15 then 16,
                // giving bit 0.
                SelectFirstBitInNibble((byte)((int)BitCount - selStart * 4));

                // Moving the caret while focused opens the nibble popup if nothing was open.
                if (IsKeyboardFocusWithin && CurrentPopup == OpenPopup.None)
                {
                    CurrentPopup = OpenPopup.Nibble;
                }
            }
            finally
            {
                Interlocked.Exchange(ref m_editingSelStart, 0);
            }
        }

        /// <summary>
        /// The first click with no popup open opens the full bit list and is swallowed, so it does
        /// not also move the caret; later clicks reach the text box.
        /// </summary>
        private void TextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (CurrentPopup == OpenPopup.None)
            {
                CurrentPopup = OpenPopup.AllEditable;
                ((FrameworkElement)m_fullEnumPopup.Content).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
            }
        }
        #endregion

        #region BringBitIntoView

        public static bool GetBringBitIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(BringBitIntoViewProperty);
        }

        public static void SetBringBitIntoView(DependencyObject obj, bool value)
        {
            obj.SetValue(BringBitIntoViewProperty, value);
        }

        /// <summary>
        /// Only Rectangles react; setting true brings one into view now if visible and again each
        /// time it becomes visible.
        /// </summary>
        private static void BringBitIntoViewChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Rectangle r = sender as Rectangle;
            if (r == null)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                if (r.IsVisible)
                {
                    r.BringIntoView();
                }
                // The handler is attached every time the value turns true and is not detached when
                // it turns false.
                r.IsVisibleChanged += (s, e2) =>
                {
                    if (((FrameworkElement)s).IsVisible)
                    {
                        ((FrameworkElement)s).BringIntoView();
                    }
                };
            }
        }

        #endregion

        /// <summary>
        /// Focus given to the control is passed on to the inner text box, where all keyboard input
        /// is handled.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (e.Handled)
            {
                return;
            }
            m_textBox?.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// When a popup element itself takes focus instead of something inside it, focus goes back
        /// to the text box.
        /// </summary>
        private void Popup_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Keyboard.FocusedElement == m_fullEnumPopup || Keyboard.FocusedElement == m_nibblePopup)
            {
                m_textBox.Focus();
            }
        }

        /// <summary>
        /// Turns the user opening or closing a popup into CurrentPopup, keeping at most one popup
        /// open, with the same reentrancy flag as UpdatePopupIsOpen.
        /// </summary>
        private void Popup_IsDropDownOpenChanged(object sender, RoutedEventArgs e)
        {
            if (m_fullEnumPopup.IsNull())
            {
                return;
            }

            // Returns when UpdatePopupIsOpen is the one changing the open flags, so its own writes
            // do not come back as user actions.
            if (Interlocked.Exchange(ref m_editingPopupIsOpen, 1) == 1)
            {
                return;
            }

            try
            {
                if (!m_fullEnumPopup.IsDropDownOpen && !m_nibblePopup.IsDropDownOpen)
                {
                    CurrentPopup = OpenPopup.None;
                }
                else
                {
                    // If both flags read open, the full list wins and the nibble popup is closed.
                    if (m_fullEnumPopup.IsDropDownOpen)
                    {
                        m_nibblePopup.IsDropDownOpen = false;
                        CurrentPopup = OpenPopup.AllEditable;
                    }
                    else
                    {
                        m_fullEnumPopup.IsDropDownOpen = false;
                        CurrentPopup = OpenPopup.Nibble;
                    }
                }
            }
            finally
            {
                Interlocked.Exchange(ref m_editingPopupIsOpen, 0);
            }
        }

        #region Filtering

        /// <summary>
        /// Escape in a non-empty filter clears it and is consumed; on an empty filter Escape routes
        /// on.
        /// </summary>
        private void FilterTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }
            if (e.Key == Key.Escape && Keyboard.Modifiers == ModifierKeys.None
                && m_filterTextBox.Text.HasContent())
            {
                m_filterTextBox.Text = String.Empty;
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Rebuilds FilterTest from the filter text, with empty text accepting every bit, then has
        /// each bit refresh its mask state.
        /// </summary>
        private void FilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_filterTextBox.Text.IsNullOrEmpty())
            {
                FilterTest = a => true;
            }
            else
            {
                TextSearcher searcher = new TextSearcher(m_filterTextBox.Text, null);
                // The searcher is built from the filter text and applies TestBitToFilter to each
                // bit.
                FilterTest = searcher.GetFilter<BitInfo>(TestBitToFilter);
            }
            // Every bit refreshes, since changing the filter can change any bit's state.
            foreach (BitInfo b in AllBits)
            {
                b.UpdateMask();
            }
        }

        /// <summary>
        /// Returns 0 when the bit's name contains the search text ignoring case; for numeric text,
        /// how the bit's index compares to that number; otherwise null.
        /// </summary>
        private int? TestBitToFilter(BitInfo info, Search.FilterItem filter, String searchString)
        {
            if (info.NameWithoutBit.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return 0;
            }
            int index;
            // Numeric text that was not found in the name compares by index, e.g. "5" gives 0 for
            // bit 5, negative below it and positive above.
            if (Math2.TryParseInteger(searchString, out index))
            {
                return info.Index.CompareTo(index);
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Turns a key plus the Shift state into the character a US keyboard layout would type, or
        /// null for keys without one; the caller then keeps only hex digits.
        /// </summary>
        private string GetCharForKey(Key key)
        {
            bool shiftDown = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
            switch (key)
            {
            case Key.A:
            case Key.B:
            case Key.C:
            case Key.D:
            case Key.E:
            case Key.F:
            case Key.G:
            case Key.H:
            case Key.I:
            case Key.J:
            case Key.K:
            case Key.L:
            case Key.M:
            case Key.N:
            case Key.O:
            case Key.P:
            case Key.Q:
            case Key.R:
            case Key.S:
            case Key.T:
            case Key.U:
            case Key.V:
            case Key.W:
            case Key.X:
            case Key.Y:
            case Key.Z:
                // Shift picks the uppercase letter; the caller's check ignores case, so both forms
                // count as hex.
                if (shiftDown)
                {
                    return ((char)((int)key - (int)Key.A + 'A')).ToString();
                }
                else
                {
                    return ((char)((int)key - (int)Key.A + 'a')).ToString();
                }
            case Key.D0:
            case Key.D1:
            case Key.D2:
            case Key.D3:
            case Key.D4:
            case Key.D5:
            case Key.D6:
            case Key.D7:
            case Key.D8:
            case Key.D9:
                // Shifted digit keys give their symbols, which the caller then rejects as not hex.
                if (shiftDown)
                {
                    switch (key)
                    {
                    case Key.D0:
                        return ")";
                    case Key.D1:
                        return "!";
                    case Key.D2:
                        return "@";
                    case Key.D3:
                        return "#";
                    case Key.D4:
                        return "$";
                    case Key.D5:
                        return "%";
                    case Key.D6:
                        return "^";
                    case Key.D7:
                        return "&";
                    case Key.D8:
                        return "*";
                    case Key.D9:
                        return "(";
                    }
                }
                return ((char)((int)key - (int)Key.D0 + '0')).ToString();
            case Key.NumPad0:
            case Key.NumPad1:
            case Key.NumPad2:
            case Key.NumPad3:
            case Key.NumPad4:
            case Key.NumPad5:
            case Key.NumPad6:
            case Key.NumPad7:
            case Key.NumPad8:
            case Key.NumPad9:
                // Number pad digits count only while NumLock is on; otherwise the keys act as
                // navigation and yield nothing.
                if (Keyboard.IsKeyToggled(Key.NumLock))
                {
                    return ((char)((int)key - (int)Key.NumPad0 + '0')).ToString();
                }
                return null;
            // The decimal key gives the current culture's decimal separator only while NumLock is
            // on.
            case Key.Decimal:
                if (Keyboard.GetKeyStates(Key.NumLock) == KeyStates.Toggled)
                {
                    return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                }
                return null;
            case Key.Add:
                return "+";
            case Key.Subtract:
                return "-";
            case Key.Multiply:
                return "*";
            case Key.Divide:
                return "/";
            case Key.Return:
                return Environment.NewLine;
            case Key.OemPeriod:
                return shiftDown ? ">" : ".";
            case Key.OemComma:
                return shiftDown ? "<" : ",";
            case Key.Oem1:
                return shiftDown ? ":" : ";";
            case Key.Oem7:
                return shiftDown ? "\"" : "'";
            case Key.Oem2:
                return shiftDown ? "?" : "/";
            case Key.Oem4:
                return shiftDown ? "{" : "[";
            case Key.Oem6:
                return shiftDown ? "}" : "]";
            case Key.Oem5:
                return shiftDown ? "|" : "\\";
            case Key.Oem3:
                return shiftDown ? "~" : "`";
            case Key.OemMinus:
                return shiftDown ? "_" : "-";
            case Key.OemPlus:
                return shiftDown ? "+" : "=";
            case Key.Tab:
                return "\t";
            case Key.Space:
                return " ";
            }
            return null;
        }
    }
}
