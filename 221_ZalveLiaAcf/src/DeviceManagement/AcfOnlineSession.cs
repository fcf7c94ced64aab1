/*
 * A session that holds an online status and raises StatusChange through NotifyStatusChange.
 * Setting Status only stores the value; raising the event is left to NotifyStatusChange, which is
 * protected. Password changes are validated and then run under SyncRoot through a Core method that
 * does nothing by default.
 */
namespace ZalveLia.Acf.DeviceManagement
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Security;
	using ZalveLia.Acf.Control.Iec61131;
	using ZalveLia.Acf.Core.Shell;
	using ZalveLia.Acf.Fieldbus.Monitor;

	public class AcfOnlineSession : AcfSession, IAcfOnlineSession
	{
		/// <summary>
		/// Starts as Unknown until a value is set.
		/// </summary>
		private AcfOnlineStatus status;

		public AcfOnlineSession()
		{
			status = AcfOnlineStatus.Unknown;
		}

		/*****************************************************************
		 * Override / New functions
		 *****************************************************************/

		protected virtual DateTime GetLastStatusUpdateTimeCore()
		{
			// The default reports DateTime.MinValue, meaning no update time is tracked.
			return DateTime.MinValue;
		}

		protected virtual AcfOnlineStatus GetStatusCore()
		{
			return status;
		}

		protected virtual void SetStatusCore(AcfOnlineStatus value)
		{
			status = value;
		}

		[SuppressMessage("Microsoft.Design", "CA1031", Justification = "Reporting error to the user")]
		protected void NotifyStatusChange()
		{
			// Each handler is called on its own, so one that throws does not stop the rest. The
			// error goes to the UI shell service when one is available, and to the log otherwise.
			if (_statusChange != null)
			{
				foreach (EventHandler handler in _statusChange.GetInvocationList().Where(handler => handler != null))
				{
					try
					{
						handler(this, new EventArgs());
					}
					catch (Exception e)
					{
						var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
						if (uiShell != null)
						{
							uiShell.ReportError("_statusChange Event Handler Error", e, GetType(), string.Empty);
						}
						else
						{
							Acf.AcfLog.Logger.Error(e);
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing by default; it is only reached after the null checks and while SyncRoot is
		/// held.
		/// </summary>
		protected virtual void ChangeCredentialPasswordCore(IAcfConfiguration conf, SecureString current, SecureString required)
		{
		}

		/*****************************************************************
		 * Interface IAcfOnlineSession:
		 *****************************************************************/
		private event EventHandler _statusChange;

		// Status event accessors
		public event EventHandler StatusChange
		{
			add { _statusChange += value; }
			remove { _statusChange -= value; }
		}

		#region IAcfOnlineSession Members

		public DateTime LastStatusUpdateTime
		{
			get { return GetLastStatusUpdateTimeCore(); }
		}

		public AcfOnlineStatus Status
		{
			get
			{
				return GetStatusCore();
			}
			set
			{
				SetStatusCore(value);
			}
		}

		public void ChangeCredentialPassword(IAcfConfiguration conf, SecureString current, SecureString required)
		{
			if (conf == null || current == null || required == null)
			{
				// A null in any of the three arguments throws, without naming which one.
				throw new ArgumentNullException();
			}

			// Locking SyncRoot stops two password changes from running at the same time.
			lock (SyncRoot)
			{
				ChangeCredentialPasswordCore(conf, current, required);
			}
		}

		#endregion
	}
}
