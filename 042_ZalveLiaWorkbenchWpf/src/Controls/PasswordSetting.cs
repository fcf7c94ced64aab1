/*
 * Holds the state behind a password prompt with three modes: setting a new password, changing one,
 * and entering one. Assigning Mode sets the visibility flags, lock state, title and field label
 * together in one switch, and each setter notifies only when its value really changes. Password
 * and ConfirmPassword also announce the derived IsPasswordDifferent, and IsLocked announces
 * IsUnlocked, so bindings on derived values stay current. The entered texts, IsOKEnable and Result
 * are read and written by the owner; no code here checks a password against anything.
 */
using ZalveLia.Workbench.Globalization;
using System;


namespace ZalveLia.Workbench.Wpf.Controls
{
    public class PasswordSetting : ObservableObject
    {
        /// <summary>
        /// Both messages start from ResPassword resource text, so the prompt shows them even if the
        /// owner never assigns them.
        /// </summary>
        private string _message = ResPassword.PasswordMessage;
        private string _wrongPasswordMessage = ResPassword.WrongPassword;
        private bool _isShowingMessage;
        /// <summary>
        /// Only the EnterPassword mode resets this flag; switching to the other modes leaves it as
        /// it was.
        /// </summary>
        private bool _isShowingWrongPasswordMessage;
        private PasswordModes _mode;

        /// <summary>
        /// The old-password, confirm, delete and lock flags have private setters and change only
        /// through the Mode switch.
        /// </summary>
        private bool _isShowingOldPassword;
        private bool _isShowingConfirmPassword;
        private bool _isShowingDelete;
        private bool _isLocked;
        private string _oldPassword;
        private string _password;

        private string _passwordLabel;
        private string _title;
        private PasswordResult _result;
        private string _confirmPassword;
        private bool _isOkEnable;

        public PasswordSetting()
        {
            // Going through the Mode setter rather than the field lets the switch set the flags,
            // title and label; the switch runs only when the new mode differs from the field's
            // current value.
            Mode = PasswordModes.SetPassword;
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                // String comparison is by value, so assigning equal text raises no notice.
                if (_message != value)
                {
                    _message = value;
                    NotifyPropertyChanged(() => Message);
                }
            }
        }

        public string WrongPasswordMessage
        {
            get 
            {
                return _wrongPasswordMessage;
            }
            set 
            {
                if (_wrongPasswordMessage != value)
                {
                    _wrongPasswordMessage = value;
                    NotifyPropertyChanged(() => WrongPasswordMessage);
                }
            }
        }

        public string OldPassword
        {
            get
            {
                return _oldPassword;
            }
            set
            {
                if (_oldPassword != value)
                {
                    _oldPassword = value;
                    NotifyPropertyChanged(() => OldPassword);
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    NotifyPropertyChanged(() => Password);
                    // IsPasswordDifferent is computed from this value and has no setter, so its
                    // notice has to be raised here.
                    NotifyPropertyChanged(() => IsPasswordDifferent);
                }
            }
        }

        public string PasswordLabel
        {
            get
            {
                return _passwordLabel;
            }
            set
            {
                if (_passwordLabel != value)
                {
                    _passwordLabel = value;
                    NotifyPropertyChanged(() => PasswordLabel);
                }
            }
        }

