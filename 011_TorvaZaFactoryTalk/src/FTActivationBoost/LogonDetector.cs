using System;
using System.Security.Principal;
using System.Management;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	/// <summary>
	/// Raises LogonEvent with the user's SID for interactive and remote desktop logons seen through
	/// WMI.
	/// </summary>
	internal class LogonDetector
	{
		private ManagementEventWatcher watcher;
		private ITrace tracer;

		public event EventHandler<LogonEventArgs> LogonEvent;

		public LogonDetector(ITrace tracer)
		{
			this.tracer = tracer;
		}

		/// <summary>
		/// Arms the logon event notification and starts it
		/// </summary>

		public void Start()
		{
			// Mono has no WMI: its ManagementEventWatcher throws, even from its finalizer, which
			// ends the process.
			if (Type.GetType("Mono.Runtime") != null)
			{
				tracer.Trace("LogonDetector not started: no WMI under Mono");
				return;
			}
			try
			{
                watcher = null;

				// watch for Win32_LogonSession instances created.
				WqlEventQuery logonQuery = new WqlEventQuery();
				// The operation class also delivers deletions and modifications; LogonEventArrived
				// keeps only creation events.
				logonQuery.EventClassName = "__InstanceOperationEvent";
				// WMI polls every 3 seconds for this event class, so a logon can be reported up to
				// that late.
				logonQuery.WithinInterval = new TimeSpan(0, 0, 3);
				logonQuery.Condition = @"TargetInstance ISA 'Win32_LogonSession' ";

				watcher = new ManagementEventWatcher(logonQuery);
				watcher.EventArrived += LogonEventArrived;
				watcher.Start();

				tracer.Trace("LogonDetector started");
			}
			catch (Exception e)
			{
				tracer.Trace("LogonDetectorStart exception: {0}", e.Message);
			}
		}

		public void Stop()
		{
			watcher?.Stop();
			tracer.Trace("LogonDetector stopped");
		}

		public void LogonEventArrived(object sender, EventArrivedEventArgs e)
		{
			if (LogonEvent == null)
				return;

			if ("__InstanceCreationEvent" != e.NewEvent.ClassPath.ClassName)
				return;

			ManagementBaseObject mgtObj = e.NewEvent.Properties["TargetInstance"].Value as ManagementBaseObject;

			if (mgtObj == null)
			{
				tracer.Trace("LogonDetector.LogonEventArrived with null session");
				return;
			}

			// identify the logon session id
			string logonSession = mgtObj["LogonId"] as string;

			if (logonSession == null)
			{
				tracer.Trace("LogonDetector.LogonEventArrived session does not contain a LogonId property");
				return;
			}

			// determine the type of logon being performed;
			// WMI reports LogonType as an unsigned 32-bit value

			uint? logonType = mgtObj["LogonType"] as uint?;

			if (! logonType.HasValue)
			{
				tracer.Trace("LogonDetector.LogonEventArrived session does not contain a LogonType property");
				return;
			}

			// ignore if it's not a logon that we need to care about
			if ((logonType != 2) && (logonType != 10) && (logonType != 12))
					return;

			bool isRemoteLogon = (logonType == 10) || (logonType == 12);

			// find the user associated with the logon
			string userKey = null;

			try
			{
				RelatedObjectQuery sessionQuery =
					new RelatedObjectQuery("associators of {Win32_LogonSession.LogonId='" + logonSession + "'} WHERE AssocClass=Win32_LoggedOnUser Role=Dependent");
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ManagementScope(@"\\.\root\cimv2"), sessionQuery);

				ManagementObjectCollection users = searcher.Get();

				foreach (ManagementObject user in users)
				{
					userKey = user["SID"] as string;

					// Warn if more than one user appears attached to the logon session
					//
					if (users.Count > 1)
						tracer.Trace("LogonDetector.LogonEventArrived found multiple users for a logon session; ignoring all but the first");

					break;
				}
			}
			catch (ManagementException)
			{
				// Ignored. unknown users will be forwarded to allUser
			}
			catch (Exception ex)
			{
				tracer.Trace("LogonDetector.LogonEventArrived error finding session association: {0}", ex);
			}

			// if it is a LogonType 2 or 10/12 push the event
			OnLogon(userKey, isRemoteLogon);
		}

		private void OnLogon(string userKey, bool isRemoteLogon)
		{
			if (LogonEvent != null)
			{
				LogonEventArgs args = new LogonEventArgs(userKey, isRemoteLogon);
				LogonEvent(this, args);
			}
		}
	}

	public class LogonEventArgs : EventArgs
	{
		private string userKey;
		private bool isRemoteLogon;

		public string UserKey
		{
			get { return userKey; }
		}

		public bool IsRemoteLogon
		{
			get { return isRemoteLogon; }
		}

		public LogonEventArgs(string userKey, bool isRemoteLogon)
		{
			this.userKey = userKey;
			this.isRemoteLogon = isRemoteLogon;
		}
	}
}
