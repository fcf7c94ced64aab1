namespace ZalveLia.ObviFen.DeviceManagement
{
	using System;

	/// <summary>
	/// Target execution events description.
	/// </summary>
	public interface IIsa5TargetExecutionEvents
    {
        /// <summary>
        /// Fired before an execution.
        /// </summary>
        event EventHandler BeforeInvoke;

        /// <summary>
        /// Fired after an execution.
        /// </summary>
        event EventHandler AfterInvoke;

        /// <summary>
        /// Gets or sets the action to be executed to know whether
        /// there is a need for an execution.
        /// </summary>
        IIsa5TargetCustomQuery CustomQuery
        {
            // This query runs to decide whether an execution is needed; null leaves that decision
            // to the default.
            get;
            set;
        }

    }
}
