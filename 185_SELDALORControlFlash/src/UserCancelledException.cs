/*
 * Thrown when reading the device id fails; callers swallow it silently.
 */
using System;

namespace SELDALOR.ControlFlash
{
    [Serializable]
    public class UserCancelledException : Exception
    {
        public UserCancelledException()
        {}
    }
}
