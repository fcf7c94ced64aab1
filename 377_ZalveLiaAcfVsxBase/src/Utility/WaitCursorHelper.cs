namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the wait cursor until the application is idle again, so a long operation started from
    /// the UI needs no matching reset call.
    /// </summary>
    public static class WaitCursorHelper
    {
        private static bool _shown;

        public static void Show()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!_shown)
            {
                _shown = true;
                Application.Idle += OnIdle;
            }
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            Application.Idle -= OnIdle;
            _shown = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
