namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Interface to provide device details and configure view.
    /// </summary>
    public interface IDeviceDetailsCtrl
    {
        /// <summary>
		/// Gets device details view model.
		/// </summary>
        IDeviceDetailsVM ViewModle { get;}

        /// <summary>
		/// Gets device cinfigure Views.
		/// </summary>
        ILcDeviceConfigView ConfigureView { get;}

        /// <summary>
        /// This cleanup is declared directly and is not inherited from ICleanable.
        /// </summary>
        void Cleanup();
    }
}
