namespace LORLEVEX.Model.DSI.Faults
{
    using Core;

    /// <summary>
    /// Writable value data holder that knows how to issue a fault
    /// service and has the current fault service flag in it.
    /// </summary>
    public interface IDsiFaultService : IWritableData<bool>
    {
        /// <summary>
        /// Which object is associated with this value.
        /// </summary>
        IDsiFaultsClass Manager { get; }        
    }
}
