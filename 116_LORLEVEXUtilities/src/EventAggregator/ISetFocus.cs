namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// To be referred to as the 'ISetFocus' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ISetFocus'.
    /// </summary>
    public interface ISetFocus
    {
        /// <summary>
        /// Moves keyboard focus to the implementer.
        /// </summary>
        void SetFocus();
    }
}
