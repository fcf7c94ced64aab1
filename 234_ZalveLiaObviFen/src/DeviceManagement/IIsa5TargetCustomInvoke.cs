namespace ZalveLia.ObviFen.DeviceManagement
{
	using System;

	/// <summary>
	/// Defines the behavior of custom invoke object.
	/// </summary>
	/// <remarks><para>This interface allows the control product to react to a user-defined event.</para>
	/// <para>Workbench connects an event handler to the <see cref="IIsa5TargetExecutionCustomActionProvider"/> interface.
	/// This custom invoke object will be executed when this event occurs.</para>
	/// </remarks>
	public interface IIsa5TargetCustomInvoke
    {
        /// <summary>
        /// Event to raise.
        /// </summary>
        void Invoke(object sender, EventArgs args);

    }
}
