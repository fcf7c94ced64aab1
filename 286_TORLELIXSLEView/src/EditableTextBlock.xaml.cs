using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Implements an editable text block control that allows edit Text and validate text.
    /// </summary>
    public partial class EditableTextBlock
    {
        #region Constants

        /// <summary>
        /// Text and edit state are dependency properties so the XAML templates can bind to them
        /// through RelativeSource and the edit-mode DataTrigger.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(EditableTextBlock), new UIPropertyMetadata(TextWrapping.Wrap));
        public static readonly DependencyProperty MaskRegexProperty = DependencyProperty.Register("MaskRegex", typeof(string), typeof(EditableTextBlock), new UIPropertyMetadata(null));
        public static readonly DependencyProperty MinLengthProperty = DependencyProperty.Register("MinLength", typeof(int), typeof(EditableTextBlock), new PropertyMetadata(DefaultMinTextLength));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(EditableTextBlock), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(true));
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));
        public static readonly DependencyProperty TextFormatProperty = DependencyProperty.Register("TextFormat", typeof(string), typeof(EditableTextBlock), new PropertyMetadata(DefaultTextFormat));
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(EditableTextBlock), new PropertyMetadata(0));
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));
        public static readonly DependencyProperty IsTextChangedProperty = DependencyProperty.Register("IsTextChanged", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));

        private const string DefaultTextFormat = "{0}";
        private const int DefaultMinTextLength = 0;
        private const int DoubleClickCount = 2;

        #endregion

        #region Private Attributes

        /// <summary>
        /// Snapshot taken when entering edit mode; Escape restores it.
        /// </summary>
        private string oldText_;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditableTextBlock()
        {
            InitializeComponent();
            Focusable = true;

            FocusVisualStyle = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolved from the service provider on every access; null when there is no device manager
        /// or no active configuration, which the edit-mode setter treats as offline.
        /// </summary>
        private static IOnlineSession OnlineSession
        {
            get
            {
                IDeviceDataManager deviceManager =
                    GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as
                    IDeviceDataManager;

                return (deviceManager == null || deviceManager.ActiveDeviceConfiguration == null)
                    ? null
                    : deviceManager.ActiveDeviceConfiguration.OnlineSession;
            }
        }

        /// <summary>
        /// Gets or sets the text wrapping mode.
        /// </summary>
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MaskRegex for input text.
        /// </summary>
        public string MaskRegex
        {
            get { return (string)GetValue(MaskRegexProperty); }
            set { SetValue(MaskRegexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the min text length. When it is less than the value, get property IsValid false.
        /// </summary>
        public int MinLength
        {
            get { return (int)GetValue(MinLengthProperty); }
            set { SetValue(MinLengthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text in the text box.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets that whether the text block is editable.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// Gets or sets that whether the text block is in edit mod(text box is displayed).
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                // A non-editable block always reports false, even if the stored value is true.
                return IsEditable ? (bool)GetValue(IsInEditModeProperty) : false;
            }
            set
            {
                IOnlineSession onlineSession = OnlineSession;
                // Requests are dropped silently when not editable or while the session is online,
                // so leaving edit mode is also blocked while online.
                if (IsEditable && (onlineSession == null || !onlineSession.IsOnline))
                {
                    //set old text only when comes to edit mdoe
                    if (value == true)
                    {
                        oldText_ = Text;
                    }

                    SetValue(IsInEditModeProperty, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text format, such as "CB-{0:00}".
        /// </summary>
        public string TextFormat
        {
            get { return (string)GetValue(TextFormatProperty); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = DefaultTextFormat;
                }
                SetValue(TextFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets the formatted text according to TextFormat.
        /// </summary>
        public string FormattedText
        {
            // TextFormat must hold a valid composite format, otherwise string.Format throws here;
            // an empty or null assignment is replaced by "{0}".
            get { return string.Format(TextFormat, Text); }
        }

        /// <summary>
        /// Gets or sets the max text length.
        /// </summary>
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// Gets whether the text is valid.
        /// </summary>
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        /// <summary>
        /// Gets whether the text is changed.
        /// </summary>
        public bool IsTextChanged
        {
            get { return (bool)GetValue(IsTextChangedProperty); }
            set { SetValue(IsTextChangedProperty, value); }
        }

        #endregion

        #region Event Handlers

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.Focus();
                tb.SelectAll();
            }
        }

        /// <summary>
        /// The source is pushed before leaving edit mode, because UpdateTextBoxTextProperty does
        /// nothing once IsInEditMode is false.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            UpdateTextBoxTextProperty(tb);

            // The template switch back to display mode triggers on this property.
            IsInEditMode = false;
            IsTextChanged = false;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            switch (e.Key)
            {
                case Key.Return:
                    UpdateTextBoxTextProperty(tb);
                    IsInEditMode = false;
                    e.Handled = true;
                    break;
                // Edit mode is left before restoring, so the unpushed TextBox value is discarded
                // and Text returns to the snapshot.
                case Key.Escape:
                    IsInEditMode = false;
                    Text = oldText_;     // retore old text.
                    e.Handled = true;
                    break;
            }
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == DoubleClickCount)
            {
                IsInEditMode = true;
            }
        }

        /// <summary>
        /// Updates the TextBox's Text property.
        /// </summary>
        /// <param name="txt">TextBox control.</param>
        private void UpdateTextBoxTextProperty(TextBox txt)
        {
            // The Text binding uses UpdateSourceTrigger=Explicit, so typed text reaches Text only
            // through this call.
            if (!IsInEditMode)
            {
                return;
            }

            BindingExpression bindingExpr = 
                BindingOperations.GetBindingExpression(txt, TextBox.TextProperty);
            
            if (bindingExpr != null)
            {
                bindingExpr.UpdateSource();
            }
        }

        private void EditTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            IsTextChanged = true;
        }

        #endregion
    }
}
