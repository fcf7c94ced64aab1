/*
 * Exception that carries a message plus several inner exceptions.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.AutomationInterface.Types.Exceptions
{
    [Serializable]
    public class OpenProjectFailedException : Exception
    {
        private List<Exception> _innerException;

        public OpenProjectFailedException(string message, IEnumerable<Exception> innerExceptions) : base(message)
        {
            // Copies the sequence into a list at construction; a null sequence makes the List
            // constructor throw ArgumentNullException.
            _innerException = new List<Exception>(innerExceptions);
        }

        public IEnumerable<Exception> InnerExceptions => _innerException;

    }
}
