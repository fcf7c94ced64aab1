namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// To be referred to as the 'IValidationState' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IValidationState'.
    /// </summary>
    public interface IValidationState : ISetFocus
    {
        /// <summary>
        /// Inherits SetFocus, so a view with errors can be focused.
        /// </summary>
        bool HasValidationErrors();
        /// <summary>
        /// Shows whether the implementer has finished loading.
        /// </summary>
        bool HasBeenLoaded { get; }
    }
}
