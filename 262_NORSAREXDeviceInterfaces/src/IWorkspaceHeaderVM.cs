using NORSAREX.Base;
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
	/// Contains commands to control workspace header view.
	/// </summary>
    public interface IWorkspaceHeaderVM : ICleanable
    {
        /// <summary>
        /// Gets device status view model.
        /// </summary>
        IDeviceStatusVM DeviceStatusVM { get; }

        /// <summary>
        /// Gets command for Diagnose page.
        /// </summary>
        IDelegateCommand DiagnoseCmd { get; }

        /// <summary>
        /// Gets command for parameter page.
        /// </summary>
		IDelegateCommand ParameterCmd { get; }

        /// <summary>
        /// Gets or sets connection path according to the communication driver.
        /// </summary>
        string ConnectionPath { get; set; }

        /// <summary>
		/// Gets value indicates whether show parameter button or not.
		/// </summary>
        bool ShowParameterButton { get; }

        /// <summary>
        /// Update the HW type of the device
        /// </summary>
        /// <param name="hwType">HwType</param>
        void UpdateHwType(HwType hwType);
    }
}
