/*
 * Checks a string property against minimum and maximum lengths measured in bytes of the system's
 * default encoding, and either returns the failures or throws on them.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using System.Collections.Generic;
using System.Text;

namespace ZalveLia.ObviFen
{
    internal static class Isa5LengthValidator
    {
        internal static ICollection<IAcfValidationResult> GetValidateLengthResults(IAcfElement source, string propertyName, string propertyValue, int minLength, int maxLength)
        {
            var validationResults = new List<IAcfValidationResult>();

            // Null or empty values pass without any check, even when minLength is positive.
            if (string.IsNullOrEmpty(propertyValue))
            {
                return validationResults;
            }

            var encoding = Encoding.Default;

            int byteCount = encoding.GetByteCount(propertyValue);
            // Integer division gives the average bytes per character: "ab" in a one-byte encoding
            // gives 2/2 = 1, while one three-byte character beside one one-byte character gives
            // 4/2 = 2.
            int charSize = byteCount / propertyValue.Length;

            // A negative limit turns its check off.
            if (minLength >= 0 && byteCount < minLength)
            {
                var min = minLength / charSize;

                var result = new Isa5ValidationResult(source, string.Format(Validation.StringLengthAboveMinLength, propertyName, min), false, propertyName);

                validationResults.Add(result);
            }

            if (maxLength >= 0 && byteCount > maxLength)
            {
                // The message shows the byte limit as characters, so a maxLength of 10 with
                // charSize 2 is reported as 5.
                var max = maxLength / charSize;

                var result = new Isa5ValidationResult(source, string.Format(Validation.StringLengthExceedMaxLength, propertyName, max), false, propertyName);

                validationResults.Add(result);
            }

            return validationResults;
        }

        internal static void Validate(IAcfElement source, string propertyName, string propertyValue, int minLength, int maxLength)
        {
            var validationResults = GetValidateLengthResults(source, propertyName, propertyValue, minLength, maxLength);

            Isa5Validator.ThrowInvalidOperationExceptionOnFirstInvalidResult(validationResults);
        }
    }
}
