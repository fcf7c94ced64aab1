namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    /// <summary>
    /// View model interface that needs to handle a text search.
    /// </summary>
    public interface ISearchable
    {
        /// <summary>
        /// Determines if the viewmodel contains the
        /// specified string.
        /// </summary>
        /// <param name="toSearch">The string to search.</param>
        /// <returns>True if the specified string was found.</returns>
        bool HasText(string toSearch);
    }
}
