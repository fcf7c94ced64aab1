/*
 * A disposable store that writes device data and reads it back by device id.
 */
using System;

namespace NORSAREX.Device.Interfaces
{
	public interface IObjectStore : IDisposable
	{
		bool IsOpen { get; }
		void Close();
		void Write(IDeviceData deviceData);
		IDeviceData Read(int deviceId);
	}
}
