using LORLEVEX.Utilities.Message;
using System;


namespace LORLEVEX.Model.Core
{    /// <summary>
    /// Contains methods to manager trend and changing data on a <see cref="IConnection"/>
    /// </summary>
    public static class TrendManager
    {
        /// <summary>
        /// Gets a handler that allows for the changing data to be suspended while the easy synchronization code is operating.
        /// </summary>
        /// <param name="connection">the connection to get the trends for</param>
        public static IDisposable GetTrendPause(this IConnection connection)
        {
            // Returns whatever CentralManager supplies; disposing it is expected to end the pause.
            return CentralManager.GetPause(connection);
        }
    }
}
