/*
 * A cleanable configuration view that exposes its framework view model.
 */
using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
	public interface ILcDeviceConfigView : ICleanable
	{
		ILcConfigViewFrameworkVM ViewModel { get; }
	}
}
