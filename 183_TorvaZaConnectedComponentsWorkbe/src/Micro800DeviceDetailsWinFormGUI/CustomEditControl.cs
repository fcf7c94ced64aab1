using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using System.Security;


namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsWinFormGUI
{
    /// <summary>
    /// "A generic TextBox or composite derived from TextBox should subclass this control to communicate when a character is valid.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is needed because TextBox does not provide a mechanism to prevent a character from being
    /// entered into the TextBox.  It simply provides the event so we act on it.
    /// </para>
    /// </remarks>
    public class CustomEditControl : NativeWindow
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEditControl"/> class. 
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands", Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public CustomEditControl()
        {
            // Default allows ASCII letters, digits, underscore and backspace, so identifier fields
            // need no explicit pattern.
            this.ValidExpression = DefaultIdNameCharSet;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEditControl"/> class.
        /// </summary>
        /// <param name="validExpression">
        /// Regular expression defining what a valid character is.  This always includes backspace. <BR/>
        /// If this is null, every character is considered valid
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands", Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public CustomEditControl(string validExpression)
        {
            // A null pattern turns filtering off, and every character is passed through.
            this.ValidExpression = validExpression;
        }

        #endregion // Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the regular expression to match what characters are valid. This always includes backspace.
        /// </summary>
        public string ValidExpression { get; set; }

        #endregion // Public Properties

        #region Protected Members

        /// <summary>
        /// Notifies subscribers of a validation event
        /// </summary>
        /// <param name="args"><see cref="ValidationEventArgs"/> defining that the character to test and whether the
        /// character was valid</param>
        protected void OnValidationEvent(ValidationEventArgs args)
        {
            // Checking for subscribers avoids a null reference when no listener is attached.
            if (ValidationEvent != null)
            {
                ValidationEvent(this, args);
            }
        }
        #endregion

        #region Public Event Handlers

        /// <summary>
        /// Defines a handler for the <see cref="ValidationEvent"/> event.
        /// </summary>
        public delegate void ValidationEventHandler(object sender, ValidationEventArgs args);

        /// <summary>
        /// Fires to tell subscribers whether a given character is valid or not.
        /// </summary>
        public event ValidationEventHandler ValidationEvent; 

        #endregion // Event Handlers


        #region Public Methods

        /// <summary>
        /// Determines whether the characters given is a valid one
        /// </summary>
        /// <param name="c"><see cref="Char"/>to test</param>
        /// <returns>true if the character is a valid one</returns>
        public bool IsValidChar(char c)
        {
            // With no pattern, every character counts as valid, including control characters.
            if (ValidExpression == null || c == '\b')
            {
                return true;
            }
            return Regex.IsMatch(new string(c , 1), ValidExpression);
        }
        #endregion

        #region Private Implementation Details

        /// <summary>
        /// Defines the message to get when the OS messages are forwarded to our window proc
        /// </summary>
        protected const int WM_CHAR = 0x0102;

        /// <summary>
        /// Defines arguments for the event that is fired. <BR/>
        /// Provides whether the character is valid and what the character was.
        /// </summary>
        public class ValidationEventArgs : EventArgs
        {
            /// <summary>
            /// Indicates whether the character is valid
            /// </summary>
            public bool ValidationResult;

            /// <summary>
            /// Indicates what character was checked for validity
            /// </summary>
            public char Char;
        }

        /// <summary>
        /// Provides a hook into per character events in a edit-type control, tests the per character input and
        /// marks it valid or invalid based on the <see cref="ValidExpression"/> expression
        /// </summary>
        /// <param name="m">the OS message to decode</param>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands", Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        protected override void WndProc(ref Message m)
        {
            // Only WM_CHAR is filtered; key-down messages, paste and programmatic text changes
            // pass through untouched.
            if (m.Msg == WM_CHAR)
            {
                // WParam carries the UTF-16 code unit, so a character outside the basic plane
                // arrives as two separate surrogate messages and each is tested alone.
                char ch = (char)m.WParam;
                if (!IsValidChar(ch))
                {
                    // Listeners are told only about rejected characters; accepted ones raise no
                    // event.
                    ValidationEventArgs args = new ValidationEventArgs();
                    args.ValidationResult = false;
                    args.Char = ch;
                    OnValidationEvent(args);
                    // Returning without calling the base procedure swallows the character so the
                    // edit control never inserts it. A zero result marks the message as handled.
                    m.Result = IntPtr.Zero;
                    return;
                }
            }

            // Every other message, and every accepted character, must reach the default procedure
            // or the control stops responding to input.
            base.WndProc(ref m);
        }
        #endregion


        #region Private Members

        /// <summary>
        /// Defines the default character set used for Identifiers
        /// </summary>
        protected const string DefaultIdNameCharSet = "[a-zA-Z0-9_\u0008]";
        #endregion
    }
}
