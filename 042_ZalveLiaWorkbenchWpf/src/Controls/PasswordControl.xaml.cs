/*
 * Code-behind for a password dialog body whose state lives in a PasswordSetting object, created
 * lazily when none is assigned. On load the setting becomes the DataContext and focus goes to the
 * first relevant box for the mode. Each password box copies its text into the setting and
 * re-evaluates whether OK may be pressed. The buttons only record a PasswordResult, and Return in
 * the new or confirm box triggers OK when it is enabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for PasswordControl.xaml
    /// </summary>
    public partial class PasswordControl : UserControl
    {
        #region Fields
        PasswordSetting _setting;
        #endregion Fields

        #region Constructors

        public PasswordControl()
        {
            InitializeComponent();
            this.Loaded += this.PasswordControl_Loaded;
        }

        #endregion Constructors

        #region Methods

        private void PasswordControl_Loaded(object sender, RoutedEventArgs e)
        {
                // The DataContext is assigned at load time, so a Setting supplied before the
                // control loads is the one the bindings see.
                this.DataContext = Setting;
                if (Setting.Mode == PasswordModes.ChangePassword)
                {
                    Keyboard.Focus(passwordBoxOld);
                }
                else
                {
                    Keyboard.Focus(passwordBox);
                }
            
        }

        #endregion Methods
        #region Properties

        /// <summary>
        /// The getter never returns null; reading it before assignment creates a default
        /// PasswordSetting that later assignments replace.
        /// </summary>
        public PasswordSetting Setting
        {
            get
            {
                if (_setting == null)
                {
                    _setting = new PasswordSetting();
                }
                return _setting;
            }
            set
            {
                _setting = value;
            }
        }

        #endregion Properties
        #region Events handlers

        private void PasswordBoxOld_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Setting.OldPassword = passwordBoxOld.Password;
            PasswordDialogOkEnability();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Setting.Password = passwordBox.Password;
            PasswordDialogOkEnability();
        }

        /// <summary>
        /// EnterPassword needs a non-empty password, and SetPassword needs matching non-empty
        /// password and confirmation. ChangePassword needs the old password plus a matching pair,
        /// which may be empty: old "a" with both new boxes empty enables OK. Any other mode leaves
        /// the button state unchanged.
        /// </summary>
        private void PasswordDialogOkEnability()
        {
            switch (Setting.Mode)
            {
                case PasswordModes.EnterPassword:
                    ButtonOK.IsEnabled = !string.IsNullOrEmpty(Setting.Password);
                    break;
                case PasswordModes.SetPassword:
                    ButtonOK.IsEnabled = !string.IsNullOrEmpty(Setting.Password) &&
                                         !string.IsNullOrEmpty(Setting.ConfirmPassword) &&
                                         Setting.Password.Equals(Setting.ConfirmPassword);
                    break;
                case PasswordModes.ChangePassword:
                    ButtonOK.IsEnabled = !string.IsNullOrEmpty(Setting.OldPassword) &&
                                         ((Setting.Password == Setting.ConfirmPassword) ||
                                          (string.IsNullOrEmpty(Setting.Password) && string.IsNullOrEmpty(Setting.ConfirmPassword)));
                    break;
            }
        }

        private void PasswordBoxConfirm_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Setting.ConfirmPassword = passwordBoxConfirm.Password;
            PasswordDialogOkEnability();
        }

        /// <summary>
        /// Only stores the result; nothing here closes a window or checks the passwords.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Setting.Result = PasswordResult.OK;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Setting.Result = PasswordResult.Cancel;
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            Setting.Result = PasswordResult.Delete;
        }

        private void passwordBox_KeyUp(object sender, KeyEventArgs e)
        {
            PasswordDialogOkEnability();
            if (e.Key == Key.Return)
            {
                if (ButtonOK.IsEnabled)
                {
                    // The handler is called directly, so the button's Click event is not raised
                    // and other Click subscribers do not run.
                    this.ButtonOK_Click(ButtonOK, new RoutedEventArgs());
                }
            }
        }

        private void passwordBoxConfirm_KeyUp(object sender, KeyEventArgs e)
        {
            PasswordDialogOkEnability();
            if (e.Key == Key.Return)
            {
                if (ButtonOK.IsEnabled)
                {
                    this.ButtonOK_Click(ButtonOK, new RoutedEventArgs());
                }
            }
        }

        /// <summary>
        /// Unlike the other two boxes, Return here does not submit.
        /// </summary>
        private void passwordBoxOld_KeyUp(object sender, KeyEventArgs e)
        {
            PasswordDialogOkEnability();
        }

        #endregion Events handlers
    }
}
