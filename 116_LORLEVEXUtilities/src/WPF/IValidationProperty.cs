namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// To be referred to as the 'IValidationProperty' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IValidationProperty'.
    /// </summary>
    public interface IValidationProperty
    {
        string PropertyName { get; }
        bool IsFocused { get; set; }
        /// <summary>
        /// The options decide which rules run, such as change-time or apply-time rules.
        /// </summary>
        void PerformValidation(ValidationOptionsExtended options);
        bool HasErrors { get; }
        /// <summary>
        /// Stores an error object supplied from outside.
        /// </summary>
        void SetError(object error);
        void ClearErrors();
    }
}
