using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TORLELIX.Utility;

namespace TORLELIX.UIFramework.CommonControl
{
    /// <summary>
    ///     IP Address control class
    /// </summary>
    public partial class IPAddressControl : UserControl
    {
        // Dependency Object of IP Address Property
        public static readonly DependencyProperty IPAddressProperty =
            DependencyProperty.Register("IPAddress", typeof(string), typeof(IPAddressControl),
                                        new PropertyMetadata(DefaultIPAddress, OnIPAddressPropertyChanged));

        // Dependency Object of IsValueValid Property
        public static readonly DependencyProperty IsValueValidProperty =
            DependencyProperty.Register("IsValueValid", typeof(bool), typeof(IPAddressControl),
                                        new PropertyMetadata(true, OnIsValueValidPropertyChanged));

        // Dependency Object of ToolTipContent Property
        public static readonly DependencyProperty ToolTipContentProperty =
            DependencyProperty.Register("ToolTipContent", typeof(string), typeof(IPAddressControl),
                                        new PropertyMetadata(string.Empty, OnToolTipContentPropertyChanged));

        // Dependency Object of IsDisplayZero Property
        public static readonly DependencyProperty IsDisplayZeroProperty =
            DependencyProperty.Register("IsDisplayZero", typeof(bool), typeof(IPAddressControl),
                                        new PropertyMetadata(false, OnIsDisplayZeroPropertyChanged));

        /// <summary>
        /// This is the default for the IPAddress property, and it also fills the fields when
        /// IsDisplayZero turns on while all four boxes are blank.
        /// </summary>
        private const string DefaultIPAddress = "0.0.0.0";
        /// <summary>
        /// Each field is clamped to this value as the user types. For example, typing 300 becomes
        /// 255.
        /// </summary>
        private const int FieldMaxValue = 255;
        /// <summary>
        /// When a field reaches this many characters, focus moves automatically to the next field.
        /// </summary>
        private const int FieldMaxLength = 3;

        public IPAddressControl()
        {
            InitializeComponent();
        }

        public string Text
        {
            // This is rebuilt from the four boxes on every read. Empty fields give dots with
            // nothing between them, for example "1..3.".
            get { return string.Format("{0}.{1}.{2}.{3}", IPTextBox1.Text, IPTextBox2.Text, IPTextBox3.Text, IPTextBox4.Text); }
            set { SetIPContent(value); }
        }

        /// <summary>
        ///     Gets or sets the IP address property.
        /// </summary>
        /// <value>
        ///     The IP address.
        /// </value>
        public string IPAddress
        {
            // GetValue is never null here unless IPAddress was set to null. ToString on a null
            // value would then throw.
            get { return GetValue(IPAddressProperty).ToString(); }
            set { SetValue(IPAddressProperty, value); }
        }

