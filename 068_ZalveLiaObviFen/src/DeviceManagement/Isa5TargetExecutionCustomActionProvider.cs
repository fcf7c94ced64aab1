namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents extended services acting on a plug-in in a target.
    /// </summary>
    public class Isa5TargetExecutionCustomActionProvider : Isa5TargetExecutionEvents, IIsa5TargetExecutionCustomActionProvider
    {
        /// <summary>
        /// Gets or sets the extended services that manage the invocation of particular actions.
        /// </summary>
        /// <value>The extended services that manage the invocation of particular actions.</value>
        public IIsa5TargetCustomInvoke CustomInvoke
        {
            // Optional hook; null means the action has no custom invocation.
            get;
            set;
        }
    }
}
