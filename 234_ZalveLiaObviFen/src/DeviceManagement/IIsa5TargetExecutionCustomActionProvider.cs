namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Custom execution container.
    /// </summary>
    public interface IIsa5TargetExecutionCustomActionProvider : IIsa5TargetExecutionEvents
    {
        /// <summary>
        /// Gets or sets the action associated with the custom actions.
        /// </summary>
        IIsa5TargetCustomInvoke CustomInvoke
        {
            // A null value means no custom action runs for this execution.
            get;
            set;
        }
    }
}
