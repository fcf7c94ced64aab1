// Stand-in for the WPF framework assembly (PresentationFramework), which Mono does not have: the
// validation-rule types that a dialog's input rules derive from, so that those rules load and run
// without WPF. A rule answers a ValidationResult; no binding or adorner applies it here.
using System.Globalization;

namespace System.Windows.Controls
{
    public abstract class ValidationRule
    {
        public abstract ValidationResult Validate(object value, CultureInfo cultureInfo);
    }

    public class ValidationResult
    {
        private static readonly ValidationResult valid = new ValidationResult(true, null);

        public ValidationResult(bool isValid, object errorContent)
        {
            IsValid = isValid;
            ErrorContent = errorContent;
        }

        public bool IsValid { get; }

        public object ErrorContent { get; }

        public static ValidationResult ValidResult => valid;
    }
}
