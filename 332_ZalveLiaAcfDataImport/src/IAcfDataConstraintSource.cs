namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// A data table that tells the keys an import matches its rows by.
    /// </summary>
    public interface IAcfDataConstraintSource
    {
        AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get; }

        AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get; }

        /// <summary>The key that finds an existing row for an imported one; null when none.</summary>
        AcfDataRelevantKeyConstraint RelevantKeyConstraint { get; }
    }
}
