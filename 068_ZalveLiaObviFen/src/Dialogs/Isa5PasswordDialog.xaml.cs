/*
 * A WPF window that hosts a password control and reports its outcome through a PasswordSetting.
 * Once loaded, it hands the setting to the control and watches for a change to Result, which
 * closes the window. Escape, or any close without a result, first unsubscribes and then sets
 * Result to Canceled, so that assignment cannot call Close a second time.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Controls;

// ReSharper disable CheckNamespace
namespace ZalveLia.ObviFen.Dialogs
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Interaction logic for Isa5PasswordDialog.xaml
    /// </summary>
    public partial class Isa5PasswordDialog : Window
    {
        readonly PasswordSetting _setting = new PasswordSetting();

        public Isa5PasswordDialog()
        {
            InitializeComponent();

            Loaded += PasswordDialogLoaded;
            // Set here so the help keyword is ready before the window loads; CommandHelpExecuted
            // reads it.
            Settings.HelpLink = "Coll_ISa5_acf.cam_ISa5.setting_project_access_control";
        }

        public PasswordSetting Settings
        {
            get { return _setting; }
        }

        protected virtual void PasswordDialogLoaded(object sender, RoutedEventArgs e)
        {
            // Done on Loaded rather than in the constructor, so passwordControl already exists.
            passwordControl.Setting = _setting;
            Settings.PropertyChanged += (SettingsPropertyChanged);
        }

        void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Settings.GetPropertyName(p => p.Result))
            {
                Close();
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Both Ok and Cancel give DialogResult true. Any other result, such as closing from
            // the title bar, gives false and is recorded as Canceled.
            if (Settings.Result == PasswordResult.Ok || Settings.Result == PasswordResult.Cancel)
            {
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
                Settings.PropertyChanged -= SettingsPropertyChanged;
                Settings.Result = PasswordResult.Canceled;
            }
            base.OnClosing(e);
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Settings.PropertyChanged -= SettingsPropertyChanged;
                Settings.Result = PasswordResult.Canceled;
                Close();
            }
        }

        private void CommandHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // If the shell offers no help service of this type, the cast gives null and no help is
            // shown.
            var vsHelp = AcfShell.Shell.GetService(typeof(Microsoft.VisualStudio.VSHelp.SVsHelp)) as Microsoft.VisualStudio.VSHelp80.Help2;
            if (vsHelp != null)
            {
                vsHelp.DisplayTopicFromF1Keyword(Settings.HelpLink);
            }
        }
    }
}
