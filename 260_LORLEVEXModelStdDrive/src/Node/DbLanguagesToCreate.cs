namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Language databases to create.
    /// </summary>
    public enum DbLanguagesToCreate
    {
        /// <summary>
        /// Create only the current language's database.
        /// </summary>
        Current = 0,

        /// <summary>
        /// Create the common set of languages recommended for a software article.
        /// </summary>
        Software = 1,

        /// <summary>
        /// Create language databases for all available languages.
        /// </summary>
        All = 2
    }
}
