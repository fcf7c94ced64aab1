namespace PluginsInstall
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// MainForm closes itself in its constructor when the paths are wrong or help was shown;
        /// the exit code it sets is returned.
        /// </summary>
        [STAThread]
        private static int Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var form = new MainForm();
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }

            return Environment.ExitCode;
        }
    }
}
