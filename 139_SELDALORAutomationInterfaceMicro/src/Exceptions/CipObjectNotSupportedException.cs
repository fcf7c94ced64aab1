/*
 * An exception that can only be created with a message, since the parameterless constructor is
 * private.
 */
using System;

namespace SELDALOR.AutomationInterface.Micro800.Types.Exceptions
{
    public class CipObjectNotSupportedException : Exception
    {
        private CipObjectNotSupportedException()
        {
        }

        public CipObjectNotSupportedException(string message)
            : base(message)
        {
        }
    }
}
