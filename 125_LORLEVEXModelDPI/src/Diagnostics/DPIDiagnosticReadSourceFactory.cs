namespace LORLEVEX.Model.DPI.Diagnostics
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;

    /// <summary>
    /// Factory for DPI diagnostic item class adapters
    /// </summary>
    public class DpiDiagnosticReadSourceFactory : IReadSourceFactory
    {
        /// <summary>
        /// Gets the full-read adapter for the diagnostic item
        /// </summary>
        /// <param name="owner">The diagnostic item</param>
        /// <returns>The adapter</returns>
        public IReadable GetOnlineFullReader(IDpiDiagnosticOnlineReadFull owner)
        {
            // The reader uses the connection of the item's manager, so the item must also
            // implement IDpiBasicParameterItemValue or the cast throws.
            return new DiagnosticsOnlineFullDpiAdapter(owner, ((IDpiBasicParameterItemValue)owner).Manager.Connection);
        }

        /// <summary>
        /// Gets the value-writer for the diagnostic item
        /// </summary>
        /// <param name="owner">The diagnostic item</param>
        /// <returns>The adapter</returns>
        public IWritable<DpiParameterData> GetValueWriter(IDpiBasicParameterInternalValue owner)
        {
            // Same cast as for the reader: the owner must also be an IDpiBasicParameterItemValue.
            return new DiagnosticsValueDpiAdapter(owner, ((IDpiBasicParameterItemValue)owner).Manager.Connection);
        }
    }
}
