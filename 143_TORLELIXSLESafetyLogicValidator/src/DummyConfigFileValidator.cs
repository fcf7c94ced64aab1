using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Dummy config file validator, nothing to validate.
    /// </summary>
    public class DummyConfigFileValidator : IConfigFileValidator
    {
        /// <summary>
        /// Always returns a new empty list, so callers may add to it without affecting anything
        /// else.
        /// </summary>
        public List<ValidationError> Validate()
        {
            return new List<ValidationError>();
        }
    }
}
