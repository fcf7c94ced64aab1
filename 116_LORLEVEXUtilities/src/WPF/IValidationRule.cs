namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// To be referred to as the 'IValidationRule' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IValidationRule'.
    /// </summary>
    public interface IValidationRule
    {
        /// <summary>
        /// Links the rule to the property it checks by name.
        /// </summary>
        string PropertyName { get; }
        ValidationSource Source { get; }
    }
}
