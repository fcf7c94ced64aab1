namespace LORLEVEX.Utilities.WPF
{
    using System.Collections.Generic;

    /// <summary>
    /// To be referred to as the 'IValidationRulesSource' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IValidationRulesSource'.
    /// </summary>
    public interface IValidationRulesSource
    {
        /// <summary>
        /// Rules supplied to the validation framework.
        /// </summary>
        IEnumerable<IValidationRule> Rules { get; }
    }
}
