/*
 * Event data carrying one cascading number, set in the constructor and read-only afterward.
 */
using System;

namespace NORSAREX.DeviceConfigPages.ViewModel
{
	public class CascadingChangedEventArgs : EventArgs
	{
		public CascadingChangedEventArgs(int cascadingNumber)
		{
			CascadingNumber = cascadingNumber;
		}

		public int CascadingNumber { get; private set; }
	}
}