        /// <summary>
        ///     Call back on IPAddress property changed.
        /// </summary>
        /// <param name="dependencyObject"> The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnIPAddressPropertyChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs e)
        {
            var Me = dependencyObject as IPAddressControl;

            if (Me != null && e.NewValue != null)
            {
                // Setting IPAddress rewrites the boxes, and each box's TextChanged sets IPAddress
                // again. The loop ends because the value rebuilt from the boxes matches the value
                // just set, so the second set is not a change.
                Me.Text = e.NewValue.ToString();
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the IP Address value is valid.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the IP adress is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValueValid
        {
            get { return (bool)GetValue(IsValueValidProperty); }
            set { SetValue(IsValueValidProperty, value); }
        }

        /// <summary>
        ///     Call back on IsValueValid property changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnIsValueValidPropertyChanged(DependencyObject dependencyObject,
                                                          DependencyPropertyChangedEventArgs e)
        {
            var Me = dependencyObject as IPAddressControl;

            if (Me != null)
            {
                var valueValid = (bool)e.NewValue;
                SolidColorBrush brush = valueValid
                                            ? new SolidColorBrush(Colors.LightSteelBlue)
                                            : new SolidColorBrush(Colors.Red);
                // A new brush is created on every change: light steel blue when valid, red when
                // invalid.
                Me.BorderBrush = brush;

                // The tooltip is updated only if ToolTip already holds a ToolTip object. A plain
                // string tooltip is left alone.
                var tip = Me.ToolTip as ToolTip;

                if (tip != null)
                {
                    tip.Visibility = valueValid ? Visibility.Hidden : Visibility.Visible;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the tool tip content.
        /// </summary>
        /// <value>
        ///     The tool tip content.
        /// </value>
        public string ToolTipContent
        {
            get { return GetValue(ToolTipContentProperty).ToString(); }
            set { SetValue(ToolTipContentProperty, value); }
        }

        /// <summary>
        ///     Call back on Tool Tip Content property changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnToolTipContentPropertyChanged(DependencyObject dependencyObject,
                                                            DependencyPropertyChangedEventArgs e)
        {
            var Me = dependencyObject as IPAddressControl;

            if (Me != null)
            {
                var tip = Me.ToolTip as ToolTip;

                if (tip != null)
                {
                    // This throws if ToolTipContent is set to null, because NewValue.ToString is
                    // called on it.
                    tip.Content = e.NewValue.ToString();
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [is display zero].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [is display zero]; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisplayZero
        {
            get { return (bool)GetValue(IsDisplayZeroProperty); }
            set { SetValue(IsDisplayZeroProperty, value); }
        }

        /// <summary>
        ///     Call back on IsDisplayZero property changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnIsDisplayZeroPropertyChanged(DependencyObject dependencyObject,
                                                           DependencyPropertyChangedEventArgs e)
        {
            var Me = dependencyObject as IPAddressControl;

            // Only switching on is handled. Switching off leaves the zeros that are already shown.
            if (Me != null && (bool)e.NewValue)
            {
                if (string.IsNullOrWhiteSpace(Me.IPTextBox1.Text)
                    && string.IsNullOrWhiteSpace(Me.IPTextBox2.Text)
                    && string.IsNullOrWhiteSpace(Me.IPTextBox3.Text)
                    && string.IsNullOrWhiteSpace(Me.IPTextBox4.Text))
                {
                    Me.Text = DefaultIPAddress;
                }
            }
        }

        private void SetIPContent(string ipContent = null)
        {
            try
            {
                // A null, empty or whitespace value clears all four fields instead of failing.
                if (string.IsNullOrWhiteSpace(ipContent))
                {
                    IPTextBox1.Text = string.Empty;
                    IPTextBox2.Text = string.Empty;
                    IPTextBox3.Text = string.Empty;
                    IPTextBox4.Text = string.Empty;
                }
                else
                {
                    // There must be at least four dot-separated parts. Fewer parts cause an index
                    // error, which is rethrown as ArgumentException below. Parts after the fourth
                    // are ignored, and parts are not range-checked here; TextChanged clamps them
                    // later.
                    string[] ips = ipContent.Split('.');
                    IPTextBox1.Text = ips[0];
                    IPTextBox2.Text = ips[1];
                    IPTextBox3.Text = ips[2];
                    IPTextBox4.Text = ips[3];
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException("Input text is not of IP address type.", e);
            }
        }

        /// <summary>
        ///     Stop inputting non-digital content and update IP value.
        /// </summary>
        /// <param name="sender">The textbox control.</param>
        /// <param name="e">Text change event.</param>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            var currentTextBox = sender as TextBox;

            if (currentTextBox != null)
            {
                int fieldValue;
                string text = currentTextBox.Text;

                // Text that is not a number loses its last character, on the assumption that the
                // newest keystroke made it invalid. A single bad character clears the field.
                if (!int.TryParse(text, out fieldValue))
                {
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        int end = text.Length - 1;

                        if (end > 0)
                        {
                            currentTextBox.Text = text.Substring(0, end);
                            // Setting Text resets the caret, so it is moved back to the end.
                            currentTextBox.SelectionStart = currentTextBox.Text.Length;
                        }
                        else
                        {
                            currentTextBox.Text = null;
                        }
                    }
                }
                else
                {
                    // Reformatting removes leading zeros: "007" becomes "7". The shorter text then
                    // no longer triggers the automatic advance.
                    currentTextBox.Text = (fieldValue <= FieldMaxValue)
                                              ? fieldValue.ToString(CultureInfo.InvariantCulture)
                                              : FieldMaxValue.ToString(CultureInfo.InvariantCulture);

                    if (currentTextBox.Text.Length == FieldMaxLength)
                    {
                        TextBox nextTextBox = GetNextIPTextBox(currentTextBox);

                        // Focus moves only when the edit came from the focused box, so
                        // programmatic sets such as SetIPContent do not jump focus.
                        if (nextTextBox != null && currentTextBox.IsFocused)
                        {
                            nextTextBox.Focus();
                        }
                    }
                }

                // Every edit, including the rewrites above, pushes the combined text back into the
                // dependency property.
                SetCurrentValue(IPAddressProperty,
                                string.Format("{0}.{1}.{2}.{3}", IPTextBox1.Text, IPTextBox2.Text, IPTextBox3.Text,
                                              IPTextBox4.Text));
            }
        }

        /// <summary>
        ///     Gets the next IP text box.
        /// </summary>
        /// <param name="textbox">The current textbox.</param>
        /// <returns></returns>
        private TextBox GetNextIPTextBox(TextBox textbox)
        {
            object currentTag = GetControlTag(textbox);

            if (currentTag == null)
            {
                return null;
            }

            // The Tag values 1 to 4 set in the XAML define the field order. The next field after
            // 4, or before 1, is not found and comes back as null.
            int tag = Convert.ToInt32(currentTag);
            return FindTextBoxByTag(++tag);
        }

        /// <summary>
        ///     Gets the previous IP text box.
        /// </summary>
        /// <param name="textbox">The current textbox.</param>
        /// <returns></returns>
        private TextBox GetPreIPTextBox(TextBox textbox)
        {
            object currentTag = GetControlTag(textbox);

            if (currentTag == null)
            {
                return null;
            }

            int tag = Convert.ToInt32(currentTag);
            return FindTextBoxByTag(--tag);
        }

        /// <summary>
        ///     Gets the control tag.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        /// <returns>The tag of control.</returns>
        private object GetControlTag(Control ctrl)
        {
            if (ctrl != null)
            {
                return ctrl.Tag;
            }

            return null;
        }

        /// <summary>
        ///     Find textbox throughout the all children controls by tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns>The textbox whose tag value matches.</returns>
        private TextBox FindTextBoxByTag(int tag)
        {
            if (LogicalChildren == null)
            {
                return null;
            }

            // Only the direct children of RootGrid are searched, so the text boxes must stay
            // directly in that grid.
            var enumerator = RootGrid.Children.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var ctrl = enumerator.Current as TextBox;

                if (ctrl != null && ctrl.Tag != null)
                {
                    string curTag = ctrl.Tag.ToString();
                    // Tags are compared as strings, because XAML stores Tag="1" as a string and
                    // not an int.
                    string nextTag = tag.ToString(CultureInfo.InvariantCulture);

                    if (curTag.EqualsOrdinal(nextTag))
                    {
                        return ctrl;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// TextBox on preview key down operations
        /// </summary>
        /// <param name="sender">The textbox control.</param>
        /// <param name="e">The event.</param>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var currentTextBox = sender as TextBox;

            if (currentTextBox != null)
            {
                if (e.Key == Key.Tab)
                {
                    // Tab is let through so normal focus movement out of the control still works.
                    return;
                }

                try
                {
                    // Home and End move focus first. The edit rules below are then applied with
                    // the neighbours of the box that received the original key.
                    OnKeyClicked(e);
                    e.Handled = TextBoxKeyOperation(currentTextBox, e, GetNextIPTextBox(currentTextBox),
                                                    GetPreIPTextBox(currentTextBox));
                }
                catch (Exception ex)
                {
                    // Any failure is wrapped, so callers see a general Exception with the cause
                    // attached as the inner exception.
                    throw new Exception("An Error occured in the control.", ex);
                }
            }
        }

        //home and end key operations
        private void OnKeyClicked(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Home:
                    IPTextBox1.Focus();
                    IPTextBox1.SelectionStart = 0;
                    IPTextBox1.SelectionLength = 0;
                    break;
                case Key.End:
                    IPTextBox4.Focus();
                    IPTextBox4.SelectionStart = IPTextBox4.Text.Length;
                    break;
            }
        }

        /// <summary>
        /// textbox key operation.
        /// </summary>
        /// <param name="currentTextBox">The current text box.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <param name="nextTextBox">The next text box.</param>
        /// <param name="preTextBox">The previous text box.</param>
        /// <returns> A Boolean value.true means the key operation can be done;on the contrary,no.</returns>
        private static bool TextBoxKeyOperation(TextBox currentTextBox, KeyEventArgs e, TextBox nextTextBox = null,
                                                TextBox preTextBox = null)
        {
            bool handled = false;

            // The order of the checks matters: period or space moves to the next field before the
            // other key classes are tested.
            if (IPAddressHelper.IsCedeFocusKey(e, currentTextBox))
            {
                if (nextTextBox != null)
                {
                    IPAddressHelper.Focus(nextTextBox, Direction.Forward,
                                          SelectionMode.Selected);
                }

                handled = true;
            }
            else if (IPAddressHelper.IsForwardKey(e))
            {
                handled = IPAddressHelper.ForwardOperation(currentTextBox,
                                                           nextTextBox);
            }
            else if (IPAddressHelper.IsReverseKey(e))
            {
                handled = IPAddressHelper.ReverseOperation(currentTextBox,
                                                           preTextBox);
            }
            else if (IPAddressHelper.IsBackspaceKey(e))
            {
                handled = IPAddressHelper.BackspaceOperation(currentTextBox);
            }
            else if (!IPAddressHelper.IsNumericKey(e) && !IPAddressHelper.IsEditKey(e)
                     && !IPAddressHelper.IsEnterKey(e))
            {
                // Any key that is not numeric, an edit key or Enter is swallowed, so letters and
                // symbols never reach the box.
                handled = true;
            }

            return handled;
        }
    }
}
