namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// To be referred to as the 'IValidationProperty&lt;T&gt;' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IValidationProperty&lt;T&gt;'.
    /// </summary>
    public interface IValidationProperty<T> : IValidationProperty
    {
        T Value { get; set; }
        /// <summary>
        /// The Validate delegate returns false and sets the error on failure. The source defaults
        /// to DataLayer.
        /// </summary>
        void AddValidation(Validate<T> isValid, IsValidOn type, ValidationSource source = ValidationSource.DataLayer);
    }
}
