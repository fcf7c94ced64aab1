/*
 * Helpers that run chains of validate delegates and hook a control's own error text into a
 * property's validation. AddControlErrorRule adds a view-layer, on-change rule that fails whenever
 * the returned ControlErrorMessage holds non-blank text. The given factory turns that text into
 * the error object.
 */
using System;
using System.Collections.Generic;

using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
    public static class ValidationExtensions
    {
        public static bool PerformValidation<T>(this IEnumerable<Validate<T>> source,
            T value, out object error)
        {
            Guard.ArgumentNotNull(source, "source");

            // Stops at the first failing delegate and keeps its error; an empty sequence passes
            // with a null error.
            foreach (var validate in source)
            {
                if (validate(value, out error) == false)
                {
                    return false;
                }
            }

            error = null;
            return true;
        }

        public static ControlErrorMessage<T> AddControlErrorRule<T>
            (this IValidationProperty<T> property, 
            Func<string, object> createErrorObject)
        {
            Guard.ArgumentNotNull(property, "property");
            Guard.ArgumentNotNull(createErrorObject, "createErrorObject");

            ControlErrorMessage<T> controlMessage = 
                new ControlErrorMessage<T>(property);

            property.AddValidation(
                HandleErrorMessage<T>(
                    () => controlMessage.ErrorMessage, createErrorObject),
                         IsValidOn.Change, ValidationSource.ViewLayer);

            return controlMessage;
        }

        static Validate<T> HandleErrorMessage<T>(Func<string> getErrorMessage, 
            Func<string, object> createErrorObject)
        {
            return delegate(T valueType, out object error)
            {
                // The message is read on every call rather than captured once. Text set later on
                // the ControlErrorMessage, whose setter itself triggers validation, is therefore
                // seen by the next run.
                if (getErrorMessage().IsNullOrWhiteSpace() == false)
                {
                    error = createErrorObject(getErrorMessage());
                    return false;
                }

                error = null;
                return true;
            };
        }
    }
}
