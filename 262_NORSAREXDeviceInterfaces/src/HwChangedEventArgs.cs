/*
 * Event data carrying a nullable HwType, where null passes through unchanged.
 */
using System;
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
	public class HwChangedEventArgs : EventArgs
	{

		public HwType? HwType {
			get;
			private set;
		}
		public HwChangedEventArgs(HwType? hwType) {
			this.HwType = hwType;
		}
	}
}
