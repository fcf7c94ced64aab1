/*
 * Exception type with the three standard constructors, each passing the message and inner
 * exception, where given, straight to Exception.
 */
using System;

namespace SELDALOR.AutomationInterface.Types.Exceptions
{
    public class CatalogNotFoundException : Exception
    {
        public CatalogNotFoundException()
        {
        }

        public CatalogNotFoundException(string message)
            : base(message)
        {
        }

        public CatalogNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
