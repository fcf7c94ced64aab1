namespace ZalveLia.ObviFen.DataImport
{
    using System;
    using ZalveLia.Acf;
    using System.Data;
    using ZalveLia.Acf.Core.DistributedComponents;

    /// <summary>
    /// Represents an import session for importing network data (bindings, OEM parameters) into the ZalveLia V5 environment.
    /// </summary>
    public interface IIsa5DataImportSession : IAcfImportSession
    {
        /// <summary>
        /// Occurs when a target is imported
        /// </summary>
        event Action<IAcfElement, DataRow, DataRow> TargetImported;

        /// <summary>
        /// Occurs when a row is imported
        /// </summary>
        event Action<IAcfElement, IAcfElement, DataRow> RowImported;
         
        /// <summary>
        /// Occurs when a row is added after an import.
        /// </summary>
        event Action<DataRow, DataRow, DataRow> RowAdded;
    }
}
