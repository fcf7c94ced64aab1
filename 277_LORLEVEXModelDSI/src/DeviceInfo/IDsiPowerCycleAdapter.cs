namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System.Collections.Generic;
    using Core;
    using Utilities;

    /// <summary>
    /// Represents an adapter that will power cycle all of the required
    /// Comm ports used during a download/upload.
    /// </summary>
    public interface IDsiPowerCycleAdapter : IReadable, IWritable<bool>
    {
        /// <summary>
        /// Attempts to power cycle the ports with the given token.
        /// </summary>
        Result PowerCyclePorts(
            TaskToken token,
            IEnumerable<byte> ports);
    }
}
