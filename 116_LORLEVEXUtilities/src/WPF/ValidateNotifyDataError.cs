/*
 * Adds validation on top of NotifyDataErrorInfo. Derived classes supply two checks per property,
 * one for change time and one for apply time. PerformValidation records the error from the chosen
 * check or clears the property's errors. A property change notification runs the change-time check
 * before notifying, and losing focus runs both checks.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Utilities.WPF
{
    public abstract class ValidateNotifyDataError : NotifyDataErrorInfo
    {
        public void PerformValidation(string property, ValidationOptions options)
        {
            object error;
            switch (options)
            {
                case ValidationOptions.OnChange:
                    if (IsValidOnChanged(property, out error) == false)
                        SetError(property, error);
                    else
                        ClearErrors(property);
                    break;
                case ValidationOptions.OnApply:
                    if (IsValidOnApply(property, out error) == false)
                        SetError(property, error);
                    else
                        ClearErrors(property);
                    break;
                case ValidationOptions.Full:
                    bool onChange = IsValidOnChanged(property, out error);
                    // Full runs the apply check only when the change check passes, so error holds
                    // the first failure. For example, a value that fails both checks reports the
                    // change-time error.
                    if (onChange) onChange = IsValidOnApply(property, out error);
                    if (onChange == false)
                        SetError(property, error);
                    else
                        ClearErrors(property);
                    break;
                default:
                    // Any other enum value, such as an integer cast to ValidationOptions, throws.
                    throw new InvalidEnumArgumentException();
            }
        }

        protected abstract bool IsValidOnChanged(string property, out object error);

        protected abstract bool IsValidOnApply(string property, out object error);

        public void PropertyFocusChanged(string property, bool isFocused)
        {
            if (isFocused == false)
                PerformValidation(property, ValidationOptions.Full);
        }

        public void RaisePropertyChanged([CallerMemberName]string property="")
        {
            PerformValidation(property, ValidationOptions.OnChange);
            base.RaisePropertyChanged(property);
        }
    }
}
