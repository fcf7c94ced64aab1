namespace ZalveLia.DotNet.Util
{
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Finds the window that a WPF dialog is to be owned by.
    /// </summary>
    public static class WpfWindowUtils
    {
        /// <summary>
        /// The active window of the WPF application, else its main window; null when the process
        /// has no WPF application (the dialog then has no owner).
        /// </summary>
        public static object ResolveOwnerWpf()
        {
            Application application = Application.Current;
            if (application == null) return null;
            return application.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive) ?? application.MainWindow;
        }
    }
}
