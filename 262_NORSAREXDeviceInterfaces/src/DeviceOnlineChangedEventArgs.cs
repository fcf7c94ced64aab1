/*
 * Event data pairing a device id with its online flag, both fixed once constructed.
 */
using System;

namespace NORSAREX.Device.Interfaces
{
	public class DeviceOnlineChangedEventArgs : EventArgs
	{
		public int DeviceId {
			get;
			private set;
		}

		public bool IsOnline {
			get;
			private set;
		}
		public DeviceOnlineChangedEventArgs(int deviceId, bool isOnline) {
			this.DeviceId = deviceId;
			this.IsOnline = isOnline;
		}
	}
}
