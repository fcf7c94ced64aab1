/*
 * Event data carrying a connection path string, which the private setter fixes at construction.
 */
using System;

namespace NORSAREX.Device.Interfaces
{
	public class ConnectionPathChangedEventArgs : EventArgs
	{
		public string ConnectionPath {
			get;
			private set;
		}
		public ConnectionPathChangedEventArgs(string connectionPath) {
			this.ConnectionPath = connectionPath;
		}
	}
}
