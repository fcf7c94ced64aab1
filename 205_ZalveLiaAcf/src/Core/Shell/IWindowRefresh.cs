namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Implemented by edit windows that can reload their content when asked.
    /// </summary>
    public interface IWindowRefresh
    {
        /// <summary>
        /// Refresh the edition window.
        /// </summary>
        void Refresh();
    }
}
