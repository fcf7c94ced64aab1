namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// The kind of a data constraint.
    /// </summary>
    public enum AcfDataConstraintType
    {
        PrimaryKey,
        ForeignKey,
        RelevantKey
    }
}
