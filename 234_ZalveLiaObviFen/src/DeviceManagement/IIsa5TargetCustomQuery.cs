namespace ZalveLia.ObviFen.DeviceManagement
{
	using System;

	/// <summary>
	/// Defines the behavior of custom query object.
	/// </summary>
	/// <remarks><para>This interface allows the control product to query one or more external resources
	/// following an internal event.</para>
	/// <para>Workbench connects the <see cref="IIsa5TargetExecutionEvents.CustomQuery"/> property 
	/// to the <see cref="IIsa5TargetExecutionEvents"/> interface. This object executed when 
	/// the Workbench event occurs and its reponse to the query are analysed.</para>
	/// </remarks>
	public interface IIsa5TargetCustomQuery
	{
		/// <summary>
		/// Event to raise.
		/// </summary>
		void Query(object sender, EventArgs args);
	}
}
