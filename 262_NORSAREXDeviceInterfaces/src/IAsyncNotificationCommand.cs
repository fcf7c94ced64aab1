namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Define method to be invoked when command is executed, and the visible property for the command.
    /// </summary>
	public interface IAsyncNotificationCommand : IAsyncDelegateCommand
	{
        /// <summary>
        /// Defines if this command should be added to the notification area.
        /// </summary>
        bool IsVisible { get; set; }
	}
}
