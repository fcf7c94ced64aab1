namespace ZalveLia.Acf.Core.DistributedComponents
{
    /// <summary>
    /// What an import does when an element already exists. Default leaves the choice to the import.
    /// </summary>
    public enum AcfImportDuplicateAction
    {
        Default,
        Skip,
        CopyOf,
        Overwrite,
        Merge,
        Create,
        Synchronize,
        Delete,
        Ask,
        // 103's import overwrites after a warning, which has no counterpart, so the next free value is taken.
        OverwriteWithWarning = Ask + 1
    }
}
