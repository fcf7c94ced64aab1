namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Defines a delegate command which asynchronously invokes the Execute method.
    /// </summary>
	public interface IAsyncDelegateCommand
	{
        /// <summary>
        /// The method to be invoked asynchronously when the command is executed.
        /// </summary>
        /// <param name="parameter">parameter of the method</param>
        void Execute(object parameter = null);
	}
}
