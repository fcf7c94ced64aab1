using System.Diagnostics;
using System.Windows.Navigation;

namespace SELDALOR.AboutBox
{
    /// <summary>
    /// Interaction logic for HomePage.cs
    /// </summary>
    public partial class HomePage : System.Windows.Controls.Page
    {
        public HomePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This hyperlink does not navigate to any place inside the app
        /// Clicking on the support link opens the requested address
        /// with the default handler of the system.
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">request navigation event argument</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The URI is handed to the shell, so it opens in the system default handler rather
            // than inside the Frame.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // mark as handled
            e.Handled = true;
        }
    }
}
