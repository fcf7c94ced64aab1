using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Allows for validating the SLE block definition.
    /// </summary>
    public interface ILogicValidator
    {
        /// <summary>
        /// SLE Model Validator
        /// </summary>
        /// <param name="sleModel">sleModel</param>
        /// <returns>List of validation errors.</returns>
        List<ValidationError> Validate(ISafetyLogicEditorModelBase sleModel);
    }
}
