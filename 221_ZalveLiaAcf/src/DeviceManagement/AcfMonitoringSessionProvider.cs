using System;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{

	/// <summary>
	/// Monitoring session provider.
	/// </summary>
	public partial class AcfMonitoringSessionProvider : AcfOnlineSession, IAcfMonitoringSessionProvider
	{

		#region IAcfMonitoringSessionProvider Members
		/// <summary>
		/// Gets a monitoring session for the specified variables.
		/// </summary>
		/// <param name="variables">The variables to monitor.</param>
		/// <param name="updateRate">Update rate for monitoring the variable.</param>
		/// <param name="element">The element defined the application, resource and monitoring list.</param>
		/// <param name="physicalValueEnabled">A value indicating the physical value is enabled.</param>
		/// <param name="lockValueEnabled">A value indicating the locked value is enabled.</param>
		/// <returns>A monitoring session that includes the variables.</returns>
		[CLSCompliant(false)]
		public IAcfMonitoringSession StartMonitoring(ICollection<IAcfVariable> variables, uint updateRate, string element, bool physicalValueEnabled, bool lockValueEnabled)
		{
			// The null check sits inside the lock, so even a call with null waits for SyncRoot
			// before it gets ArgumentNullException.
			lock (SyncRoot)
			{
				if (variables == null) { throw new ArgumentNullException("variables"); }

				// StartMonitoringCore runs while SyncRoot is held, so starting and stopping
				// sessions on this provider never overlap.
				return this.StartMonitoringCore(variables, updateRate, element, physicalValueEnabled, lockValueEnabled);
			}
		}
		/// <summary>
		/// Gets a monitoring session for the specified variables.
		/// </summary>
		/// <param name="variables">The variables to monitor.</param>
		/// <param name="updateRate">Update rate for monitoring the variable.</param>
		/// <param name="element">The element defined the application, resource and monitoring list.</param>
		/// <param name="physicalValueEnabled">A value indicating the physical value is enabled.</param>
		/// <param name="lockValueEnabled">A value indicating the locked value is enabled.</param>
		/// <returns>A monitoring session that includes the variables.</returns>
		[CLSCompliant(false)]
		public IAcfMonitoringSession StartMonitoring(ICollection<IAcfVariableAccess> variables, uint updateRate, string element, bool physicalValueEnabled, bool lockValueEnabled)
		{
			lock (SyncRoot)
			{
				if (variables == null) { throw new ArgumentNullException("variables"); }

				// Only the collection itself is checked. An empty collection, null items, an
				// updateRate of zero and a null element are all passed on to StartMonitoringCore
				// unchanged.
				return this.StartMonitoringCore(variables, updateRate, element, physicalValueEnabled, lockValueEnabled);
			}
		}
		/// <summary>
		/// Stops monitoring the resource.
		/// </summary>
		/// <param name="monitoringSession">A monitoring session.</param>
		public void StopMonitoring(IAcfMonitoringSession monitoringSession)
		{
			lock (SyncRoot)
			{
				if (monitoringSession == null) { throw new ArgumentNullException("monitoringSession"); }

				// StopMonitoringCore runs under the same lock as both StartMonitoring overloads.
				this.StopMonitoringCore(monitoringSession);
			}
		}

		#endregion
	}
}
