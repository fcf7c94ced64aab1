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
        Delete = 3
    }
}
