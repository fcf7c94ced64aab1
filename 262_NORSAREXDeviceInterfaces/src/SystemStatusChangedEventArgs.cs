/*
 * Event data that carries the new system status, which can be set only through the constructor.
 */
using System;

namespace NORSAREX.Device.Interfaces
{
	public class SystemStatusChangedEventArgs : EventArgs
	{
        public SystemStatusChangedEventArgs(Enums.SystemStatus newValue)
        {
            this.CurrentSystemStatus = newValue;
        }

        public Enums.SystemStatus CurrentSystemStatus
		{
            get;
            private set;
		}
	}
}
