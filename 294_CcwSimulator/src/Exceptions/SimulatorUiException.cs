/*
 * Defines the simulator's UI exception type, derived from SystemException, with three constructors
 * that forward the message and inner exception to the base class.
 */
using System;

namespace Ccw.Simulator.Exceptions
{
    [Serializable]
    public class SimulatorUiException : SystemException
    {
        public SimulatorUiException()
        {
        }

        public SimulatorUiException(string message)
            : base(message)
        {
        }

        public SimulatorUiException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
