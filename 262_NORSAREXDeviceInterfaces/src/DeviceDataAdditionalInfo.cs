/*
 * Holds the active configuration index and the configuration count, and a new instance starts both
 * at OperationModesNumber.First.
 */
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
	public class DeviceDataAdditionalInfo
	{
		public DeviceDataAdditionalInfo() {
			this.ActivedConfigurationIndex = OperationModesNumber.First;
			this.ConfigurationCount = OperationModesNumber.First;
		}
		public OperationModesNumber ActivedConfigurationIndex {
			get;
			set;
		}
		public OperationModesNumber ConfigurationCount {
			get;
			set;
		}
	}
}
