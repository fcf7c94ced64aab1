namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// What an import does with a row that already exists.
    /// </summary>
    public enum DuplicateDefaultAction
    {
        NoDuplicateExpected,
        New,
        Skip,
        Overwrite,
        Update,
        Merge,
        Append,
        Remove
    }
}
