/*
 * Help window owned by the current main window. OK closes it, and a hyperlink click starts a
 * process for the link's absolute URI.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using NORSAREX.Utilities;

namespace NORSAREX.Dialogs
{
    /// <summary>
    /// Interaction logic for LcOnlineUserManualWindow.xaml
    /// </summary>
    public partial class LcOnlineUserManualWindow
    {
        public LcOnlineUserManualWindow()
        {
            InitializeComponent();
            Owner = MainWindowWrapper.GetCurrentMainWindow();
        }

        private void BtnOK_OnClick(Object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Hyperlink_OnRequestNavigate(Object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marks the request handled so the hyperlink does not navigate inside the window as
            // well.
            e.Handled = true;
        }
    }
}
