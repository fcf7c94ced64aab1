/*
 * Wraps a value of type T with an Error flag, so one object can carry both the outcome and the
 * result. The properties have private setters and are assigned only in the constructors, so an
 * instance never changes after it is created.
 */
using System.Security.Principal;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;

namespace EvvoLor
{
    #region ReturnedValue

    // Timer or thread callbacks require a return type and can't return several values such as boolean and resulting value
    internal class ReturnedValue<T>
    {
        // Error
        public ReturnedValue()
        {
            // When no value is given, the object marks a failure and Value is left at T's default.
            Error = true;
            Value = default(T); // PASS default value for <T> even if T isnotavalriable type
        }

        public ReturnedValue(T value, bool error)
        {
            this.Error = error;
            this.Value = value;
        }

        public ReturnedValue(T value)
        {
            this.Error = false;
            this.Value = value;
        }

        public bool Error { get; private set; }

        public T Value { get; private set; }
    }
    #endregion
}
