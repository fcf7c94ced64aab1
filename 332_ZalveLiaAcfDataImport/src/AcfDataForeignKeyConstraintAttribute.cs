using System;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// How an import follows a foreign key; the flags combine.
    /// </summary>
    [Flags]
    public enum AcfDataForeignKeyConstraintAttribute
    {
        None = 0,
        Normal = None,
        CascadeInsert = 0x01,
        AcceptDeleteCascade = 0x02,
        Inherited = 0x04,
        InheritRelationColumnValue = 0x08,
        IsReferenceable = 0x10
    }
}
