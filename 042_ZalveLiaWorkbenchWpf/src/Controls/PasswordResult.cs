namespace ZalveLia.Workbench.Wpf.Controls
{
    public enum PasswordResult
    {
        /// <summary>
        /// Zero is the default value, before any dialog result is set.
        /// </summary>
        None = 0,
        OK = 1,
        Cancel = 2,
        Delete = 3,
        // 068's dialog reads the OK button's result as Ok.
        Ok = OK,
        // Set by 068's dialog when it is closed by Escape or its frame (neither OK nor Cancel);
        // the next free value, as no file gives one.
        Canceled = 4
    }
}
