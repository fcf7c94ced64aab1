namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Defines method to be invoked when command is executed.
    /// </summary>
	public interface IDelegateCommand
	{
        /// <summary>
        /// The method to be invoked synchronously when the command is executed.
        /// </summary>
        /// <param name="parameter">parameter for that method</param>
        void Execute(object parameter);
	}
}