        public string ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }
            set
            {
                if (_confirmPassword != value)
                {
                    _confirmPassword = value;
                    NotifyPropertyChanged(() => ConfirmPassword);
                    // Confirm text also feeds IsPasswordDifferent; without this notice a mismatch
                    // indicator bound to it would keep showing a stale result.
                    NotifyPropertyChanged(() => IsPasswordDifferent);
                }
            }
        }

        public string Title
        {
            get 
            {
                return _title;
            }
            set 
            {
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged(() => Title);
                }
            }
        }

        public bool IsShowingMessage
        {
            get 
            {
                return _isShowingMessage;
            }
            set 
            {
                if (_isShowingMessage != value)
                {
                    _isShowingMessage = value;
                    NotifyPropertyChanged(() => IsShowingMessage);
                }
            }
        }

        public bool IsShowingWrongPasswordMessage
        {
            get
            {
                return _isShowingWrongPasswordMessage;
            }
            set
            {
                if (_isShowingWrongPasswordMessage != value)
                {
                    _isShowingWrongPasswordMessage = value;
                    NotifyPropertyChanged(() => IsShowingWrongPasswordMessage);
                }
            }
        }

        public bool IsShowingOldPassword
        {
            get
            {
                return _isShowingOldPassword;
            }
            private set
            {
                if (_isShowingOldPassword != value)
                {
                    _isShowingOldPassword = value;
                    NotifyPropertyChanged(() => IsShowingOldPassword);
                }
            }
        }

        public bool IsShowingConfirmPassword
        {
            get
            {
                return _isShowingConfirmPassword;
            }
            private set
            {
                if (_isShowingConfirmPassword != value)
                {
                    _isShowingConfirmPassword = value;
                    NotifyPropertyChanged(() => IsShowingConfirmPassword);
                }        
            }
        }

        public bool IsShowingDelete
        {
            get
            {
                return _isShowingDelete;
            }
            private set
            {
                if (_isShowingDelete != value)
                {
                    _isShowingDelete = value;
                    NotifyPropertyChanged(() => IsShowingDelete);
                }
            }
        }

        /// <summary>
        /// The owner sets this; it starts false.
        /// </summary>
        public bool IsOKEnable
        {
            get
            {
                return _isOkEnable;
            }
            set
            {
                if (_isOkEnable != value)
                {
                    _isOkEnable = value;
                    NotifyPropertyChanged(() => IsOKEnable);
                }
            }
        }   
        
        public bool IsPasswordDifferent
        {
            get
            {
                // Reports a mismatch only while the confirm field is shown. Example: Password
                // "abc" and ConfirmPassword "abd" give true in SetPassword mode, but false in
                // EnterPassword mode, where confirmation is hidden. Null and empty differ, so
                // Password "" against an untouched ConfirmPassword (null) gives true when confirm
                // is shown.
                return Password != ConfirmPassword && IsShowingConfirmPassword;
            }
        }

        public PasswordModes Mode
        {
            get 
            {
                return _mode;
            }
            set 
            {
                if (_mode != value)
                {
                    _mode = value;
                    // Each case sets the delete, message, lock, confirm and old-password flags
                    // plus title and label, so no flag from the previous mode survives except the
                    // wrong-password flag, which only EnterPassword clears.
                    switch (value)
                    {
                        // New password only: unlocked, with a confirmation field and no
                        // old-password field.
                        case PasswordModes.SetPassword:
                            IsShowingDelete = false;
                            IsShowingMessage = false;
                            IsLocked = false;
                            IsShowingConfirmPassword = true;
                            IsShowingOldPassword = false;
                            Title = ResPassword.SetPassword;
                            PasswordLabel = ResPassword.NewPassword;
                            break;
                        // Change: locked, asking for the old password plus the new one and its
                        // confirmation.
                        case PasswordModes.ChangePassword:
                            IsShowingDelete = false;
                            IsShowingMessage = false;
                            IsLocked = true;
                            IsShowingConfirmPassword = true;
                            IsShowingOldPassword = true;
                            Title = ResPassword.ChangePassword;
                            PasswordLabel = ResPassword.NewPassword;
                            break;
                        // Enter: locked, a single field labelled Password, prompt message shown
                        // and wrong-password message hidden; hiding confirmation also forces
                        // IsPasswordDifferent to false.
                        case PasswordModes.EnterPassword:
                            IsShowingDelete = false;
                            IsShowingMessage = true;
                            IsShowingWrongPasswordMessage = false;
                            IsLocked = true;
                            IsShowingConfirmPassword = false;
                            IsShowingOldPassword = false;
                            Title = ResPassword.PasswordRequired;
                            PasswordLabel = ResPassword.Password;
                            break;
                        default:
                            // Any value outside the three handled modes throws.
                            throw new ArgumentOutOfRangeException("value");
                    }
                    // Raised after the switch, so handlers of the Mode notice read flags that
                    // already match the new mode.
                    NotifyPropertyChanged(() => Mode);        
                }
            }
        }

        public bool IsLocked
        {
            get
            {
                return _isLocked;
            }
            private set
            {
                if (_isLocked != value)
                {
                    _isLocked = value;
                    NotifyPropertyChanged(() => IsLocked);
                    // IsUnlocked is the negation of this field and has no setter, so its notice is
                    // raised here with the field's own.
                    NotifyPropertyChanged(() => IsUnlocked);
                }
            }
        }

        public bool IsUnlocked
        {
            get
            {
                return !_isLocked;
            }
        }

        public PasswordResult Result
        {
            get
            {
                return _result;
            }
            set
            {
                if (_result != value)
                {
                    _result = value;
                    NotifyPropertyChanged(() => Result);
                }
            }
        }

        private string _helpLink;
        public string HelpLink
        {
            get
            {
                return _helpLink;
            }
            set
            {
                if (_helpLink != value)
                {
                    _helpLink = value;
                    NotifyPropertyChanged(() => HelpLink);
                }
            }
        }


    }
}
