namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System.Threading.Tasks;
    using Core;

    /// <summary>
    /// Representation of the value of the control bar.  This value is not really
    /// used for much, but is supposed to parallel the way the other values 
    /// in the system work (polling, validation, updates, etc.)
    /// </summary>
    public interface IStdDriveControlBarValue : IChangingData<IStdDriveControlBarInfo>
    {
        /// <summary>
        /// A reference back to the control IO object.
        /// </summary>
        IStdDriveControlIoClass Manager { get; }

        /// <summary>
        /// Process a click on one of the control bar's buttons.
        /// </summary>
        /// <param name="buttonPressed"></param>
        Task CommandPressed(IStdDriveControlBarButtonInfo buttonPressed);

        /// <summary>
        /// Process the release of one of the control bar's buttons.
        /// </summary>
        /// <param name="buttonReleased"></param>
        Task CommandReleased(IStdDriveControlBarButtonInfo buttonReleased);
    }
}
