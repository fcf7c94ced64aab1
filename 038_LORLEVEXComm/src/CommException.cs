using System;

namespace LORLEVEX.Comm
{
    /// <summary>
    /// Thrown when a communication driver cannot start or reach its communication server.
    /// </summary>
    [Serializable]
    public class CommException : Exception
    {
        public CommException(string message) : base(message)
        {
        }
    }
}
