namespace NORSAREX.Device.Interfaces.Comm
{
    /// <summary>
	/// Define method to execute Action.
	/// </summary>
    public interface IActionExecutor
    {
        /// <summary>
		/// Execute the specified action.
		/// </summary>
        int ExecuteAction();
    }
}
