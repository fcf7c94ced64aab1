/*
 * A WPF control that edits an IPv4 address in four segment text boxes taken from its template. It
 * keeps three views of the value in step: the nullable Address, the dotted Text string, and the
 * boxes' own text. An edit in a box flows from the box text to Text and then to Address. Setting
 * Address flows to Text and then to the boxes, and setting Text flows to Address and then to the
 * boxes. Each path runs under the shared m_updatingText flag, so the property writes it makes do
 * not start the reverse path. Paste and copy go through command bindings on each box, and focus
 * that lands on the control is moved into the first box.
 */
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
    public class IPv4EditControl : Control
    {
        #region Constructors and Static Initializers

        /// <summary>
        /// Cancels only the drag-and-drop form of copying, so segment text cannot be dragged out of
        /// the control; keyboard copy is handled by the command bindings added in OnApplyTemplate.
        /// </summary>
        public IPv4EditControl()
        {
            DataObject.AddCopyingHandler(this, (o, e) =>
            {
                if (e.IsDragDrop)
                {
                    e.CancelCommand();
                }
            });
        }

        static IPv4EditControl()
        {
            // Points the default style lookup at this type, so the theme's template must supply
            // the four PART_TextBox parts that OnApplyTemplate casts to IPv4SegmentEditBox.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IPv4EditControl), new FrameworkPropertyMetadata(typeof(IPv4EditControl)));
        }

        #endregion

        #region Property

        #region Address

        /// <summary>
        /// Null means the current text does not parse as a whole address; both the coercion and the
        /// change callback take part in keeping Text and the boxes in step with it.
        /// </summary>
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(IPv4Address?), typeof(IPv4EditControl), new FrameworkPropertyMetadata(null, OnAddressChanged, CoerceAddress));

        public IPv4Address? Address
        {
            get
            {
                return (IPv4Address?)GetValue(AddressProperty);
            }
            set
            {
                SetValue(AddressProperty, value);
            }
        }

        /// <summary>
        /// WPF runs coercion on every set, even when the value is unchanged, while the changed
        /// callback does not fire for null to null; so a null assignment also refreshes Text and
        /// the boxes here. Non-null values pass through untouched and are handled in
        /// OnAddressChanged.
        /// </summary>
        private static object CoerceAddress(DependencyObject d, object value)
        {
            IPv4EditControl control = (IPv4EditControl)d;

            if (value.IsNull())
            {
                // Exchange returns the earlier flag value; 1 means another sync path is already
                // writing, so the refresh is skipped to avoid re-entering it.
                if (Interlocked.Exchange(ref control.m_updatingText, 1) == 1)
                {
                    return value;
                }

                try
                {
                    control.UpdateTextFromAddress();
                    control.UpdateControlFromText();
                }
                finally
                {
                    Interlocked.Exchange(ref control.m_updatingText, 0);
                }
            }

            return value;
        }

        /// <summary>
        /// Syncs Text and the boxes unless the change came from a sync path that already holds the
        /// flag; the AddressChanged event is raised in both cases.
        /// </summary>
        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IPv4EditControl control = (IPv4EditControl)d;

            if (Interlocked.Exchange(ref control.m_updatingText, 1) == 0)
            {
                try
                {
                    control.UpdateTextFromAddress();
                    control.UpdateControlFromText();
                }
                finally
                {
                    Interlocked.Exchange(ref control.m_updatingText, 0);
                }
            }

            var oldValue = (IPv4Address?)e.OldValue;
            var newValue = (IPv4Address?)e.NewValue;

            List<IPv4Address> newItems = new List<IPv4Address>();
            List<IPv4Address> oldItems = new List<IPv4Address>();

            if (newValue.HasValue)
            {
                newItems.Add(newValue.Value);
            }

            if (oldValue.HasValue)
            {
                oldItems.Add(oldValue.Value);
            }

            var args = new SelectionChangedEventArgs(AddressChangedEvent, oldItems, newItems);
            control.OnAddressChanged(args);
        }

        protected virtual void OnAddressChanged(SelectionChangedEventArgs e)
        {
            RaiseEvent(e);
        }

        #endregion AddressProperty

        #region AddressChangedEvent

        public event SelectionChangedEventHandler AddressChanged
        {
            add
            {
                AddHandler(AddressChangedEvent, value);
            }
            remove
            {
                RemoveHandler(AddressChangedEvent, value);
            }
        }

        /// <summary>
        /// Direct routing means only handlers attached to this control see AddressChanged; it does
        /// not bubble to parent elements.
        /// </summary>
        public static readonly RoutedEvent AddressChangedEvent = EventManager.RegisterRoutedEvent("AddressChanged", RoutingStrategy.Direct, typeof(SelectionChangedEventHandler), typeof(IPv4EditControl));

        #endregion

        #region Text

        /// <summary>
        /// Text is the dotted form and may hold empty segments, such as "10..0.1"; OnCoerceText
        /// normalizes it before OnTextChanged runs.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(IPv4EditControl), new UIPropertyMetadata(null, OnTextChanged, OnCoerceText));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// When Text is set from outside, Address and then the boxes are updated. When it is set
        /// inside a sync path, the flag skips that, but TextChanged is still raised for every value
        /// change.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IPv4EditControl control = (IPv4EditControl)d;

            if (Interlocked.Exchange(ref control.m_updatingText, 1) == 0)
            {
                try
                {
                    control.UpdateAddressFromText();
                    control.UpdateControlFromText();
                }
                finally
                {
                    Interlocked.Exchange(ref control.m_updatingText, 0);
                }
            }

            control.OnTextChanged(new TextChangedEventArgs(TextChangedEvent, UndoAction.None));
        }

        private static object OnCoerceText(DependencyObject d, object baseValue)
        {
            IPv4EditControl control = (IPv4EditControl)d;

            string text = (string)baseValue;

            // Four empty boxes join to "...", so that string is treated like no text and coerced
            // to null.
            if (text.IsNullOrEmpty() || text == "...")
            {
                return null;
            }

            // attempt to parse all segments into nullable numbers
            ushort?[] segmentBytes;
            // Text that does not split into segment numbers is coerced to null.
            if (!IPv4Address.TryParseNumbers(text, out segmentBytes))
            {
                return null;
            }

            // With AllowInvalidState false, any segment above 255 is clamped, so "300.1..7"
            // becomes "255.1..7" and an empty segment stays empty. With the default of true, the
            // parsed text is returned as given.
            if (control.AllowInvalidState == false)
            {
                // loop through the values and cap at 255 - it's 
                // possible for one or more segments to exceed this
                // value, so we'll use ushort to avoid overflows
                if (segmentBytes.Any(a => a.IsNotNull() && a > byte.MaxValue))
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (segmentBytes[i].HasValue)
                        {
                            if (segmentBytes[i] > byte.MaxValue)
                            {
                                segmentBytes[i] = byte.MaxValue;
                            }
                        }
                    }

                    // re-encode into a valid string of bytes and assign it back to text
                    text = string.Join(".", segmentBytes.Select(a => a.HasValue ? Math2.ToDecString(a.Value) : string.Empty));
                }
            }

            return text;
        }

        protected virtual void OnTextChanged(TextChangedEventArgs e)
        {
            RaiseEvent(e);
        }

        #endregion

        #region TextChangedEvent

        public event TextChangedEventHandler TextChanged
        {
            add
            {
                AddHandler(TextChangedEvent, value);
            }
            remove
            {
                RemoveHandler(TextChangedEvent, value);
            }
        }

        public static readonly RoutedEvent TextChangedEvent = EventManager.RegisterRoutedEvent("TextChanged", RoutingStrategy.Direct, typeof(TextChangedEventHandler), typeof(IPv4EditControl));

        #endregion

        #region IsReadOnly

        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(IPv4EditControl), new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IPv4EditControl)d).OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        {
        }

        #endregion IsReadOnly

        #region IsReadOnlyCaretVisible

        public bool IsReadOnlyCaretVisible
        {
            get
            {
                return (bool)GetValue(IsReadOnlyCaretVisibleProperty);
            }
            set
            {
                SetValue(IsReadOnlyCaretVisibleProperty, value);
            }
        }

        public static readonly DependencyProperty IsReadOnlyCaretVisibleProperty =
            DependencyProperty.Register("IsReadOnlyCaretVisible", typeof(bool), typeof(IPv4EditControl), new FrameworkPropertyMetadata(false, OnIsReadOnlyCaretVisibleChanged));

        private static void OnIsReadOnlyCaretVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IPv4EditControl)d).OnIsReadOnlyCaretVisibleChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsReadOnlyCaretVisibleChanged(bool oldValue, bool newValue)
        {
        }

        #endregion IsReadOnlyCaretVisible

        /// <summary>
        /// Gets or sets whether the control is allowed to exist
        /// in an invalid state - default is true.
        /// </summary>
        public bool AllowInvalidState
        {
            get
            {
                return (bool)GetValue(AllowInvalidStateProperty);
            }
            set
            {
                SetValue(AllowInvalidStateProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, as the summary above says; OnCoerceText reads it only when Text is
        /// next set, so changing it leaves the current Text as it is.
        /// </summary>
        public static readonly DependencyProperty AllowInvalidStateProperty =
            DependencyProperty.Register("AllowInvalidState", typeof(bool), typeof(IPv4EditControl), new FrameworkPropertyMetadata(true, OnAllowInvalidStateChanged));

        private static void OnAllowInvalidStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IPv4EditControl)d).OnAllowInvalidStateChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnAllowInvalidStateChanged(bool oldValue, bool newValue)
        {
        }

        #endregion

        #region TextBoxN properties

        /// <summary>
        /// Internal accessors for the segment boxes in left-to-right order; each is null until
        /// OnApplyTemplate has run.
        /// </summary>
        internal IPv4SegmentEditBox TextBox0
        {
            get
            {
                return m_tb0;
            }
        }

        internal IPv4SegmentEditBox TextBox1
        {
            get
            {
                return m_tb1;
            }
        }

        internal IPv4SegmentEditBox TextBox2
        {
            get
            {
                return m_tb2;
            }
        }

        internal IPv4SegmentEditBox TextBox3
        {
            get
            {
                return m_tb3;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Template parts PART_TextBox1 to PART_TextBox4 map to m_tb0 to m_tb3. The template must
        /// provide all four as IPv4SegmentEditBox, or the casts or the Owner assignment fail.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            m_tb0 = (IPv4SegmentEditBox)Template.FindName("PART_TextBox1", this);
            m_tb1 = (IPv4SegmentEditBox)Template.FindName("PART_TextBox2", this);
            m_tb2 = (IPv4SegmentEditBox)Template.FindName("PART_TextBox3", this);
            m_tb3 = (IPv4SegmentEditBox)Template.FindName("PART_TextBox4", this);
            m_editBoxes = new IPv4SegmentEditBox[] { m_tb0, m_tb1, m_tb2, m_tb3 };

            m_editBoxes.ForEach(a => a.Owner = this);

            // sniff out the broader .NET binding engine's
            // updates to the text property - the base text property
            // doesn't actually ever get set - we work with copies
            // of the individualized text boxes
            m_editBoxes.ForEach(a => a.TextChanged += EditBox_TextChanged);

            // sniff out the focus event
            this.LostFocus += IPv4EditControl_LostFocus;
            // One CommandBinding instance per command is shared by all four boxes; the handlers
            // tell the boxes apart through sender.
            var pasteBinding = new CommandBinding(ApplicationCommands.Paste, HandlePaste, PreviewPaste);
            m_editBoxes.ForEach(a => a.CommandBindings.Add(pasteBinding));

            var copyBinding = new CommandBinding(ApplicationCommands.Copy, HandleCopy, PreviewCopy);
            m_editBoxes.ForEach(a => a.CommandBindings.Add(copyBinding));

            // The flag is set directly here, without Interlocked. The TextChanged events that the
            // boxes raise while being filled from the current Text therefore return early and do
            // not write back into Text and Address.
            m_updatingText = 1;
            UpdateControlFromText();
            m_updatingText = 0;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // transfer it into a textbox for better response time.
            base.OnGotFocus(e);

            if (e.Handled)
            {
                return;
            }

            // Focus that lands on the control itself is handed to the first box and marked
            // handled; the select-all is queued on the dispatcher so it runs after the focus
            // change completes.
            m_tb0.Focus();
            e.Handled = true;

            // this fixes a scenario where tabbing in selects the text, but tabbing
            // in with the mouse doesn't
            this.Dispatcher.BeginInvoke(new Action(() => { m_tb0.SelectAll(); }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Uses the originating text box and updates the main <see cref="TextProperty"/> for
        /// later processing.
        /// </summary>
        /// <param name="sender">The textbox triggering the change.</param>
        /// <param name="e">Standard event args</param>
        private void EditBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When the flag is already 1, the box text was written by a sync path, so returning
            // here stops the change from looping back into Text. Otherwise the joined box text
            // becomes Text and then Address.
            if (Interlocked.Exchange(ref m_updatingText, 1) == 1)
            {
                return;
            }

            try
            {
                UpdateTextFromControl();
                UpdateAddressFromText();
            }
            finally
            {
                Interlocked.Exchange(ref m_updatingText, 0);
            }
        }

        /// <summary>
        /// Standard clean up for when focus is lost - anything
        /// that doesn't have 4 valid octets will be forcibly set
        /// with "0")
        /// </summary>
        /// <param name="sender">Standard event arg</param>
        /// <param name="e">Standard event arg</param>
        private void IPv4EditControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Blank boxes are filled with "0" only when Address is set and keyboard focus has left
            // the whole control. Moving between segment boxes also raises this bubbling LostFocus,
            // and IsKeyboardFocusWithin keeps the fill from running then.
            if (Address.IsNull())
            {
                return;
            }

            if (IsKeyboardFocusWithin)
            {
                return;
            }

            foreach (var c in m_editBoxes)
            {
                if (c.Text.IsNullOrWhiteSpace())
                {
                    c.Text = "0";
                }
            }
        }

        /// <summary>
        /// Handles focus when the mouse is clicked on the control
        /// (vs. the internal textbox).  It causes it to transfer
        /// to the individual cell, and then select the text for
        /// faster replacement.
        /// </summary>
        /// <param name="e">Standard event args.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // A click on the control outside the boxes selects all of the first box and focuses
            // it, so typing replaces its content.
            m_tb0.SelectAll();
            m_tb0.Focus();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Given the updated <see cref="TextProperty"/> value, attempts
        /// to parse a four octet IP address and assign the result back to
        /// <see cref="AddressProperty"/>.
        /// </summary>
        private void UpdateAddressFromText()
        {
            IPv4Address address;
            // Any text that fails to parse as a whole address, including partly filled segments,
            // sets Address to null. Both callers hold the flag, so the resulting OnAddressChanged
            // only raises AddressChanged and does not rewrite Text.
            if (!IPv4Address.TryParse(Text, out address))
            {
                Address = null;
                return;
            }

            Address = address;
        }

        /// <summary>
        /// Updates the text in the overall control based on
        /// changes to the <see cref="AddressProperty"/>.
        /// </summary>
        private void UpdateTextFromAddress()
        {
            // Both callers hold the flag, so setting Text here runs its coercion and raises
            // TextChanged but does not loop back into Address.
            IPv4Address? address = Address;

            if (address.IsNull())
            {
                Text = null;
                return;
            }

            Text = address.Value.ToString();
        }

        /// <summary>
        /// Splits the <see cref="TextProperty"/> into individual segments
        /// and assigns them to the internal text boxes.
        /// </summary>
        private void UpdateControlFromText()
        {
            // m_editBoxes is null until OnApplyTemplate, so any Text set before then reaches the
            // boxes when the template is applied.
            if (m_editBoxes.IsNull())
            {
                return;
            }

            ushort?[] values;
            // Text that does not parse empties all four boxes. Otherwise each box gets its own
            // segment and a missing segment shows as an empty box, so "10..0.1" fills the boxes
            // with 10, nothing, 0 and 1.
            if (!IPv4Address.TryParseNumbers(Text, out values))
            {
                m_editBoxes.ForEach(a => { a.Text = string.Empty; });
                return;
            }

            for (int i = 0; i < 4; i++)
            {
                var segment = values[i];
                m_editBoxes[i].Text = segment.HasValue ? Math2.ToDecString(segment.Value) : string.Empty;
            }
        }

        private void UpdateTextFromControl()
        {
            if (m_editBoxes.IsNull())
            {
                return;
            }

            // Setting Text runs OnCoerceText, so reading it back gives the coerced value. If
            // nothing changed it equals newText and the boxes are left alone. If a segment was
            // clamped, for example "300" to "255" with AllowInvalidState false, the boxes are
            // rewritten below, and their TextChanged events return early under the held flag.
            string newText = string.Join(".", m_editBoxes.Select(a => a.Text));
            Text = newText;

            ushort?[] segmentBytes;

            string text = Text;
            if (text == newText)
            {
                return;
            }

            // If the coerced text does not parse, the boxes keep what was typed.
            if (!IPv4Address.TryParseNumbers(text, out segmentBytes))
            {
                return;
            }

            for (int i = 0; i < 4; i++)
            {
                var segment = segmentBytes[i];
                m_editBoxes[i].Text = segment.HasValue ? Math2.ToDecString(segment.Value) : string.Empty;
            }
        }

        private void PreviewPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;

            if (!Clipboard.ContainsText() || !IsEnabled || IsReadOnly)
            {
                e.CanExecute = false;

                return;
            }

            // Only a segment box as sender can take a paste.
            var textBox = sender as IPv4SegmentEditBox;

            if (textBox.IsNull())
            {
                e.CanExecute = false;
                return;
            }

            string text = Clipboard.GetText();

            IPv4Address address;

            if (IPv4Address.TryParse(text, out address))
            {
                e.CanExecute = true;
                return;
            }

            byte segment;
            if (byte.TryParse(text, out segment))
            {
                e.CanExecute = true;
                return;
            }

            e.CanExecute = false;
        }

        /// <summary>
        /// A whole address replaces Address, which reaches Text and all four boxes through
        /// OnAddressChanged. A single byte value replaces only the text of the box that received
        /// the paste and then flows up through EditBox_TextChanged. Any other text changes nothing.
        /// </summary>
        private void HandlePaste(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;

            string text = Clipboard.GetText();
            var textBox = (IPv4SegmentEditBox)sender;

            IPv4Address address;
            if (IPv4Address.TryParse(text, out address))
            {
                Address = address;
                return;
            }

            byte segment;
            if (byte.TryParse(text, out segment))
            {
                textBox.Text = text;
                return;
            }
        }

        /// <summary>
        /// With nothing selected in the box, copy is enabled and handled here so that HandleCopy
        /// copies the whole address; with a selection the event is left unhandled.
        /// </summary>
        private void PreviewCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox.IsNull())
            {
                return;
            }

            if (string.IsNullOrEmpty(textBox.SelectedText))
            {
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        private void HandleCopy(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // ToString on a null nullable returns an empty string, so copying with no valid
            // address puts empty text on the clipboard.
            Clipboard.SetText(Address.ToString());
        }

        #endregion

        #region Fields & Properties

        internal Typeface Typeface { get; set; }

        internal double? MeasuredSegmentMinWidth { get; set; }

        /// <summary>
        /// Re-entrancy flag shared by all sync paths: 0 when idle, and 1 while one path is writing
        /// Address, Text or the boxes.
        /// </summary>
        private int m_updatingText;
        private IPv4SegmentEditBox m_tb0;
        private IPv4SegmentEditBox m_tb1;
        private IPv4SegmentEditBox m_tb2;
        private IPv4SegmentEditBox m_tb3;

        /// <summary>
        /// The four boxes in segment order, where index i shows segment i; null until
        /// OnApplyTemplate.
        /// </summary>
        private IPv4SegmentEditBox[] m_editBoxes;
        #endregion
    }
}
