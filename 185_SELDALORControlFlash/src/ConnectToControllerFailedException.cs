/*
 * Exception for a failed controller connection, carrying no message or data.
 */
using System;

namespace SELDALOR.ControlFlash
{
    [Serializable]
    public class ConnectToControllerFailedException : Exception
    {
        public ConnectToControllerFailedException()
        {}
    }
}
