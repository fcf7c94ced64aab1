namespace LORLEVEX.Model.DSI.Faults
{
    using Core;

    /// <summary>
    /// Value object that knows how to load a single fault and
    /// implement and have in the information about the service
    /// command used to perform a clear on the fault.
    /// </summary>
    public interface IDsiFault : IChangingData<DsiFaultData>, ITrendData
    {
        /// <summary>
        /// The fault instance, or index in the device-defined
        /// record. The key of the ReadOnlyDictionary.
        /// </summary>
        ushort FaultNumber { get; }

        /// <summary>
        /// Which object is associated with this value.
        /// </summary>
        IDsiFaultsClass Manager { get; }
    }
}
