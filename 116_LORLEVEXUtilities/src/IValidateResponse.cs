using System.Collections.Generic;
using System.Resources;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Validity of some value is proven with a ValidationResult. Errors or
    /// warnings from user specified mutations are handled as ValidateResults.
    /// Proven validity is ShortLived since it can change arbitrarily. 
    /// An ImmutableResult is used after validity has been lost so as to 
    /// remember the last validity proof. ValidationErrorType "FakeTypeEnum"
    /// values come from ISVValidateResponse.
    /// </summary>
    public interface IValidateResponse
    {
        // specific information about a validation error or a requested command
        object Data { get; set; }
        // a human readable string describing the nature of the validation result
        string MainChangeDescription { get; }
        // a list of strings describing the side effects of a cloned command 
        IList<string> SideEffects { get; }
        // the immutable state for which a Result has been determined
        Result Result { get; set; }
        // determines the "semantic meaning" of the result (error vs. warning)
        ValidationErrorType ValidationErrorType { get; }

        /// <summary>
        /// Builds a confirmation text for the user, presumably from MainChangeDescription and
        /// SideEffects.
        /// </summary>
        string GetConfirmationMessage();

        /// <summary>
        ///  Accepts result and error type. Not immutable.
        /// </summary>
        void SetResult(Result result, ValidationErrorType validationErrorType);
        /// <summary>
        /// Gets result for a given error type. Copies existing data.
        /// </summary>
        Result GetResult(ValidationErrorType errorType);
    }
}
