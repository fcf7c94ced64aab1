/*
 * Thrown when no firmware scripts match the device's electronic key.
 */
using System;

namespace SELDALOR.ControlFlash
{
    [Serializable]
    public class FirmwareFilesMissingException : Exception
    {
        public FirmwareFilesMissingException(string message) : base(message)
        {
        }
    }
}
