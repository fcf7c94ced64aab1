namespace LORLEVEX.Model.DSI.Faults
{
    using DpiFileGroups = Model.DPI.FileGroups;
    using Core;

    /// <summary>
    /// Provides read sources to the Faults objects.
    /// </summary>
    public interface IFaultsDpiLiveAdapterFactory
    {
        /// <summary>
        /// Gets a source that sends a fault services query.
        /// </summary>
        /// <param name="owner">The value holder that will be notified
        /// when an update is completed.</param>
        /// <param name="service">Which fault service to request to pass on
        /// to the actual command.</param>
        /// <returns>An object which can read and write data.</returns>
        IWritable<bool> GetFaultCommandReaderWriter(
            IDsiFaultService owner,
            DsiFaultService service);

        /// <summary>
        /// Gets a source that contains all bytes for a given
        /// fault record.
        /// </summary>
        /// <param name="owner">The value holder that will be notified
        /// when an update is completed.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetFaultReadFullReader(
            IDsiFault owner);
    }
}
