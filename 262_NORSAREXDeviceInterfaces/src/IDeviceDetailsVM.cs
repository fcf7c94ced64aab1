using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
	/// Interface to device details.
	/// </summary>
    public interface IDeviceDetailsVM : ICleanable
    {
        /// <summary>
		/// Gets workspace header view model
		/// </summary>
        IWorkspaceHeaderVM WorkspaceHeaderVM { get; }
    }
}
