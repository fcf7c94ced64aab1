/*
 * Carries a device id, a connection flag and parameter ids for device monitor events.
 */
using System;

namespace TorvaZa.TrendingPackage
{
    public class DeviceMonitorEventArgs : EventArgs
    {
        public DeviceMonitorEventArgs(string deviceId, bool? isOnline, ushort[] parameters)
        {
            this.DeviceId = deviceId;
            this.IsConnected = isOnline;
            this.Parameters = parameters;
        }

        public string DeviceId { get; set; }

        /// <summary>
        /// Nullable, and filled from the constructor's isOnline argument.
        /// </summary>
        public bool? IsConnected { get; set; }

        public ushort[] Parameters { get; set; }
    }
}
