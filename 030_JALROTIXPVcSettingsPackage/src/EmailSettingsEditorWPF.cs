using System.Security;
using System.Windows.Controls;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcSettingsPackage.VM;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// The e-mail settings page: its view model is the page's data context. A password handed in
    /// from outside the page (SetPassword) is stored, encrypted, by TriggerSavingEmailPassword.
    /// </summary>
    public class EmailSettingsEditorWPF : UserControl
    {
        private readonly VMEmailSettings m_ViewModel;
        private string m_Password;

        public EmailSettingsEditorWPF()
        {
            m_ViewModel = new VMEmailSettings(new VisualStudioShellInstance());
            DataContext = m_ViewModel;
        }

        public void SetPassword(string password)
        {
            m_Password = password ?? string.Empty;
        }

        public void TriggerSavingEmailPassword()
        {
            if (m_Password == null)
            {
                return;
            }
            var password = new SecureString();
            foreach (char c in m_Password)
            {
                password.AppendChar(c);
            }
            m_ViewModel.EmailSenderPassword = password;
            m_Password = null;
        }
    }
}
