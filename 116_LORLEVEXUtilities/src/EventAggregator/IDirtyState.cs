namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// To be referred to as the 'IDirtyState' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IDirtyState'.
    /// </summary>
    public interface IDirtyState
    {
        /// <summary>
        /// Returns true when there are unsaved changes.
        /// </summary>
        bool IsDirty();
    }
}
