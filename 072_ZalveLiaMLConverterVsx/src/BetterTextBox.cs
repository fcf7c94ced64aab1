using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// BetterTextBox shows a grey font style with a default text if foreground of the BetterTextBox is not focused.
    /// </summary>
    public class BetterTextBox : TextBox
    {
        /// <summary>
        /// The default text, which will be shown if no input is done.
        /// </summary>
        private string _defaultText;

        /// <summary>
        /// The default foreground of the BetterTextBox.
        /// </summary>
        private Brush _defaultForeground = Brushes.LightSlateGray;
        /// <summary>
        /// The default font style of the BetterTextBox.
        /// </summary>
        private FontStyle _defaultFontStyle = FontStyles.Italic;

        /// <summary>
        /// The last known non-default foreground.
        /// </summary>
        private Brush _normalForeground;

        /// <summary>
        /// The last known non-default font style.
        /// </summary>
        private FontStyle _normalFontStyle;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BetterTextBox"/> class.
        /// </summary>
        public BetterTextBox()
        {
            // Placeholder text box: an empty box shows DefaultText in DefaultForeground and
            // DefaultFontStyle. While the placeholder is shown, the Text property holds the
            // placeholder itself, so use CurrentText to read what was typed.
            GotFocus += TextBoxGotFocus;
            LostFocus += TextBoxLostFocus;
            Initialized += TextBoxInitialized;
            IsEnabledChanged += BetterTextBoxIsEnabledChanged;
            TextChanged += BetterTextBoxTextChanged;
            KeyDown += BetterTextBoxKeyDown;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the default text, which will be shown if no input is done.
        /// </summary>
        /// <value>The default text.</value>
        public string DefaultText
        {
            get
            {
                return _defaultText;
            }

            set
            {
                if (_defaultText != value)
                {
                    _defaultText = value;

                    // Reapplies the placeholder right away once the control is initialized. Any
                    // text typed so far is replaced.
                    DefaultTextChanged();
                }
            }
        }

        /// <summary>
        /// Gets the current text.
        /// </summary>
        /// <value>The current text.</value>
        public string CurrentText
        {
            get
            {
                // Returns empty while the placeholder is shown, so the placeholder never counts as
                // input.
                if (IsTextInitialState == false)
                {
                    return Text;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the default foreground.
        /// </summary>
        /// <value>The default foreground.</value>
        public Brush DefaultForeground
        {
            get
            {
                return _defaultForeground;
            }
            set
            {
                if (_defaultForeground != value)
                {
                    _defaultForeground = value;

                    DefaultTextChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the default font style.
        /// </summary>
        /// <value>The default font style.</value>
        public FontStyle DefaultFontStyle
        {
            get
            {
                return _defaultFontStyle;
            }
            set
            {
                if (_defaultFontStyle != value)
                {
                    _defaultFontStyle = value;

                    DefaultTextChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Marks the BetterTextbox' content as invalid.
        /// </summary>
        /// <param name="errorContent">Content of the error message.</param>
        /// <param name="exception">The exception.</param>
        public void MarkInvalid(object errorContent, Exception exception)
        {
            var expression = GetBindingExpression(TextProperty);
            if (expression != null)
            {
                ValidationError error = new ValidationError(new DataErrorValidationRule(), this, errorContent, exception);
                Validation.MarkInvalid(expression, error);
            }
        }
        #region protected methods

        /// <summary>
        /// Call this methode when the text has changed. Will handle the text show and the styles.
        /// </summary>
        protected virtual void DefaultTextChanged()
        {
            // Before initialization the Initialized handler applies the placeholder instead.
            if (this.IsInitialized)
            {
                //Switch to default
                SetStyleToInitial();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initial state.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is initial state; otherwise, <c>false</c>.
        /// </value>
        protected bool IsInitialState
        {
            // True only when both the text and the styling are those of the placeholder. Typed
            // text that equals the placeholder in normal styling does not count.
            get { return this.IsTextInitialState && this.DefaultForeground.Equals(this.Foreground) && this.DefaultFontStyle.Equals(this.FontStyle); }
        }

        /// <summary>
        /// Gets a value indicating whether the BetterTextbox is in an inital state concerning the shown text.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is in an inital state concerning the shown text; otherwise, <c>false</c>.
        /// </value>
        protected bool IsTextInitialState
        {
            get
            {
                // True when the text equals DefaultText, or when both are null or empty.
                // Null and empty are not equal strings, so the second clause handles an empty
                // placeholder.
                return (this.DefaultText == this.Text) ||
                    (String.IsNullOrEmpty(this.DefaultText) && String.IsNullOrEmpty(this.Text));
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Handles the Initialized event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TextBoxInitialized(object sender, EventArgs e)
        {
            DefaultTextChanged();
        }

        /// <summary>
        /// Handles the IsEnabledChanged event of the BetterTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void BetterTextBoxIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled)
            {
                DefaultTextChanged();
            }
            else
            {
                //Clear Text and update the binding
                this.Text = string.Empty;
                // Pushes the cleared text to the source so that a disabled box leaves no stale
                // value in the view model.
                this.UpdateSource();
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the BetterTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void BetterTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            var expression = GetBindingExpression(TextProperty);
            if (expression != null)
            {
                // Enter commits the text to the source without waiting for focus to leave.
                if (e.Key == Key.Return)
                {
                    expression.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the BetterTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void BetterTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var expression = GetBindingExpression(TextProperty);
            if (expression != null)
            {
                // Any edit removes a validation error set by MarkInvalid until the next
                // validation.
                Validation.ClearInvalid(expression);
            }

            // Changes while focused are typed input and are committed on lost focus or Enter.
            // Changes while unfocused come from code or binding and are committed at once,
            // unless they show the placeholder.
            if (this.IsFocused == false)
            {
                //if the text property is changed, switch BetterTextBox to normal, because the text has changed and the user has finished it
                if (this.IsInitialState == false)
                {
                    // Keeps the new text and only restores the normal styling.
                    SetStyleToNormal(false);
                }

                if (String.IsNullOrEmpty(this.DefaultText) || this.Text != this.DefaultText)
                {
                    UpdateSource();
                }
            }
        }

        /// <summary>
        /// Update the binding source.
        /// </summary>
        private void UpdateSource()
        {
            var expression = GetBindingExpression(TextProperty);
            if (expression != null)
            {
                expression.UpdateSource();
            }
        }

        /// <summary>
        /// Called when [got focus].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            if (IsInitialState == true)
            {
                // Removes the placeholder on entry so that the user starts typing into an empty
                // box.
                SetStyleToNormal(true);
            }
        }

        /// <summary>
        /// Set the BetterTextBox to the initial values, and shows default text.
        /// </summary>
        private void SetStyleToInitial()
        {
            //only set back if initialstate is different
            // The normal style is saved when the foreground or the font style differs from
            // the defaults. Otherwise the previously saved style is kept.
            if ((this.Foreground.Equals(this.DefaultForeground)) == false ||
                (this.FontStyle.Equals(this.DefaultFontStyle)) == false)
            {
                _normalForeground = this.Foreground;
                _normalFontStyle = this.FontStyle;
            }

            // Setting Text raises TextChanged, which does not push the placeholder to the source.
            this.Text = this.DefaultText;
            this.Foreground = this.DefaultForeground;
            this.FontStyle = this.DefaultFontStyle;
        }

        /// <summary>
        /// Set the BetterTextBox to the normal input style, and show the current text.
        /// </summary>
        private void SetStyleToNormal(bool resetText = true)
        {
            // Until SetStyleToInitial saves the normal style, _normalForeground is null and
            // _normalFontStyle has its default value.
            if (resetText)
            {
                this.Text = string.Empty;
            }
            this.Foreground = _normalForeground;
            this.FontStyle = _normalFontStyle;
        }

        /// <summary>
        /// Called when [lost focus].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Shows the placeholder again only when the user left the box empty.
            if (String.IsNullOrEmpty(this.Text))
            {
                SetStyleToInitial();
            }
        }
        #endregion
    }
}
