using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Represents a failed validation or writing operation
    /// </summary>
    public class ValidatedWriteResults
    {
        /// <summary>
        /// Gets or sets the result from validating data
        /// </summary>
        public Result ValidateResult { get; set; }

        /// <summary>
        /// Gets or sets the result from writing data
        /// </summary>
        public Result WriteResult { get; set; }

        /// <summary>
        /// Throws if either <see cref="ValidateResult"/> or <see cref="WriteResult"/> indicate a failure
        /// </summary>
        public void ThrowIfNotSuccess()
        {
            // Validation is checked first, so a failed validation throws before the write result
            // is looked at; both results must be set, since either being null throws on access.
            ValidateResult.ThrowIfNotSuccess();
            WriteResult.ThrowIfNotSuccess();
        }
    }
}
